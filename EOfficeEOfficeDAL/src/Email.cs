/*
 * Provides the data-access calls for the office mail tables. Internal mail lives in Email_List and
 * Email_AttachFiles, external mailbox settings in EmailListExt, and fetched external mail in
 * EmailExt_List and EmailExt_AttachFiles. Each method builds a SqlParameter array, fills it by
 * index, and passes it with SQL text or a stored procedure name to a DbObject helper. Failures go
 * to SetError, and the method then returns its default: null for readers and DataSets, 0 for
 * counts, and a shorter list for MailSend. Status and read-flag columns written by one method are
 * the filters that the counting and listing methods read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using EOffice.DBUtility;
using EOffice.IEOfficeDAL;
using EOffice.Common;
using System.Collections;

namespace EOffice.EOfficeDAL
{

    /// <summary>
    /// Implements IEmail on DbObject and declares no fields of its own, so each call stands alone
    /// and shares nothing with earlier calls except what the base class keeps.
    /// </summary>
    public class Email : DbObject, IEmail
    {

        /// <summary>
        /// The connection string goes straight to DbObject, and every Run* helper called below
        /// works against it.
        /// </summary>
        public Email(string newConnectionString) : base(newConnectionString)
        {
        }

        //记录错误信息
        public void SetError(string ex)
        {
            // A new Error logger is made for each failure, and the literal characters /n/r
            // (slashes, not escape sequences) are appended before Log is called. Callers pass
            // Ex.ToString(), so the stack trace is logged as well.
            Error myError = new Error();
            myError.Log(ex.ToString() + "/n/r");
        }

        /// <summary>
        /// 通过sql语句，得到DataSet
        /// </summary>
        /// <param name="mySql">Sql语句</param>
        /// <returns>得到的DataSet</returns>
        public DataSet execSqlReturnDs(string mySql)
        {
            DataSet ds = null;
            try
            {
                // The caller's text runs exactly as given with an empty parameter list, so any
                // values must already be written into the string. The result table is named
                // myTable.
                ds = base.RunSqlReturnDs(mySql, new SqlParameter[] { }, "myTable");
            }
            catch (SqlException Ex)
            {
                // Only SqlException is caught. In that case ds stays null, so callers must check
                // for null before touching Tables.
                this.SetError(Ex.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 通过sql语句，得到DataReader
        /// </summary>
        /// <param name="mySql">Sql语句</param>
        /// <returns>DataReader</returns>
        public SqlDataReader execSqlReturnDr(string mySql)
        {
            SqlDataReader dr = null;
            try
            {
                // The reader comes back open and unread, and the caller owns it and must close it.
                // If a SqlException occurs, null is returned instead.
                dr = base.RunSqlReturnDr(mySql, new SqlParameter[] { });
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 通过sql语句，得到RowsAffected
        /// </summary>
        /// <param name="mySql">Sql语句</param>
        /// <returns>int rowsAffected</returns>
        public int execSqlReturnInt(string mySql)
        {
            int rowsAffected = 0;
            try
            {
                rowsAffected = base.RunSqlRowsAffected(mySql, new SqlParameter[] { });
            }
            catch (SqlException Ex)
            {
                // A failure leaves rowsAffected at 0, the same value a statement that matches no
                // rows gives, so the return value cannot tell the two cases apart.
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 得到用户的邮件列表
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="folerType">1收件箱，2发件箱</param>
        /// <returns>Dataset</returns>
        public DataSet GetEmailList(int userID, string folerType)
        {
            DataSet ds = null;
            try
            {
                SqlParameter[] parameterS =
                {
	                new SqlParameter("@UserID",SqlDbType.Int,4),
	                new SqlParameter("@FolerType",SqlDbType.VarChar,2)
                };
                parameterS[0].Value = userID;
                parameterS[1].Value = folerType;
                // Folder selection happens inside sp_Email_GetEmailList. This method only passes
                // the user and folder text through and names the resulting table Email_List.
                ds = base.RunProcedureReturnDs("sp_Email_GetEmailList", parameterS, "Email_List");
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 得到某个邮件详细信息
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailDetails(int mailID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
	            new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // Returns an open reader over the rows with this MailID. Unlike GetReceiver and
                // GetSender, nothing here reads or closes it, so the caller must.
                dr = base.RunSqlReturnDr("SELECT * FROM Email_List WHERE MailID=@MailID ORDER BY MailID DESC", parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 得到邮件附件
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailAttachFile(int mailID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
	            new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // Returns one row per attachment of the mail, read from the table that AttSend
                // fills. An empty reader means the mail has no attachments, while null means the
                // query failed.
                dr = base.RunSqlReturnDr("SELECT * FROM Email_AttachFiles WHERE MailID=@MailID", parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }
        #region 发送邮件
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="senderID">发送者ID</param>
        /// <param name="receiverStr">接收者</param>
        /// <param name="receiverIDs">接收者ID</param>
        /// <param name="subject">邮件主题</param>
        /// <param name="body">邮件内容</param>
        /// <param name="mailSize">邮件大小</param>
        /// <returns>ArrayList</returns>
        public ArrayList MailSend(string receiverStr, int importance, string sender, int senderID, string receiverIDs, string subject, string body, int mailSize)
        {
            // Regex.Split with a plain comma behaves like splitting on ','. The two arrays are
            // matched by position, so the Nth name must belong to the Nth ID.
            string[] receiverStrArray = Regex.Split(receiverStr, ",");
            string[] receiverIDsArray = Regex.Split(receiverIDs, ",");
            string receiver;
            int receiverID;
            ArrayList arrayList = new ArrayList();
            // The loop stops one short of the split length, so the final element is never sent.
            // With input ending in a comma, that element is the empty piece after it: "Li,Wang,"
            // and "3,7," each split into three elements and send two mails, whereas "Li,Wang"
            // would send only to Li.
            for (int i = 0; i < receiverStrArray.Length - 1; i++)
            {
                int rowsAffected = 0;
                string mailID = "";
                receiver = receiverStrArray[i].ToString();
                // This conversion and both array lookups run outside the try. A non-numeric ID, or
                // fewer IDs than names, therefore throws out of the method, and the IDs collected
                // so far are not returned.
                receiverID = Convert.ToInt32(receiverIDsArray[i].ToString());
                SqlParameter[] parameterS =
                {
					new SqlParameter("@ReceiverStr",SqlDbType.VarChar,2000),
					new SqlParameter("@Importance",SqlDbType.Int,4),
					new SqlParameter("@Receiver",SqlDbType.VarChar,30),
					new SqlParameter("@ReceiverID",SqlDbType.Int,4),
					new SqlParameter("@Sender",SqlDbType.VarChar,30),
					new SqlParameter("@SenderID",SqlDbType.Int,4),
					new SqlParameter("@ReceiverIDs",SqlDbType.VarChar,2000),
					new SqlParameter("@Subject",SqlDbType.VarChar,200),
					new SqlParameter("@Body",SqlDbType.Text,300000),
					new SqlParameter("@MailSize",SqlDbType.Int,4),
                    new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                // Each row gets the complete name and ID lists alongside its own single receiver,
                // so every copy records the full addressee list.
                parameterS[0].Value = receiverStr;
                parameterS[1].Value = importance;
                parameterS[2].Value = receiver;
                parameterS[3].Value = receiverID;
                parameterS[4].Value = sender;
                parameterS[5].Value = senderID;
                parameterS[6].Value = receiverIDs;
                parameterS[7].Value = subject;
                parameterS[8].Value = body;
                parameterS[9].Value = mailSize;
                // @MailID is output-only, so its value is meaningful only after the procedure has
                // returned.
                parameterS[10].Direction = ParameterDirection.Output;
                try
                {
                    // The row count written to the out argument is not used here; only the output
                    // parameter is read afterwards.
                    base.RunProcedureRowsAffected("sp_Email_Send", parameterS, out rowsAffected);
                    // The ID is stored as text. The returned ArrayList therefore holds strings in
                    // receiver order, one for each call that did not throw.
                    mailID = parameterS[10].Value.ToString();
                    if (mailID != null)
                    {
                        arrayList.Add(mailID);
                    }
                }
                catch (Exception Ex)
                {
                    // Any exception type is logged here and the loop moves on to the next
                    // receiver. One failed send does not stop the others, and the caller sees it
                    // only as a shorter list.
                    this.SetError(Ex.ToString());
                }
            }
            receiverStrArray = null;
            receiverIDsArray = null;
            return arrayList;
        }
        #endregion
        #region 邮件附件
        /// <summary>
        /// 添加邮件附件
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <param name="fileName">文件名</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="fileVisualPath">路径名</param>
        /// <param name="fileAuthor">发件人</param>
        public void AttSend(int mailID, string fileName, int fileSize, string fileVisualPath, string fileAuthor)
        {
            try
            {
                // Writes one Email_AttachFiles row, the table that GetEmailAttachFile reads and
                // GetFileVisualPathCount counts by path. Nothing is returned and any exception is
                // logged and swallowed, so the caller cannot tell whether the row was written.
                SqlParameter[] parameterS =
                {
	                new SqlParameter("@MailID",SqlDbType.Int,4),
	                new SqlParameter("@FileName",SqlDbType.VarChar,300),
	                new SqlParameter("@FileSize",SqlDbType.Int,4),
	                new SqlParameter("@FileVisualPath",SqlDbType.VarChar,255),
	                new SqlParameter("@FileAuthor",SqlDbType.VarChar,20)
                };
                parameterS[0].Value = mailID;
                parameterS[1].Value = fileName;
                parameterS[2].Value = fileSize;
                parameterS[3].Value = fileVisualPath;
                parameterS[4].Value = fileAuthor;

                base.RunSqlRowsAffected("INSERT INTO Email_AttachFiles (MailID,FileName,FileSize,FileVisualPath,FileAuthor) VALUES (@MailID,@FileName,@FileSize,@FileVisualPath,@FileAuthor)", parameterS);
            }
            catch (Exception Ex)
            {
                this.SetError(Ex.ToString());
            }
        }

        /// <summary>
        /// 添加文件夹浏览附件
        /// </summary>
        /// <param name="mailIDs">邮件编号</param>
        /// <param name="userID">用户编号</param>
        public void AttFileSend(string mailIDs, int userID)
        {
            int rowsAffected = 0;
            try
            {
                // mailIDs travels as one text value of up to 8000 characters, passed whole to
                // sp_Email_AttFileSend. This method does no splitting of its own.
                SqlParameter[] parameterS =
                {
	                    new SqlParameter("@MailIDs",SqlDbType.VarChar,8000),
	                    new SqlParameter("@UserId",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailIDs;
                parameterS[1].Value = userID;
                // The value kept in rowsAffected is the call's return value, because the
                // assignment runs after the out argument is written. The method discards it either
                // way.
                rowsAffected = base.RunProcedureRowsAffected("sp_Email_AttFileSend", parameterS, out rowsAffected);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
        }
        #endregion
        #region 删除，回收邮件
        /// <summary>
        /// 将邮箱置为阅读状态
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        public void UpdateReadFlag(int mailID)
        {
            try
            {
                SqlParameter[] parameterS =
                {
	                new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // Setting ReadFlag to 1 moves the mail out of the readFlag 0 results of
                // GetEmailCount and GetEmailReadOrNo and into their readFlag 1 results.
                base.RunSqlRowsAffected("UPDATE Email_List SET ReadFlag=1 WHERE MailID=@MailID", parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
        }
        /// <summary>
        /// 将邮件删除到已经删除
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <param name="fieldName">需要修改的项名</param>
        ///<param name="fieldValue">邮件操作状态</param>
        /// <returns>影响的行数</returns>
        public int DelEmail(int mailID, string fieldName, string fieldValue)
        {
            // A column name cannot be a parameter, so it is wrapped in brackets with any ]
            // doubled. For example, a]b becomes [a]]b], and null becomes []. The value itself is
            // still sent as a parameter.
            string mySql = "UPDATE Email_List "
                    + "SET [" + (fieldName ?? "").Replace("]", "]]") + "]="
                    + "@FieldValue"
                    + " WHERE MailID=@MailID";
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@MailID", System.Data.SqlDbType.Int, 4),
                    new SqlParameter("@FieldValue", System.Data.SqlDbType.VarChar)
                };
                parameterS[0].Value = mailID;
                // A null fieldValue is stored as an empty string rather than as NULL.
                parameterS[1].Value = fieldValue ?? "";
                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 邮件撤回
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <param name="folderType">1收件箱，2发件箱</param>
        /// <returns>影响的行数</returns>
        public int EmailComeBack(int mailID, string folderType)
        {
            string mySql = "";
            int rowsAffected = 0;
            // Folder "1" resets only ReceiverStatus, "2" resets only SenderStatus, and any other
            // value (null included) resets both. '0' is the status GetEmailCount and
            // GetEmailReadOrNo filter on, so reset mail appears in their results again.
            switch (folderType)
            {
                case "1":
                    mySql = "UPDATE Email_List SET ReceiverStatus='0' WHERE MailID=@MailID";
                    break;
                case "2":
                    mySql = "UPDATE Email_List SET SenderStatus='0' WHERE MailID=@MailID";
                    break;
                default:
                    mySql = "UPDATE Email_List SET SenderStatus='0',ReceiverStatus='0' WHERE MailID=@MailID";
                    break;
            }
            try
            {
                SqlParameter[] parameterS =
                {
	            new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;

                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 得到所发邮件的接收人
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>接收者</returns>
        public string GetReceiver(int mailID)
        {
            string result = "";
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
	            new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                dr = base.RunSqlReturnDr("SELECT Receiver FROM Email_List WHERE MailID=@MailID", parameterS);
                // Only the first row is read. If no row matches, result stays the empty string,
                // the same as after a failed query.
                if (dr.Read())
                {
                    // A NULL Receiver would make this cast throw InvalidCastException, which the
                    // SqlException handler does not catch. The finally block still closes the
                    // reader before the exception leaves the method.
                    result = (string)dr["Receiver"];
                }
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            finally
            {
                // The reader is closed here on every path, so unlike the reader-returning methods,
                // the caller has nothing to release.
                if (dr != null)
                    dr.Close();
            }
            return result;
        }

        /// <summary>
        /// 得到邮件的发送者
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>发送者</returns>
        public string GetSender(int mailID)
        {
            string result = "";
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
	            new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                dr = base.RunSqlReturnDr("SELECT Sender FROM Email_List WHERE MailID=@MailID", parameterS);
                if (dr.Read())
                {
                    // Same shape as GetReceiver: only the first row is used, an empty string means
                    // no match or failure, and a NULL Sender escapes as InvalidCastException after
                    // the reader is closed.
                    result = (string)dr["Sender"];
                }
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return result;
        }

        /// <summary>
        /// 彻底删除邮件
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>影响的行数</returns>
        public int DelEmailComplete(int mailID)
        {
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // Permanent removal is delegated to sp_Email_DelEmailComplete. As in AttFileSend,
                // the stored count is the call's return value, which replaces whatever the out
                // argument received.
                rowsAffected = base.RunProcedureRowsAffected("sp_Email_DelEmailComplete", parameterS, out rowsAffected);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 统计邮箱中的邮件数
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="readFlag">1已阅读，0未阅读</param>
        /// <param name="folderType">1收件箱，2发件箱</param>
        /// <returns>邮件数</returns>
        public int GetEmailCount(int userID, byte readFlag, string folderType)
        {
            string mySql = "";
            // Only "1" (filtered by ReceiverID and ReceiverStatus) and "2" (by SenderID and
            // SenderStatus) build query text; any other folderType leaves mySql empty. readFlag is
            // a byte, so the appended text is plain digits from 0 to 255: readFlag 1 ends the
            // query with ReadFlag=1.
            switch (folderType)
            {
                case "1": mySql = "SELECT COUNT(*) AS EmailNum FROM EMail_List WHERE ReceiverID = @UserID AND ReceiverStatus='0' AND ReadFlag=" + readFlag; break;
                case "2": mySql = "SELECT COUNT(*) AS EmailNum FROM EMail_List WHERE  SenderID = @UserID AND SenderStatus='0' AND ReadFlag=" + readFlag; break;
            }
            int result = 0;
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
			             new SqlParameter("@UserID",SqlDbType.Int,4)
                    };
                parameterS[0].Value = userID;
                dr = base.RunSqlReturnDr(mySql, parameterS);
                if (dr.Read())
                {
                    // COUNT(*) comes back as a SQL int, so the unboxing cast to int matches. If no
                    // row is read, result stays 0.
                    result = (int)dr["EmailNum"];

                }
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return result;
        }
        #endregion
        #region 已阅读邮件
        /// <summary>
        /// 统计是否已阅读的邮件列表
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="readFlag">1已阅读，0未阅读</param>
        /// <returns>DataSet</returns>
        public DataSet GetEmailReadOrNo(int userID, byte readFlag)
        {
            // Uses the same inbox filter as folder "1" of GetEmailCount but returns the rows
            // rather than their count. readFlag is appended as digits.
            string mySql = "SELECT * FROM EMail_List WHERE ReceiverID = @UserID AND ReceiverStatus='0' AND ReadFlag=" + readFlag;
            DataSet ds = null;
            try
            {
                SqlParameter[] parameterS =
                {
			                new SqlParameter("@UserID",SqlDbType.Int,4)
                };
                parameterS[0].Value = userID;
                ds = base.RunSqlReturnDs(mySql, parameterS, "Email_List");
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return ds;
        }
        #endregion
        #region 邮件设置
        /// <summary>
        ///  得到邮箱设置
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailExtListByUserID(int userID)
        {
            string mySql = "SELECT * FROM EmailListExt WHERE UserID=@UserID";
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
			             new SqlParameter("@UserID",SqlDbType.Int,4)
                    };
                parameterS[0].Value = userID;
                // Returns every EmailListExt row for the user, one per configured external
                // mailbox. The caller owns the open reader and must close it.
                dr = base.RunSqlReturnDr(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 通过邮箱配置编号得到某个外部邮箱配置
        /// </summary>
        /// <param name="autoID">邮箱配置编号</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailExtListByAutoID(int autoID)
        {
            string mySql = "SELECT * FROM EmailListExt WHERE AutoID=@AutoID";
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
	             new SqlParameter("@AutoID",SqlDbType.Int,4)
                };
                parameterS[0].Value = autoID;
                // AutoID picks one configuration row. The result is null on failure, or an empty
                // reader if no row has that AutoID.
                dr = base.RunSqlReturnDr(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 添加邮件设置
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="emailName">邮箱名称</param>
        /// <param name="popServer">接收服务器地址</param>
        /// <param name="smtpServer">发送服务器地址</param>
        /// <param name="loginType">登录类型</param>
        /// <param name="password">登录密码</param>
        /// <param name="popPort">接收服务器端口</param>
        /// <param name="smtpPort">发送服务器端口</param>
        /// <param name="senderName">发件人显示名字</param>
        /// <param name="isDel">是否删除过邮箱</param>
        /// <returns>添加是否成功</returns>
        public int AddEmailExtList(int userID, string emailName, string popServer,
                                string smtpServer, string loginType, string password,
                                int popPort, int smtpPort, string senderName, byte isDel)
        {
            // senderName fills the Sender column, and isDel goes into a Bit parameter. A
            // successful single-row insert gives 1, while 0 means nothing was inserted or the
            // insert failed.
            string mySql = "INSERT INTO EmailListExt (UserID,EmailName,PopServer,SmtpServer,LoginType,"
                                + "Password,PopPort,SmtpPort,Sender,IsDel) VALUES"
                                + " (@UserID,@EmailName,"
                                + "@PopServer,@SmtpServer,@LoginType,@Password,"
                                + "@PopPort,@SmtpPort,@Sender,@IsDel)";
            //默认未插入
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                     new SqlParameter("@EmailName",SqlDbType.VarChar,50),
                     new SqlParameter("@PopServer",SqlDbType.VarChar,50),
                     new SqlParameter("@SmtpServer",SqlDbType.VarChar,50),
                     new SqlParameter("@LoginType",SqlDbType.VarChar,20),
                     new SqlParameter("@Password",SqlDbType.VarChar,30),
                     new SqlParameter("@PopPort",SqlDbType.Int,4),
                     new SqlParameter("@SmtpPort",SqlDbType.Int,4),
                     new SqlParameter("@Sender",SqlDbType.VarChar,50),
                     new SqlParameter("@IsDel",SqlDbType.Bit,1)
                };
                parameterS[0].Value = userID;
                parameterS[1].Value = emailName;
                parameterS[2].Value = popServer;
                parameterS[3].Value = smtpServer;
                parameterS[4].Value = loginType;
                parameterS[5].Value = password;
                parameterS[6].Value = popPort;
                parameterS[7].Value = smtpPort;
                parameterS[8].Value = senderName;
                parameterS[9].Value = isDel;
                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;

        }

        /// <summary>
        /// 修改邮箱设置
        /// </summary>
        /// <param name="autoID">邮箱设置编号</param>
        /// <param name="emailName">邮箱名称</param>
        /// <param name="popServer">接收服务器地址</param>
        /// <param name="smtpServer">发送服务器地址</param>
        /// <param name="loginType">登录类型</param>
        /// <param name="password">登录密码</param>
        /// <param name="popPort">接收服务器端口</param>
        /// <param name="smtpPort">发送服务器端口</param>
        /// <param name="senderName">发件人显示名字</param>
        /// <param name="isDel">是否删除过邮箱</param>
        /// <returns>修改是否成功</returns>
        public int UpdateEmailExtListByAutoID(int autoID, string emailName, string popServer,
                                string smtpServer, string loginType, string password,
                                int popPort, int smtpPort, string senderName, byte isDel)
        {
            // Every setting column of the row is overwritten, so fields meant to stay unchanged
            // must be passed with their current values. UserID is not touched. A result of 0 means
            // no row had that AutoID or the update failed.
            string mySql = "UPDATE EmailListExt"
                                + " SET EmailName=@EmailName,PopServer=@PopServer,"
                                + "SmtpServer=@SmtpServer,LoginType=@LoginType,Password=@Password,"
                                + "PopPort=@PopPort,SmtpPort=@SmtpPort,Sender=@Sender,IsDel=@IsDel"
                                + " WHERE AutoID=@AutoID";
            //默认未修改
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@AutoID",SqlDbType.Int,4),
                     new SqlParameter("@EmailName",SqlDbType.VarChar,50),
                     new SqlParameter("@PopServer",SqlDbType.VarChar,50),
                     new SqlParameter("@SmtpServer",SqlDbType.VarChar,50),
                     new SqlParameter("@LoginType",SqlDbType.VarChar,20),
                     new SqlParameter("@Password",SqlDbType.VarChar,30),
                     new SqlParameter("@PopPort",SqlDbType.Int,4),
                     new SqlParameter("@SmtpPort",SqlDbType.Int,4),
                     new SqlParameter("@Sender",SqlDbType.VarChar,50),
                     new SqlParameter("@IsDel",SqlDbType.Bit,1)
                };
                parameterS[0].Value = autoID;
                parameterS[1].Value = emailName;
                parameterS[2].Value = popServer;
                parameterS[3].Value = smtpServer;
                parameterS[4].Value = loginType;
                parameterS[5].Value = password;
                parameterS[6].Value = popPort;
                parameterS[7].Value = smtpPort;
                parameterS[8].Value = senderName;
                parameterS[9].Value = isDel;
                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }


        /// <summary>
        /// 删除某个邮箱设置
        /// </summary>
        /// <param name="autoID">邮箱设置编号</param>
        /// <returns>是否删除成功</returns>
        public int DelEmailExtListByAutoID(int autoID)
        {
            // T-SQL accepts DELETE without FROM. Only rows with this AutoID are removed, and 0
            // covers both no match and failure.
            string mySql = "DELETE EmailListExt WHERE AutoID=@AutoID";
            //默认未删除
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS = { new SqlParameter("@AutoID", SqlDbType.Int, 4) };
                parameterS[0].Value = autoID;
                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }
        #endregion
        #region 外部邮箱收取和删除
        /// <summary>
        /// 外部邮箱收取得到已收取邮件列表
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="folerType">1收件箱，2发件箱</param>
        /// <returns>DataSet</returns>
        public DataSet GetEmailExtList(int userID, string folerType)
        {
            DataSet ds = null;
            try
            {
                SqlParameter[] parameterS ={
	                new SqlParameter("@UserID",SqlDbType.Int,4),
	                new SqlParameter("@FolerType",SqlDbType.VarChar,2)
                };
                parameterS[0].Value = userID;
                parameterS[1].Value = folerType;
                // Works like GetEmailList but calls sp_Email_GetEmailExtList, and the table inside
                // the DataSet is named EmailExt_List.
                ds = base.RunProcedureReturnDs("sp_Email_GetEmailExtList", parameterS, "EmailExt_List");
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return ds;
        }
        /// <summary>
        /// 通过外部邮箱名称得到外部邮箱配置
        /// </summary>
        /// <param name="emailName">外部邮箱名称</param>
        /// <returns>DataSet</returns>
        public DataSet GetEmailListByEmailName(string emailName)
        {
            DataSet ds = null;
            // Matches the exact EmailName text. The DataSet holds one row per EmailListExt record
            // with that name, which can be more than one.
            string mySql = "SELECT * FROM EmailListExt WHERE EmailName=@EmailName";
            try
            {
                SqlParameter[] parameterS =
                {
	                new SqlParameter("@EmailName",SqlDbType.VarChar,100)
                };
                parameterS[0].Value = emailName;
                ds = base.RunSqlReturnDs(mySql, parameterS, "GetEmailListByEmailName");
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return ds;
        }
        #endregion
        #region 邮件收发
        /// <summary>
        /// 将外部邮箱邮件插入到本机数据库
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="subject">主题</param>
        /// <param name="body">内容</param>
        /// <param name="sender">发件人</param>
        /// <param name="fromWhere">发件人来自什么邮箱</param>
        /// <param name="sendDate">发送日期</param>
        /// <param name="mailSize">邮件大小</param>
        /// <param name="receiver">收件人</param>
        /// <param name="mailType">邮件类型0收信，1发信（已发）</param>
        /// <param name="mailGuID">32位唯一标识</param>
        /// <returns>添加是否成功</returns>
        public int EmailExtInsert(int userID, string subject, string body,
                                   string sender, string fromWhere, DateTime sendDate,
                                   int mailSize, string receiver, byte mailType, string mailGuID)
        {
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
            {
	            new SqlParameter("@UserID",SqlDbType.Int,4),
	            new SqlParameter("@Subject",SqlDbType.VarChar,200),
	            new SqlParameter("@Body",SqlDbType.Text),
	            new SqlParameter("@Sender",SqlDbType.VarChar,100),
	            new SqlParameter("@FromWhere",SqlDbType.VarChar,50),
	            new SqlParameter("@SendDate",SqlDbType.DateTime,8),
	            new SqlParameter("@MailSize",SqlDbType.Int,4),
	            new SqlParameter("@Receiver",SqlDbType.VarChar,100),
	            new SqlParameter("@MailType",SqlDbType.Bit,1),
	            new SqlParameter("@MailGuID",SqlDbType.VarChar,100)
            };
                parameterS[0].Value = userID;
                parameterS[1].Value = subject;
                parameterS[2].Value = body;
                parameterS[3].Value = sender;
                parameterS[4].Value = fromWhere;
                parameterS[5].Value = sendDate;
                parameterS[6].Value = mailSize;
                parameterS[7].Value = receiver;
                // mailType goes into a Bit parameter: 0 for received mail and 1 for sent mail,
                // matching the MailType filters in the GetEmailCount(string, int) overload.
                parameterS[8].Value = mailType;
                parameterS[9].Value = mailGuID;

                // Uses the same return-over-out assignment as the other procedure calls in this
                // class.
                rowsAffected = base.RunProcedureRowsAffected("sp_EmailExt_Insert", parameterS, out rowsAffected);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 添加外部邮箱附件
        /// </summary>
        /// <param name="mailID">邮箱编号</param>
        /// <param name="fileName">文件名</param>
        /// <param name="fileVisualPath">虚拟路径</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="fileAuthor">作者</param>
        /// <returns>添加是否成功</returns>
        public int EmailExtAttInsert(int mailID, string fileName,
                                        string fileVisualPath, int fileSize, string fileAuthor)
        {
            // Writes the same table as AttExtSend, but this version returns the row count, orders
            // its parameters differently, and uses other widths: 200 for FileName and 100 for
            // FileAuthor.
            string mySql = "INSERT INTO EmailExt_AttachFiles (MailID,FileName,"
                                + "FileVisualPath,FileSize,FileAuthor) VALUES "
                                + "(@MailID,@FileName,@FileVisualPath,@FileSize,@FileAuthor)";
            //默认添加未成功
            int result = 0;
            try
            {
                SqlParameter[] parameterS =
		{
			new SqlParameter("@MailID",SqlDbType.Int,4),
			new SqlParameter("@FileName",SqlDbType.VarChar,200),
			new SqlParameter("@FileVisualPath",SqlDbType.VarChar,200),
			new SqlParameter("@FileSize",SqlDbType.Int,4),
			new SqlParameter("@FileAuthor",SqlDbType.VarChar,100)
		};
                parameterS[0].Value = mailID;
                parameterS[1].Value = fileName;
                parameterS[2].Value = fileVisualPath;
                parameterS[3].Value = fileSize;
                parameterS[4].Value = fileAuthor;
                result = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return result;

        }
        /// <summary>
        /// 删除外部邮件
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns>影响的行数</returns>
        public int DelEmailExt(int mailID, string fieldName, string fieldValue)
        {
            // Uses the same bracket quoting as DelEmail, applied to EmailExt_List. If the chosen
            // column is Status, a value of 1 puts the mail into the deleted count of
            // GetEmailCount(string, int), and EmailExtComeBack sets it back to 0.
            string mySql = "UPDATE EmailExt_List "
                                    + "SET [" + (fieldName ?? "").Replace("]", "]]") + "]="
                                    + "@FieldValue"
                                    + " WHERE MailID=@MailID";
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@MailID", System.Data.SqlDbType.Int, 4),
                    new SqlParameter("@FieldValue", System.Data.SqlDbType.VarChar)
                };
                parameterS[0].Value = mailID;
                parameterS[1].Value = fieldValue ?? "";
                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 彻底删除外部邮箱邮件
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>影响的行数</returns>
        public int DelEmailExtComplete(int mailID)
        {
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // sp_Email_DelEmailExtComplete does the permanent removal; this method checks no
                // status before calling it.
                rowsAffected = base.RunProcedureRowsAffected("sp_Email_DelEmailExtComplete", parameterS, out rowsAffected);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }
        /// <summary>
        /// 得到外部邮件附件
        /// </summary>
        /// <param name="mailID">邮箱编号</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailExtAttachFile(int mailID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
	            new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // Reads EmailExt_AttachFiles, the table that EmailExtAttInsert and AttExtSend
                // write. The caller must close the reader.
                dr = base.RunSqlReturnDr("SELECT * FROM EmailExt_AttachFiles WHERE MailID=@MailID", parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }
        /// <summary>
        /// 外部邮箱邮件撤回（更改状态，保留邮件记录）
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>影响的行数</returns>
        public int EmailExtComeBack(int mailID)
        {
            // Status 0 is the value the received and sent counts filter on. Setting it here moves
            // the mail out of the deleted count and back into its folder count, keeping the row.
            string mySql = "UPDATE EmailExt_List SET Status=0 WHERE MailID=@MailID";
            int rowsAffected = 0;
            try
            {
                SqlParameter[] parameterS =
                {
                    new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                rowsAffected = base.RunSqlRowsAffected(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return rowsAffected;
        }
        #endregion
        #region 邮件统计
        /// <summary>
        /// 邮箱信件统计
        /// </summary>
        /// <param name="stype">0表示收件箱未读，1表示收件箱已读，2表示已发送，其他表示已删除</param>
        /// <param name="userID">用户编号</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailCount(string stype, int userID)
        {
            string mySql = "";
            SqlDataReader dr = null;
            // stype picks one of four filters on EmailExt_List. "0" is unread received mail, "1"
            // is read received mail, and "2" is sent mail with ReadFlag ignored. Any other value,
            // null included, counts Status=1 mail of either type. Each query yields one row with
            // the single column Ret.
            switch (stype)
            {
                case "0"://表示收件箱未读
                    mySql = "SELECT Count(*) AS Ret FROM EmailExt_List "
                            + "WHERE MailType=0 AND ReadFlag=0 AND Status=0 AND UserID=@UserID";
                    break;
                case "1"://表示收件箱已读
                    mySql = "SELECT Count(*) AS Ret FROM EmailExt_List "
                            + "WHERE MailType=0 AND ReadFlag=1 AND Status=0 AND UserID=@UserID";
                    break;
                case "2"://表示已发送
                    mySql = "SELECT Count(*) AS Ret FROM EmailExt_List "
                            + "WHERE MailType=1 AND Status=0 AND UserID=@UserID";
                    break;
                default:
                    mySql = "SELECT Count(*) AS Ret FROM EmailExt_List "
                            + "WHERE Status=1 AND UserID=@UserID";
                    break;
            }
            try
            {
                SqlParameter[] parameterS =
                {
	                    new SqlParameter("@UserID",SqlDbType.Int,4)
                    };
                parameterS[0].Value = userID;

                // The reader is returned unread. The caller reads Ret from its first row and must
                // then close it.
                dr = base.RunSqlReturnDr(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }
        #endregion
        #region 邮件内容
        /// <summary>
        /// 得到某个邮件详细信息
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetEmailExtDetails(int mailID)
        {
            string mySql = "SELECT * FROM EmailExt_List WHERE MailID=@MailID";
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
                {
					 new SqlParameter("@MailID",SqlDbType.Int,4)
                    };
                parameterS[0].Value = mailID;
                // Returns the full EmailExt_List row. Reading it does not change ReadFlag; that
                // takes a separate UpdateEmailExtReadFlag call.
                dr = base.RunSqlReturnDr(mySql, parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }
        #endregion
        #region
        /// <summary>
        /// 添加外部每邮件附件(用于导出到本机数据库)
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        /// <param name="fileName">文件名</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="fileVisualPath">路径名</param>
        /// <param name="fileAuthor">发件人</param>
        public void AttExtSend(int mailID, string fileName, int fileSize, string fileVisualPath, string fileAuthor)
        {
            try
            {
                SqlParameter[] parameterS =
                {
	                new SqlParameter("@MailID",SqlDbType.Int,4),
	                new SqlParameter("@FileName",SqlDbType.VarChar,300),
	                new SqlParameter("@FileSize",SqlDbType.Int,4),
	                new SqlParameter("@FileVisualPath",SqlDbType.VarChar,255),
	                new SqlParameter("@FileAuthor",SqlDbType.VarChar,20)
                };
                parameterS[0].Value = mailID;
                parameterS[1].Value = fileName;
                parameterS[2].Value = fileSize;
                parameterS[3].Value = fileVisualPath;
                parameterS[4].Value = fileAuthor;

                // Writes the same table as EmailExtAttInsert, but returns nothing and logs any
                // exception type, so the caller cannot confirm the insert.
                base.RunSqlRowsAffected("INSERT INTO EmailExt_AttachFiles (MailID,FileName,FileSize,FileVisualPath,FileAuthor) VALUES (@MailID,@FileName,@FileSize,@FileVisualPath,@FileAuthor)", parameterS);
            }
            catch (Exception Ex)
            {
                this.SetError(Ex.ToString());
            }
        }

        /// <summary>
        /// 将外部邮箱邮件置为阅读状态
        /// </summary>
        /// <param name="mailID">邮件编号</param>
        public void UpdateEmailExtReadFlag(int mailID)
        {
            try
            {
                SqlParameter[] parameterS =
                {
	                new SqlParameter("@MailID",SqlDbType.Int,4)
                };
                parameterS[0].Value = mailID;
                // Setting ReadFlag to 1 moves the mail from the stype "0" count to the stype "1"
                // count of GetEmailCount(string, int).
                base.RunSqlRowsAffected("UPDATE EmailExt_List SET ReadFlag=1 WHERE MailID=@MailID", parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
        }

        /// <summary>
        /// 得到附件所在路径的文件数量，用来查看是否存在已经浏览的文件
        /// </summary>
        /// <param name="fileVisualPath">虚拟路径</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetFileVisualPathCount(string fileVisualPath)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
            {
			new SqlParameter("@FileVisualPath",SqlDbType.VarChar,255)
		};
                parameterS[0].Value = fileVisualPath;
                // Counts rows in the local Email_AttachFiles table that share this path, not rows
                // in the external attachment table. The single row holds FileVisualPathCount, and
                // the caller must read and close the reader.
                dr = base.RunSqlReturnDr(
                    "SELECT COUNT(*) AS FileVisualPathCount FROM Email_AttachFiles WHERE FileVisualPath=@FileVisualPath",
                    parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }

        /// <summary>
        /// 得到用户的所有邮件唯一标识
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="receiverEmail">外部邮箱</param>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader GetAllMailGuID(int userID, string receiverEmail)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] parameterS =
            {
			new SqlParameter("@UserID",SqlDbType.Int,4),
			new SqlParameter("@ReceiverEmail",SqlDbType.VarChar,100)
		};
                parameterS[0].Value = userID;
                parameterS[1].Value = receiverEmail;
                // Filters on both the user and the Receiver address, so the same user's mail for a
                // different external mailbox is left out. Each returned row holds only MailGuID.
                dr = base.RunSqlReturnDr("SELECT MailGuID FROM EmailExt_List WHERE UserID=@UserID AND Receiver=@ReceiverEmail", parameterS);
            }
            catch (SqlException Ex)
            {
                this.SetError(Ex.ToString());
            }
            return dr;
        }
        #endregion
    }
}
