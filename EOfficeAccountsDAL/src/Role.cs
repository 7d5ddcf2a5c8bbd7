/*
 * Data access for roles, permissions and each unit's superuser login switch, built on the DbObject
 * helpers, which receive the connection string through the constructor. Each method builds typed
 * SqlParameter values and passes them to one base helper: RunSqlReturnDs, RunSqlReturnDr,
 * RunSqlRowsAffected, RunProcedureRowsAffected or RunProcedureReturnDs. Each method catches only
 * SqlException and hands it to SetError, so a database failure does not reach the caller; the
 * caller instead gets the default value (null DataSet, 0, false or null reader). The class keeps
 * no fields of its own, and the methods can be called in any order. Readers opened inside a method
 * are closed in its finally block, except the one GetRoleMes returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using EOffice.Common;
using EOffice.DBUtility;

using EOffice.IAccountsDAL;

namespace EOffice.AccountsDAL
{
    /// <summary>
    /// 功能：角色管理
    /// 创建时间：2006年12月17日
    /// </summary>
    public class Role : DbObject, IRole
    {
        /// <summary>
        /// Role类的构造函数，键值初始化
        /// </summary>
        /// <param name="newConnectionString">连接字符串</param>
        public Role(string newConnectionString) : base(newConnectionString)
        {

        }

        #region 错误方法
        /// <summary>
        /// 错误日志方法
        /// </summary>
        /// <param name="ex">string类型参数，表示捕捉的错误信息</param>
        /// <remarks>记录错误的发生时间，错误的类型、错误的代码、错误的详细信息</remarks>
        public void SetError(string ex)
        {
            // Every catch block in this class routes through here, so a SqlException is written to
            // the error log rather than rethrown. A new Error instance is created for each call.
            Error myError = new Error();            // 建立错误类Error的实例
            myError.Log(ex.ToString() +"/n/r");		// 写入错误日志
        }
        #endregion

        #region execSqlReturnDs(String mySql) 执行Sql语句返回数据集
        /// <summary>
        /// Runs caller-supplied SQL text with no parameters, so any values must already be inside
        /// mySql. The result table is named "myTable".
        /// </summary>
        public DataSet execSqlReturnDs(string mySql)
        {
            DataSet ds = null;

            try
            {
                // An empty parameter array is passed because the statement carries no
                // placeholders.
                ds = RunSqlReturnDs(mySql, new SqlParameter[0], "myTable");
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            // Null when the query raised a SqlException; callers must check before using Tables.
            return ds;
        }
        #endregion

        #region GetUnitsPower() 从数据库中获取用户管理单位登陆超级用户管理权限数据集
        /// <summary>
        /// 从数据库中获取用户管理单位登陆超级用户管理权限数据集
        /// </summary>
        /// <returns>返回用户管理单位超级用户管理权限的数据集</returns>
        public DataSet GetUnitsPower()
        {
            // Stays null if the query fails.
            DataSet ds = null;

            try
            {
                // Lists every unit's row from Accounts_UnitsPower, newest AutoID first.
                ds = RunSqlReturnDs(
                    "SELECT AutoID,Units,UnitsPower FROM Accounts_UnitsPower " +
                    "ORDER BY AutoID DESC", new SqlParameter[0],
                    "Accounts_UnitsPower");
            }
            catch (SqlException e)
            {
                SetError(e.ToString());         // 记录错误
            }

            return ds;
        }
        #endregion

        #region SetUnitsPower(int autoID) 设置用户管理单位超级用户管理权限
        /// <summary>
        /// 设置用户管理单位超级用户管理权限
        /// </summary>
        /// <param name="autoID">自动编号</param>
        /// <returns>true 成功；false 失败</returns>
        public int SetUnitsPower(int autoID)
        {
            // Stays 0 if the procedure call throws, so 0 means failure or no rows touched.
            int result = 0;

            // 设置存储过程参数
            SqlParameter[] procParam = new SqlParameter[1];
            // Size 4 is the byte width of SQL int, matching the C# int passed in.
            procParam[0] = new SqlParameter("@AutoID", SqlDbType.Int, 4);
            procParam[0].Value = autoID;

            try
            {
                // result is passed as the out argument, but the method's return value is assigned
                // to it after the call completes, so the returned count is what this method gives
                // back.
                result = RunProcedureRowsAffected("sp_Accounts_UnitsPower", procParam, out result);
            }
            catch (SqlException e)
            {
                // On failure result keeps its value, the 0 set before the try.
                SetError(e.ToString());                 // 记录错误
            }

            return result;
        }
        #endregion

        #region SetUnitsRole() 向Accounts_Roles中插入调度角色记录
        /// <summary>
        /// 向Accounts_Roles中插入角色记录
        /// </summary>
        /// <param name="units">调度角色所属单位</param>
        /// <param name="roleName">角色名</param>
        /// <returns>true  成功；false  失败</returns>
        public int SetUnitsRole(string units,string roleName)
        {
            // Returns the number of inserted rows: 1 when the insert succeeds, 0 when a
            // SqlException was caught.
            int result = 0;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[2];
            // Both values are sent as VarChar(50), matching the lookups in GetUnitsRole.
            procParam[0] = new SqlParameter("@Units", SqlDbType.VarChar, 50);
            procParam[1] = new SqlParameter("@Description", SqlDbType.VarChar, 50);
            procParam[0].Value = units;
            procParam[1].Value = roleName;

            try
            {
                // No check for an existing role with the same unit and name is made here. Use
                // GetUnitsRole(units, roleName) beforehand if duplicates matter.
                result = RunSqlRowsAffected(
                    "INSERT INTO Accounts_Roles "+
                    "(Description,Units) "+
                    "VALUES (@Description,@Units)", procParam);
            }
            catch (SqlException e)
            {
                SetError(e.ToString());                 // 记录错误
            }

            return result;
        }
        #endregion

        #region GetUnitsRole(string units) 从数据库获取某单位角色列表
        /// <summary>
        /// 从数据库获取某单位角色列表
        /// </summary>
        /// <param name="units">角色所属单位</param>
        /// <returns>返回角色的集</returns>
        public DataSet GetUnitsRole(string units)
        {
            // Null on failure; an empty table when the unit has no roles.
            DataSet ds = null;
            
            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@Units", SqlDbType.VarChar, 50);
            procParam[0].Value = units;

            try
            {
                // Returns all columns of the unit's roles, highest RoleID first, in a table named
                // Accounts_Roles.
                ds = RunSqlReturnDs(
                    "SELECT * FROM Accounts_Roles WHERE Units=@Units " +
                    "ORDER BY RoleID DESC", procParam, "Accounts_Roles");
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            return ds;
        }
        #endregion

        /// <summary>
        /// 获取某单位某角色名的角色ID
        /// </summary>
        /// <param name="units">角色所属单位</param>
        /// <param name="roleName">角色名</param>
        /// <returns>大于0为角色ID；0为未找到</returns>
        public int GetUnitsRole(string units,string roleName)
        {
            // The overload with a role name returns a single RoleID instead of a DataSet.
            SqlDataReader dr = null;
            int result = 0;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[2];
            procParam[0] = new SqlParameter("@Units", SqlDbType.VarChar, 50);
            procParam[1] = new SqlParameter("@Description", SqlDbType.VarChar, 50);
            procParam[0].Value = units;
            procParam[1].Value = roleName;

            try
            {
                dr = RunSqlReturnDr(
                    "SELECT RoleID FROM Accounts_Roles WHERE Units=@Units AND "+
                    "Description=@Description", procParam);
                // Only the first row is read. If several roles share the same unit and name,
                // whichever the server returns first is used.
                if (dr.Read())
                {
                    // A missing row and a NULL RoleID both leave result at 0, which callers read
                    // as "not found".
                    if (!Convert.IsDBNull(dr["RoleID"]))
                    {
                        // Convert.ToInt32 accepts any numeric column type here, unlike the direct
                        // cast in IsUserRole.
                        result = Convert.ToInt32(dr["RoleID"]);
                    }
                }
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }
            finally
            {
                // The reader is closed in finally, so its connection is released even when Read or
                // the conversion throws.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return result;
        }

        #region DelRole(int roleID) 从数据库中删除角色记录
        /// <summary>
        /// 从数据库中删除角色记录 
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <returns>true  成功；false 失败</returns>
        public int DelRole(int roleID)
        {
            int result = 0;

            // 设置存储过程参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
            procParam[0].Value = roleID;

            try
            {
                result = RunProcedureRowsAffected("sp_Accounts_DelRole", procParam, out result);
            }
            catch (SqlException e)
            {
                SetError(e.ToString());             // 记录错误
            }

            return result;
        }
        #endregion

        #region GetRoleMes(int roleID) 从数据库中获取角色记录
        /// <summary>
        /// 从数据库中获取角色记录
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <returns>角色的值容器</returns>
        public SqlDataReader GetRoleMes(int roleID)
        {
            // The reader is returned still open. The caller owns it and must close it; it is null
            // if the query threw a SqlException.
            SqlDataReader dr = null;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
            procParam[0].Value = roleID;

            try
            {
                // Selects all columns for the role. An unknown RoleID gives a reader with no rows,
                // not null.
                dr = RunSqlReturnDr(
                    "SELECT * FROM Accounts_Roles WHERE RoleID=@RoleID", procParam); 
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            return dr;
        }
        #endregion

        #region GetUnitsManagerPower(string units) 获取某单位超级管理员权限状态
        /// <summary>
        /// 获取某单位登陆超级管理员权限状态
        /// </summary>
        /// <param name="units">数据所属单位</param>
        /// <returns>true 允许登陆；false 无权限登陆</returns>
        public bool GetUnitsManagerPower(string units)
        {
            // Defaults to false, so a unit with no row in Accounts_UnitsPower is treated as not
            // allowed to log in.
            SqlDataReader dr = null;
            bool result = false;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@Units", SqlDbType.VarChar, 50);
            procParam[0].Value = units;

            try
            {
                dr = RunSqlReturnDr(
                    "SELECT UnitsPower FROM Accounts_UnitsPower WHERE Units=@Units",
                    procParam);
                // Only the first matching row for the unit is consulted.
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["UnitsPower"]))
                    {
                        // A direct cast, so the column must come back as a SQL bit (bool). Any
                        // other type would raise InvalidCastException, which the catch below does
                        // not handle.
                        result = (bool)dr["UnitsPower"];
                    }
                
                }
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }
            finally
            {
                // Closed in finally for the same reason as in GetUnitsRole.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return result;
        }
        #endregion

        #region GetPermissionCategorys(byte sel) 从数据库中获取权限类别集
        /// <summary>
        /// 从数据库中获取权限类别集
        /// </summary>
        /// <param name="sel">为1时获所有权限类别集，为0时获非一级权限类别集</param>
        /// <returns>返回权限类别集</returns>
        public DataSet GetPermissionCategorys(byte sel)
        {
            // The statement is chosen by sel before the try block.
            string sqlstr = "";
            DataSet ds = null;

            // Only the exact value 1 returns all categories. Every other byte, for example 0, 2 or
            // 255, takes the else branch and keeps rows with Belongs=0.
            if (sel == 1)
            {
                sqlstr = "SELECT CategoryID,Description FROM Accounts_PermissionCategorys";
            }
            else
            {
                sqlstr = "SELECT CategoryID,Description FROM Accounts_PermissionCategorys WHERE Belongs=0";
            }

            try
            {
                // No parameters are needed because both statements are fixed text.
                ds = RunSqlReturnDs(sqlstr, new SqlParameter[0], "Accounts_PermissionCategorys");
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            return ds;
        }
        #endregion

        #region GetPermissions(int categoryID) 从数据库中获取某权限类型描述集
        /// <summary>
        /// 从数据库中获取某权限类型描述集
        /// </summary>
        /// <param name="categoryID">权限类型</param>
        /// <returns>返回权限描述的集</returns>
        public DataSet GetPermissions(int categoryID)
        {
            // Null if the query fails; an empty table when the category has no permissions.
            DataSet ds = null;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@CategoryID", SqlDbType.Int, 4);
            procParam[0].Value = categoryID;

            try
            {
                // Returns every column of Accounts_Permissions for the category, in a table named
                // Accounts_Permissions.
                ds = RunSqlReturnDs(
                    "SELECT * FROM Accounts_Permissions WHERE CategoryID=@CategoryID", 
                    procParam, "Accounts_Permissions");
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            return ds;
        }
        #endregion

        #region AddPermission(int roleId, int permissionId)  为角色分配角色权限
        /// <summary>
        /// 为角色分配角色权限
        /// </summary>
        /// <param name="roleId">角色ID</param>
        /// <param name="permissionId">权限ID</param>
        /// <returns>true 成功；false 失败</returns>
        public int AddPermission(int roleId, int permissionId)
        {
            // 0 signals a caught SqlException or nothing changed by the procedure.
            int result = 0;

            // 设置存储过程参数
            SqlParameter[] procParam = new SqlParameter[2];
            procParam[0] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
            procParam[1] = new SqlParameter("@PermissionID", SqlDbType.Int, 4);
            procParam[0].Value = roleId;
            procParam[1].Value = permissionId;

            try
            {
                // The pairing is done by the sp_Accounts_AddPermissionToRole procedure. As in
                // SetUnitsPower, the assignment after the call decides the returned value.
                result = RunProcedureRowsAffected("sp_Accounts_AddPermissionToRole", procParam, out result);
            }
            catch (SqlException e)
            {
                SetError(e.ToString());            // 记录错误
            }

            return result;
        }
        #endregion

        #region GetPermissionList() 获取角色权限列表
        /// <summary>
        /// 获取角色权限列表
        /// </summary>
        /// <param name="roleId">角色ID</param>
        /// <returns>角色权限列表</returns>
        public DataSet GetPermissionList(int roleId)
        {
            // The parameter setup sits inside the try here, but SqlParameter construction does not
            // raise SqlException, so only the query is effectively guarded.
            DataSet ds = null;
            try
            {
                // 设置Sql参数
                SqlParameter[] procParam = new SqlParameter[1];
                procParam[0] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
                procParam[0].Value = roleId;
                // An inner join with Accounts_RolePermissions, so only permissions assigned to the
                // role appear, sorted by description. The table is named Accounts_RolePermissions
                // even though its columns come from Accounts_Permissions.
                ds = RunSqlReturnDs(
                    "SELECT ap.PermissionID, ap.[Description], ap.CategoryID " +
                    "FROM Accounts_Permissions ap INNER JOIN Accounts_RolePermissions apr " +
                    "ON ap.PermissionID = apr.PermissionID " +
                    "WHERE apr.RoleID = @RoleID " +
                    "ORDER BY ap.[Description]", procParam, "Accounts_RolePermissions");
            }
            catch (SqlException e)
            {
                SetError(e.ToString());     // 记录错误
            }

            return ds;
        }
        #endregion

        #region DeletePermissionOfRole(int roleId, int permissionId) 删除角色的某权限
        /// <summary>
        /// 删除角色的某权限
        /// </summary>
        /// <param name="roleId">角色ID</param>
        /// <param name="permissionId">权限ID</param>
        /// <returns>true 成功；false 失败</returns>
        public int DeletePermissionOfRole(int roleId, int permissionId)
        {
            // Row count of the delete: 0 when the pair was not assigned or the statement failed.
            int result = 0;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[2];
            procParam[0] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
            procParam[1] = new SqlParameter("@PermissionID", SqlDbType.Int, 4);
            procParam[0].Value = roleId;
            procParam[1].Value = permissionId;

            try
            {
                // Removes only the one role-permission pair; the role and the permission rows
                // themselves stay.
                result = RunSqlRowsAffected(
                    "DELETE Accounts_RolePermissions WHERE (RoleID = @RoleID) AND " +
                    "(PermissionID = @PermissionID)" , procParam);
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            return result;
        }
        #endregion

        #region GetAllRoleUserMesSearch(string units, string dept, string selType) 获取查询结果的用户角色信息
        /// <summary>
        /// 获取查询结果的用户角色信息
        /// </summary>
        /// <param name="units">搜索用户所在单位</param>
        /// <param name="dept">搜索用户所在部门</param>
        /// <param name="selType">查询类型</param>
        /// <returns>查询结果集中的角色信息</returns>
        public DataSet GetAllRoleUserMesSearch(string units, string dept, string selType)
        {
            // Null if the procedure call throws.
            DataSet ds = null;

            // 设置存储过程参数
            SqlParameter[] procParam = new SqlParameter[3];
            procParam[0] = new SqlParameter("@Units", SqlDbType.VarChar, 50);
            procParam[1] = new SqlParameter("@Dept", SqlDbType.VarChar, 50);
            // SelType is limited to VarChar(10) and is also compared in C# below to shape the
            // result.
            procParam[2] = new SqlParameter("@SelType", SqlDbType.VarChar, 10);
            procParam[0].Value = units;
            procParam[1].Value = dept;
            procParam[2].Value = selType;

            try
            {
                // The procedure selects the rows according to units, dept and selType. The result
                // table is named Accounts_Roles.
                ds = RunProcedureReturnDs("sp_Accounts_GetAllRoleUserMesSearch",
                    procParam, "Accounts_Roles");
                // String.Compare is case-sensitive here, so only the exact text "norole" adds the
                // column. Other values return the procedure's columns unchanged.
                if(String.Compare(selType,"norole")==0)
                {
                    DataColumn column;
                    // Adds a Description column so the result has the same column name that role
                    // descriptions use elsewhere.
                    column = new DataColumn("Description", typeof(String));
                    // Adding a column with a DefaultValue to a table that already holds rows fills
                    // every existing row with that value. All rows therefore show the same literal
                    // that GetDefaultRole searches for.
                    column.DefaultValue = "系统默认角色";
                    ds.Tables[0].Columns.Add(column);
                }
            }
            catch (SqlException e)
            {
                SetError(e.ToString()); // 记录错误
            }

            return ds;
        }
        #endregion

        #region AddUserToRole(int userId, int roleId) 为用户添加角色
        /// <summary>
        /// 为用户添加角色
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="roleId">角色ID</param>
        /// <returns>true 成功；false 失败</returns>
        public int AddUserToRole(int userId, int roleId)
        {
            // 0 when the procedure fails or reports no change.
            int result = 0;

            // 设置存储过程参数
            SqlParameter[] procParam = new SqlParameter[2];
            procParam[0] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            procParam[1] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
            procParam[0].Value = userId;
            procParam[1].Value = roleId;

            try
            {
                // The insert logic lives in sp_Accounts_AddUserToRole. The returned value is the
                // method's return value, assigned after the out argument.
                result = RunProcedureRowsAffected("sp_Accounts_AddUserToRole", procParam, out result);
            }
            catch (SqlException e)
            {
                SetError(e.ToString());             // 记录错误
            }

            return result;
        }
        #endregion

        #region IsUserRole(int userId) 判断用户在数据库中是否有角色信息
        /// <summary>
        /// 判断用户在数据库中是否有角色信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>大于0为角色ID；否则没有</returns>
        public int IsUserRole(int userId)
        {
            // Returns a RoleID rather than a bool: greater than 0 means the user has a role, and 0
            // means none found, NULL, or a database error.
            SqlDataReader dr = null;
            int result = 0;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            procParam[0].Value = userId;

            try
            {
                dr = RunSqlReturnDr(
                    "SELECT RoleID FROM Accounts_UserRoles WHERE UserID = @UserID", procParam);
                // Only the first row is read, so a user with several role rows reports just one of
                // them.
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["RoleID"]))
                    {
                        // A direct unboxing cast: the column must come back as a SQL int, or
                        // InvalidCastException escapes the SqlException handler.
                        result = (int)dr["RoleID"];
                    }
                }
            }
            catch (SqlException e)
            {
                SetError(e.ToString());     // 记录错误
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return result;
        }
        #endregion

        #region RemoveUserFromRole(int userID) 从数据库中删除用户角色记录
        /// <summary>
        /// 从数据库中删除用户角色记录
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>true  成功；false 失败</returns>
        public int RemoveUserFromRole(int userID)
        {
            // The count can exceed 1 because every role row for the user is removed.
            int result = 0;

            // 设置Sql参数
            SqlParameter[] procParam = new SqlParameter[1];
            procParam[0] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            procParam[0].Value = userID;

            try
            {
                // Deletes by UserID alone, clearing all of the user's role assignments at once.
                result = RunSqlRowsAffected(
                    "DELETE FROM Accounts_UserRoles WHERE UserID = @UserID", procParam);
            }
            catch (SqlException e)
            {
                SetError(e.ToString());     // 记录错误
            }

            return result;
        }
        #endregion

        #region GetDefaultRole() 获取系统默认角色ID
        /// <summary>
        /// 获取系统默认角色ID
        /// </summary>
        /// <returns>结果集中含有系统默认角色ID</returns>
        public DataSet GetDefaultRole()
        {
            // Null on failure; an empty table if the default role row has not been created.
            DataSet ds = null;
            try
            {
                // Matches both fixed literals, so only the global default role is returned, with
                // its RoleID and Description.
                ds = RunSqlReturnDs(
                    "SELECT RoleID,[Description] FROM Accounts_Roles WHERE " +
                    "([Description]='系统默认角色') AND (Units='系统全局角色')", 
                    new SqlParameter[0], "Accounts_Roles");
            }
            catch (SqlException e)
            {
                SetError(e.ToString());
            }

            return ds;
        }
        #endregion

        #region GetUserNameByRole(int roleID) 获取某角色下的用户
        /// <summary>
        /// 获取某角色下的用户
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <returns>用户ID与真实姓名</returns>
        public DataSet GetUserNameByRole(int roleID)
        {
            // Null if the query fails.
            DataSet ds = null;
            try
            {
                // As in GetPermissionList, the parameters are built inside the try.
                SqlParameter[] procParam = new SqlParameter[1];
                procParam[0] = new SqlParameter("@RoleID", SqlDbType.Int, 4);
                procParam[0].Value = roleID;
                // Joins users to their role assignments and returns UserID and RealName for each
                // user holding roleID. A user with duplicate assignment rows appears once per row.
                ds = RunSqlReturnDs(
                    "SELECT au.UserID, au.RealName FROM Accounts_Users au INNER JOIN Accounts_UserRoles aur " +
                    "ON au.UserID = aur.UserID WHERE aur.RoleID = @RoleID", procParam, "Accounts_UserRoles");
            }
            catch (SqlException e)
            {
                SetError(e.ToString());
            }

            return ds;
        }
        #endregion
    }
}
