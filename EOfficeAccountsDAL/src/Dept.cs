/*
 * Reads and maintains organisational data held in two tables: unit and department pairs in
 * Accounts_UserDepartment, and unit and duty pairs in Accounts_Duty. It also lists active users of
 * a unit and department. Each method builds typed SqlParameters and runs SQL text or a stored
 * procedure through the DbObject helpers. A SqlException is written to the error log and the
 * method returns its starting value: null for DataSets, 0 for counts and IDs. Callers cannot tell
 * a failure from an empty or zero result. The GetSingle lookups return an existing ID, or 0, for a
 * pair before it is inserted.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.DBUtility;
using EOffice.Common;
using EOffice.IAccountsDAL;

namespace EOffice.AccountsDAL
{
	/// <summary>
	/// Dept 维护部门，职务的方法
	/// </summary>
	public class Dept : DbObject,IDept
	{
		#region 构造函数
		/// <summary>
		/// The connection string goes to DbObject, which every query helper in this class uses.
		/// </summary>
		public Dept(string newConnectionString) : base(newConnectionString)
		{

		}
		#endregion
		/// <summary>
		/// Only the text is logged; the exception is not rethrown.
		/// </summary>
		public void SetError(string ex)
		{
			Error e = new Error();
			e.Log(ex.ToString() + "/n/r");
		}
		#region 获得所有单位
		public DataSet GetUnits()
		{
			DataSet dsUnits = null;
			try
			{
				// An empty parameter array is passed because the helper expects one even when the
				// query has none. Newest rows come first.
				dsUnits = RunSqlReturnDs("SELECT AutoID,Units,Dept FROM Accounts_UserDepartment ORDER BY AutoID DESC",new IDataParameter[0],"Accounts_UserDepartment");
			}
			catch (SqlException e)
			{
				SetError(e.ToString());
			}
			return dsUnits;
		}
		#endregion

		#region 获得不重复的单位
		public DataSet GetDistinctUnits()
		{
			DataSet dsUnits = null;
			try
			{
				// Each unit name appears once, however many departments it has.
				dsUnits = RunSqlReturnDs("SELECT Distinct Units FROM Accounts_UserDepartment",new IDataParameter[0],"Accounts_UserDepartment");
			}
			catch (SqlException e)
			{
				SetError(e.ToString());
			}
			return dsUnits;		
		}
		#endregion

		#region 插入单位数据前要检查 不允许插入相同的单位 存在返回 相应的AutoID 不存在 返回 0
		/// <summary>
		/// Gives the AutoID of the row whose unit and department both match, or 0 if there is none,
		/// if AutoID is NULL, or if a SqlException occurs. Callers treat 0 as "not present". Only
		/// the first row read is used, so duplicate pairs still give one ID.
		/// </summary>
		public int GetSingleUnits(string units,string dept)
		{
			SqlDataReader dr=null;
			int autoID=0;
			// String values longer than the declared sizes (50 for units, 30 for departments) are
			// cut to that length when sent. A long name can therefore match a stored row on its
			// leading characters.
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@Units",SqlDbType.VarChar,50),
										  new SqlParameter("@Dept",SqlDbType.VarChar,30)
									  };
			paramers[0].Value = units;
			paramers[1].Value = dept;
			try
			{
				dr = RunSqlReturnDr("SELECT AutoID FROM Accounts_UserDepartment WHERE Units=@Units AND Dept=@Dept",paramers);
				if(dr.Read())
				{
					if(!Convert.IsDBNull(dr["AutoID"]))
					{
						autoID=(int)dr["AutoID"];
					}
				}
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			finally
			{
				// The reader is closed even after an exception, so its connection does not stay
				// busy.
				if(dr!=null)
				{
					dr.Close();
				}
			}
			return autoID;
		}
		#endregion

		#region 获取单位下的部门
		public DataSet GetDept(string units)
		{
			DataSet dsDept = null;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@Units",SqlDbType.VarChar,50)
									  };
			paramers[0].Value=units;
			try
			{
				// Gives the departments of a single unit. If the unit is unknown, the result is an
				// empty table, not null.
				dsDept = RunSqlReturnDs("SELECT AutoID,Units,Dept FROM Accounts_UserDepartment WHERE Units=@Units ORDER BY AutoID DESC",paramers,"Accounts_UserDepartment");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return dsDept;
		}
		#endregion

		#region 添加部门信息
		/// <summary>
		/// Adds a unit and department through a stored procedure. This method does not check for
		/// duplicates; GetSingleUnits is the check.
		/// </summary>
		public int InsertDeptMes(string units,string dept)
		{
			int rowsAffected=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@Units",SqlDbType.VarChar,50),
										  new SqlParameter("@Dept",SqlDbType.VarChar,30)
									  };
			paramers[0].Value=units;
			paramers[1].Value=dept;
			try
			{
				// The helper's return value is assigned after the call, so it replaces whatever
				// came back through the out argument.
				rowsAffected=RunProcedureRowsAffected("sp_Accounts_CreateDepartment",paramers,out rowsAffected);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return rowsAffected;
		}
		#endregion

		#region 删除部门信息数据库操作
		/// <summary>
		/// Deletes the department row with this AutoID through a stored procedure.
		/// </summary>
		public int DelDeptMes(int autoID)
		{
			int rowsAffected=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@AutoID",SqlDbType.Int,4)
									  };
			paramers[0].Value=autoID;
			try
			{
				rowsAffected=RunProcedureRowsAffected("sp_Accounts_DelDeptMes",paramers,out rowsAffected);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return rowsAffected;
		}
		#endregion

		#region 取得部门中的用户数
		/// <summary>
		/// The result is whatever the stored procedure helper returns for this department ID, or 0
		/// on error.
		/// </summary>
		public int GetUserMesByDeptAutoID(int autoID)
		{
			int rowsAffected=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@AutoID",SqlDbType.Int,4)
									  };
			paramers[0].Value=autoID;
			try
			{
				rowsAffected=RunProcedureRowsAffected("sp_Accounts_GetUserMesByDeptAutoID",paramers,out rowsAffected);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return rowsAffected;
		}
		#endregion

		#region 取得职务中的用户数
		/// <summary>
		/// Works like GetUserMesByDeptAutoID, but for a duty ID and its own procedure.
		/// </summary>
		public int GetuserMesByDutyAutoID(int autoID)
		{
			int rowsAffected=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@AutoID",SqlDbType.Int,4)
									  };
			paramers[0].Value=autoID;
			try
			{
				rowsAffected=RunProcedureRowsAffected("sp_Accounts_GetuserMesByDutyAutoID",paramers,out rowsAffected);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return rowsAffected;
		}
		#endregion

        #region 获取单位某一部门下用户
        public DataSet GetUserMes(string units, string dept)
		{
			DataSet dsUserMes = null;
            SqlParameter[] paramers = {
                                          new SqlParameter("@Units",SqlDbType.VarChar,50),
                                          new SqlParameter("@Dept",SqlDbType.VarChar,30)
                                      };
			paramers[0].Value=units;
            paramers[1].Value=dept;
			try
			{
				// Dismission=0 keeps only users who are not marked as dismissed.
				dsUserMes = RunSqlReturnDs("SELECT UserID,RealName FROM Accounts_Users WHERE Units=@Units AND Dept=@Dept AND Dismission=0",paramers,"Accounts_Users");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return dsUserMes;
		}
		#endregion

        #region 获取单位用户电话号码列表
        public DataSet GetUserPhoneNum(string units, string dept)
        {
            DataSet dsUserMes = null;
            SqlParameter[] paramers = {
                                          new SqlParameter("@Units",SqlDbType.VarChar,50),
                                          new SqlParameter("@Dept",SqlDbType.VarChar,30)
                                      };
            paramers[0].Value = units;
            paramers[1].Value = dept;
            try
            {
                // RealName is replaced by the name, two spaces and the mobile number. A list bound
                // to RealName then shows both, and Mobile is still returned as its own column.
                dsUserMes = RunSqlReturnDs("SELECT UserID,Mobile,RealName+'  '+Mobile AS RealName FROM Accounts_Users WHERE Units=@Units AND Dept=@Dept AND Dismission=0", paramers, "Accounts_Users");
            }
            catch (SqlException e)
            {
                SetError(e.ToString());
            }
            return dsUserMes;
        }
        #endregion

		#region 获得职务
		public DataSet GetDuty()
		{
			DataSet dsDuty = null;
			try
			{
				// SELECT * returns whatever columns Accounts_Duty has, highest DutyID first.
				dsDuty = RunSqlReturnDs("SELECT * FROM Accounts_Duty ORDER BY DutyID DESC",new IDataParameter[0],"Accounts_Duty");
			}
			catch (SqlException e)
			{
				SetError(e.ToString());
			}
			return dsDuty;
		}
		#endregion

		#region 取表中不重复的单位
		public DataSet GetDistinctUnitsFromDuty()
		{
			DataSet dsUnit = null;
			try
			{
				// Works like GetDistinctUnits, but reads from the duty table.
				dsUnit = RunSqlReturnDs("SELECT Distinct Units FROM Accounts_Duty",new IDataParameter[0],"Accounts_Duty");
			}
			catch (SqlException e)
			{
				SetError(e.ToString());
			}
			return dsUnit;
		}
		#endregion

		#region 插入信息时检查 相应的 单位 职务 存在返回 相应的AutoID 不存在 返回 0
		/// <summary>
		/// Gives the DutyID for the unit and duty pair, or 0 when absent, NULL, or on error. This
		/// is the duplicate check for InsertDutyMes.
		/// </summary>
		public int GetSingleUnitsByDuty(string units,string duty)
		{
			SqlDataReader dr=null;
			int autoID=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@Units",SqlDbType.VarChar,50),
										  new SqlParameter("@Duty",SqlDbType.VarChar,30)
									  };
			paramers[0].Value = units;
			paramers[1].Value = duty;
			try
			{
				dr = RunSqlReturnDr("SELECT DutyID FROM Accounts_Duty WHERE Units=@Units AND Duty=@Duty",paramers);
				if(dr.Read())
				{
					if(!Convert.IsDBNull(dr["DutyID"]))
					{
						autoID=(int)dr["DutyID"];
					}
				}
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			finally
			{
				if(dr!=null)
				{
					dr.Close();
				}
			}
			return autoID;
		}
		#endregion

		#region 根据 Units获取 职务
		/// <summary>
		/// Gives every duty of a unit, newest first. An unknown unit gives an empty table.
		/// </summary>
		public DataSet GetDutyByUnits(string units)
		{
			DataSet dsDuty = null;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@Units",SqlDbType.VarChar,50)
									  };
			paramers[0].Value=units;
			try
			{
				dsDuty = RunSqlReturnDs("SELECT * FROM Accounts_Duty WHERE Units=@Units ORDER BY DutyID DESC",paramers,"Accounts_Duty");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return dsDuty;
		}
		#endregion

		#region 添加职务信息
		public int InsertDutyMes(string units,string duty)
		{
			int rowsAffected=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@Units",SqlDbType.VarChar,50),
										  new SqlParameter("@Duty",SqlDbType.VarChar,30)
									  };
			paramers[0].Value=units;
			paramers[1].Value=duty;
			try
			{
				// A plain insert. A repeated unit and duty pair is not rejected here.
				rowsAffected=RunSqlRowsAffected("INSERT INTO Accounts_Duty (Units,Duty) VALUES (@Units,@Duty)",paramers);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return rowsAffected;
		}
		#endregion

		#region 删除职务信息
		/// <summary>
		/// Returns 1 when a row with this DutyID was removed, or 0 if none matched or the delete
		/// failed.
		/// </summary>
		public int DelDutyByDutyID(int dutyID)
		{
			int rowsAffected=0;
			SqlParameter[] paramers = 
									  {
										  new SqlParameter("@DutyID",SqlDbType.Int,4)
									  };
			paramers[0].Value=dutyID;
			try
			{
				rowsAffected = RunSqlRowsAffected("DELETE FROM Accounts_Duty WHERE DutyID=@DutyID",paramers);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return rowsAffected;
		}
		#endregion
	}
}
