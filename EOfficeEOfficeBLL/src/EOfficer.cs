/*
 * Sits between callers and the data layer for the office system. Each public method builds a fresh
 * data-access EOfficer from the connection string read once in the constructor, then forwards
 * either its arguments or a SQL string it builds itself. Most methods pass straight through for
 * menus, role-menu links, login and online-user logs, messages, temporary attachments and login
 * pictures. The log search and login-picture methods put SQL text together here and escape quotes
 * through SqlText, while DelMsg reads a message's two status flags before choosing between marking
 * it and deleting it. Readers used inside this class are closed in finally blocks, but readers
 * from pass-through methods go back to the caller still open.
 */
using System;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using System.Data;
namespace EOffice.EOfficeBLL
{
	public sealed class EOfficer:BizObject
	{
		/// <summary>
		/// Read once from the SQLConnString app setting and handed to every data-layer object this
		/// class creates; it is null if the key is absent.
		/// </summary>
		private string ConnStr;

		public EOfficer()
		{
			ConnStr=System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
		/// becomes it''s; null stays null, which string concatenation then renders as nothing.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?null:value.Replace("'","''");
		}

		#region 系统管理
		/// <summary> 异常信息处理
		/// </summary>
		public void SetError(string  ex)
		{
			// Writes the text through the Error logger; the login-picture methods send caught
			// exceptions here instead of rethrowing them.
			Error log=new Error();
			log.Log(ex.ToString()+"/n/r");
		}
		/// <summary>
		/// 记录登录日志
		/// </summary>
		public int InsertLog(int userID,string realName,string units,string dept,string operationList,string ipAddress)
		{
			// Each call works on a new data-layer object, and ConnStr is the only state shared
			// between calls.
			IEOffice eoffice= new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.InsertLog(userID,realName,units,dept,operationList,ipAddress);
		}
		/// <summary>
		///修改在线人数表
		/// </summary>
		public bool ModifyOnlineUsers(int userID)
		{
			IEOffice eoffice= new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.ModifyOnlineUsers(userID);
		}
		public DataSet GetExpireUser()
		{
			IEOffice eoffice= new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetExpireUser();
		}
		#endregion

		#region 系统菜单管理
		/// <summary> 获取系统菜单顶层栏目
		/// 
		/// 
		///  ID,ClassPath,ClassParentID,ClassVisualPath,OrderNo,IdentifierName,FunctionStatus,Manageable
		/// </summary>
		/// <returns>sqlDataReader</returns>
		public SqlDataReader GetShowClass(string nickName,string isManager)
		{
			// The reader is returned unread and is not closed here, so the caller owns it and must
			// close it.
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetShowClass(nickName,isManager);

		}
		/// <summary> 获取系统菜单拥有儿子栏目
		/// 
		/// 
		///  ID,ClassPath,ClassParentID,ClassVisualPath,OrderNo,IdentifierName,FunctionStatus,Manageable
		/// </summary>
		/// <returns>sqlDataReader</returns>
		public SqlDataReader GetChildClass(int classParentID,string nickName,string isManager)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetChildClass(classParentID,nickName,isManager);

		}
		/// <summary> 获取顶层栏目
		/// 
		/// 
		///  ID,ClassPath,ClassParentID,ClassVisualPath,OrderNo,IdentifierName,FunctionStatus,Manageable
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable GetRoleShowClass()
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			DataTable dd=eoffice.GetRoleShowClass();
			return dd;

		}
		/// <summary> 获取儿子栏目
		/// 
		/// 
		///  ID,ClassPath,ClassParentID,ClassVisualPath,OrderNo,IdentifierName,FunctionStatus,Manageable
		/// </summary>
		/// <returns>sqlDataReader</returns>
		public SqlDataReader GetRoleChildClass(int classParentID)
		{
			// As with GetShowClass, closing the returned reader is left to the caller.
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetRoleChildClass(classParentID);

		}
		public int GetRoleClass(int classID,int classParentID,int roleID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetRoleClass(classID,classParentID,roleID);
		}
		/// <summary> 获取根菜单父ID
		/// </summary>
		/// <returns>int</returns>
		public int GetClassParentID(int classID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetClassParentID(classID);
		}
		public int InsertRoleClass(int classID,int classParentID,int roleID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.InsertRoleClass(classID,classParentID,roleID);
		}

		public int DelRoleClass(int roleID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.DelRoleClass(roleID);

		}
		#endregion

		#region 日志管理

		/// <summary> 前台修改密码是保存日志
		/// 
		/// 
		/// </summary>
		/// <param name="userID">userID</param>
		/// <param name="userName">userName</param>
		/// <param name="units">units</param>
		/// <param name="operationList">前台修改密码操作</param>
		public int InsertLog(int userID,string userName,string units,string operationList,string ipAddress)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			int result=eoffice.InsertLog(userID,userName,units,operationList,ipAddress);
			return result;

		}
		/// <summary> 强制下线记录日志
		/// 
		/// 
		/// </summary>
		/// <param name="userID">userID</param>
		/// <param name="userName">userName</param>
		/// <param name="units">units</param>
		public int InsertLogSuddenness(int userID,string userName,string units,string operationList,string Leavetime,string ipAddress)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			int result=eoffice.InsertLogSuddenness(userID,userName,units,operationList,Leavetime,ipAddress);
			return result;

		}
		/// <summary> 向表EOffice_OnlineUsers添加一记录
		/// 
		/// 
		/// </summary>
		/// <param name="userID">userID</param>
		public int InsertOnlineUser(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			int result=eoffice.InsertOnlineUser(userID);
			return result;


		}

		/// <summary> 通过userId获取在线用户信息
		/// </summary>
		public DataSet GetOnlineUserMesByUserID(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetOnlineUserMesByUserID(userID);
		}
		/// <summary> 通过用户userId删除相关日志记录
		/// </summary>
		public int DelLogByUserID(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.DelLogByUserID(userID);
		}
		/// <summary> 获取在线人数的相关信息
		/// 
		/// 
		/// </summary>		
		///	<returns>DataSet</returns>
		public DataSet GetOnlineUserMes(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetOnlineUserMes(userID);

		}
		/// <summary> 判断userid是否存在
		/// 
		/// 
		/// </summary>		
		///	<returns>bool</returns>
		public bool GetIsHaveUser(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			DataSet dd=eoffice.GetIsHaveUser(userID);
			bool f=false;
			// True when the first returned table has at least one row; Tables[0] is read directly,
			// so a DataSet with no tables would throw here.
			if(dd.Tables[0].Rows.Count>0)
			{
				f=true;
			}
			return f;

		}
		/// <summary> 获取在线人数的相关信息
		/// 
		/// 
		/// </summary>		
		///	<returns>DataSet</returns>
		public DataSet GetOnlineUserMes()
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetOnlineUserMes();

		}
		/// <summary> 获取EOffice_Log的所有符合条件条件记录
		/// 
		/// 
		/// </summary>		
		///	<returns>DataSet</returns>
		public DataSet GetLogMes()
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetLogMes();
		}
		/// <summary> 获取EOffice_Log的所有符合条件条件记录
		/// 
		/// 
		/// </summary>		
		///	<returns>DataSet</returns>
		public DataSet GetLogMes(string dept)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetLogMes(dept);
		}
		/// <summary> 获取EOffice_Log的所有符合条件条件记录
		/// 
		/// 
		/// </summary>		
		///	<returns>DataSet</returns>
		public DataSet GetLogMesBySearch(string units,string realName,string begindate,string enddate)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			string sql="";
			// The literal 全部单位 selects every unit and leaves the query without a WHERE clause; any
			// other value becomes an equality filter on Units.
			switch(units)
			{
				case "全部单位":
					sql="SELECT * FROM EOffice_Log";
					break;
				default:
					sql="SELECT * FROM EOffice_Log WHERE Units='"+SqlText(units)+"'";
					break;
			}
			if(!string.IsNullOrEmpty(realName))
			{
				// AND or WHERE is chosen by whether an earlier step already added a WHERE.
				// Example: units A, realName Li and no dates give SELECT * FROM EOffice_Log WHERE
				// Units='A' AND RealName LIKE '%Li%' ORDER BY AutoID DESC.
				if(sql.Contains("WHERE"))
				{
					sql=sql+" AND RealName LIKE '%"+SqlText(realName)+"%'";
				}
				else
				{
					sql=sql+" WHERE RealName LIKE '%"+SqlText(realName)+"%'";
				}

			}
			// The date filter applies only when both bounds are given, so a single bound is
			// ignored. Both sides are cut to their first ten characters in style 120 (yyyy-mm-dd)
			// and compared as text, so the match is by day and inclusive at both ends.
			if((!string.IsNullOrEmpty(begindate))&&(!string.IsNullOrEmpty(enddate)))
			{
				if(sql.Contains("WHERE"))
				{
					sql=sql+" AND (convert(varchar(10),indate,120) between convert(varchar(10),'"+SqlText(begindate)+"',120)"+" and convert(varchar(10),'"+SqlText(enddate)+"',120))";
				}
				else
				{
					sql=sql+" WHERE (convert(varchar(10),indate,120) between convert(varchar(10),'"+SqlText(begindate)+"',120)"+" and convert(varchar(10),'"+SqlText(enddate)+"',120))";
				}
			}
			// Appended last so the sort follows whatever filters were added above.
			sql=sql+" ORDER BY AutoID DESC";
			return eoffice.GetLogMesBySearch(sql);
		}
		/// <summary> 删除EOffice_Log的所有符合条件条件记录
		/// 
		/// 
		/// </summary>		
		///	<returns>int</returns>
		public int DelLog(string units,string beginDate,string endDate)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			// Convert.ToDateTime throws FormatException on text it cannot parse and returns
			// DateTime.MinValue for null.
			DateTime bDate=Convert.ToDateTime(beginDate);
			DateTime eDate=Convert.ToDateTime(endDate);
			return eoffice.DelLog(units,bDate,eDate);
		}
		/// <summary> 获取未登录人员
		/// 
		/// 
		/// </summary>		
		///	<returns>DataSet</returns>
		public DataSet GetNologin(string units,string beginDate,string endDate)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetNologin(units,beginDate,endDate);
		}

		#endregion

		#region 消息管理

		/// <summary> 插入一条消息
		/// 
		/// 
		/// </summary>
		///	<returns>int</returns>
		public int InsertMsg(int receiverID,int senderID,string msgContent,string stype)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.InsertMsg(receiverID,senderID,msgContent,stype);
		}
		/// <summary> 获取消息通知
		/// 
		/// 
		/// </summary>
		///	<returns>DataSet</returns>
		public DataSet GetMsg(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetMsg(userID);
		}
		/// <summary> 阅读时修改状态
		/// 
		/// 
		/// </summary>
		///	<returns>int</returns>
		public int ModifyMsg(int autoID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.ModifyMsg(autoID);
		}
		/// <summary> 取得消息的SenderID
		/// 
		/// 
		/// </summary>
		///	<returns>int</returns>
		public int GetReceiverID(int autoID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			// Although the method is named for the receiver, it returns the SenderID column; 0
			// means no message matched autoID.
			int senderID=0;
			SqlDataReader dr=eoffice.GetReceiverID(autoID);
			try
			{
				if(dr.Read())
				{
					senderID=(int)dr["SenderID"];
				}
			}
			finally
			{
				// Closed in finally so the reader is released even if the cast throws.
				dr.Close();
			}
			return senderID;
		}
		/// <summary> 删除消息
		/// 
		/// 
		/// </summary>
		///	<param name="autoID">autoID</param>
		///	<param name="folderType">folderType</param>
		///	<returns>int</returns>
		public int DelMsg(int autoID,string folderType)
		{
			// Both flags start at 0, so a message with no row is treated as unflagged on both
			// sides.
			byte receiverStatus=0;
			byte senderStatus=0;
			string eStr="";
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);

			SqlDataReader dr=eoffice.GetMsgStatus(autoID);
			try
			{
				if(dr.Read())
				{
					receiverStatus=System.Convert.ToByte(dr["ReceiverStatus"]);
					senderStatus=System.Convert.ToByte(dr["SenderStatus"]);
				}
			}
			finally
			{
				dr.Close();

			}
			// Each side marks its own status flag, and the row is removed only when the other side
			// has already marked its flag. Example: folderType 2 with ReceiverStatus 1 gives
			// DELETE, while ReceiverStatus 0 gives UPDATE EOffice_Msg SET SenderStatus=1.
			switch(folderType)
			{
				case "1":
					if(senderStatus==0)
					{
						eStr="UPDATE EOffice_Msg SET ReceiverStatus=1 WHERE AutoID="+autoID;
					}
					else
					{
						eStr="DELETE FROM EOffice_Msg WHERE AutoID="+autoID;
					}
					break;
				case "2":
					if(receiverStatus==0)
					{
						eStr="UPDATE EOffice_Msg SET SenderStatus=1 WHERE AutoID="+autoID;
					}
					else
					{
						eStr="DELETE FROM EOffice_Msg WHERE AutoID="+autoID;
					}
					break;
			}
			if(folderType=="1")
			{
				// For folder 1 the message also goes through ModifyMsg, the same call used when a
				// message is read. It runs before the delete statement, while the row still
				// exists.
				eoffice.ModifyMsg(autoID);
			}
			return eoffice.DelMsg(eStr);
		}
		/// <summary> 获取消息列表
		/// 
		/// 
		/// </summary>
		///	<returns>DataSet</returns>
		public DataSet GetMsgList(int userID,string folderType)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetMsgList(userID,folderType);
		}
		#endregion

		#region 临时附件管理
		public DataSet GetTmpAttFilesMes(int userID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.GetTmpAttFilesMes(userID);
		}
		public int InsertTmpAttFilesMes(int userID,string fileName,int fileSize,string fileVisualPath,string fileAuthor)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.InsertTmpAttFilesMes(userID,fileName,fileSize,fileVisualPath,fileAuthor);

		}
		public int DelTmpAttFiles(int autoID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			return eoffice.DelTmpAttFiles(autoID);
		}
		#endregion

		#region 登录页管理
		public DataSet IsHaveLoginPicDate(string beginDate,string endDate)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			// Matches stored pictures whose range contains beginDate or contains endDate; a stored
			// range lying wholly between the two dates matches neither test.
			string sql="SELECT * FROM EOffice_LoginPic WHERE (BeginDate<='"+SqlText(beginDate)+"' AND EndDate>='"+SqlText(beginDate)+"') OR (BeginDate<='"+SqlText(endDate)+"' AND EndDate>='"+SqlText(endDate)+"')";
			return eoffice.execSqlReturnDs(sql);
		}
		public DataSet GetLoginPicByUnits()
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			string sql="SELECT * FROM EOffice_LoginPic";
			return eoffice.execSqlReturnDs(sql);
		}
		public bool SetLoginPic(string loginPicName,DateTime beginDate,DateTime endDate)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			// The DateTime values are embedded as their current-culture ToString text, so the
			// database must be able to parse that format.
			string sql="INSERT INTO EOffice_LoginPic (PicName,BeginDate,EndDate) VALUES ('"+SqlText(loginPicName)+"','"+beginDate+"','"+endDate+"')";
			bool flag=false;
			try
			{
				// The affected-row count is ignored. Success means only that no exception was
				// thrown; errors are logged and reported as false.
				eoffice.execSqlReturnInt(sql);
				flag=true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return flag;
		}
		public bool DelLoginPic(int loginPicID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			string sql="DELETE FROM EOffice_LoginPic WHERE LoginPicID="+loginPicID;
			bool flag=false;
			try
			{
				// Returns true even when no row has that ID, because only an exception makes it
				// false.
				eoffice.execSqlReturnInt(sql);
				flag=true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return flag;
		}
		public string GetLoginPicName(int loginPicID)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			// Stays empty when no row matches, when PicName is NULL, or when the query fails.
			string picName="";
			string sql="SELECT PicName FROM EOffice_LoginPic WHERE LoginPicID="+loginPicID;
			try
			{
				SqlDataReader d=eoffice.execSqlReturnDr(sql);
				try
				{
					if(d.Read())
					{
						if(!System.Convert.IsDBNull(d["PicName"]))
						{
							picName=(string)d["PicName"];
						}
					}
				}
				finally
				{
					d.Close();
				}
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return picName;
		}
		public DataSet GetLoginPicByDate(DateTime currentDate)
		{
			IEOffice eoffice=new EOffice.EOfficeDAL.EOfficer(ConnStr);
			// Selects pictures whose range includes currentDate, with both bounds inclusive;
			// currentDate is embedded as current-culture text, as in SetLoginPic.
			string sql="SELECT * FROM EOffice_LoginPic WHERE (BeginDate<='"+currentDate+"') AND (EndDate>='"+currentDate+"')";
			return eoffice.execSqlReturnDs(sql);
		}
		#endregion
	}
}
