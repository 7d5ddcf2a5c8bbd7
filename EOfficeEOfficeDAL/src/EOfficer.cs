/*
 * Data-access methods for an office system: the query methods build a SQL string or a SqlParameter
 * array and pass it to an inherited DbObject helper (RunSqlReturnDs, RunSqlReturnDr,
 * RunSqlRowsAffected or a RunProcedure variant). Each result goes straight back to the caller. The
 * tables touched include EOffice_Log, EOffice_OnlineUsers, EOffice_Class, EOffice_RoleClass,
 * EOffice_Msg, EOffice_TmpAttachFiles and Accounts_Users. Failures are not rethrown: most methods
 * catch SqlException (the three tree readers catch any Exception), log it through SetError, and
 * return null, 0 or false, so callers must check for those values. The instance holds nothing but
 * the connection string it gives its base; the ordering rules that exist live in the data, such as
 * online rows aged by ActiveTime and message flags that start at 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.DBUtility;

namespace EOffice.EOfficeDAL
{
	/// <summary>
	/// Implements IEOffice on top of DbObject. The constructor only forwards the connection string,
	/// so one instance can serve any of these calls in any order.
	/// </summary>
	public class EOfficer : DbObject, IEOffice
	{
		public EOfficer(string newConnectionString):base(newConnectionString){}
		
		//设定错误日志
		public void SetError(string ex)
		{
			// Each call creates a new Error object and passes the exception text, with a fixed
			// suffix appended, to its Log method. Every catch block in this class reports through
			// here.
			Error myError=new Error();
			myError.Log(ex.ToString()+ "/n/r");
		}

		#region 共有方法
		
		/// <summary>
		/// 执行Sql返回数据集
		/// </summary>
		/// <param name="mySql">要执行的SQL语句</param>
		/// <returns>返回一个数据集</returns>
		public DataSet execSqlReturnDs(string mySql)
		{
			// Stays null if a SqlException is caught, so callers must test for null before reading
			// tables.
			DataSet myDs=null;
			try
			{
				// The SQL runs as given with an empty parameter array, so any values must already
				// be written into mySql. The result table is named myTable.
				myDs=RunSqlReturnDs(mySql,new SqlParameter[]{},"myTable");		
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 执行Sql返回数据读取器
		/// </summary>
		/// <param name="mySql">要执行的SQL语句</param>
		/// <returns>返回一个数据读取器</returns>
		public SqlDataReader execSqlReturnDr(string mySql)
		{
			SqlDataReader myDr=null;
			try
			{
				// The reader is handed back unread. Closing it is the caller's job; on a
				// SqlException the caller gets null instead.
				myDr=RunSqlReturnDr(mySql,new SqlParameter[]{});		
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			
			return myDr;
		}
		
		/// <summary>
		/// 执行Sql语句
		/// </summary>
		/// <param name="mySql">要执行的SQL语句</param>
		/// <returns>返回执行SQL后受影响的行数</returns>
		public int execSqlReturnInt(string mySql)
		{
			// Zero is returned both when no rows were affected and when the statement failed, so
			// the two outcomes look the same to the caller.
			int myRows=0;
			try
			{
				myRows=RunSqlRowsAffected(mySql,new SqlParameter[]{});		
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myRows;
		}

		/// <summary>
		/// 往EOffice_Log表插入日志数据
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <param name="realName">真实姓名</param>
		/// <param name="units">所属单位</param>
		/// <param name="dept">所属部门</param>
		/// <param name="operationList">操作记录</param>
		/// <param name="ipAddress">IP地址</param>
		public int InsertLog(int userID,string realName,string units,string dept,string operationList,string ipAddress)
		{
			int insertRows=0;
	
			// The values below are assigned by array index, so positions 0–6 here must stay in
			// step with the assignments that follow.
			SqlParameter[] parameters=new SqlParameter[]{
							new SqlParameter("@UserID",SqlDbType.Int,4),
			 			 	new SqlParameter("@RealName",SqlDbType.VarChar,30),
							new SqlParameter("@Units",SqlDbType.VarChar,50),
							new SqlParameter("@Dept",SqlDbType.VarChar,50),
							new SqlParameter("@OperationList",SqlDbType.VarChar,50),
							new SqlParameter("@GetDate",SqlDbType.DateTime,8),
							new SqlParameter("@IpAddress",SqlDbType.VarChar,30)
			};
			parameters[0].Value=userID;
			parameters[1].Value=realName;
			parameters[2].Value=units;
			parameters[3].Value=dept;
			parameters[4].Value=operationList;
			// The timestamp comes from this process's clock: it is turned into a string and placed
			// in a DateTime parameter. The five-argument InsertLog overload uses the database's
			// GetDate() instead.
			parameters[5].Value=DateTime.Now.ToString();
			parameters[6].Value=ipAddress;
			try
			{
				// The @GetDate value is written into the inDate column, and Dept is stored only by
				// this overload.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_Log (UserID,RealName,Units,Dept,OperationList,inDate,IpAddress)VALUES (@UserID,@RealName,@Units,@Dept,@OperationList,@GetDate,@IpAddress)",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}

		#endregion

		#region OA中与在线用户相关的方法

		/// <summary>
		/// 修改OnlineUsers表
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>true表示成功，false表示失败</returns>
		public bool ModifyOnlineUsers(int userID)
		{
			// Returns false only when a SqlException is caught. Any other outcome of the stored
			// procedure, including zero affected rows, reports true.
			try
			{
				int sqlResult;
				SqlParameter[] parameters=new SqlParameter[]{
                       				  new SqlParameter("@UserID",SqlDbType.Int,4)
                			 };
				parameters[0].Value=userID;
				sqlResult=RunProcedureRowsAffected("sp_EOffice_ModifyOnlineUsers",parameters,out sqlResult);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// 获取时间大于30分钟的用户集
		/// </summary>
		/// <returns>返回失效用户集</returns>
		public DataSet GetExpireUser()
		{
			// DATEDIFF with n counts minute boundaries crossed, not elapsed time. For example,
			// ActiveTime 10:00:59 against a current time of 10:31:00 gives 31 and is selected,
			// although only about 30 minutes have passed. A difference of exactly 30 is not
			// selected.
			string getExpireUserSql="SELECT * FROM EOffice_OnlineUsers WHERE DATEDIFF(n,ActiveTime,GETDATE())>30";
			DataSet myDs=null;
			try
			{
				// The rows are age-checked against ActiveTime, which InsertOnlineUser sets to the
				// server time when the row is first written.
				myDs=RunSqlReturnDs(getExpireUserSql,new SqlParameter[]{},"EOffice_OnlineUsers");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		#endregion
		
		#region 权限分配的树形管理

		/// <summary>
		/// 获取要展示的类型
		/// </summary>
		/// <param name="nickName">用户名称</param>
		/// <param name="isManager">该用户的类型(0是普通用户，1是系统管理员)</param>
		/// <returns>返回要展示的类型</returns>
		public SqlDataReader GetShowClass(string nickName,string isManager)
		{
			SqlDataReader myDr=null;
			SqlParameter[] Parames={
									new SqlParameter("@NickName",SqlDbType.VarChar,30),
									new SqlParameter("@IsManager",SqlDbType.VarChar,2),
								 };
			// Both values go unchanged to sp_Tree_GetShowClass, and the procedure decides which
			// classes come back.
			Parames[0].Value=nickName;
			Parames[1].Value=isManager;
			try
			{
				myDr=RunProcedureReturnDr("sp_Tree_GetShowClass",Parames);
			}
			catch(Exception ex)
			{
				SetError(ex.ToString());
			}
			return myDr;
		}

		/// <summary>
		///获取一级角色类型
		/// </summary>		
		public DataTable GetRoleShowClass()
		{
		    DataSet myDs=null;
			try
			{
				// Top-level classes are rows whose ClassID equals their own ClassParentID. Because
				// the two columns are equal for these rows, ordering by ClassParentID also orders
				// them by ClassID.
				myDs=RunSqlReturnDs("SELECT * FROM EOffice_Class WHERE ClassID=ClassParentID ORDER BY ClassParentID ASC",new SqlParameter[]{},"EOffice_Class");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}			
			// Only the first table of the DataSet is returned, because the query yields a single
			// result set.
			return myDs.Tables[0];
		}
        
		/// <summary>
		/// 获取权限分配树的子角色类型
		/// </summary>
		/// <param name="classParentID">父类编号</param>
		/// <returns>返回子角色类型</returns>
		public SqlDataReader GetRoleChildClass(int classParentID)
		{
			SqlDataReader myDr=null;
			SqlParameter[] Parames={
									new SqlParameter("@Class_id",SqlDbType.Int,4),
								 };
			Parames[0].Value=classParentID;
			try
			{
				myDr=RunProcedureReturnDr("sp_Tree_GetRoleChildClass",Parames);
			}
			catch(Exception ex)
			{
				SetError(ex.ToString());
			}
			return myDr;
		}	

		/// <summary>
		/// 获取子类型
		/// </summary>
		/// <param name="classParentID">父角色类型编号</param>
		/// <param name="nickName">用户名称</param>
		/// <param name="isManager">该用户的类型(0是普通用户，1是系统管理员)</param>
		/// <returns>返回要展示的类型</returns>
		public SqlDataReader GetChildClass(int classParentID,string nickName,string isManager)
		{
			SqlDataReader myDr=null;
			// Sends the parent filter together with the same user name and manager flag as
			// GetShowClass, so child nodes are fetched for the same user as the top level.
			SqlParameter[] Parames={
									new SqlParameter("@ClassParentID",SqlDbType.Int,4),
									new SqlParameter("@NickName",SqlDbType.VarChar,30),
									new SqlParameter("@IsManager",SqlDbType.VarChar,2)
								 };
			Parames[0].Value=classParentID;
			Parames[1].Value=nickName;
			Parames[2].Value=isManager;
			try
			{
				myDr=RunProcedureReturnDr("sp_Tree_GetChildClass",Parames);
			}
			catch(Exception ex)
			{
				SetError(ex.ToString());
			}
			return myDr;
		}

		/// <summary>
		/// 权限分配获取角色类型
		/// </summary>
		/// <param name="classID">权限分配树的角色类型编号</param>
		/// <param name="classParentID">权限分配树的角色父类编号</param>
		/// <param name="roleID">角色编号</param>
		/// <returns>返回受影响的行数</returns>
		public int GetRoleClass(int classID,int classParentID,int roleID)
		{
			int sqlResult=0;
			SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@ClassID",SqlDbType.Int,4),
				       				  new SqlParameter("@ClassParentID",SqlDbType.Int,4),
				       				  new SqlParameter("@RoleID",SqlDbType.Int,4)
				                     };
			parameters[0].Value=classID;
			parameters[1].Value=classParentID;
			parameters[2].Value=roleID;
			try
			{
				// The out argument and the return value both target sqlResult. The return value is
				// assigned last, so the method returns it. On a SqlException the value stays 0.
				sqlResult=RunProcedureRowsAffected("sp_EOffice_GetRoleClass",parameters,out sqlResult);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return sqlResult;
		}

		/// <summary>
		/// 获取权限分配树传过来的ClassID的父ClassID
		/// </summary>
		/// <param name="classID">权限分配树传过来的ClassID</param>
		/// <returns>返回其父ClassID</returns>
		public int GetClassParentID(int classID)
		{
			int sqlResult=0;
			SqlDataReader myDr=null;
			SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@ClassID",SqlDbType.Int,4)
				                     };
			parameters[0].Value=classID;
			try
			{
				// Only the first row is read. A ClassID with no row, or a failed query, yields 0,
				// which cannot be told apart from a stored parent ID of 0.
				myDr=RunSqlReturnDr("SELECT ClassParentID FROM EOffice_Class WHERE ClassID=@ClassID",parameters);
				if(myDr.Read())
				{
					sqlResult=(int)myDr["ClassParentID"];
				}
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			finally
			{
				// This method reads its own reader, so it closes the reader in finally rather than
				// leaving that to a caller.
				myDr.Close();
			}
			return sqlResult;
		}
        
		/// <summary>
		/// 向EOffice_RoleClass表中加入纪录
		/// </summary>
		/// <param name="classID">权限分配树的角色类型编号</param>
		/// <param name="classParentID">权限分配树的角色父类编号</param>
		/// <param name="roleID">角色编号</param>
		/// <returns>返回受影响的行数</returns>
		public int InsertRoleClass(int classID,int classParentID,int roleID)
		{
			int insertRows=0;
			SqlParameter[] Parames={
									new SqlParameter("@ClassID",SqlDbType.Int,4),
									new SqlParameter("@ClassParentID",SqlDbType.Int,4),
									new SqlParameter("@RoleID",SqlDbType.Int,4),
								 };
			Parames[0].Value=classID;
			Parames[1].Value=classParentID;
			Parames[2].Value=roleID;
			try
			{
				// Used together with DelRoleClass: a rebuild first removes every row for the role,
				// then inserts one row per chosen class. Without the delete, the earlier rows
				// would remain alongside the new ones.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_RoleClass (ClassID,ClassParentID,RoleID) VALUES (@ClassID,@ClassParentID,@RoleID)",Parames);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}

		/// <summary>
		/// 权限分配重建时删除以前的记录
		/// </summary>
		/// <param name="roleID">角色编号</param>
		/// <returns>返回删除的行数</returns>
		public int DelRoleClass(int roleID)
		{
			int delRows=0;
			SqlParameter[] Parames={
									new SqlParameter("@RoleID",SqlDbType.Int,4),
								 };
			Parames[0].Value=roleID;
			try
			{
				// Removes every class row for the role, whatever the ClassID, so the count
				// returned is the number of grants removed.
				delRows=RunSqlRowsAffected("DELETE FROM EOffice_RoleClass WHERE RoleID=@RoleID",Parames);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return delRows;
		}

		#endregion
        
		#region 系统管理中与OA的方法
		
		/// <summary>
		/// 往EOffice_Log表插入日志数据
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <param name="userName">真实姓名</param>
		/// <param name="units">所属单位</param>
		/// <param name="operationList">操作记录</param>
		/// <param name="ipAddress">IP地址</param>
		public int InsertLog(int userID,string userName,string units,string operationList,string ipAddress)
		{
			int insertRows=0;
			try
			{
				// This overload has no Dept value and different size limits from the six-argument
				// InsertLog: RealName 20, Units 30, OperationList 100.
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4),
				       				  new SqlParameter("@RealName",SqlDbType.VarChar,20),
				                      new SqlParameter("@Units",SqlDbType.VarChar,30),
				       				  new SqlParameter("@OperationList",SqlDbType.VarChar,100),
				       				  new SqlParameter("@IpAddress",SqlDbType.VarChar,30)
				                     };
				parameters[0].Value=userID;
				parameters[1].Value=userName;
				parameters[2].Value=units;
				parameters[3].Value=operationList;
				parameters[4].Value=ipAddress;
				// inDate is filled by GetDate() inside the statement, so the timestamp is the
				// database server's clock at insert time.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_Log (UserID,RealName,Units,OperationList,IpAddress,inDate) VALUES (@UserID,@RealName,@Units,@OperationList,@IpAddress,GetDate())",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}

		/// <summary>
		///非法用户退出时往EOffice_Log表插入日志数据
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <param name="userName">真实姓名</param>
		/// <param name="units">所属单位</param>
		/// <param name="operationList">操作记录</param>
		/// <param name="leaveDateTime">退出时间</param>
		/// <param name="ipAddress">IP地址</param>
		public int InsertLogSuddenness(int userID,string userName,string units,string operationList,string leaveDateTime,string ipAddress)
		{
			int insertRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4),
				       				  new SqlParameter("@RealName",SqlDbType.VarChar,20),
				                      new SqlParameter("@Units",SqlDbType.VarChar,30),
				       				  new SqlParameter("@OperationList",SqlDbType.VarChar,100),
				                      new SqlParameter("@LeaveDateTime",SqlDbType.VarChar,50),
				       				  new SqlParameter("@IpAddress",SqlDbType.VarChar,30)
					                 };
				parameters[0].Value=userID;
				parameters[1].Value=userName;
				parameters[2].Value=units;
				parameters[3].Value=operationList;
				parameters[4].Value=leaveDateTime;
				parameters[5].Value=ipAddress;
				// The caller's leaveDateTime string is stored in inDate in place of the current
				// time, so the row carries the exit time given by the caller. If SQL Server cannot
				// convert that string, the insert fails, is logged and 0 is returned.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_Log (UserID,RealName,Units,OperationList,IpAddress,inDate) VALUES (@UserID,@RealName,@Units,@OperationList,@ipAddress,@LeaveDateTime)",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}
        
		/// <summary>
		/// 在OA在线人数表中插入纪录
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>返回受影响的行数</returns>
		public int InsertOnlineUser(int userID)
		{
			int insertRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// ActiveTime and LoginTime both start at the server time. Nothing here checks for
				// an existing row first; per its summary, GetIsHaveUser is meant to be called
				// before this.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_OnlineUsers (UserID,ActiveTime,LoginTime) VALUES (@UserID,GETDATE(),GETDATE())",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}

		/// <summary>
		/// 根据用户ID得到在线用户信息
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>返回一个数据集类型</returns>
		public DataSet GetOnlineUserMesByUserID(int userID)
		{
			string mySql="SELECT * FROM EOffice_OnlineUsers WHERE UserID=@UserID";
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// Returns every EOffice_OnlineUsers column for the user, in a table named
				// EOffice_OnlineUsers, or an empty table if the user is not online.
				myDs=RunSqlReturnDs(mySql,parameters,"EOffice_OnlineUsers");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 删除在线用户
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>返回删除的行数</returns>
		public int DelLogByUserID(int userID)
		{
			int delRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// Removes the user's EOffice_OnlineUsers rows and leaves EOffice_Log untouched.
				delRows=RunSqlRowsAffected("DELETE FROM EOffice_OnlineUsers WHERE UserID=@UserID",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return delRows;
		}

		/// <summary>
		/// 得到在线用户详细信息
		/// </summary>
		/// <returns>一个数据集</returns>
		public DataSet GetOnlineUserMes()
		{
			DataSet myDs=null;
			try
			{
				// Because of IN, a user with several online rows still appears only once. An
				// online UserID with no Accounts_Users row is left out.
				myDs=RunSqlReturnDs("SELECT UserID,RealName,Units,Dept,phone,email FROM Accounts_Users WHERE UserID IN (SELECT UserID FROM EOffice_OnlineUsers)",new SqlParameter[]{},"EOffice_OnlineUsers");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 根据用户编号得到在线用户信息
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>返回一个数据集</returns>
		public DataSet GetOnlineUserMes(int userID)
		{
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// Returns what sp_Tree… rather, what sp_EOffice_GetOnlineUserMes selects for the
				// user, under the same table name the other online-user queries use.
				myDs=RunProcedureReturnDs("sp_EOffice_GetOnlineUserMes",parameters,"EOffice_OnlineUsers");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 往在线用户表中插入数据之前先判断是否已经有这个用户
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>返回一个数据集</returns>
		public DataSet GetIsHaveUser(int userID)
		{
			string Sql="SELECT * FROM  EOffice_OnlineUsers WHERE UserID=@UserID";
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// Runs the same query as GetOnlineUserMesByUserID. A caller checks for an existing
				// user by whether the returned table has any rows.
				myDs=RunSqlReturnDs(Sql,parameters,"EOffice_OnlineUsers");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 得到日志信息
		/// </summary>
		/// <returns>返回一个数据集</returns>
		public DataSet GetLogMes()
		{
			DataSet myDs=null;
			try
			{
				// There is no filter, so every log row is loaded, sorted by AutoID descending.
				myDs=RunSqlReturnDs("SELECT * FROM EOffice_Log ORDER BY AutoID DESC",new SqlParameter[]{},"EOffice_Log");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 获取日志
		/// </summary>
		/// <param name="units">要查的单位名</param>
		/// <returns>一个数据集</returns>
		public DataSet GetLogMes(string units)
		{
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@Units",SqlDbType.VarChar,30)
				                     };
				parameters[0].Value=units;
				// Exact match on Units, sorted the same way as the unfiltered GetLogMes overload.
				myDs=RunSqlReturnDs(" SELECT * FROM EOffice_Log WHERE Units=@Units ORDER BY AutoID DESC",parameters,"EOffice_Log");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 日志高级搜索
		/// </summary>
		/// <returns>返回一个数据集</returns>
		public DataSet GetLogMesBySearch(string mySql)
		{
			DataSet myDs=null;
			try
			{
				// The whole search statement is built by the caller and runs without parameters.
				// The result table is named EOffice_Log.
				myDs=RunSqlReturnDs(mySql,new SqlParameter[]{},"EOffice_Log");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 删除日志
		/// </summary>
		/// <param name="units">要删除的单位</param>
		/// <param name="beginDate">删除的起始日期</param>
		/// <param name="endDate">删除的结束日期</param>
		/// <returns>返回删除的行数</returns>
		public int DelLog(string units,DateTime beginDate,DateTime endDate)
		{
			string mySql="";
			// DateTime.Compare is 0 only when both values match down to the time of day. Two
			// values on the same day with different times take the range branch below.
			if(DateTime.Compare(beginDate,endDate)==0)
			{
				// datediff(d, indate, day) = 0 matches rows whose inDate falls on that calendar
				// day at any time.
				mySql="DELETE FROM EOffice_log WHERE (units=@Units) AND (datediff(d,indate,'"+beginDate.ToString("yyyy-MM-dd")+"')=0)";
			}
			else
			{
				// The lower bound is beginDate including its time, so a begin time of 14:00
				// excludes earlier rows that day. The upper bound takes the end date in yyyy-MM-dd
				// form and appends 23:59:59, which includes the whole last day.
				mySql="DELETE FROM EOffice_log WHERE units=@Units AND ((indate>=@BeginDate) and (indate<='"+endDate.ToString("yyyy-MM-dd")+" 23:59:59'))";
			}
			int delRows=0;

			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
																new SqlParameter("@Units",SqlDbType.VarChar,30),
																new SqlParameter("@BeginDate",SqlDbType.DateTime,8),
																new SqlParameter("@EndDate",SqlDbType.DateTime,8)
                                                            };
				parameters[0].Value=units;
				parameters[1].Value=beginDate;
				parameters[2].Value=endDate;
				// Returns the number of log rows removed, or 0 if the delete failed.
				delRows=RunSqlRowsAffected(mySql,parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return delRows;
		}

		#endregion

		#region 系统管理中短信的操作

		/// <summary>
		/// 插入短信
		/// </summary>
		/// <param name="receiverID">短信接收方</param>
		/// <param name="senderID">短信发送方</param>
		/// <param name="msgContent">短信内容</param>
		/// <param name="sType">短信类型</param>
		public int InsertMsg(int receiverID,int senderID,string msgContent,string sType)
		{
			int insertRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@ReceiverID",SqlDbType.Int,4),
				       				  new SqlParameter("@SenderID",SqlDbType.Int,4),
				                      new SqlParameter("@MsgContent",SqlDbType.VarChar,255),
				       				  new SqlParameter("@sType",SqlDbType.VarChar,100)
				                     };
				parameters[0].Value=receiverID;
				parameters[1].Value=senderID;
				parameters[2].Value=msgContent;
				parameters[3].Value=sType;
				// A new message starts with Status, SenderStatus and ReceiverStatus all at 0.
				// GetMsg selects on Status and ReceiverStatus, ModifyMsg sets Status to 1, and
				// GetMsgList looks only at the side-specific flag.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_Msg (ReceiverID,SenderID,MsgContent,SendDate,Status,sType,SenderStatus,ReceiverStatus) VALUES (@ReceiverID,@SenderID,@MsgContent,GetDate(),0,@sType,0,0)",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}
		
		/// <summary>
		/// 得到要显示未读短信
		/// </summary>
		/// <param name="userID">登录用户的ID</param>
		/// <returns>返回数据集</returns>
		public DataSet GetMsg(int userID)
		{
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// Once ModifyMsg has set Status to 1, a message no longer appears here, but it
				// stays in the receiver's GetMsgList.
				myDs=RunSqlReturnDs("SELECT * FROM EOffice_Msg WHERE ReceiverID=@UserID AND Status=0 AND ReceiverStatus=0 ORDER BY  AutoID DESC",parameters,"EOffice_Msg");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 修改短信状态
		/// </summary>
		/// <param name="autoID">短信编号</param>
		/// <returns>返回修改条数</returns>
		public int ModifyMsg(int autoID)
		{
			int updateRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@AutoID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=autoID;
				// Changes only Status. SenderStatus and ReceiverStatus keep their values, so both
				// folder lists are unaffected.
				updateRows=RunSqlRowsAffected("UPDATE  EOffice_Msg SET Status=1 WHERE  AutoID=@AutoID",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return updateRows;
		}

		/// <summary>
		/// 查看短信之前首先查看短信接收者是不是本人,如果不是则返回错误信息
		/// </summary>
		/// <param name="autoID">短信编号</param>
		/// <returns>返回一个数据读取器</returns>
		public SqlDataReader GetReceiverID(int autoID)
		{
			SqlDataReader myDr=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@AutoID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=autoID;
				// Reads the message's SenderID column. An unknown AutoID gives a reader with no
				// rows rather than null.
				myDr=RunSqlReturnDr("SELECT SenderID FROM  EOffice_Msg WHERE  AutoID=@AutoID",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDr;
		}

		/// <summary>
		/// 删除短信
		/// </summary>
		/// <param name="autoID">短信编号</param>
		/// <returns>返回删除的行数</returns>
		public int DelMsg(int autoID)
		{
			int delRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@AutoID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=autoID;
				// Deletes the message row itself, so it drops out of both the sender's and the
				// receiver's lists at once.
				delRows=RunSqlRowsAffected("DELETE FROM EOffice_Msg WHERE AutoID=@AutoID",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return delRows;
		}

		/// <summary>
		/// 删除短信
		/// </summary>
		/// <param name="mySql">要执行的SQL语句</param>
		/// <returns>返回受影响的行数</returns>
		public int DelMsg(string mySql)
		{
			int delRows=0;
			try
			{
				// Runs the caller's statement exactly as given, with no parameters. The return
				// value is the row count, or 0 on failure.
				delRows=RunSqlRowsAffected(mySql,new SqlParameter[]{});
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return delRows;
		}

		/// <summary>
		/// 得到短信列表
		/// </summary>
		/// <param name="userID">登录用户编号</param>
		/// <param name="folderType">文件夹类型：1:收件箱，2：发件箱</param>
		/// <returns>返回数据集</returns>
		public DataSet GetMsgList(int userID,string folderType)
		{
			string mySql="";
			// Only "2" selects the sent folder. Every other value, including "1" and null, falls
			// through to the received folder.
			switch (folderType)
			{
				case "2":
					mySql="SELECT * FROM EOffice_Msg WHERE SenderID=@UserID AND SenderStatus=0 ORDER BY  AutoID DESC";
					break;
				default:
					mySql="SELECT * FROM EOffice_Msg WHERE ReceiverID=@UserID AND ReceiverStatus=0 ORDER BY  AutoID DESC";
					break;
			}
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				myDs=RunSqlReturnDs(mySql,parameters,"EOffice_Msg");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 得到短信状态
		/// </summary>
		/// <param name="autoID">短信编号</param>
		/// <returns>返回数据读取器</returns>
		public SqlDataReader GetMsgStatus(int autoID)
		{
			SqlDataReader myDr=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@AutoID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=autoID;
				// Returns both per-side flags, so a caller can see each party's status for one
				// message from a single row.
				myDr=RunSqlReturnDr("SELECT SenderStatus,ReceiverStatus FROM EOffice_Msg WHERE AutoID=@AutoID",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDr;
		}

		#endregion
        
		#region 系统工具

		/// <summary>
		/// 得到某时间段未登录的用户
		/// </summary>
		/// <param name="units">登录经办人所属单位</param>
		/// <param name="beginDate">起始日期</param>
		/// <param name="endDate">结束日期</param>
		/// <returns>返回一个数据集</returns>
		public DataSet GetNologin(string units,string beginDate,string endDate)
		{
			// Selects users of the given unit who have no log row in that unit between the two
			// dates inclusive. CONVERT to VARCHAR(10) with style 120 keeps only the yyyy-mm-dd
			// part of inDate, and the string parameters are cut to their first 10 characters. The
			// comparison is therefore by whole day, in text order, and that text order matches
			// date order for this format.
			string mySql="SELECT * FROM Accounts_Users WHERE (Units=@Units) AND (UserID NOT IN (SELECT DISTINCT UserID FROM EOffice_Log WHERE (Units=@Units) AND (CONVERT(VARCHAR(10),indate,120) BETWEEN CONVERT(VARCHAR(10),@BeginDate,120) AND CONVERT(VARCHAR(10),@EndDate,120))))";
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@Units",SqlDbType.VarChar,50),
				       				  new SqlParameter("@BeginDate",SqlDbType.VarChar,30),
				       				  new SqlParameter("@EndDate",SqlDbType.VarChar,30)
				                     };
				// Null arguments become empty strings, so every parameter carries a value when the
				// query runs.
				parameters[0].Value=units ?? "";
				parameters[1].Value=beginDate ?? "";
				parameters[2].Value=endDate ?? "";
				myDs=RunSqlReturnDs(mySql,parameters,"GetNologin");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}
        #endregion

		#region 暂存附件
		
		/// <summary>
		/// 获取暂存附件路径
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>返回数据集</returns>
		public DataSet GetTmpAttFilesMes(int userID)
		{
			DataSet myDs=null;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=userID;
				// Returns every temporary attachment row for the user. An empty table means the
				// user has none.
				myDs=RunSqlReturnDs("SELECT * FROM EOffice_TmpAttachFiles WHERE UserID=@UserID",parameters,"EOffice_TmpAttachFiles");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return myDs;
		}

		/// <summary>
		/// 插入暂存附件数据
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <param name="fileName">文件名</param>
		/// <param name="fileSize">文件大小</param>
		/// <param name="fileVisualPath">文件路径</param>
		/// <param name="fileAuthor">文件上传者</param>
		/// <returns>返回受影响的行数</returns>
		public int InsertTmpAttFilesMes(int userID,string fileName,int fileSize,string fileVisualPath,string fileAuthor)
		{
			int insertRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@UserID",SqlDbType.Int,4),
				       				  new SqlParameter("@FileName",SqlDbType.VarChar,300),
									  new SqlParameter("@FileSize",SqlDbType.Int,4),
				       				  new SqlParameter("@FileVisualPath",SqlDbType.VarChar,255),
				       				  new SqlParameter("@FileAuthor",SqlDbType.VarChar,20)
				                     };
				parameters[0].Value=userID;
				parameters[1].Value=fileName;
				parameters[2].Value=fileSize;
				parameters[3].Value=fileVisualPath;
				parameters[4].Value=fileAuthor;
				// AutoID is not supplied here. DelTmpAttFiles later removes a record by that
				// AutoID.
				insertRows=RunSqlRowsAffected("INSERT INTO EOffice_TmpAttachFiles (UserID,FileName,FileSize,FileVisualPath,FileAuthor) VALUES (@UserID,@FileName,@FileSize,@FileVisualPath,@FileAuthor)",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return insertRows;
		}

		/// <summary>
		/// 根据编号删除暂存附件
		/// </summary>
		/// <param name="autoID">编号</param>
		/// <returns>返回影响的行数</returns>
		public int DelTmpAttFiles(int autoID)
		{
			int delRows=0;
			try
			{
				SqlParameter[] parameters=new SqlParameter[]{
				       				  new SqlParameter("@AutoID",SqlDbType.Int,4)
				                     };
				parameters[0].Value=autoID;
				// Removes one attachment record by AutoID. The stored file at FileVisualPath is
				// not touched by this statement.
				delRows=RunSqlRowsAffected("DELETE FROM EOffice_TmpAttachFiles WHERE AutoID=@AutoID",parameters);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return delRows;
		}

		#endregion
	}
}
