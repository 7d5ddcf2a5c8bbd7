/*
 * Data access for the SMS module, built on the DbObject query runners. It covers sent messages in
 * Sms_Send and received replies in Sms_Receive. It also stores registration codes through a stored
 * procedure, reads them back from Sms_RegisteCode, and looks up cities by province. Parameters are
 * typed SqlParameter arrays bound by position. A SqlException is logged through SetError and not
 * rethrown, and the method returns null or 0 instead. The GetSendMes and GetSmsReplay overloads
 * all sort by AutoID descending, newest first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.Common;

namespace EOffice.EOfficeDAL
{
	public class Sms : EOffice.DBUtility.DbObject, EOffice.IEOfficeDAL.ISms
	{
		public Sms(string newConnectionString) : base(newConnectionString)
		{
		}
		public void SetError(string ex)
		{
			EOffice.Common.Error newEr = new Error();
			newEr.Log(ex.ToString() +"/n/r");
		}
		public DataSet execSqlReturnDs(string mySql)
		{
			DataSet myDs = null;
			try
			{
				myDs = RunSqlReturnDs(mySql, new SqlParameter[]{}, "myTable");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		/// <summary>
		/// receiverIDs is stored as one string of up to 8000 characters in a single row, not as one
		/// row per receiver. The timestamp comes from the application clock, and the value returned
		/// is the inserted row count.
		/// </summary>
		public int insertSms(int sendID,string realName,string units,string receiverIDs,string content)
		{
			string sql = "INSERT INTO Sms_Send (SenderID,RealName,Units,ReceiverIDs,Content,indate) VALUES (@SenderID,@RealName,@Units,@ReceiveIDs,@Content,@inDate)";
			int autoid = 0;
			try
			{
				SqlParameter[] prams = new SqlParameter[] {
															  new SqlParameter("@SenderID",SqlDbType.Int,4),
															  new SqlParameter("@RealName",SqlDbType.VarChar,20),
															  new SqlParameter("@Units",SqlDbType.VarChar,50),
															  new SqlParameter("@ReceiveIDs",SqlDbType.VarChar,8000),
															  new SqlParameter("@Content",SqlDbType.VarChar,600),
															  new SqlParameter("@inDate",SqlDbType.DateTime,8)
														  };
				prams[0].Value = sendID;
				prams[1].Value = realName;
				prams[2].Value = units;
				prams[3].Value = receiverIDs;
				prams[4].Value = content;
				prams[5].Value = DateTime.Now;
				autoid = RunSqlRowsAffected(sql,prams);
			}
			catch (SqlException ex)
			{
				SetError(ex.ToString());
			}
			return autoid;
		}
		/// <summary>
		/// Returns only the City column for rows matching the province, in a table named myTable.
		/// </summary>
		public DataSet GetCity(string province)
		{
			DataSet myDs = null;
			string sql = "SELECT City FROM EOffice_Province WHERE Province=@Province";
			SqlParameter[] prams = new SqlParameter[1]
			{
				new SqlParameter("@Province",SqlDbType.VarChar,50)
			};
			prams[0].Value = province;
			try
			{
				myDs = RunSqlReturnDs(sql,prams,"myTable");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		/// <summary>
		/// Sends both codes to sp_EOffice_InsertRegisterCode. returnValue is written as the out
		/// argument and then replaced by the runner's return value, which is what the caller gets.
		/// </summary>
		public int InsertRegisterCode(string snh,string pwd)
		{
			int returnValue = 0;
			SqlParameter[]  prams = new SqlParameter[]
				 {
					 new SqlParameter("@Snh",SqlDbType.VarChar,30),
					 new SqlParameter("@Pwd",SqlDbType.VarChar,50)
				 };
			prams[0].Value = snh;
			prams[1].Value = pwd;
			try
			{
				returnValue = RunProcedureRowsAffected("sp_EOffice_InsertRegisterCode",prams,out returnValue);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return returnValue;
		}
		/// <summary>
		/// Reader over every stored Snh value with no filter; null if the query throws.
		/// </summary>
		public SqlDataReader GetRegisterCode()
		{
			SqlDataReader myDr = null;
			try
			{
				myDr = RunSqlReturnDr("SELECT Snh FROM Sms_RegisteCode", new SqlParameter[]{});
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDr;
		}
		/// <summary>
		/// specialNum is stored in the ServiceNum column. Unlike the other inserts, the timestamp
		/// is supplied by the caller rather than taken from DateTime.Now.
		/// </summary>
		public int insertSmsReplay(string specialNum,string senderNum,string content,DateTime replayDate)
		{
			int myNum = 0;
			SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@SpecialNum",SqlDbType.VarChar,20),
					new SqlParameter("@SenderNum",SqlDbType.VarChar,50),
					new SqlParameter("@Content",SqlDbType.VarChar,600),
					new SqlParameter("@ReplayDate",SqlDbType.DateTime,8)
				};
			prams[0].Value = specialNum;
			prams[1].Value = senderNum;
			prams[2].Value = content;
			prams[3].Value = replayDate;
			string sql = "INSERT INTO Sms_Receive (ServiceNum,SenderNum,Content,ReplayDate) VALUES (@SpecialNum,@SenderNum,@Content,@ReplayDate)";
			try
			{
				myNum = RunSqlRowsAffected(sql,prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myNum;
		}
		/// <summary>
		/// The three GetSendMes overloads read Sms_Send: all rows, rows whose SenderID equals
		/// userID, or rows for one unit. The unfiltered one names its table GetSendMesAll, the
		/// others GetSendMes.
		/// </summary>
		public DataSet GetSendMes()
		{
			DataSet myDs = null;
			string sql = "SELECT * FROM Sms_Send ORDER BY AutoID DESC";
			try
			{
				myDs = RunSqlReturnDs(sql,new SqlParameter[]{},"GetSendMesAll");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		public DataSet GetSendMes(int userID)
		{
			DataSet myDs = null;
			string sql = "SELECT * FROM Sms_Send WHERE SenderID=@UserID  ORDER BY AutoID DESC";
			SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@UserID",SqlDbType.Int,4)
				};
			prams[0].Value = userID;
			try
			{
				myDs = RunSqlReturnDs(sql,prams,"GetSendMes");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		public DataSet GetSendMes(string units)
		{
			DataSet myDs = null;
			string sql = "SELECT * FROM Sms_Send WHERE Units=@Units  ORDER BY AutoID DESC";
			SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@Units",SqlDbType.VarChar,50)
				};
			prams[0].Value = units;
			try
			{
				myDs = RunSqlReturnDs(sql,prams,"GetSendMes");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		/// <summary>
		/// Returns every received reply, newest first, in a table named GetSmsReplay.
		/// </summary>
		public DataSet GetSmsReplay()
		{
			DataSet byIDDs = null;
			string sqlRob = "SELECT * FROM Sms_Receive ORDER BY AutoID DESC";
			try
			{
				byIDDs = RunSqlReturnDs(sqlRob,new SqlParameter[]{},"GetSmsReplay");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return byIDDs;
		}
		public DataSet GetSmsReplay(int userID)
		{
			DataSet byIDDs = null;
			string sqlRob = "SELECT * FROM Sms_Receive ORDER BY AutoID DESC";
			SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@UserID",SqlDbType.Int,4)
				};
			prams[0].Value = userID;
			try
			{
				byIDDs = RunSqlReturnDs(sqlRob,prams,"GetSmsReplay");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return byIDDs;
		}
	}
}
