/*
 * Reads and writes the Accounts_Users table, and for one permission check also the role tables.
 * Each public method builds a typed SqlParameter array, sets its values by index, and passes a
 * fixed SQL statement or stored-procedure name to one of the inherited Run helpers. Every call
 * sits in a try block that catches only SqlException, logs it through SetError and falls back to a
 * default, so 0, null or "" can mean either "no match" or "database error". Single-value lookups
 * read the first row and close their reader in finally, while methods returning a SqlDataReader
 * hand it over still open. The class declares no fields of its own, so calls need no particular
 * order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.DBUtility;
using EOffice.IAccountsDAL;

namespace EOffice.AccountsDAL
{
    /// <summary>
    /// 帐号管理模块中与用户信息数据表Accounts_Users相关的数据操作类，该类继承DbObject。
    /// </summary>
    public class User : DbObject, IUser
    {
        /// <summary>
        /// The connection string goes straight to the DbObject constructor; nothing else is stored
        /// here, so every method relies on the base class for its connection.
        /// </summary>
        public User(string newConnectionString) : base(newConnectionString) 
        {
        }

        /// <summary>
        /// 将错误日志信息保存到指定的日志文件中
        /// </summary>
        /// <param name="ex">错误信息</param>
        public void SetError(string ex)
        {
            // A new Error object is created for every logged message, and a fixed suffix is
            // appended to the text before it is passed to Log.
            Error tempErr=new Error();
            tempErr.Log(ex.ToString()+"/n/r");
        }

        /// <summary>
        /// 运行传入的sql语句，并将返回结果保存到DataSet中
        /// </summary>
        /// <param name="mySql">要执行的sql语句</param>
        /// <returns>返回DataSet</returns>
        public DataSet execSqlReturnDs(string mySql)
        {
            // Stays null when the query throws a SqlException, so callers must test for null
            // before touching the DataSet.
            DataSet ds=null;
            try
            {
                // Runs the caller's SQL text exactly as given with an empty parameter array, so
                // any values must already be part of mySql; the result table is named "myTable".
                ds=RunSqlReturnDs(mySql,new SqlParameter[]{},"myTable");
            }
            catch(SqlException e)
            {
                // Only SqlException is caught here and in every other method; any other exception
                // type from the base helpers reaches the caller unchanged.
                SetError(e.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 根据用户登陆昵称和经过加密的密码，验证会员的登陆信息，若验证成功，返回该会员的ID
        /// </summary>
        /// <param name="nickName">用户登陆昵称</param>
        /// <param name="encPassword">加密后的密码</param>
        /// <returns>存在则返回用户ID，否则返回0</returns>
        public int ValidateLogin(string nickName, byte[] encPassword)
        {
            // 0 is returned both when no row matches and after a logged SqlException, so a caller
            // cannot tell a wrong password from a database failure.
            int userID=0;
            SqlDataReader dr=null;
            // The password is declared as Binary(20), so callers pass the already encrypted bytes,
            // never a plain-text password.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30),
                    new SqlParameter("@EncryptedPassword",SqlDbType.Binary,20)
                };
            parms[0].Value=nickName;
            parms[1].Value=encPassword;
            try
            {
                // Nickname and password bytes must match in the same row; the right nickname with
                // different password bytes returns no row, and userID stays 0.
                dr=RunSqlReturnDr("SELECT UserID From Accounts_Users WHERE NickName=@NickName AND Password=@EncryptedPassword",parms);
                // Only the first row is read; if several rows matched, the first one the server
                // returns decides the ID, since the query has no ORDER BY.
                if(dr.Read())
                {
                    userID=Convert.ToInt32(dr["UserID"]);
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                // Closing in finally releases the reader whether a row was found, none was found
                // or the read threw; dr is still null when RunSqlReturnDr itself threw, hence the
                // check.
                if(dr!=null) dr.Close();
            }
            return userID;
        }

        /// <summary>
        /// 判断传入的用户昵称是否在Accounts_Users表中存在
        /// </summary>
        /// <param name="nickName">用户昵称</param>
        /// <returns>存在返回用户ID，不存在返回0</returns>
        public int IsNickName(string nickName)
        {
            int userID=0;
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30)
                };
            parms[0].Value=nickName;
            try
            {
                // Matches on nickname alone, so a nonzero result means at least one row already
                // uses that name; the ID comes from the first row read.
                dr=RunSqlReturnDr("SELECT UserID From Accounts_Users WHERE NickName=@NickName",parms);
                if(dr.Read())
                {
                    userID=Convert.ToInt32(dr["UserID"]);
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                // Same cleanup as in ValidateLogin: the reader is closed here, so nothing
                // reader-related leaves this method.
                if(dr!=null) dr.Close();
            }
            return userID;
        }

        /// <summary>
        /// 判断传入的用户姓名,所在单位和部门是否存在
        /// </summary>
        /// <param name="realName">真实姓名</param>
        /// <param name="units">所在单位名称</param>
        /// <param name="dept">部门</param>
        /// <returns>存在返回用户ID，不存在返回0</returns>
        public int IsUser(string realName, string units, string dept)
        {
            int userID=0;
            SqlDataReader dr=null;
            // Units is declared as VarChar(50) here while RealName and Dept are VarChar(30).
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@RealName",SqlDbType.VarChar,30),
                    new SqlParameter("@Units",SqlDbType.VarChar,50),
                    new SqlParameter("@Dept",SqlDbType.VarChar,30)
                };
            parms[0].Value=realName;
            parms[1].Value=units;
            parms[2].Value=dept;
            try
            {
                // All three values must match in the same row; a person with the same real name
                // and unit but another department returns 0.
                dr=RunSqlReturnDr("SELECT UserID From Accounts_Users WHERE RealName=@RealName AND Units=@Units AND Dept=@Dept",parms);
                if(dr.Read())
                {
                    userID=Convert.ToInt32(dr["UserID"]);
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return userID;
        }

        /// <summary>
        /// 将一个新用户的信息保存到用户信息表中
        /// </summary>
        /// <param name="nickName">昵称</param>
        /// <param name="password">加密后的密码</param>
        /// <param name="realName">真实姓名</param>
        /// <param name="email">邮箱地址</param>
        /// <param name="sex">性别</param>
        /// <param name="birthday">生日</param>
        /// <param name="phone">电话号码</param>
        /// <param name="mobile">手机号码</param>
        /// <param name="units">所属单位</param>
        /// <param name="dept">所属部门</param>
        /// <param name="duty">所担责职</param>
        /// <param name="distinction">所担何种权限</param>
        /// <returns>成功则返回受影响的行数，否则为0</returns>
        public int InsertUserMes(string nickName, byte[] password, string realName, string email, string sex, string birthday, string phone,string mobile,string units, string dept, string duty, byte[] distinction)
        {
            // Holds the affected-row count, 1 for a successful single-row insert, and stays 0
            // after a logged SqlException.
            int status=0;
    	    // The fourteen parameters are tied to the INSERT by name, but their values are set
    	    // below by array index, so inserting or reordering an entry here means shifting every
    	    // index after it.
    	    SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30),
                    new SqlParameter("@Password",SqlDbType.Binary,20),
                    new SqlParameter("@RealName",SqlDbType.VarChar,20),
                    new SqlParameter("@Email",SqlDbType.VarChar,255),
                    new SqlParameter("@Sex",SqlDbType.Char,2),
                    new SqlParameter("@Birthday",SqlDbType.VarChar,10),
                    new SqlParameter("@Phone",SqlDbType.VarChar,50),
                    new SqlParameter("@Mobile",SqlDbType.VarChar,50),
                    new SqlParameter("@Units",SqlDbType.VarChar,30),
                    new SqlParameter("@Dept",SqlDbType.VarChar,30),
                    new SqlParameter("@Duty",SqlDbType.VarChar,20),
                    new SqlParameter("@IsNeedKey",SqlDbType.Bit,1),
                    new SqlParameter("@Dismission",SqlDbType.VarChar,2),
                    new SqlParameter("@Distinction",SqlDbType.Binary,20)
                };
            parms[0].Value=nickName;
            parms[1].Value=password;
            parms[2].Value=realName;
            parms[3].Value=email;
            parms[4].Value=sex;
            parms[5].Value=birthday;
            parms[6].Value=phone;
            parms[7].Value=mobile;
            parms[8].Value=units;
            parms[9].Value=dept;
            parms[10].Value=duty;
            // IsNeedKey is always inserted as 0 and Dismission as the string "0"; neither is a
            // method argument, so callers cannot set them on creation.
            parms[11].Value=0;
            parms[12].Value="0";
            parms[13].Value=distinction;
            try
            {
                // Each column in the list is paired with its parameter by name in VALUES; the two
                // lists must stay in the same order.
                status=RunSqlRowsAffected("INSERT INTO Accounts_Users (NickName,Password,RealName,Email,Sex,Birthday,Phone,Mobile,Units,Dept,Duty,IsNeedKey,Dismission,Distinction) VALUES (@NickName,@Password,@RealName,@Email,@Sex,@Birthday,@Phone,@Mobile,@Units,@Dept,@Duty,@IsNeedKey,@Dismission,@Distinction)",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 根据昵称取得用户的ID,真实姓名,所在单位和部门，以SqlDataReader形式返回
        /// </summary>
        /// <param name="nickName">用户昵称</param>
        /// <returns>成功返回SqlDataReader，否则null</returns>
        public SqlDataReader GetPartUserMes(string nickName)
        {
            // Remains null if the query throws, which tells the caller there is nothing to read.
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30)
                };
            parms[0].Value=nickName;
            try
            {
                // The reader is returned unread and open: the caller must call Read to reach the
                // row and must close the reader itself. The columns come back as UserID, RealName,
                // Units and Dept.
                dr=RunSqlReturnDr("SELECT UserID,RealName,Units,Dept FROM Accounts_Users WHERE NickName=@NickName",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 根据传入的用户ID取得该会员的资料,以SqlDataReader形式返回
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>成功返回SqlDataReader，否则null</returns>
        public SqlDataReader GetAllUserMes(int userID)
        {
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                // Selects every column of the matching row; as with GetPartUserMes, the open
                // reader becomes the caller's to read and close.
                dr=RunSqlReturnDr("SELECT * FROM Accounts_Users WHERE UserID=@UserID",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 判断传入的用户是否为超级管理员，通过用户昵称与权限验证进行判别
        /// </summary>
        /// <param name="nickName">用户昵称</param>
        /// <param name="encDistinction">权限的二进制码</param>
        /// <returns>是返回管理员的ID，否则为0</returns>
        public int IsSuperManager(string nickName, byte[] encDistinction)
        {
            // 0 after no match or a logged SqlException, as in ValidateLogin.
            int userID=0;
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30),
                    new SqlParameter("@EncryptedDistinction",SqlDbType.Binary,20)
                };
            parms[0].Value=nickName;
            parms[1].Value=encDistinction;
            try
            {
                // Succeeds only when the nickname's row stores exactly the Distinction bytes
                // passed in; which byte value counts as super-manager rights is decided by the
                // caller.
                dr=RunSqlReturnDr("SELECT UserID From Accounts_Users WHERE NickName=@NickName AND Distinction=@EncryptedDistinction",parms);
                if(dr.Read())
                {
                    userID=Convert.ToInt32(dr["UserID"]);
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return userID;
        }

        /// <summary>
        /// 判断传入的用户是否为部门管理员，通过用户昵称与权限验证进行判别
        /// </summary>
        /// <param name="nickName">用户昵称</param>
        /// <param name="encDistinction">权限的二进制码</param>
        /// <returns>是返回管理员的ID，否则为0</returns>
        public int IsDeptManager(string nickName, byte[] encDistinction)
        {
            int userID=0;
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30),
                    new SqlParameter("@EncryptedDistinction",SqlDbType.Binary,20)
                };
            parms[0].Value=nickName;
            parms[1].Value=encDistinction;
            try
            {
                // Runs the same query text as IsSuperManager; the two methods differ only in the
                // Distinction bytes their callers supply.
                dr=RunSqlReturnDr("SELECT UserID From Accounts_Users WHERE NickName=@NickName AND Distinction=@EncryptedDistinction",parms);
                if(dr.Read())
                {
                    userID=Convert.ToInt32(dr["UserID"]);
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return userID;
        }

        /// <summary>
        /// 将一个过去在用户表中没有记录的管理员的信息保存到用户信息表中，此方法在初始化管理員角色时调用
        /// </summary>
        /// <param name="nickName">昵称</param>
        /// <param name="encPassword">加密后的密码</param>
        /// <param name="encDistinction">所担何种权限</param>
        /// <returns>成功则返回受影响的行数，否则为0</returns>
        public int SetManager(string nickName, byte[] encPassword, byte[] encDistinction)
        {
            // Stays 0 if the insert throws; on success it holds the affected-row count.
            int status=0;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,30),
                    new SqlParameter("@EncPassword",SqlDbType.Binary,20),
                    new SqlParameter("@EncryptedDistinction",SqlDbType.Binary,20)
                };
            parms[0].Value=nickName;
            parms[1].Value=encPassword;
            parms[2].Value=encDistinction;
            try
            {
                // Inserts only nickname, password and Distinction; every other column gets no
                // value from this method, so real name, unit and department have to be set by a
                // later update.
                status=RunSqlRowsAffected("INSERT INTO Accounts_Users (NickName,Password,Distinction) VALUES (@NickName,@EncPassword,@EncryptedDistinction)",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 得到用户表中的所有记录，按用户ID倒序排列
        /// </summary>
        /// <returns>成功返回DataSet，否则为null</returns>
        public DataSet GetUsersMes()
        {
            DataSet ds=null;
            try
            {
                // Loads the whole table into a DataSet table named "Accounts_Users", highest
                // UserID first.
                ds=RunSqlReturnDs("SELECT * FROM Accounts_Users ORDER BY UserID DESC",new SqlParameter[]{},"Accounts_Users");
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 删除指定ID的用户记录
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>返回受影响的行数</returns>
        public int DelUser(int userID)
        {
            int status=0;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                // The deletion itself happens in stored procedure sp_Accounts_DelUser; status is
                // passed as the out argument and then assigned the helper's return value, so the
                // method returns whatever RunProcedureRowsAffected returns.
                status=RunProcedureRowsAffected("sp_Accounts_DelUser",parms,out status);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 设置指定用户离职
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>返回离职的人数</returns>
        public int SetUserDismission(int userID)
        {
            int status=0;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                // Same pattern as DelUser: the change is made by sp_Accounts_SetUserDismission,
                // and the helper's return value is what ends up in status.
                status=RunProcedureRowsAffected("sp_Accounts_SetUserDismission",parms,out status);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 查询所属于部门的语句得到的记录
        /// </summary>
        /// <param name="sql">传入的语句</param>
        /// <returns>返回DataSet</returns>
        public DataSet GetUserMesByUnitsDept(string sql)
        {
            DataSet ds=null;
            try
            {
                // Executes caller-built SQL with no parameters; the result table is named
                // "Accounts_Users" whatever the query actually selects.
                ds=RunSqlReturnDs(sql,new SqlParameter[]{},"Accounts_Users");
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 指定单位的用户资料
        /// </summary>
        /// <param name="units">单位名称</param>
        /// <returns>返回DataSet</returns>
        public DataSet GetUsersMes(string units)
        {
            DataSet ds=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@Units",SqlDbType.VarChar,50)
                };
            parms[0].Value=units;
            try
            {
                // Overload of the parameterless GetUsersMes with the same ordering and table name,
                // filtered on an exact Units match.
                ds=RunSqlReturnDs("SELECT * FROM Accounts_Users WHERE Units=@Units ORDER BY UserID DESC",parms,"Accounts_Users");
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 设置新密码,仅密码改变
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="encPwd">加密后的密码</param>
        /// <returns>成功返回受影响的行数，否则为0</returns>
        public int InitPwd(int userID, byte[] encPwd)
        {
            int status=0;
            // The password parameter comes first and the ID second; only the index assignments
            // below depend on this order, since the SQL refers to names.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@EncPwd",SqlDbType.Binary,20),
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=encPwd;
            parms[1].Value=userID;
            try
            {
                // Changes Password alone; a userID with no row updates nothing and returns 0, the
                // same value as a logged SqlException.
                status=RunSqlRowsAffected("UPDATE Accounts_Users SET Password=@EncPwd WHERE UserID=@UserID",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 更改指定会员系统基本信息,不涉及密码
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="units">所属单位</param>
        /// <param name="dept">所属部门</param>
        /// <param name="duty">所担责职</param>
        /// <param name="sex">性别</param>
        /// <param name="birthday">生日</param>
        /// <returns>成功返回受影响的行数，否则为0</returns>
        public int UpdateUserMesByUserID(int userID, string units, string dept, string duty, string sex, string birthday)
        {
            int status=0;
            // This overload is picked by an int followed by five strings; the other two take a
            // byte[] password second or put the ID last, so argument types and order at the call
            // site decide which columns get written.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@Units",SqlDbType.VarChar,50),
                    new SqlParameter("@Dept",SqlDbType.VarChar,50),
                    new SqlParameter("@Duty",SqlDbType.VarChar,20),
                    new SqlParameter("@Sex",SqlDbType.VarChar,2),
                    new SqlParameter("@Birthday",SqlDbType.VarChar,10)
                };
            parms[0].Value=userID;
            parms[1].Value=units;
            parms[2].Value=dept;
            parms[3].Value=duty;
            parms[4].Value=sex;
            parms[5].Value=birthday;
            try
            {
                // All five columns are overwritten together, so callers must pass current values
                // for the fields they do not mean to change.
                status=RunSqlRowsAffected("UPDATE Accounts_Users SET Units=@Units,Dept=@Dept,Duty=@Duty,Sex=@Sex,Birthday=@birthday WHERE UserID=@UserID",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 保存指定ID用户更改的个人设置资料与密码
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="encPwd">密码</param>
        /// <param name="email">电子邮件</param>
        /// <param name="phone">固定电话</param>
        /// <param name="mobilePhone">手机</param>
        /// <returns>成功返回受影响的行数，否则为0</returns>
        public int UpdateUserMesByUserID(int userID, byte[] encPwd, string email, string phone, string mobilePhone)
        {
            int status=0;
            // Password is declared Binary(20) as in InitPwd, and the phone fields match the
            // 50-character size used in InsertUserMes.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@EncPwd",SqlDbType.Binary,20),
                    new SqlParameter("@Email",SqlDbType.VarChar,255),
                    new SqlParameter("@Phone",SqlDbType.VarChar,50),
                    new SqlParameter("@MobilePhone",SqlDbType.VarChar,50)
                };
            parms[0].Value=userID;
            parms[1].Value=encPwd;
            parms[2].Value=email;
            parms[3].Value=phone;
            parms[4].Value=mobilePhone;
            try
            {
                // The password is written along with the contact fields, so a caller that only
                // edits contact data must pass the existing encrypted password bytes.
                status=RunSqlRowsAffected("UPDATE Accounts_Users SET Password=@EncPwd,Email=@Email,Phone=@Phone,Mobile=@MobilePhone WHERE UserID=@UserID",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 保存指定ID用户更改的生日与联系方式,不涉及密码
        /// </summary>
        /// <param name="birthday">生日</param>
        /// <param name="email">电子邮件</param>
        /// <param name="phone">固定电话</param>
        /// <param name="mobilePhone">手机</param>
        /// <param name="userID">用户ID</param>
        /// <returns>成功返回受影响的行数，否则为0</returns>
        public int UpdateUserMesByUserID(string birthday, string email, string phone, string mobilePhone, int userID)
        {
            int status=0;
            // Here the ID comes last in both the argument list and the parameter array, which is
            // what sets this overload apart from the one taking five strings after the ID.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@Birthday",SqlDbType.VarChar,10),
                    new SqlParameter("@Email",SqlDbType.VarChar,255),
                    new SqlParameter("@Phone",SqlDbType.VarChar,50),
                    new SqlParameter("@MobilePhone",SqlDbType.VarChar,50),
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=birthday;
            parms[1].Value=email;
            parms[2].Value=phone;
            parms[3].Value=mobilePhone;
            parms[4].Value=userID;
            try
            {
                // Updates birthday and the three contact columns and leaves Password untouched; an
                // unknown userID affects no rows and yields 0.
                status=RunSqlRowsAffected("UPDATE Accounts_Users SET Birthday=@Birthday,Email=@Email,Phone=@Phone,Mobile=@MobilePhone WHERE UserID=@UserID",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 将指定用户设置为部门管理员
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="units">单位名称</param>
        /// <param name="encDeptDistinction">对本部门的权力</param>
        /// <param name="encCommDistinction">该用户拥有的通讯记录权力，日志权力</param>
        /// <returns>返回受影响的行数</returns>
        public int SetDeptManager(int userID, string units, byte[] encDeptDistinction, byte[] encCommDistinction)
        {
            int status=0;
            // The two Binary(20) values carry separate permission codes: one for the department
            // and one for communication records and logs.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@Units",SqlDbType.VarChar,50),
                    new SqlParameter("@EncDeptDistinction",SqlDbType.Binary,20),
                    new SqlParameter("@EncCommDistinction",SqlDbType.Binary,20)
                };
            parms[0].Value=userID;
            parms[1].Value=units;
            parms[2].Value=encDeptDistinction;
            parms[3].Value=encCommDistinction;
            try
            {
                // Sends the ID, unit and both permission codes to sp_Accounts_SetDeptManager; how
                // they are stored is decided by that procedure, and status ends up as the helper's
                // return value.
                status=RunProcedureRowsAffected("sp_Accounts_SetDeptManager",parms,out status);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 设置超级管理员
        /// </summary>
        /// <param name="userID">被改变权限的用户ID</param>
        /// <param name="encSuperDistinction">超级权限二进制码</param>
        /// <param name="encCommDistinction">通讯权限二进制码</param>
        /// <returns>返回受影响的行数</returns>
        public int SetSuperManager(int userID, byte[] encSuperDistinction, byte[] encCommDistinction)
        {
            int status=0;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@EncSuperDistinction",SqlDbType.Binary,20),
                    new SqlParameter("@EncCommDistinction",SqlDbType.Binary,20)
                };
            parms[0].Value=userID;
            parms[1].Value=encSuperDistinction;
            parms[2].Value=encCommDistinction;
            try
            {
                // Same shape as SetDeptManager but without a unit; sp_Accounts_SetSuperManager
                // receives the ID and both permission codes.
                status=RunProcedureRowsAffected("sp_Accounts_SetSuperManager",parms,out status);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// 根据传入的用户ID，取出该会员的用户昵称
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>成功则返回用户昵称，否则为""</returns>
        public string GetNickNameByUserID(int userID)
        {
            SqlDataReader dr=null;
            // "" is the result for an unknown ID, a NULL NickName and a logged SqlException alike.
            string nickName="";
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                dr=RunSqlReturnDr("SELECT NickName FROM Accounts_Users WHERE UserID=@UserID",parms);
                if(dr.Read())
                {
                    // The DBNull check keeps the string cast below from throwing when the column
                    // is NULL; in that case nickName stays "".
                    if(!Convert.IsDBNull(dr["NickName"]))
                    {
                        nickName=(string)dr["NickName"];
                    }
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return nickName;
        }

        /// <summary>
        /// 根据传入的用户ID取得该会员的真实姓名
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>返回真实姓名，否则为""</returns>
        public string GetRealNameByUserID(int userID)
        {
            SqlDataReader dr=null;
            string realName="";
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                dr=RunSqlReturnDr("SELECT RealName FROM Accounts_Users WHERE UserID=@UserID",parms);
                if(dr.Read())
                {
                    // As in GetNickNameByUserID, a NULL RealName leaves the result at "" instead
                    // of making the cast fail.
                    if(!Convert.IsDBNull(dr["RealName"]))
                    {
                        realName=(string)dr["RealName"];
                    }
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());					
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return realName;
        }

        /// <summary>
        /// 根据传入的用户ID取得该会员的所属单位
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>返回单位名称，否则""</returns>
        public string GetUnitsByUserID(int userID)
        {
            SqlDataReader dr=null;
            string units="";
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                dr=RunSqlReturnDr("SELECT Units FROM Accounts_Users WHERE UserID=@UserID",parms);
                if(dr.Read())
                {
                    // A NULL Units value is skipped the same way, so callers get "" for a user
                    // with no unit.
                    if(!Convert.IsDBNull(dr["Units"]))
                    {
                        units=(string)dr["Units"];
                    }
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return units;
        }

        /// <summary>
        /// 返回指定用户权限ID
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="permissionID">权限ID</param>
        /// <returns>返回权限ID,否则为0</returns>
        public int GetUserPermission(int userID, int permissionID)
        {
            // A granted permission returns its own ID, so a permissionID of 0 could not be told
            // apart from "not granted".
            int permission_ID=0;
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@PermissionID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            parms[1].Value=permissionID;
            try
            {
                // The subquery collects every RoleID the user holds from Accounts_UserRoles, and
                // the outer query keeps the PermissionID only if one of those roles grants it.
                // Example: user 7 with roles 2 and 5, where only role 5 grants permission 12,
                // returns 12 for permissionID 12 and 0 for a permission neither role grants.
                dr=RunSqlReturnDr("SELECT PermissionID FROM Accounts_RolePermissions WHERE RoleID IN (SELECT RoleID FROM Accounts_UserRoles WHERE UserID=@UserID) AND PermissionID=@PermissionID",parms);
                if(dr.Read())
                {
                    if(!Convert.IsDBNull(dr["PermissionID"]))
                    {
                        // The direct (int) cast unboxes the value, so the column must come back as
                        // a SQL int; any other numeric type would throw here, and that exception
                        // is not caught.
                        permission_ID=(int)dr["PermissionID"];
                    }
                }
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            finally
            {
                if(dr!=null) dr.Close();
            }
            return permission_ID;
        }

        /// <summary>
        /// 根据传入的用户昵称取得该会员的ID,真实姓名,所在单位
        /// </summary>
        /// <param name="nickName">用户昵称</param>
        /// <returns>返回DataSet</returns>
        public DataSet GetUserMesByNickName(string nickName)
        {
            DataSet ds=null;
            // NickName is declared VarChar(50) here, while the other nickname lookups in this
            // class use 30.
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@NickName",SqlDbType.VarChar,50)
                };
            parms[0].Value=nickName;
            try
            {
                // Returns UserID, RealName and Units for every row with that nickname; unlike
                // GetPartUserMes, Dept is not included.
                ds=RunSqlReturnDs("SELECT UserID,RealName,Units FROM Accounts_Users WHERE NickName=@NickName",parms,"Accounts_Users");
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 根据传入的单位名称取得该单位所有的用户的ID，真实姓名
        /// </summary>
        /// <param name="units">单位名称</param>
        /// <returns>成功返回SqlDataReader，否则为null</returns>
        public SqlDataReader GetAllRealNameByUnits(string units)
        {
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@Units",SqlDbType.VarChar,50)
                };
            parms[0].Value=units;
            try
            {
                // Returns one row per user in the unit, in no stated order; the caller loops on
                // Read until it returns false and then closes the reader.
                dr=RunSqlReturnDr("SELECT UserID,RealName FROM Accounts_Users WHERE Units=@Units",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 根据用户ID取得用户的联系方式
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>返回流式数据集</returns>
        public SqlDataReader GetUserContactType(int userID)
        {
            SqlDataReader dr=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4)
                };
            parms[0].Value=userID;
            try
            {
                // Only Mobile is selected, so the returned reader exposes no other column; as with
                // the other reader methods, the caller closes it.
                dr=RunSqlReturnDr("SELECT Mobile FROM Accounts_Users WHERE UserID=@UserID",parms);
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 根据单位和职责取得用户的ID、姓名
        /// </summary>
        /// <param name="units">单位名称</param>
        /// <param name="duty">职责</param>
        /// <returns>返回DataSet</returns>
        public DataSet GetUserMesByUnitsDuty(string units, string duty)
        {
            DataSet ds=null;
            SqlParameter[] parms=new SqlParameter[]
                {
                    new SqlParameter("@Units",SqlDbType.VarChar,50),
                    new SqlParameter("@Duty",SqlDbType.VarChar,20)
                };
            parms[0].Value=units;
            parms[1].Value=duty;
            try
            {
                // The result table is named "GetUserMesByUnitsDuty" rather than "Accounts_Users",
                // so callers must look it up under that name or by index 0.
                ds=RunSqlReturnDs("SELECT UserID,RealName FROM Accounts_Users WHERE Units=@Units AND Duty=@Duty",parms,"GetUserMesByUnitsDuty");
            }
            catch(SqlException e)
            {
                SetError(e.ToString());
            }
            return ds;
        }
    }
}
