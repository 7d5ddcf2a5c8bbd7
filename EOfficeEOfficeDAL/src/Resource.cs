/*
 * Gives the office application its data access for contacts, their contact types, saved web
 * addresses, a tree of resource-notice categories, the notices themselves, and their attachments
 * and replies. Each public method builds a typed SqlParameter array, runs one SQL text or stored
 * procedure through a helper inherited from DbObject, and returns a DataSet, an open
 * SqlDataReader, a row count or a flag. Most methods catch only SqlException, pass its text to
 * SetError and then return a default: null, 0, false or an empty string. Callers therefore cannot
 * tell a failed call from an empty result. The methods share no state beyond the connection string
 * given to the base class, so they can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.DBUtility;
using EOffice.IEOfficeDAL;
using EOffice.Common;
namespace EOffice.EOfficeDAL
{
	/// <summary>
	/// Implements IResource on top of DbObject. Every query reaches the database through the base
	/// helpers RunSqlReturnDr, RunSqlReturnDs, RunSqlRowsAffected, RunProcedureReturnDs,
	/// RunProcedureReturnDr and RunProcedureRowsAffected.
	/// </summary>
	public class Resource:DbObject,IResource
	{

		/// <summary>
		/// Passes the connection string straight to DbObject, which the Run* helpers use for every
		/// call. The class keeps nothing else, so each instance is bound to one database.
		/// </summary>
		public Resource(string newConnectionString) : base(newConnectionString)
		{

		}

        /// <summary>
        /// 设置错误信息
        /// </summary>
        /// <param name="ex">错误</param>
        public void SetError(String ex)
        {
            // Creates a new Error logger for each message. The catch blocks in this class route
            // every SQL failure through here, so this is the one place exceptions are recorded.
            Error errorLog = new Error();
            // Writes the exception text with the fixed suffix appended to it, exactly as it
            // stands.
            errorLog.Log(ex.ToString() + "/n/r");
        }

        /// <summary>
        /// 根据SQL语句返回SqlDataReader
        /// </summary>
        /// <param name="mySql">Sql语句</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader execSqlReturnDr(string mySql)
        {
            // Starts as null so that a SqlException leaves the caller with null instead of a
            // reader.
            SqlDataReader mySqlDr = null;
            try
            {
                // The caller's SQL text runs with an empty parameter array, so whatever the string
                // contains is executed as written. The reader comes back open and the caller has
                // to read and dispose it.
                mySqlDr = RunSqlReturnDr(mySql, new SqlParameter[0]);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return mySqlDr;
        }

        /// <summary>
        /// 根据SQL语句返回DataSet
        /// </summary>
        /// <param name="mySql">Sql语句</param>
        /// <returns>DataSet</returns>
        public DataSet execSqlReturnDs(string mySql)
        {
            // Stays null if the query fails, so callers must null-check before touching Tables.
            DataSet myDs = null;
            try
            {
                // The result table is always named "myTable", whatever the SQL selects. Callers
                // that index Tables by name must use that name.
                myDs = RunSqlReturnDs(mySql, new SqlParameter[0], "myTable");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return myDs;
        }

        /// <summary>
        /// 根据SQL语句执行非查询
        /// </summary>
        /// <param name="mySql">Sql语句</param>
        /// <returns>影响行数</returns>
        public int execSqlReturnInt(string mySql)
        {
            // Defaults to 0, so a failed statement and one that touched no rows look the same to
            // the caller.
            int returnInt = 0;
            try
            {
                // Returns the affected-row count reported by the base helper for the caller's
                // statement, for example 3 after an UPDATE that matched three rows.
                returnInt = RunSqlRowsAffected(mySql, new SqlParameter[0]);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return returnInt;
        }

        /// <summary>
        /// 根据带参数的SQL语句返回DataSet
        /// </summary>
        public DataSet execSqlReturnDs(string mySql, SqlParameter[] parameters)
        {
            // Parameterised overload of execSqlReturnDs. It is null on SqlException, and the
            // parameters array is passed through untouched.
            DataSet myDs = null;
            try
            {
                // The caller supplies both the SQL and the parameters, which must match every
                // @name in the text. The table is again named "myTable".
                myDs = RunSqlReturnDs(mySql, parameters, "myTable");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return myDs;
        }

        /// <summary>
        /// 根据带参数的SQL语句执行非查询
        /// </summary>
        public int execSqlReturnInt(string mySql, SqlParameter[] parameters)
        {
            // Parameterised counterpart of execSqlReturnInt. It returns 0 on SqlException.
            int returnInt = 0;
            try
            {
                // The parameters are handed straight to the helper. Any exception other than
                // SqlException, for example from a malformed parameter, is not caught here.
                returnInt = RunSqlRowsAffected(mySql, parameters);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return returnInt;
        }

        /// <summary>
        /// 根据人员编号查找常用联系人(非共享)
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <returns>DataSet</returns>
        public DataSet GetContactMesByUserID(int userID)
        {
            // Left unassigned until the try finishes. The catch block sets it to null explicitly
            // so the return always has a value.
            DataSet dataSetNews;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@UserID", SqlDbType.Int, 4)
										  };
                // Returns only the user's private entries (IsPublic=0), newest first by the
                // identity column AutoID. Shared or public entries of the same user are excluded.
                string mySql = "SELECT * FROM EOffice_Contact WHERE UserID=@UserID AND  IsPublic=0 ORDER BY AutoID DESC";
                sqlParams[0].Value = userID;
                // The DataTable is named "EOffice_Contact", the same name the other contact
                // queries use, so one binding can serve all of them.
                dataSetNews = RunSqlReturnDs(mySql, sqlParams, "EOffice_Contact");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
                dataSetNews = null;
            }
            return dataSetNews;
        }

        /// <summary>
        /// 根据人员编号+Auto编号删除用户资料（非共享)
        /// </summary>
        /// <param name="autoID">用户编号</param>
        /// <returns>影响行数</returns>
        public int DelContactMesByUserID(int autoID)
        {
            // Remains 0 if the delete fails or if no row has that AutoID.
            int rowsAffected = 0;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
                // Matches on AutoID alone. The row is removed whichever user owns it, and the
                // userID in the method name plays no part.
                string mySql = "DELETE FROM EOffice_Contact WHERE AutoID=@AutoID";
                sqlParams[0].Value = autoID;
                rowsAffected = RunSqlRowsAffected(mySql, sqlParams);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 根据人员编号+搜索条件查找常用联系人(非共享)
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <param name="sName">搜索姓名</param>
        /// <param name="sDep">搜索部门</param>
        /// <returns>DataSet</returns>
        public DataSet GetContactMesBySearch(int userID, string sName, string sDep)
        {
            // Null on SqlException. Otherwise it holds whatever rows the stored procedure returns.
            DataSet dataSetNews = null;
            try
            {
                // The filtering on name and department happens inside
                // sp_EOffice_GetContactMesBySearch. This method only passes the user id and the
                // two search strings, each declared as VarChar(30).
                SqlParameter[] sqlParams ={								             
										  new SqlParameter("@UserID", SqlDbType.Int, 4),
                                          new SqlParameter("@SName", SqlDbType.VarChar, 30),
                                          new SqlParameter("@SDep", SqlDbType.VarChar, 30)
										  };
                sqlParams[0].Value = userID;
                sqlParams[1].Value = sName;
                sqlParams[2].Value = sDep;
                // Runs as a stored procedure, not as SQL text. The result table is named
                // "EOffice_Contact" to match GetContactMesByUserID.
                dataSetNews = RunProcedureReturnDs("sp_EOffice_GetContactMesBySearch", sqlParams, "EOffice_Contact");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dataSetNews;
        }

        /// <summary>
        /// 添加类型
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <param name="contactType">类型</param>
        /// <returns>影响行数</returns>
        public int AppendContactType(int userID, string contactType)
        {
            // The count comes from the procedure's execution. The procedure's own return value is
            // received but ignored.
            int rowsAffected = 0;
            try
            {
                SqlParameter[] sqlParams ={             
										  new SqlParameter("@UserID", SqlDbType.Int, 4),
										  new SqlParameter("@ContactType", SqlDbType.VarChar, 30)
										  };
                sqlParams[0].Value = userID;
                sqlParams[1].Value = contactType;
                int returnValue;
                // Inserts the type through sp_Resource_AppendContactType. Any duplicate-name rule
                // lives in the procedure, not here.
                rowsAffected = RunProcedureRowsAffected("sp_Resource_AppendContactType", sqlParams, out returnValue);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 删除类型
        /// </summary>
        /// <param name="autoID">类型编号</param>
        /// <returns>影响行数</returns>
        public int DelContactType(int autoID)
        {
            // Returns the rows affected by sp_Resource_DelContactType, or 0 on SqlException.
            int rowsAffected = 0;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
                sqlParams[0].Value = autoID;
                int returnValue;
                // Deletes the type by its AutoID through the procedure. Whatever happens to
                // contacts that still name this type is decided there.
                rowsAffected = RunProcedureRowsAffected("sp_Resource_DelContactType", sqlParams, out returnValue);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 根据人员编号，查找联系人类型
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <returns>DataSet</returns>
        public DataSet GetContactType(int userID)
        {
            // Null on SqlException. An empty DataSet means the user has no types.
            DataSet dataSetNews = null;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@UserID", SqlDbType.Int, 4)
										  };
                // Returns every type row owned by the user, in no stated order.
                // GetContactTypeByUserID below runs the same query.
                string mySql = "SELECT * FROM EOffice_ContactType WHERE UserID=@UserID";
                sqlParams[0].Value = userID;
                dataSetNews = RunSqlReturnDs(mySql, sqlParams, "EOffice_ContactType");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dataSetNews;
        }

        /// <summary>
        /// 根据联系人类型编号，获得类型名称
        /// </summary>
        /// <param name="autoID">类型编号</param>
        /// <returns>类型名称</returns>
        public string GetContactTypeByAutoID(int autoID)
        {
            SqlDataReader dr;
            // Starts as the empty string, which is what callers get when the AutoID is missing or
            // the query fails.
            string contactType = "";
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
                string mySql = "SELECT * FROM EOffice_ContactType WHERE AutoID=@AutoID";
                sqlParams[0].Value = autoID;
                // The reader is wrapped in using at once, so it is disposed after the single Read
                // whether or not a row was found.
                dr = RunSqlReturnDr(mySql, sqlParams);
                using (dr)
                {
                    // Only the first row is read. AutoID is expected to identify one type.
                    if (dr.Read())
                    {
                        // A direct cast: it works only when the ContactType column holds a string.
                        // A database NULL there raises InvalidCastException, which the
                        // SqlException catch does not handle.
                        contactType = (string)dr["ContactType"];
                    }
                }
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return contactType;
        }

        /// <summary>
        /// 更新联系人类型
        /// </summary>
        /// <param name="autoID">类型编号</param>
        /// <param name="contactType">类型名称</param>
        /// <returns>影响行数</returns>
        public int UpdateContactTypeByAutoID(int autoID, string contactType)
        {
            // Unlike the other update methods, this value is filled from the procedure's out
            // value, not from the helper's return value.
            int rowsAffected = 0;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4),						     
										  new SqlParameter("@ContactType", SqlDbType.VarChar, 30)
										  };
                sqlParams[0].Value = autoID;
                sqlParams[1].Value = contactType;

                // The helper's own return value is discarded. The caller receives whatever the
                // procedure sets as its return value, which is 0 if the call throws.
                RunProcedureRowsAffected("sp_Resource_UpdateContactTypeByAutoID", sqlParams, out rowsAffected);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 根据人员编号，查找联系人类型
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <returns>DataSet</returns>
        public DataSet GetContactTypeByUserID(int userID)
        {
            // Same query and table name as GetContactType. Both overloads return identical data
            // for the same user.
            DataSet dataSetNews = null;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@UserID", SqlDbType.Int, 4)
										  };
                // Unfiltered by type name and unordered. The caller gets every type row for the
                // user.
                string mySql = "SELECT * FROM EOffice_ContactType WHERE UserID=@UserID";
                sqlParams[0].Value = userID;
                dataSetNews = RunSqlReturnDs(mySql, sqlParams, "EOffice_ContactType");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dataSetNews;
        }

        /// <summary>
        /// 创建联系人
        /// </summary>
        /// <param name="belongsType">联系人类型</param>
        /// <param name="name">姓名</param>
        /// <param name="sex">性别</param>
        /// <param name="depName">单位名称</param>
        /// <param name="duty">职务</param>
        /// <param name="depAddress">单位地址</param>
        /// <param name="depZip">单位邮编</param>
        /// <param name="depPhone">单位电话</param>
        /// <param name="depFax">单位传真</param>
        /// <param name="familyAddress">家庭住址</param>
        /// <param name="familyzip">家庭邮编</param>
        /// <param name="familyPhone">家庭电话</param>
        /// <param name="mobilephone">手机</param>
        /// <param name="email">Email</param>
        /// <param name="others">其他地址</param>
        /// <param name="cMemo">备注</param>
        /// <param name="userID">人员编号</param>
        /// <param name="belongsDep">所属部门</param>
        /// <param name="isPublick">公共址簿（true公共、false私人）</param>
        /// <param name="isRelease">共享（true共享)</param>
        /// <returns>影响行数</returns> 
        public int CreateContacter(string belongsType, string name, string sex, string
			depName, string duty, string depAddress, string depZip, string
			depPhone, string depFax, string familyAddress, string familyzip,
			string familyPhone, string mobilephone, string email, string
			others,string cMemo, int userID, string belongsDep, byte isPublick,byte isRelease)
        {
            // Stays 0 when the insert raises a SqlException.
            int rowsAffected = 0;
            // Built outside the try, so an exception while creating or filling the parameters
            // reaches the caller instead of being logged. Each VarChar size here should match its
            // EOffice_Contact column.
            SqlParameter[] sqlParams ={								             
										  new SqlParameter("@BelongsType", SqlDbType.VarChar, 30),
                                          new SqlParameter("@Name", SqlDbType.VarChar, 20),
                                          new SqlParameter("@Sex", SqlDbType.VarChar, 2),
                                          new SqlParameter("@DepName", SqlDbType.VarChar, 30),
                                          new SqlParameter("@Duty", SqlDbType.VarChar, 20),
                                          new SqlParameter("@DepAddress", SqlDbType.VarChar, 50),
                                          new SqlParameter("@DepZip", SqlDbType.VarChar, 6),
                                          new SqlParameter("@DepPhone", SqlDbType.VarChar, 50),
                                          new SqlParameter("@DepFax", SqlDbType.VarChar, 50),
                                          new SqlParameter("@FamilyAddress", SqlDbType.VarChar, 50),
                                          new SqlParameter("@Familyzip", SqlDbType.VarChar, 6),
                                          new SqlParameter("@FamilyPhone", SqlDbType.VarChar, 50),
                                          new SqlParameter("@Mobilephone", SqlDbType.VarChar, 50),
                                          new SqlParameter("@Email", SqlDbType.VarChar, 50),
                                          new SqlParameter("@Others", SqlDbType.VarChar, 100),
                                          new SqlParameter("@CMemo", SqlDbType.VarChar, 100),
                                          new SqlParameter("@UserID", SqlDbType.Int, 4),
										  new SqlParameter("@belongsDep",SqlDbType.VarChar,20),
										  new SqlParameter("@IsPublic",SqlDbType.Bit,1),
										  new SqlParameter("@IsRelease",SqlDbType.Bit,1)
										  };
            // The indices must follow the declaration order above exactly. Swapping two entries
            // would store a value in the wrong column without any error.
            sqlParams[0].Value = belongsType;
            sqlParams[1].Value = name;
            sqlParams[2].Value = sex;
            sqlParams[3].Value = depName;
            sqlParams[4].Value = duty;
            sqlParams[5].Value = depAddress;
            sqlParams[6].Value = depZip;
            sqlParams[7].Value = depPhone;
            sqlParams[8].Value = depFax;
            sqlParams[9].Value = familyAddress;
            sqlParams[10].Value = familyzip;
            sqlParams[11].Value = familyPhone;
            sqlParams[12].Value = mobilephone;
            sqlParams[13].Value = email;
            sqlParams[14].Value = others;
            sqlParams[15].Value = cMemo;
            sqlParams[16].Value = userID;
            sqlParams[17].Value = belongsDep;
            // isPublick and isRelease arrive as bytes and are sent as Bit parameters. IsPublic=1
            // marks a department-public entry, and IsRelease marks a shared one, as read by
            // GetCommContactMes.
            sqlParams[18].Value = isPublick;
            sqlParams[19].Value = isRelease;

            // Column names and @names line up one to one. [Name] is bracketed because Name is a
            // reserved word in T-SQL.
            string mySql = "INSERT INTO EOffice_Contact (BelongsType,[Name],Sex,DepName,Duty,DepAddress,DepZip,DepPhone,DepFax,FamilyAddress,Familyzip,FamilyPhone,Mobilephone,Email,Others,CMemo,UserID,belongsDep,IsPublic,IsRelease) VALUES (@BelongsType,@Name,@Sex,@DepName,@Duty,@DepAddress,@DepZip,@DepPhone,@DepFax,@FamilyAddress,@Familyzip,@FamilyPhone,@Mobilephone,@Email,@Others,@CMemo,@UserID,@belongsDep,@IsPublic,@IsRelease)";
            try
            {
                // Returns 1 for a successful single-row insert, or 0 if the insert failed.
                rowsAffected = RunSqlRowsAffected(mySql, sqlParams);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 根据auto编号，获得联系人相关信息
        /// </summary>
        /// <param name="autoID">type编号</param>
        /// <returns>DataSqlDataReader</returns>
        public SqlDataReader GetContacterMes(int autoID)
        {
            // Null on failure. On success the reader is open and the caller must read and dispose
            // it.
            SqlDataReader drPrtInfo = null;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
                // Selects every column of the one contact with this AutoID, with no check on who
                // owns it.
                string mySql = "SELECT * FROM EOffice_Contact WHERE AutoID=@AutoID";
                sqlParams[0].Value = autoID;
                drPrtInfo = RunSqlReturnDr(mySql, sqlParams);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return drPrtInfo;
        }

        /// <summary>
        /// 查询从属于某部门的共享联系人信息
        /// </summary>
        /// <param name="dep">部门</param>
        /// <returns>DataSet</returns>
        public DataSet GetCommContactMes(string dep)
        {
            DataSet dataSetNews = null;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@Dep", SqlDbType.VarChar, 30)
										  };
                // Returns public entries of the given department together with shared entries of
                // any department. With dep "Sales", a public entry in "HR" is excluded, but a
                // shared one in "HR" is included.
                string mySql = "SELECT * FROM EOffice_Contact WHERE ((BelongsDep=@Dep AND IsPublic=1) OR (IsRelease=1)) ORDER BY AutoID DESC";
                sqlParams[0].Value = dep;
                dataSetNews = RunSqlReturnDs(mySql, sqlParams, "EOffice_Contact");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dataSetNews;
        }

        /// <summary>
        /// 根据搜索条件，查询从属于某部门的共享的联系人信息
        /// </summary>
        /// <param name="dep">部门</param>
        /// <param name="sName">搜索姓名</param>
        /// <param name="sDep">搜索部门</param>
        /// <returns>DataSet</returns>
        public DataSet GetCommContactMesBySearch(string dep, string sName, string sDep)
        {
            // Null on SqlException. The search itself runs inside the stored procedure.
            DataSet dataSetNews = null;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@Dep", SqlDbType.VarChar, 30),
                                          new SqlParameter("@SName", SqlDbType.VarChar, 30),
                                          new SqlParameter("@SDep", SqlDbType.VarChar, 30)
										  };
                sqlParams[0].Value = dep;
                sqlParams[1].Value = sName;
                sqlParams[2].Value = sDep;
                // Passes the department plus the two search strings to
                // sp_Resource_GetCommContactMesBySearch, which decides how they combine.
                dataSetNews = RunProcedureReturnDs("sp_Resource_GetCommContactMesBySearch", sqlParams, "EOffice_Contact");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dataSetNews;
        }

        /// <summary>
        /// 查询联系人是否共享
        /// </summary>
        /// <param name="autoID">联系人编号</param>
        /// <returns>布尔型</returns>
        public bool IsContacterRelease(int autoID)
        {
            SqlDataReader dr;
            // Default false is returned for a missing AutoID as well as for a SqlException.
            bool isRelease = false;
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
                // Reads a single bit column. SQL Server column names are usually case-insensitive,
                // so isRelease here and IsRelease elsewhere refer to the same column.
                string mySql = "SELECT isRelease FROM EOffice_Contact WHERE AutoID=@AutoID";
                sqlParams[0].Value = autoID;
                dr = RunSqlReturnDr(mySql, sqlParams);
                using (dr)
                {
                    if (dr.Read())
                    {
                        // The bit column maps to a bool. A NULL in it would make the cast throw,
                        // and that exception is not a SqlException.
                        isRelease = (bool)dr["isRelease"];
                    }
                }
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return isRelease;
        }
        /**
        * 共享人员通讯录
        * @param autoID 编号
        * @param bitType 共享标记
        * @return 布尔值
        */
        public bool ShareContacter(int autoID, byte bitType)
        {
            // Returns true whenever no SqlException occurs, including when no row has that AutoID,
            // because the row count is ignored.
            try
            {
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4),
                                          new SqlParameter("@BitType", SqlDbType.Bit,1)
										  };
                sqlParams[0].Value = autoID;
                sqlParams[1].Value = bitType;
                // Sets the shared flag to bitType. Passing 0 un-shares, so this one method both
                // shares and withdraws sharing.
                string mySql = "UPDATE EOffice_Contact SET isRelease=@BitType WHERE AutoID=@AutoID";
                this.RunSqlRowsAffected(mySql, sqlParams);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
                // A failed update is reported as false. That is the only signal a caller gets,
                // since the count is not returned.
                return false;
            }
            return true;
        }

        /**
		* 查询网站地址
		* @return dataSet
		*/ 
		public DataSet GetWebAddress()
		{
			// Null on SqlException.
			DataSet dataSetNews = null;		   
			try
			{	
				// Returns every shared web address, from all users, with no user filter.
				string mySql = "SELECT * FROM EOffice_WebAddress WHERE isRelease=1";					
				// Uses an empty IDataParameter array instead of SqlParameter, because the base
				// helper's parameter type is broad enough to take either.
				dataSetNews = RunSqlReturnDs(mySql,new IDataParameter[0],"EOffice_WebAddress");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSetNews;
		}

        /// <summary>
        /// 查询网站地址
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <returns>DataSet</returns>
		public DataSet GetWebAddress(int userID)
		{
			// Null on SqlException.
			DataSet dataSetNews = null;
			try
			{
				SqlParameter[] sqlParams ={
										  new SqlParameter("@UserID", SqlDbType.Int, 4)
										  };
				// Returns all of the user's own addresses, shared or not, but not other users'
				// shared ones.
				string mySql = "SELECT * FROM EOffice_WebAddress WHERE UserID=@UserID";
				sqlParams[0].Value = userID;	
				dataSetNews = RunSqlReturnDs(mySql,sqlParams,"EOffice_WebAddress");				
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSetNews;
		}

		/// <summary>
		/// The filtering by web type and selection type is done by sp_Resource_GetFlWebAddress.
		/// Both strings are passed as VarChar(10).
		/// </summary>
		public DataSet GetWebAddress(int userID,string webType,string selType)
		{
			// Null on SqlException, otherwise the procedure's result under the table name
			// "EOffice_WebAddress".
			DataSet dataSetNews = null;
			try
			{
				SqlParameter[] sqlParams ={
										  new SqlParameter("@UserID", SqlDbType.Int, 4),
										  new SqlParameter("@WebType", SqlDbType.VarChar,10),
										  new SqlParameter("@SelType", SqlDbType.VarChar,10)
										  };
				sqlParams[0].Value = userID;	
				sqlParams[1].Value = webType;
				sqlParams[2].Value = selType;			
				// The three values go to the procedure in the order UserID, WebType, SelType.
				dataSetNews = RunProcedureReturnDs("sp_Resource_GetFlWebAddress",sqlParams,"EOffice_WebAddress");				
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSetNews;
		}
		
		/// <summary>
		/// Runs whatever SQL text it is given, with no parameters. The result is always named
		/// "EOffice_WebAddress", whatever table the text reads.
		/// </summary>
		public DataSet GetWebAddress(string mySql)
		{
			DataSet dataSetNews = null;
			try
			{
				// Same path as execSqlReturnDs, differing only in the table name given to the
				// result.
				dataSetNews = RunSqlReturnDs(mySql,new SqlParameter[0],"EOffice_WebAddress");				
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSetNews;
		}

        /// <summary>
        /// 插入网址
        /// </summary>
        /// <param name="userID">人员编号</param>
        /// <param name="webAddress">网址</param>
        /// <param name="webName">网站名称</param>
        /// <param name="sType">类型</param>
        /// <returns>影响行数</returns>
		public int InsertWebAddress(int userID,string webAddress,string
			webName,string sType)
		{
			// 0 on failure, 1 on a successful insert.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={
										  new SqlParameter("@UserID", SqlDbType.Int, 4),
										  new SqlParameter("@WebAddress", SqlDbType.VarChar, 100),
										  new SqlParameter("@WebName", SqlDbType.VarChar, 100),
										  new SqlParameter("@sType", SqlDbType.VarChar,20)
										  };
				sqlParams[0].Value = userID;	
				sqlParams[1].Value = webAddress;								
				sqlParams[2].Value = webName;						
				sqlParams[3].Value = sType;
				// New addresses always start unshared (isRelease=0). Sharing is a separate later
				// call to ShareWebAddress.
				string mySql = "INSERT INTO EOffice_WebAddress (UserID,WebAddress,WebName,sType,isRelease) VALUES (@UserID,@WebAddress,@WebName,@sType,0)";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);	
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}	
		
        /// <summary>
        /// 检查是否为共享
        /// </summary>
        /// <param name="autoID">网站编号</param>
        /// <returns>是否共享true/false</returns>
		public bool IsRelease(int autoID)
		{
			SqlDataReader dr;
			// False both when the address does not exist and when the query fails.
			bool isRelease = false;	  
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
				// Reads from EOffice_WebAddress. IsContacterRelease is the same check against
				// EOffice_Contact.
				string mySql = "SELECT isRelease FROM EOffice_WebAddress WHERE AutoID=@AutoID";
				sqlParams[0].Value = autoID;
				dr = RunSqlReturnDr(mySql,sqlParams);
				using(dr)
				{
					if(dr.Read())
					{
						// The bit maps to a bool. Only the first matching row is read before the
						// using block disposes the reader.
						isRelease = (bool)dr["isRelease"];
					}
				}
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
				// Sets the flag to false again so that a failure cannot report a stale value.
				isRelease = false;
			}
			return isRelease;
		}	
	
       
        /// <summary>
        /// 共享网址
        /// </summary>
        /// <param name="autoID">网站编号</param>
        /// <param name="bitType">是否共享true/false</param>
        /// <returns>影响行数</returns>
		public int ShareWebAddress(int autoID,byte bitType)
		{
			// Unlike ShareContacter, this returns the affected-row count. 0 means either no such
			// AutoID or a failure.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4),
										  new SqlParameter("@BitType", SqlDbType.Bit,1)
										  };
				sqlParams[0].Value = autoID;
				sqlParams[1].Value = bitType;
				// bitType 1 shares the address and 0 withdraws it. Shared rows then appear in the
				// parameterless GetWebAddress.
				string mySql = "UPDATE EOffice_WebAddress SET isRelease=@BitType WHERE AutoID=@AutoID";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);	
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}		
	

        /// <summary>
        /// 删除网址
        /// </summary>
        /// <param name="autoID">网站编号</param>
        /// <returns>影响行数</returns>
		public int DelWebAddress(int autoID)
		{
			// 0 when no row had this AutoID or the delete failed.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
				// Deletes by AutoID only, with no owner check.
				string mySql = "DELETE FROM EOffice_WebAddress WHERE AutoID=@AutoID";
				sqlParams[0].Value = autoID;
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}

        /// <summary>
        /// 查询某部门所有信息（共享信息的管理）
        /// </summary>
        /// <param name="dept">某部门名称</param>
        /// <returns>DataSet</returns>
        public DataSet GetCommContactMesByManage(string dept)
        {
            // Null on SqlException.
            DataSet ds = null;
            try
            {
                SqlParameter[] para ={ new SqlParameter("@Dept",SqlDbType.VarChar,30)};
                // Returns every entry of the department regardless of IsPublic and IsRelease,
                // newest first. This is the management view, unlike the filtered
                // GetCommContactMes.
                string mySql = "SELECT * FROM EOffice_Contact WHERE BelongsDep=@Dept ORDER BY AutoID DESC";
                para[0].Value = dept;
                ds = RunSqlReturnDs(mySql, para, "EOffice_Contact");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return ds;
        }

        /// <summary>
        ///  更新联系人
        /// </summary>
        /// <param name="belongsType">联系人类型</param>
        /// <param name="name">姓名</param>
        /// <param name="sex">性别</param>
        /// <param name="depName">单位名称</param>
        /// <param name="duty">职务</param>
        /// <param name="depAddress">单位地址</param>
        /// <param name="depZip">单位邮编</param>
        /// <param name="depPhone">单位电话</param>
        /// <param name="depFax">单位传真</param>
        /// <param name="familyAddress">家庭住址</param>
        /// <param name="familyzip">家庭邮编</param>
        /// <param name="familyPhone">家庭电话</param>
        /// <param name="mobilephone">手机</param>
        /// <param name="email">Email</param>
        /// <param name="others">其他地址</param>
        /// <param name="cMemo">备注</param>
        /// <param name="userID">人员编号</param>
        /// <param name="belongsDep">所属部门</param>
        /// <param name="isPublick">公共址簿（true公共、false私人）</param>
        /// <param name="isRelease">共享（true共享)</param>
        /// <param name="autoID">联系人编号</param>
        /// <returns>影响行数</returns>
		public int UpdateContacter(string belongsType, string name, string sex, string
			depName, string duty, string depAddress, string depZip, string
			depPhone, string depFax, string familyAddress, string familyzip,
			string familyPhone, string mobilephone, string email, string
			others,string cMemo, int userID, string belongsDep, byte isPublick,byte isRelease,int autoID)
		{
			// Stays 0 if the update fails or no row has the AutoID.
			int rowsAffected = 0;
			// Same twenty columns as CreateContacter, plus @AutoID last for the WHERE clause.
			// These are built outside the try as well.
			SqlParameter[] sqlParams ={								             
										  new SqlParameter("@BelongsType", SqlDbType.VarChar, 30),
										  new SqlParameter("@Name", SqlDbType.VarChar, 20),
                                          new SqlParameter("@Sex", SqlDbType.VarChar, 2),
										  new SqlParameter("@DepName", SqlDbType.VarChar, 30),
										  new SqlParameter("@Duty", SqlDbType.VarChar, 20),
										  new SqlParameter("@DepAddress", SqlDbType.VarChar, 50),
										  new SqlParameter("@DepZip", SqlDbType.VarChar, 6),
										  new SqlParameter("@DepPhone", SqlDbType.VarChar, 50),
										  new SqlParameter("@DepFax", SqlDbType.VarChar, 50),
										  new SqlParameter("@FamilyAddress", SqlDbType.VarChar, 50),
										  new SqlParameter("@Familyzip", SqlDbType.VarChar, 6),
										  new SqlParameter("@FamilyPhone", SqlDbType.VarChar, 50),
										  new SqlParameter("@Mobilephone", SqlDbType.VarChar, 50),
										  new SqlParameter("@Email", SqlDbType.VarChar, 50),
										  new SqlParameter("@Others", SqlDbType.VarChar, 100),
										  new SqlParameter("@CMemo", SqlDbType.VarChar, 100),
										  new SqlParameter("@UserID", SqlDbType.Int, 4),
										  new SqlParameter("@belongsDep",SqlDbType.VarChar,20),
										  new SqlParameter("@IsPublic",SqlDbType.Bit,1),
										  new SqlParameter("@IsRelease",SqlDbType.Bit,1),
										  new SqlParameter("@AutoID",SqlDbType.Int,4)
										  };
			// Each index matches the declaration position above. @AutoID must stay at index 20.
			sqlParams[0].Value = belongsType;
			sqlParams[1].Value = name;
            sqlParams[2].Value = sex;
			sqlParams[3].Value = depName;
			sqlParams[4].Value = duty;
			sqlParams[5].Value = depAddress;
			sqlParams[6].Value = depZip;
			sqlParams[7].Value = depPhone;
			sqlParams[8].Value = depFax;
			sqlParams[9].Value = familyAddress;
			sqlParams[10].Value = familyzip;
			sqlParams[11].Value = familyPhone;
			sqlParams[12].Value = mobilephone;
			sqlParams[13].Value = email;
			sqlParams[14].Value = others;
			sqlParams[15].Value = cMemo;
			sqlParams[16].Value = userID;	
			sqlParams[17].Value = belongsDep;
			sqlParams[18].Value = isPublick;
			sqlParams[19].Value = isRelease;
			sqlParams[20].Value = autoID;
			// Overwrites every column, including UserID, so callers must pass the full current
			// record. Any field sent empty replaces the stored value.
			string mySql = "UPDATE EOffice_Contact SET  BelongsType=@BelongsType,[Name]=@Name,Sex=@Sex,DepName=@DepName,Duty=@Duty,DepAddress=@DepAddress,DepZip=@DepZip,DepPhone=@DepPhone,DepFax=@DepFax,FamilyAddress=@FamilyAddress,Familyzip=@Familyzip,FamilyPhone=@FamilyPhone,Mobilephone=@Mobilephone,Email=@Email,Others=@Others,CMemo=@CMemo,UserID=@UserID,belongsDep=@belongsDep,IsPublic=@IsPublic,IsRelease=@IsRelease WHERE AutoID=@AutoID";
			try
			{
				// Returns 1 when the contact with that AutoID was updated.
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);				
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());				
			}
			return rowsAffected;
		}
		
        /// <summary>
        /// 根据Auto编号，获得人员编号
        /// </summary>
        /// <param name="autoID">autoID</param>
        /// <returns>SqlDataReader</returns>
		public SqlDataReader GetUserIDByAutoID(int autoID)
		{
			// Null on failure, and set to null again in the catch block.
			SqlDataReader drUserID = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
				// Returns the owner's UserID as an open reader. The caller reads it, for example
				// to compare it with the signed-in user, and then disposes the reader.
				string mySql = "SELECT UserID FROM EOffice_Contact WHERE AutoID=@AutoID";
				sqlParams[0].Value = autoID;
				drUserID = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
				drUserID = null;
			}
			return drUserID;
		}
		/// <summary>
		/// 内部资源类
		/// </summary>
		/// <returns>num</returns>
		public int InsertResourceType(string className,int parentId,string units)
		{
			// 0 on failure, 1 when the category row is inserted.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={
										  new SqlParameter("@ClassName", SqlDbType.VarChar,30),
										  new SqlParameter("@ParentID",SqlDbType.Int,4),
										  new SqlParameter("@Units",SqlDbType.VarChar,50)
										  };
				sqlParams[0].Value = className;	
				sqlParams[1].Value = parentId;		
				sqlParams[2].Value= units;
				// The identity or ChildID of the new row is not returned. Callers look it up
				// afterwards, for example with IsHaveClassName.
				string mySql = "INSERT INTO Resource_Type (ClassName,ParentID,Units) VALUES (@ClassName,@ParentID,@Units)";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);	
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}	

		/// <summary>
		/// 判断是否已经存在当前分类
		/// </summary>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader IsHaveClassName(string className,string units,int parentID)
		{
			// Null on failure. Otherwise it is an open reader whose first Read tells the caller
			// whether the category exists.
			SqlDataReader drChildID = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ClassName", SqlDbType.VarChar, 30),
										  new SqlParameter("@Units", SqlDbType.VarChar, 50),
										  new SqlParameter("@ParentID", SqlDbType.Int, 4)
										  };
				// A category counts as existing only when all three of name, unit and parent
				// match. The same name under a different parent is a different category.
				string mySql = "SELECT ChildID FROM Resource_Type WHERE ClassName=@ClassName AND Units=@Units AND ParentID=@ParentID";
				sqlParams[0].Value = className;	
				sqlParams[1].Value= units;
				sqlParams[2].Value = parentID;					
				drChildID = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return drChildID;

		}
		/// <summary>
		/// 判断是否已经存在当前父类分类
		/// </summary>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader IsHaveParentClassName(string className,string units)
		{
			// Null on failure, or an open reader over matching rows.
			SqlDataReader drChildID = null;
			try
			{
                SqlParameter[] sqlParams ={        
										  new SqlParameter("@ClassName", SqlDbType.VarChar, 30),
										  new SqlParameter("@Units", SqlDbType.VarChar, 50)
										  };
				// Unlike IsHaveClassName, the parent is not checked. A name used at any level of
				// the unit's tree counts as a match.
				string mySql = "SELECT ChildID FROM Resource_Type WHERE ClassName=@ClassName AND Units=@Units";
				sqlParams[0].Value = className;	
				sqlParams[1].Value= units;					
				drChildID = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return drChildID;
		
		}

		/// <summary>
		/// 获得所有父类最大的ParentID
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetOneClassMaxParentID()
		{
			// Null on SqlException.
			DataSet ds = null;
			try
			{								
				// Only rows whose ChildID equals their ParentID are considered. The single result
				// row holds their largest ParentID, or NULL when no row qualifies, because MAX
				// with no input yields NULL.
				string mySql = ("SELECT Max(ParentID) FROM Resource_Type WHERE ChildID=ParentID");
				// The unnamed aggregate column is read by position. The table is named
				// "GetOneClassMaxParentID".
				ds = RunSqlReturnDs(mySql,new SqlParameter[0],"GetOneClassMaxParentID");				
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return ds;
		}

        /// <summary>
        /// 根据节点编号以及字段获得类名
        /// </summary>
        /// <param name="nodeID">节点编号</param>
        /// <param name="fieldName">字段名</param>
        /// <returns>SqlDataReader</returns>
		public SqlDataReader GetClassName(int nodeID,string fieldName)
		{
			// The column to match is chosen by the caller, so it cannot be a parameter. It is
			// wrapped in brackets with each ] doubled, so "a]b" becomes [a]]b]. A null fieldName
			// becomes [], which SQL Server rejects and the catch block logs.
			string mySql = "SELECT ClassName FROM Resource_Type WHERE ["+ (fieldName ?? "").Replace("]", "]]") + "]=@NodeID";
			// Null on failure, including when the quoted column name does not exist.
			SqlDataReader getDr = null;
			try
			{
				SqlParameter[] sqlParams ={        
                                             new SqlParameter("@NodeID", SqlDbType.Int, 4)
											  };
				// The value compared with the chosen column is always the integer nodeID, so the
				// column must be numeric.
				sqlParams[0].Value = nodeID;
				getDr = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return getDr;
		}

		/// <summary>
		/// 根据父节点编号获得子类的最大ChildID
		/// </summary>
		/// <param name="parentID">父节点编号</param>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetMaxChildID(int parentID)
		{
			// Null on failure.
			SqlDataReader drChildID = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ParentID", SqlDbType.Int, 4)
										  };
				// MAX always yields exactly one row. Its ChildID is DBNull when the parent has no
				// children, so callers must check for DBNull before converting.
				string mySql = "SELECT Max(ChildID) AS ChildID FROM Resource_Type WHERE ParentID=@ParentID";
				sqlParams[0].Value = parentID;
				drChildID = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
			    SetError(ex.ToString());
			}
			return drChildID;
		}

		/// <summary>
		/// 查询所有父类以及父类ID
		/// </summary>
		/// <param name="units">单位</param>
		/// <returns>DataSet</returns>
		public DataSet GetOneClass(string units)
		{
			// Null on SqlException.
			DataSet dataSet = null;
			try
			{
				SqlParameter[] sqlParams ={        
										                    new SqlParameter("@Units", SqlDbType.VarChar, 50)
										                  };
                sqlParams[0].Value = units;

				// ParentID=0 marks top-level categories. Only name and ParentID are returned, so
				// the ParentID column is always 0 in this result.
				string mySql = ("SELECT ClassName,ParentID FROM Resource_Type WHERE ParentID=0 AND Units=@Units");
				dataSet = RunSqlReturnDs(mySql,sqlParams,"GetOneClass");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSet;
		}

        /// <summary>
        /// 根据组织机构信息
        /// </summary>
        /// <param name="units">组织机构信息</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetShowClass(string units)
        {
            // Null on failure. This method catches every Exception, not only SqlException.
            SqlDataReader drShowClass = null;
            try
            {
                SqlParameter[] sqlParams ={        
                                                        new SqlParameter("@Units", SqlDbType.VarChar, 50)
                                                        };
                sqlParams[0].Value = units;

                // Same top-level filter as GetOneClass, but all columns come back as a reader.
                string mySql = " SELECT * FROM Resource_Type WHERE (ParentID=0) AND (Units=@Units)";
                drShowClass = RunSqlReturnDr(mySql, sqlParams);
            }
            catch (Exception ex)
            {
                SetError(ex.ToString());
            }
            return drShowClass;
        }
		/// <summary>
		/// 根据父类，查找子类
		/// </summary>
		/// <param name="classParentID">父类编号</param>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetChildClass(int classParentID)
		{
			// The parameters are built before the try. Only the procedure call is guarded, and any
			// Exception there is logged.
			SqlDataReader drReader = null;
			SqlParameter[] sqlParams ={        
										new SqlParameter("@ParentID", SqlDbType.Int, 4)
									  };
			sqlParams[0].Value = classParentID;
			try
			{

				// Child lookup is done by sp_Resource_GetChildClass. The reader stays open for the
				// caller to dispose.
				drReader = RunProcedureReturnDr("sp_Resource_GetChildClass",sqlParams);
			}
			catch(Exception ex)
			{
				SetError(ex.ToString());
			}
			return drReader;
		}
		/// <summary>
		/// 查询父节点并获取父节点编号
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetTwoClass(int parentID)
		{
			// Null on SqlException.
			DataSet dataSet=null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ParentID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = parentID;
				// Both conditions apply to ParentID, so rows come back only when parentID is 0.
				// For example, 0 returns the top-level categories, and 5 returns an empty table.
				string mySql = ("SELECT ClassName,ChildID,ParentID FROM Resource_Type WHERE ParentID=@ParentID AND ParentID=0");
				dataSet = RunSqlReturnDs(mySql,sqlParams,"GetTwoClass");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSet;
		}
		/// <summary>
		/// 查询子节点并获取父节点编号
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetThreeClass(int parentID)
		{
			// Null on SqlException.
			DataSet dataSet=null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ParentID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = parentID;
				// Returns the direct children of parentID, with all columns. The table is named
				// "GetTwoClass", so callers find it under that name, not a name of its own.
				string mySql = ("SELECT * FROM Resource_Type WHERE ParentID=@ParentID");
				dataSet = RunSqlReturnDs(mySql,sqlParams,"GetTwoClass");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSet;
		}
		/// <summary>
		/// 更新资源公告分类
		/// </summary>
		/// <param name="className">分类名称</param>
		/// <param name="classChildID">分类编号</param>
		/// <returns>影响行数</returns>
		public int UpdataClass(string className,int classChildID)
		{
			// 0 on failure, or when no category has that ChildID.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={       
										  new SqlParameter("@ClassName", SqlDbType.VarChar, 30),
										  new SqlParameter("@ChildID",SqlDbType.Int,4)
										  };

				sqlParams[0].Value = className;	
				sqlParams[1].Value = classChildID;		
				// Only the name changes. ParentID and Units stay as they were, so the node keeps
				// its place in the tree.
				string mySql = "UPDATE Resource_Type SET ClassName=@ClassName WHERE ChildID=@ChildID";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);	
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}
		
		/// <summary>
		/// 深度删除资源公告类型
		/// </summary>
		/// <returns>num</returns>
		public int DelTreeNodes(int childID)
		{
			// 0 on failure. Otherwise it is the row count reported for sp_Resource_DelTreeNodes.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ChildID", SqlDbType.Int, 4)						     										 
										  };
				sqlParams[0].Value = childID;					
				int returnValue;
				// The recursive removal of descendants is done by the procedure. Its return value
				// is read but not used.
				rowsAffected = RunProcedureRowsAffected("sp_Resource_DelTreeNodes",sqlParams,out returnValue);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}

		/// <summary>
		/// 插入资源公告操作
		/// </summary>
		/// <returns>num</returns>
		public int InsertResourceMes(string title, string summary, string content, int childClass, string units,string receiverIDs,string releaseName,int userID)
		{
			// 0 on failure.
			int rowsAffected = 0;
			try
			{	
				// Content is declared as Text with no size, so long bodies are not limited here.
				// ReceiverIDs can hold up to 8000 characters.
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@Title", SqlDbType.VarChar, 300),
										  new SqlParameter("@Summary", SqlDbType.VarChar, 300),
										  new SqlParameter("@Content", SqlDbType.Text), 
										  new SqlParameter("@InDate", SqlDbType.DateTime, 8),
										  new SqlParameter("@ChildClass", SqlDbType.Int, 4),
										  new SqlParameter("@Units", SqlDbType.VarChar, 50),
										  new SqlParameter("@ReceiverIDs",SqlDbType.VarChar,8000),
										  new SqlParameter("@ReleaseName",SqlDbType.VarChar,20),
										  new SqlParameter("@UserID",SqlDbType.Int,4)
										 };

				sqlParams[0].Value = title;	
				sqlParams[1].Value = summary;		
				sqlParams[2].Value= content;										 
				// InDate is the server's local clock at the moment of the call, not a value from
				// the caller.
				sqlParams[3].Value = DateTime.Now;	
				sqlParams[4].Value= childClass;	
				sqlParams[5].Value = units;
				sqlParams[6].Value = receiverIDs;
				sqlParams[7].Value = releaseName;
				sqlParams[8].Value = userID;
				int returnValue;
				// The insert goes through sp_Resource_Insert, which receives UserID as the last
				// parameter. The new notice's AutoID is not returned.
				rowsAffected = RunProcedureRowsAffected("sp_Resource_Insert",sqlParams,out returnValue);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}
		
		/// <summary>
		/// 根据子节点，查找父节点
		/// </summary>
		/// <param name="childID">子节点编号</param>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetParentID(int childID)
		{
			// Null on failure.
			SqlDataReader drParentID = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ChildID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = childID;	
				// Returns the parent id and the node's own name. Callers can walk up the tree by
				// calling this again with the ParentID until it is 0.
				string mySql = "SELECT ParentID,ClassName FROM Resource_Type WHERE ChildID=@ChildID";
				drParentID = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return drParentID;
		}
	
		/// <summary>
		/// 查询父节点是否有子节点
		/// </summary>
		/// <param name="parentID">父节点编号</param>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetChildID(int parentID)
		{
			// Null on failure.
			SqlDataReader drChildID = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ParentID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = parentID;	
				// The extra ParentID<>0 condition means that passing 0 always yields no rows.
				// Top-level nodes are not reported as children of 0 here.
				string mySql = "SELECT ChildID FROM Resource_Type WHERE ParentID=@ParentID AND ParentID<>0";
				drChildID = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return drChildID;
		}
		/// <summary>
		/// 根据编号获取资源公告文章
		/// </summary>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetResourceMesByAutoID(int autoid)
		{
			// Null on failure, or an open reader over the notice row.
			SqlDataReader drNewsInfo = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = autoid;	
				// Reads the whole notice, including Content, by its AutoID.
				string mySql = "SELECT * FROM Resource_Details WHERE AutoID=@AutoID";
				drNewsInfo = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return drNewsInfo;
		}
		/// <summary>
		/// 获取树形节点
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetTreeNode(int parentID,string units)
		{
			// Null on SqlException.
			DataSet ds=null;
			try
			{
				SqlParameter[] sqlParams ={ 
											  new SqlParameter("@ParentID", SqlDbType.Int, 4),
											  new SqlParameter("@Units", SqlDbType.VarChar,30)
										  };
				sqlParams[0].Value = parentID;	
				sqlParams[1].Value = units;		
				// Returns the direct children of parentID within one unit. Units is VarChar(30)
				// here but VarChar(50) in other methods.
				string mySql = "SELECT * FROM Resource_Type WHERE ParentID=@ParentID AND Units=@Units";
				ds = RunSqlReturnDs(mySql,sqlParams,"GetTreeNode");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return ds;
		}

        /// <summary>
        /// 根据类型编号+单位返回DataSet
        /// </summary>
        /// <param name="parentID">子类型编号</param>
        /// <param name="units">单位</param>
        /// <param name="userID">人员编号</param>
        /// <returns>DataSet</returns>
		public DataSet GetTreeNode(int parentID,string units,int userID)
		{
			// Null on SqlException.
			DataSet ds=null;
			try
			{
				SqlParameter[] sqlParams ={ 
											  new SqlParameter("@ParentID", SqlDbType.Int, 4),
											  new SqlParameter("@Units", SqlDbType.VarChar,30),
											  new SqlParameter("@UserID", SqlDbType.Int,4)
										  };
				sqlParams[0].Value = parentID;	
				sqlParams[1].Value = units;		
				sqlParams[2].Value = userID;
				// Narrows GetTreeNode to categories that Resource_Users links to this user. A
				// category with no row for the user is hidden even if it exists.
				string mySql = "SELECT * FROM Resource_Type WHERE ParentID=@ParentID AND Units=@Units AND ChildID IN (SELECT ChildID FROM Resource_Users WHERE UserID=@UserID)";
				ds = RunSqlReturnDs(mySql,sqlParams,"GetTreeNode");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return ds;
		}



		/// <summary>
		/// 删除资源公告
		/// </summary>
		/// <returns>影响行数</returns>
		public int DelResourceMes(int autoID)
		{
			// 0 on failure, or when no notice had that AutoID.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@AutoID",SqlDbType.Int,4)
										  };
				sqlParams[0].Value = autoID;
				// Removes only the notice row. Attachments and replies are removed by
				// DelAttachFile and by other code respectively.
				string mySql ="DELETE FROM Resource_Details WHERE AutoID=@AutoID";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}
		/// <summary>
		/// 更新资源公告
		/// </summary>
		/// <returns>影响行数</returns>
		public int UpdateResourceMes(int autoID, string title, string summary, string content, int childClass, string units,string receiverIDs,string releaseName)
		{
			// 0 on failure.
			int rowsAffected = 0;
			try
			{

				SqlParameter[] sqlParams ={        
										  new SqlParameter("@Title", SqlDbType.VarChar, 300),
										  new SqlParameter("@Summary", SqlDbType.VarChar, 300),
										  new SqlParameter("@Content", SqlDbType.Text), 
										  new SqlParameter("@InDate", SqlDbType.DateTime, 8),
										  new SqlParameter("@ChildClass", SqlDbType.Int, 4),
										  new SqlParameter("@Units", SqlDbType.VarChar, 50),
										  new SqlParameter("@ReceiverIDs",SqlDbType.VarChar,8000),
										  new SqlParameter("@ReleaseName",SqlDbType.VarChar,20),
										  new SqlParameter("@AutoID", SqlDbType.Int, 4)
										 };
				sqlParams[0].Value = title;	
				sqlParams[1].Value = summary;		
				sqlParams[2].Value = content;										 
				// InDate is reset to the current time on every update, so the stored date is that
				// of the last edit, not the first publication.
				sqlParams[3].Value = DateTime.Now;	
				sqlParams[4].Value = childClass;	
				sqlParams[5].Value = units;
				sqlParams[6].Value = receiverIDs;
				sqlParams[7].Value = releaseName;
				// @AutoID is last in the array but is used only in the WHERE clause, so its
				// position does not affect the SET list.
				sqlParams[8].Value = autoID;
				// UserID is not in the SET list, so the author recorded at insert stays unchanged.
				string mySql = "UPDATE Resource_Details SET Title=@Title,Summary=@Summary,Content=@Content,InDate=@InDate,ChildClass=@ChildClass,Units=@Units,ReceiverIDs=@ReceiverIDs,ReleaseName=@ReleaseName WHERE AutoID=@AutoID"; 
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);
			
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}

		/// <summary>
		/// 添加附件
		/// </summary>
	    public void AttSend(int resourceID,string fileName,int fileSize,string fileVisualPath,string fileAuthor)
		{
			// Returns nothing and catches every Exception, so the caller cannot learn that an
			// attachment failed to save.
			try
			{
				SqlParameter[] sqlParams ={   
										  new SqlParameter("@ResourceID",SqlDbType.Int,4),
										  new SqlParameter("@FileName",SqlDbType.VarChar,300),
										  new SqlParameter("@FileSize",SqlDbType.Int,4),
										  new SqlParameter("@FileVisualPath",SqlDbType.VarChar,255),
                                          new SqlParameter("@FileAuthor", SqlDbType.VarChar, 20)
										  };
				sqlParams[0].Value = resourceID;
				sqlParams[1].Value = fileName;
				sqlParams[2].Value = fileSize;
				sqlParams[3].Value = fileVisualPath;
				sqlParams[4].Value = fileAuthor;
				// FileVisualPath stores the caller's path string as given. The file itself is
				// written elsewhere.
				string mySql = "INSERT INTO Resource_AttachFiles (ResourceID,FileName,FileSize,FileVisualPath,FileAuthor) VALUES (@ResourceID,@FileName,@FileSize,@FileVisualPath,@FileAuthor)";
				RunSqlRowsAffected(mySql,sqlParams);
			}
			catch(Exception ex)
			{
				SetError(ex.ToString());
			}
		}

		/// <summary>
		/// 查询附件
		/// </summary>
		/// <returns>SqlDataReader</returns>
	    public SqlDataReader GetResourceAttachFile(int resourceID)
		{
			// Null on failure, or an open reader over every attachment of the notice.
			SqlDataReader drFileNews = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ResourceID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = resourceID;
				string mySql = "SELECT * FROM Resource_AttachFiles WHERE ResourceID=@ResourceID";
				drFileNews = RunSqlReturnDr(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return drFileNews;
		}
		/// <summary>
		/// 删除附件
		/// </summary>
		/// <returns>影响行数</returns>
	    public int DelAttachFile(int resourceID)
		{
			// 0 on failure. Otherwise it is the number of attachments removed.
			int rowsAffected = 0;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ResourceID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = resourceID;
				// Deletes all attachment rows of the notice at once. There is no way to remove a
				// single file.
				string mySql = "DELETE FROM Resource_AttachFiles WHERE ResourceID=@ResourceID";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;	
		}

        /// <summary>
        /// 回复查询
        /// </summary>
        /// <param name="resourceID">资源编号</param>
        /// <returns>DataSet</returns>
		public DataSet GetResourceReplayMes(int resourceID)
		{
			// Null on SqlException.
			DataSet dataSetNews = null;
			try
			{
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ResourceID", SqlDbType.Int, 4)
										  };
				sqlParams[0].Value = resourceID;
				// Returns every reply of the notice in no stated order, in a table named
				// "GetResourceReplayMes".
				string mySql = "SELECT * FROM Resource_Replay WHERE ResourceID=@ResourceID";
				dataSetNews = RunSqlReturnDs(mySql,sqlParams,"GetResourceReplayMes");
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return dataSetNews;	
		}

        /// <summary>
        /// 插入回复
        /// </summary>
        /// <param name="resourceID">资源编号</param>
        /// <param name="nickName">昵称</param>
        /// <param name="content">内容</param>
        /// <returns>影响行数</returns>
		public int insertResourceMes(int resourceID,string nickName,string content)
		{
			// Differs from InsertResourceMes only by case and writes a reply, not a notice. It
			// returns 1 on success and 0 on failure.
			int rowsAffected = 0;
			try
			{	
				SqlParameter[] sqlParams ={        
										  new SqlParameter("@ResourceID", SqlDbType.Int, 4),
										  new SqlParameter("@NickName", SqlDbType.VarChar, 30),
										  new SqlParameter("@Content", SqlDbType.Text), 
										  new SqlParameter("@InDate", SqlDbType.DateTime, 8)									  
										 };

				sqlParams[0].Value = resourceID;	
				sqlParams[1].Value = nickName;		
				sqlParams[2].Value= content;										 
				// The reply time is taken from the server clock, as with notices.
				sqlParams[3].Value = DateTime.Now;
				string mySql = "INSERT INTO Resource_Replay (ResourceID,NickName,Content,InDate) VALUES (@ResourceID,@NickName,@Content,@InDate)";
				rowsAffected = RunSqlRowsAffected(mySql,sqlParams);
			}
			catch(SqlException ex)
			{
				SetError(ex.ToString());
			}
			return rowsAffected;
		}




	}
}
