/*
 * Business-layer wrapper for the office mail module. Each public method builds a fresh data-layer
 * Email from the connection string read in the constructor, passes its arguments on, and then
 * either returns the result or copies the first row of a reader into this object's fields, which
 * callers read through the properties. Internal mail moves through a status for each side: status
 * 1 puts a mail in the set that GetEmailMesBySearch reads as mailbox 3. Status 2 marks a side as
 * purged, and the record is only removed for good once the other side is purged as well. Most
 * batch methods take mail IDs as comma-terminated strings, while the group and search methods
 * build SQL text directly and quote strings through SqlEncode.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.Components;
using EOffice.EOfficeDAL;

namespace EOffice.EOfficeBLL
{
	/// <summary>
	/// Email 的摘要说明。
	/// </summary>
	public sealed class Email:EOffice.Common.BizObject
	{
		/// <summary>
		/// Data-layer handle kept as a field; only DelEmail(int) assigns and uses it, while every
		/// other method creates its own local instance.
		/// </summary>
		private IEmail iemail;
		private int mailID;//邮件ID
		private string receiverStr;//收件人字符串
		private string sendDate;//寄件日期
		private int importance;//邮件重要性
		private string receiver;//收件人
		private string sender;//寄件人
		private string senderID;//寄件人ID
		private string receiverIDs;//收件人ID
		private string subject;//邮件标题
		private string body;//邮件内容
		private byte readFlag;//阅读标记
		private byte typeFlag;//邮件标记（例如：隐含）
		private int mailSize;//邮件大小
		/// <summary>
		/// Per-side status strings loaded by GetEmailDetails; as the queries and updates in this
		/// class use them, 0 is an active mail, 1 a recycled one and 2 one purged by that side.
		/// </summary>
		private string receiverStatus;
		private string senderStatus;

		/// <summary>
		/// External mailbox settings: the fields from emailName to isDel are filled by
		/// GetEmailExtListByUserID or GetEmailExtListByAutoID, while userID is only set through its
		/// property.
		/// </summary>
		private int userID;
		private string emailName;
		private string popServer;
		private string smtpServer;
		private string loginType;
		private string password;
		private int popPort;
		private int smtpPort;
		private string senderName;
		private byte isDel;

		/// <summary>
		/// External mail fields: GetEmailExtDetails fills some of them from a row, and
		/// EmailExtInsert writes all ten, so callers set them through the properties before calling
		/// it.
		/// </summary>
		private int userIDExt;
		private string subjectExt;
		private string bodyExt;
		private string senderExt;
		private DateTime sendDateExt;
		private int mailSizeExt;
		private string receiverExt;
		private string fromWhereExt;
		private byte mailTypeExt;
		private string mailGuIDExt;
		/// <summary>
		/// Connection string read once per instance and handed to each new EOfficeDAL.Email the
		/// methods create.
		/// </summary>
		private string ConnStr;

		public Email()
		{
			// A missing SQLConnString key leaves ConnStr null, and that null is then passed on to
			// every data-layer instance.
			ConnStr=ConfigurationManager.AppSettings["SQLConnString"];
		}

		#region "错误日志"
		/// <summary>
		/// 错误日志
		/// </summary>
		public void SetError(string ex)
		{
			// Catch blocks in this class send exception text here instead of rethrowing, so those
			// failures reach the caller only as unchanged fields, partial results or a false
			// return.
			EOffice.Common.Error err = new EOffice.Common.Error();
			err.Log(ex.ToString()+ "/n/r");
		}
		#endregion
		
		#region "公共共用方法"
		
		/// <summary>
		/// 获取数据
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="folerType"></param>
		/// <returns></returns>
		public DataSet GetEmailList(int userID,string folerType)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Returns the data layer's list for the user and folder type as is;
			// GetEmailMesBySearch falls back to this same call when no filter is given.
			return email.GetEmailList(userID,folerType);
		}

		/// <summary>
		/// 阅读邮件
		/// </summary>
		public void GetEmailDetails(int mailID)
		{
			SqlDataReader dr;
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Fills this object's properties from the first row only; with no row, the properties
			// keep their previous values.
			dr=email.GetEmailDetails(mailID);
			try
			{
				if(dr.Read())
				{
                    // SendDate and SenderID go through Convert.ToString so any column type is
                    // accepted, while the direct casts need the exact type and throw on DBNull;
                    // such an exception is logged and the fields set before it stay assigned.
                    this.MailID					=	(int)dr["MailID"];
                    this.ReceiverStr			=	(string)dr["ReceiverStr"];
                    this.SendDate				=	Convert.ToString(dr["SendDate"]);
                    this.Importance				=	(int)dr["Importance"];
                    this.Receiver				=	(string)dr["Receiver"];
                    this.Sender					=	(string)dr["Sender"];
                    this.SenderID				=	Convert.ToString(dr["SenderID"]);
                    this.ReceiverIDs			=	(string)dr["ReceiverIDs"];
                    this.Subject				=	(string)dr["Subject"];
                    this.Body					=	(string)dr["Body"];
                    this.ReadFlag				=	Convert.ToByte(dr["ReadFlag"]);
                    this.TypeFlag				=	Convert.ToByte(dr["TypeFlag"]);
                    this.MailSize				=	(int)dr["MailSize"];
                    this.ReceiverStatus			=	(string)dr["receiverStatus"];
                    this.SenderStatus		    =	(string)dr["senderStatus"];
				}
			}
			catch (Exception e)
			{
				this.SetError(e.ToString());
			}
			finally
			{
				// The reader is closed in every case, including after a logged exception.
				dr.Close();
			}
		}

		/// <summary>
        /// 获取附件信息
        /// </summary>
        /// <param name="mailID"></param>
        /// <returns></returns>
		public SqlDataReader GetEmailAttachFile(int mailID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Hands the open reader straight to the caller, who is left to read and close it.
			return email.GetEmailAttachFile(mailID);
		}

        public ArrayList MailSend(string receiverStr, int importance, string sender, int senderID, string receiverIDs, string subject, string body)
		{
			IEmail email;
			int mailSize;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Mail size comes from StringTools.StringTrueLength of the body only; the subject and
			// attachments are not counted here.
			mailSize=StringTools.StringTrueLength(body);

            return email.MailSend(receiverStr, importance, sender, senderID, receiverIDs, subject, body, mailSize);
		}

        public void AttSend(int mailID, MailAttachFile att)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
		    // Copies name, size, visual path and author from the attachment object and stores them
		    // against the given mail ID.
		    email.AttSend(mailID, att.FileName, att.FileSize, att.FileVisualPath, att.FileAuthor);
		}

		/// <summary>
		/// 附件文件发送
		/// </summary>
		public void AttFileSend(ArrayList mailIDs,int userID)
		{
			// Joins the IDs into a comma-terminated list, so "5" and "9" become "5,9,", the format
			// the split-based methods below also use; each element must be a string or the foreach
			// cast throws.
			StringBuilder s=new StringBuilder();
			foreach (string mailID in mailIDs)
			{
				s.Append(mailID.ToString()+ ",");
			}
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
		    email.AttFileSend(s.ToString(), userID);
		}

		/// <summary>
		/// 修改读取标记
		/// </summary>
		/// <param name="mailID"></param>
		public void UpdateReadFlag(int mailID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			email.UpdateReadFlag(mailID);
		}
		#endregion

		#region "DEL"
		/// <summary>
		/// 在指定的文件夹中删除邮件
		/// </summary>
		/// <param name="mailIDs"></param>
		/// <param name="folderType"></param>
		public void DelEmail(string mailIDs,string folderType)
		{
			// Regex.Split keeps the empty piece after a trailing comma, so "12,15," gives "12",
			// "15" and ""; the loops stop one short of the end to skip it, which means the input
			// must end with a comma or its last ID is not processed.
			string[] mailIDStr=Regex.Split(mailIDs,",");
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Folder 1 sets the receiver side and folder 2 the sender side to status 1, which
			// moves the mail into the set GetEmailMesBySearch reads as mailbox 3; any other folder
			// type changes nothing.
			switch(folderType)
			{
				case "1":
					for(int i=0;i<mailIDStr.Length-1;i++)
					{
						email.DelEmail(Convert.ToInt32(mailIDStr[i]),"ReceiverStatus","1");
					}
					break;
				case "2":
					for(int i=0;i<mailIDStr.Length-1;i++)
					{
						email.DelEmail(Convert.ToInt32(mailIDStr[i]),"SenderStatus","1");
					}	
					break;
			}
		}	
	
		/// <summary>
		/// 收回邮件
		/// </summary>
		/// <param name="mailIDs"></param>
		public void EmailComeBack(string mailIDs,string realName)
		{
			string[] a = Regex.Split(mailIDs, ",");

			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			for(int i=0;i<a.Length-1;i++)
			{
				// Convert.ToInt32 throws on a non-numeric piece, and the IDs before it have
				// already been recalled by then.
				int id = Convert.ToInt32(a[i]);
				string receiver = email.GetReceiver(id);
				string sender = email.GetSender(id);
				// Three cases pick the code passed on: 3 when sender and receiver are the same, 1
				// when realName is the receiver, and 2 otherwise, which treats the caller as the
				// sender; names are compared as case-sensitive strings.
				if(string.Compare(receiver,sender)==0)
				{
					email.EmailComeBack(id,"3");
				}
				else if(string.Compare(realName,receiver)==0)
				{
					email.EmailComeBack(id,"1");
				}
				else
				{
					email.EmailComeBack(id,"2");
				}
			}
		}

		/// <summary>
		/// 彻底删除
		/// </summary>
		/// <param name="mailIDs"></param>
		public void DelEmailComplete(string mailIDs,string realName)
		{
			// Declared outside the loop, so an ID whose details query returns no row reuses the
			// statuses read for the previous ID.
			string receiverStatus = "";
			string senderStatus = "";
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			string[] a = Regex.Split(mailIDs,",");
			for(int i=0;i<a.Length-1;i++)
			{
				int id = Convert.ToInt32(a[i]);

				// Both status columns come from the details row; the reader is closed in finally,
				// but a failing cast is not caught here and ends the whole loop.
				SqlDataReader reader = email.GetEmailDetails(id);
				try
				{
					if(reader.Read())
					{
						receiverStatus = (string)reader["ReceiverStatus"];
						senderStatus = (string)reader["SenderStatus"];
					}
				}
				finally
				{
					reader.Close();
				}

				string receiver = email.GetReceiver(id);
				string sender = email.GetSender(id);
				// A self-sent mail is removed at once. Otherwise the caller's side is set to 2,
				// unless the other side already holds 2, in which case the mail is removed for
				// good. Example: the receiver purges first while the sender status is 0, so
				// receiverStatus becomes 2; later the sender purges, reads receiverStatus 2 and
				// calls DelEmail(id).
				if(string.Compare(receiver,sender)==0)
				{
					DelEmail(id);
				}
				else if(string.Compare(realName,receiver)==0)
				{
					if(string.Compare(senderStatus,"2")==0)
					{
						DelEmail(id);
					}
					else
					{
						email.DelEmail(id,"receiverStatus","2");
					}
				}
				else
				{
					if(string.Compare(receiverStatus,"2")==0)
					{
						DelEmail(id);
					}
					else
					{
						email.DelEmail(id,"senderStatus","2");
					}
				}
			}

		}

		/// <summary>
		/// 删除邮件
		/// </summary>
		/// <param name="mailID"></param>
		private void DelEmail(int mailID)
		{
			//获取邮件附件存储目录
			iemail=new EOffice.EOfficeDAL.Email(ConnStr);
			// GetFileVisualPath opens and closes its own reader here, before DelEmailComplete
			// removes the record and its attachment rows.
			string fileVisualPaths=GetFileVisualPath(mailID);

			//执行删除邮件
			iemail.DelEmailComplete(mailID);
		}

		/// <summary>
		/// 获取邮件附件存储目录
		/// </summary>
		/// <param name="mailID"></param>
		/// <returns></returns>
		private string GetFileVisualPath(int mailID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			StringBuilder emailAtt=new StringBuilder();
			SqlDataReader dr=null;
			try
			{
				dr=email.GetEmailAttachFile(mailID);
				while(dr.Read())
				{
                    string att = (string)dr["FileVisualPath"];
					string f = (string)dr["FileName"];

					// Each row's FileName is cut out of its FileVisualPath to leave the folder,
					// then a comma is added: path /files/7/a.doc with name a.doc gives /files/7/,
					// and Replace removes every occurrence of the name, not only the trailing one.
					emailAtt.Append(att.Replace(f,"") + ",");
				}
			}
			catch (Exception e)
			{
				// A failing read is logged, and the folders gathered up to that point are still
				// returned.
				this.SetError(e.ToString());
			}
			finally
			{
				dr.Close();
			}

			if(emailAtt!=null)
			{
				return emailAtt.ToString();
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// 删除邮件附件
		/// </summary>
		/// <param name="mailID"></param>
		/// <param name="fileVisualPaths"></param>
		private void DelAttFile(int mailID,string fileVisualPaths)
		{
			// Takes the comma-terminated folder list built by the GetFileVisualPath methods, so
			// the loop stops before the empty last piece.
			string[] att = Regex.Split(fileVisualPaths,",");
			try
			{
				for(int i=0;i<att.Length-1;i++)
				{
					// Each folder is resolved under the physical directory of the current request
					// through HttpContext.Current, and Directory.Delete with true removes the
					// folder with everything in it; outside a web request the resulting exception
					// is logged.
					string attVisiablePaths = HttpContext.Current.Server.MapPath(".")+ att[i];
					System.IO.Directory.Delete(attVisiablePaths,true);
				}
			}
			catch (Exception e)
			{
				// One try wraps the whole loop, so the first failed delete is logged and the
				// remaining folders are left in place.
				this.SetError(e.ToString());
			}

		}
		#endregion

		#region "统计"
		/// <summary>
		/// 获取统计信息
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="readFlag"></param>
		/// <param name="folderType"></param>
		/// <returns></returns>
		public int GetEmailCount(int userID,byte readFlag,string folderType)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			return email.GetEmailCount(userID,readFlag,folderType);
		}

		/// <summary>
		/// 获取统计信息
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="readFlag"></param>
		/// <returns></returns>
		public DataSet GetEmailReadOrNo(int userID,byte readFlag)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			return email.GetEmailReadOrNo(userID,readFlag);
		}
		#endregion

		#region 公共属性
		/// <summary>
		/// 邮件ID
		/// </summary>
		public int MailID
		{
			get { return this.mailID; }
			set { this.mailID = value; }
		}
		/// <summary>
		/// 收件人字符串
		/// </summary>
		public string ReceiverStr
		{
			get { return this.receiverStr; }
			set { this.receiverStr = value; }
		}

		/// <summary>
		/// 寄件日期
		/// </summary>
		public string SendDate
		{
			get { return this.sendDate; }
			// Kept as text because GetEmailDetails converts the SendDate column with
			// Convert.ToString.
			set { this.sendDate = value; }
		}
		/// <summary>
		/// 邮件重要性
		/// </summary>
		public int Importance
		{
			get { return this.importance; }
			set { this.importance = value; }
		}
		/// <summary>
		/// 收件人
		/// </summary>
		public string Receiver
		{
			get { return this.receiver; }
			set { this.receiver = value; }
		}
		/// <summary>
		/// 寄件人
		/// </summary>
		public string Sender
		{
			get { return this.sender; }
			set { this.sender = value; }
		}
		/// <summary>
		/// 寄件人ID
		/// </summary>
		public string SenderID
		{
			get { return this.senderID; }
			// A string even though MailSend takes the sender ID as an int; GetEmailDetails fills
			// it through Convert.ToString.
			set { this.senderID = value; }
		}
		/// <summary>
		/// 收件人ID
		/// </summary>
		public string ReceiverIDs
		{
			get { return this.receiverIDs; }
			set { this.receiverIDs = value; }
		}
		/// <summary>
		/// 邮件标题
		/// </summary>
		public string Subject
		{
			get { return this.subject; }
			set { this.subject = value; }
		}
		/// <summary>
		/// 邮件内容
		/// </summary>
		public string Body
		{
			get { return this.body; }
			set { this.body = value; }
		}
		/// <summary>
		/// 阅读标记
		/// </summary>
		public byte ReadFlag
		{
			get { return this.readFlag; }
			set { this.readFlag = value; }
		}
		/// <summary>
		/// 邮件标记（例如：隐含，紧急等等）
		/// </summary>
		public byte TypeFlag
		{
			get { return this.typeFlag; }
			set { this.typeFlag = value; }
		}
		/// <summary>
		/// 邮件大小
		/// </summary>
		public int MailSize
		{
			get { return this.mailSize; }
			set { this.mailSize=value; }
		}

		/// <summary>
		/// 收件人状态
		/// </summary>
		public string ReceiverStatus
		{
			get{return this.receiverStatus;}
			set{this.receiverStatus = value;}
		}
		/// <summary>
		/// 寄件人状态
		/// </summary>
		public string SenderStatus
		{
			get{return this.senderStatus;}
			set{this.senderStatus = value;}
		}
		#endregion

		#region 邮箱维护
		/// <summary>
		/// 邮件设置
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="emailName"></param>
		/// <param name="popServer"></param>
		/// <param name="smtpServer"></param>
		/// <param name="loginType"></param>
		/// <param name="password"></param>
		/// <param name="popPort"></param>
		/// <param name="smtpPort"></param>
		/// <param name="sender"></param>
		/// <param name="isDel"></param>
		public int AddEmailExtList(int userID,string emailName,string popServer,string smtpServer,string loginType,string password,int popPort,int smtpPort,string sender,byte isDel)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			int ret = 0;
			// An address already present in any row of the first returned table makes the method
			// return -100 without inserting anything.
			DataSet ds = email.GetEmailListByEmailName(emailName);
			if(ds.Tables[0].Rows.Count > 0)
			{
				ret = -100;
			}
			else
			{
				// The password is stored DES-encrypted with Utility.DesKey, and both load methods
				// decrypt it with the same key, so the two sides must keep using one key.
				string pswd = Utility.EncryptDES(password,Utility.DesKey);
				ret = email.AddEmailExtList(userID,emailName,popServer,smtpServer,loginType,pswd,popPort,smtpPort,sender,isDel);
			}

			// Returns -100 for a duplicate address, otherwise the data layer's result.
			return ret;
		}
		
		/// <summary>
		/// 获取邮件除数据
		/// </summary>
		/// <param name="userID"></param>
		public void GetEmailExtListByUserID(int userID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			SqlDataReader dr;
			// Only the first row for the user is loaded; with no row the fields keep their earlier
			// values.
			dr=email.GetEmailExtListByUserID(userID);
			try
			{
				if(dr.Read())
				{
					// Each column falls back on DBNull: text to an empty string, ports to the
					// standard POP3 port 110 and SMTP port 25, and IsDel to 0.
					if(!Convert.IsDBNull(dr["EmailName"]))
					{
						this.emailName			=	(string)dr["EmailName"];
					}
					else
					{
						this.emailName			=	"";
					}
					if(!Convert.IsDBNull(dr["PopServer"]))
					{
						this.popServer			=	(string)dr["PopServer"];
					}
					else
					{
						this.popServer			=	"";
					}
					if(!Convert.IsDBNull(dr["SmtpServer"]))
					{
						this.smtpServer			=	(string)dr["SmtpServer"];
					}
					else
					{
						this.smtpServer			=	"";
					}
					if(!Convert.IsDBNull(dr["LoginType"]))
					{
						this.loginType			=	(string)dr["LoginType"];
					}
					else
					{
						this.loginType			=	"";
					}
					if(!Convert.IsDBNull(dr["Password"]))
					{
                        // Decrypted with Utility.DesKey, so Password holds plain text after
                        // loading.
                        this.password = Utility.DecryptDES((string)dr["Password"], Utility.DesKey);
					}
					else
					{
						this.password			=	"";
					}
					if(!Convert.IsDBNull(dr["PopPort"]))
					{
						this.popPort			=	(int)dr["PopPort"];
					}
					else
					{
						this.popPort			=	110;
					}
					if(!Convert.IsDBNull(dr["SmtpPort"]))
					{
						this.smtpPort			=	(int)dr["SmtpPort"];
					}
					else
					{
						this.smtpPort			=	25;
					}
					if(!Convert.IsDBNull(dr["Sender"]))
					{
						this.senderName			=	(string)dr["Sender"];
					}
					else
					{
						this.senderName			=	"";
					}
					if(!Convert.IsDBNull(dr["IsDel"]))
					{
						this.isDel			=Convert.ToByte(dr["IsDel"]);
					}
					else
					{
						this.isDel			=0;
					}
				}
			}
			finally
			{
				// No catch here: a cast or decrypt failure propagates once the reader is closed.
				dr.Close();
			}
		}

		public void GetEmailExtListByAutoID(int autoID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			SqlDataReader dr;
			// Same loading and defaults as GetEmailExtListByUserID, but the row is picked by its
			// auto ID instead of taking the user's first row.
			dr=email.GetEmailExtListByAutoID(autoID);
			try
			{
				if(dr.Read())
				{
					if(!Convert.IsDBNull(dr["EmailName"]))
					{
						this.emailName			=	(string)dr["EmailName"];
					}
					else
					{
						this.emailName			=	"";
					}
					if(!Convert.IsDBNull(dr["PopServer"]))
					{
						this.popServer			=	(string)dr["PopServer"];
					}
					else
					{
						this.popServer			=	"";
					}
					if(!Convert.IsDBNull(dr["SmtpServer"]))
					{
						this.smtpServer			=	(string)dr["SmtpServer"];
					}
					else
					{
						this.smtpServer			=	"";
					}
					if(!Convert.IsDBNull(dr["LoginType"]))
					{
						this.loginType			=	(string)dr["LoginType"];
					}
					else
					{
						this.loginType			=	"";
					}
					if(!Convert.IsDBNull(dr["Password"]))
					{
                        this.password = Utility.DecryptDES((string)dr["Password"], Utility.DesKey);
					}
					else
					{
						this.password			=	"";
					}
					if(!Convert.IsDBNull(dr["PopPort"]))
					{
						this.popPort			=	(int)dr["PopPort"];
					}
					else
					{
						this.popPort			=	110;
					}
					if(!Convert.IsDBNull(dr["SmtpPort"]))
					{
						this.smtpPort			=	(int)dr["SmtpPort"];
					}
					else
					{
						this.smtpPort			=	25;
					}
					if(!Convert.IsDBNull(dr["Sender"]))
					{
						this.senderName			=	(string)dr["Sender"];
					}
					else
					{
						this.senderName			=	"";
					}
					if(!Convert.IsDBNull(dr["IsDel"]))
					{
						this.isDel			=Convert.ToByte(dr["IsDel"]);
					}
					else
					{
						this.isDel			=0;
					}
				}
			}
			finally
			{
				dr.Close();
			}
		}

		/// <summary>
		/// 获取邮件除数据   数据列表显示用
		/// </summary>
		/// <param name="userID"></param>
		public DataTable GetEmailExtListTableByUserID(int userID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			SqlDataReader dr;
			dr=email.GetEmailExtListByUserID(userID);
			// DbTools turns the whole reader into a DataTable, so every mailbox row of the user is
			// returned, unlike GetEmailExtListByUserID, which keeps only the first.
			return DbTools.ConvertDataReaderToDataTable(dr);
		}
	
		/// <summary>
		/// 更新外部邮箱
		/// </summary>
		/// <param name="autoID"></param>
		/// <param name="emailName"></param>
		/// <param name="smtpServer"></param>
		/// <param name="loginType"></param>
		/// <param name="password"></param>
		/// <param name="smtpPort"></param>
		/// <param name="senderName"></param>
		/// <param name="isDel"></param>
		/// <param name="popServer"></param>
		/// <param name="popPort"></param>
		/// <returns></returns>
		public int UpdateEmailExtListByAutoID(int autoID,string emailName,string popServer,string smtpServer,string loginType,string password,int popPort,int smtpPort,string senderName,byte isDel)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// The password is forwarded unchanged; unlike AddEmailExtList, no DES encryption is
			// applied and no duplicate-address check is made.
			return email.UpdateEmailExtListByAutoID(autoID,emailName,popServer,smtpServer,loginType,password,popPort,smtpPort,senderName,isDel);
		}
		
		/// <summary>
		/// 删除外部邮箱
		/// </summary>
		/// <param name="autoID"></param>
		/// <returns></returns>
		public int DelEmailExtListByAutoID(int autoID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			return email.DelEmailExtListByAutoID(autoID);
		}
		/// <summary>
		/// 根据邮箱地址得到外部邮箱
		/// </summary>
		/// <param name="emailName"></param>
		/// <returns></returns>
		public DataSet GetEmailListByEmailName(string emailName)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// AddEmailExtList runs this same lookup for its duplicate check.
			return email.GetEmailListByEmailName(emailName);
		}
		#endregion

		#region 外部邮件管理
		public int EmailExtInsert()
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Reads all ten external mail fields, so they must be set through the Ext properties
			// first; any field never set goes in with its default: null strings, 0 numbers or
			// DateTime.MinValue.
			return email.EmailExtInsert(userIDExt,SubjectExt,bodyExt,senderExt,fromWhereExt,sendDateExt,mailSizeExt,receiverExt,mailTypeExt,mailGuIDExt);
		}

		public int EmailExtAttInsert(int mailID,string fileName,string fileVisualPath,int fileSize,string fileAuthor)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			return email.EmailExtAttInsert(mailID,fileName,fileVisualPath,fileSize,fileAuthor);
		}
        /// <summary>
		/// 获取数据
		/// </summary>
        /// <param name="userID"></param>
        /// <param name="folerType"></param>
        /// <returns></returns>
		public DataSet GetEmailExtList(int userID,string folerType)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			return email.GetEmailExtList(userID,folerType);
		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="mailIDs"></param>
		/// <param name="folderType"></param>
		public void DelEmailExt(string mailIDs,string folderType)
		{
			string[] mailIDStr=Regex.Split(mailIDs,",");
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Both folder types set the single Status column to 1; external mail has no separate
			// sender and receiver sides here.
			switch(folderType)
			{
				case "1":
					for(int i=0;i<mailIDStr.Length-1;i++)
					{
						email.DelEmailExt(Convert.ToInt32(mailIDStr[i]),"Status","1");
					}
					break;
				case "2":
					for(int i=0;i<mailIDStr.Length-1;i++)
					{
						email.DelEmailExt(Convert.ToInt32(mailIDStr[i]),"Status","1");
					}	
					break;
			}
		}
		/// <summary>
		/// 彻底删除
		/// </summary>
		/// <param name="mailIDs"></param>
		public void DelEmailExtComplete(string mailIDs)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			string[] mailIDStr=Regex.Split(mailIDs,",");
			for(int i=0;i<mailIDStr.Length-1;i++)
			{
				int m=Convert.ToInt32(mailIDStr[i]);
				// Attachment folders are deleted from disk before the record, and only when the
				// folder list is longer than 20 characters; otherwise only the record is removed.
				string fileVisualPaths=GetFileVisualPathFromEmailExt(m);
				if(!string.IsNullOrEmpty(fileVisualPaths)&&fileVisualPaths.Length>20)
				{
					DelAttFile(m,fileVisualPaths);
				}
				// The row is removed whether or not the folder deletion worked, since DelAttFile
				// logs its own errors.
				email.DelEmailExtComplete(m);
			}
		}
		/// <summary>
		/// 获取邮件附件存储目录
		/// </summary>
		/// <param name="mailID"></param>
		/// <returns></returns>
		private string GetFileVisualPathFromEmailExt(int mailID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			StringBuilder emailAtt=new StringBuilder();
			SqlDataReader dr=null;
			try
			{
				dr=email.GetEmailExtAttachFile(mailID);
				while(dr.Read())
				{
                    string att = (string)dr["FileVisualPath"];
					string f = (string)dr["FileName"];

					// Same folder extraction as GetFileVisualPath, but over the external
					// attachment rows.
					emailAtt.Append(att.Replace(f,"") + ",");
				}
			}
			catch (Exception e)
			{
				this.SetError(e.ToString());
			}
			finally
			{
				dr.Close();
			}

			if(emailAtt!=null)
			{
				return emailAtt.ToString();
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// 收回邮件
		/// </summary>
		/// <param name="mailIDs"></param>
		public void EmailExtComeBack(string mailIDs)
		{
			string[] a = Regex.Split(mailIDs, ",");

			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			for(int i=0;i<a.Length-1;i++)
			{
				int id = Convert.ToInt32(a[i]);
				// External mail is recalled by ID alone, with no sender or receiver comparison as
				// in EmailComeBack.
				email.EmailExtComeBack(id);
			}
		}
		#region 外部邮件查看
		/// <summary>
		/// 获取统计信息
		/// </summary>
		/// <param name="stype"></param>
		/// <param name="userID"></param>
		/// <returns></returns>
		public int GetEmailCount(string stype,int userID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			int ret = 0;
			// Overload keyed by a type string, returning the Ret column of the first row, or 0
			// when there is no row or Ret is DBNull.
			SqlDataReader dr = email.GetEmailCount(stype,userID);
			try
			{
				if(dr.Read())
				{
					if(!Convert.IsDBNull(dr["Ret"]))
					{
						ret = (int)dr["Ret"];
					}
				}
			}
			finally
			{
				dr.Close();
			}
			return ret;
		}
		/// <summary>
		/// 阅读邮件
		/// </summary>
		public void GetEmailExtDetails(int mailID)
		{
			SqlDataReader dr;
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			dr=email.GetEmailExtDetails(mailID);
			try
			{
				if(dr.Read())
				{
					// UserID is cast directly and must not be DBNull; text columns fall back to
					// empty strings, a DBNull SendDate leaves sendDateExt unchanged, and
					// mailSizeExt, mailTypeExt and mailGuIDExt are not touched.
					this.userIDExt				=	(int)dr["UserID"];
					if(!Convert.IsDBNull(dr["Subject"]))
					{
						this.subjectExt				=	(string)dr["Subject"];
					}
					else
					{
						this.subjectExt				=	"";
					}
					if(!Convert.IsDBNull(dr["Body"]))
					{
						this.bodyExt		=	(string)dr["Body"];
					}
					else
					{
						this.bodyExt		=	"";
					}
					if(!Convert.IsDBNull(dr["Sender"]))
					{
						this.senderExt		=	(string)dr["Sender"];
					}
					else
					{
						this.senderExt		=	"";
					}
					if(!Convert.IsDBNull(dr["FromWhere"]))
					{
						this.fromWhereExt		=	(string)dr["FromWhere"];
					}
					else
					{
						this.fromWhereExt		=	"";
					}
					if(!Convert.IsDBNull(dr["Receiver"]))
					{
						this.receiverExt		=	(string)dr["Receiver"];
					}
					else
					{
						this.receiverExt		=	"";
					}
					if(!Convert.IsDBNull(dr["SendDate"]))
					{
						this.sendDateExt		=	(DateTime)dr["SendDate"];
					}
				}
			}
			finally
			{
				// No catch: a failing cast propagates once the reader is closed.
				dr.Close();
			}
		}
		/// <summary>
        /// 获取附件信息
        /// </summary>
        /// <param name="mailID"></param>
        /// <returns></returns>
		public SqlDataReader GetEmailExtAttachFile(int mailID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			// Returns the open reader over the external attachment rows; the caller reads and
			// closes it.
			return email.GetEmailExtAttachFile(mailID);
		}
		public void AttExtSend(int mailID,MailAttachFile att)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
		    // Same field copy as AttSend, stored against an external mail ID.
		    email.AttExtSend(mailID, att.FileName, att.FileSize, att.FileVisualPath, att.FileAuthor);
		}
		/// <summary>
		/// 修改读取标记
		/// </summary>
		/// <param name="mailID"></param>
		public void UpdateEmailExtReadFlag(int mailID)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			email.UpdateEmailExtReadFlag(mailID);
		}

		public string GetAllMailGuID(int userID,string receiverEmail)
		{
			IEmail email;
			email =new EOffice.EOfficeDAL.Email(ConnStr);
			SqlDataReader dr = email.GetAllMailGuID(userID,receiverEmail);
			StringBuilder mailGuIDStr = new StringBuilder();
			try
			{
				while(dr.Read())
				{
					if(!Convert.IsDBNull(dr["MailGuID"]))
					{
						// Builds a comma-terminated list of the stored MailGuID values for the
						// user and receiver address, skipping DBNull ones; an empty string means
						// none were found.
						mailGuIDStr.Append((string)dr["MailGuID"]+",");
					}
				}
			}
			finally
			{
				dr.Close();
			}
			return mailGuIDStr.ToString();
		}
		#endregion
		#endregion

		#region 邮件群组管理
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string SqlEncode(string value)
		{
			// Doubles every single quote so the value fits inside a quoted SQL literal, so O'Neil
			// becomes O''Neil; null stays null, which then concatenates as an empty string.
			return value==null ? null : value.Replace("'","''");
		}
		/// <summary>
		/// 新建群组
		/// </summary>
		/// <param name="groupName"></param>
		/// <param name="units"></param>
		/// <returns></returns>
		public bool SetEmailGroup(string groupName,string units)
		{
			// Name and unit are quoted through SqlEncode; the integer IDs in this region are
			// concatenated without quotes.
			string sql = "INSERT INTO Email_Group (GroupName,Units) VALUES ('"+SqlEncode(groupName)+"','"+SqlEncode(units)+"')";
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			bool ret = false;
			try
			{
				int r = email.execSqlReturnInt(sql);
				// True means only that no exception was thrown; the affected-row count is not
				// checked.
				ret = true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return ret;
		}
		/// <summary>
		/// 获取本机构的群组信息
		/// </summary>
		/// <param name="units"></param>
		/// <returns></returns>
		public DataSet GetEmailGroupByUnits(string units)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			DataSet ds;
			string sql = "SELECT * FROM Email_Group WHERE Units='"+SqlEncode(units)+"'";
			ds = email.execSqlReturnDs(sql);
			return ds;
		}
		/// <summary>
		/// 判断组名称是否已经存在
		/// </summary>
		/// <param name="units"></param>
		/// <param name="groupName"></param>
		/// <returns></returns>
		public bool IsHaveEmailGroupName(string units,string groupName)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			string sql = "SELECT * FROM Email_Group WHERE Units='"+SqlEncode(units)+"' AND GroupName='"+SqlEncode(groupName)+"'";
			DataSet ds = email.execSqlReturnDs(sql);
			bool ret = false;
			// Any row matching both unit and name counts as existing, with the string comparison
			// done by the database.
			if(ds.Tables[0].Rows.Count > 0)
			{
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// 删除组信息
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public bool DelEmailGroup(int groupId)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			// Both deletes run in one batch: the group row first, then its memberships in
			// Email_GroupUser.
			string sql = "DELETE FROM Email_Group WHERE GroupID="+groupId+";DELETE FROM Email_GroupUser WHERE GroupID="+groupId+"";

			bool ret = false;
			try
			{
				email.execSqlReturnInt(sql);
				ret = true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return ret;				
		}
		/// <summary>
		/// 根据组Id获取组基本信息
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public DataSet GetEmailGroupByGroupID(int groupId)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			string sql = "SELECT * FROM Email_Group WHERE GroupID="+ groupId;
			return email.execSqlReturnDs(sql);
		}
		/// <summary>
		/// 更改组名称
		/// </summary>
		/// <param name="groupId"></param>
		/// <param name="groupName"></param>
		/// <returns></returns>
		public bool UpdateEmailGroupName(int groupId,string groupName)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			string sql = "UPDATE Email_Group SET GroupName='"+SqlEncode(groupName)+"' WHERE GroupID="+groupId;
			bool ret = false;
			try
			{
				email.execSqlReturnInt(sql);
				ret = true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return ret;				
		}
		/// <summary>
		/// 获取组成员名称
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public DataSet GetEmailGroupUserMes(int groupId)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			// Returns full Accounts_Users rows for the group's members through a subquery on
			// Email_GroupUser.
			string sql = "SELECT * FROM Accounts_Users WHERE UserID IN (SELECT UserID FROM Email_GroupUser WHERE GroupID="+ groupId+")";
			return email.execSqlReturnDs(sql);
		}

		/// <summary>
		/// 删除组用户
		/// </summary>
		/// <param name="groupId"></param>
		/// <param name="userId"></param>
		/// <returns></returns>
		public bool DelEmailGroupUser(int groupId,int userId)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			string sql = "DELETE FROM Email_GroupUser WHERE GroupID="+groupId+" AND UserID="+userId;
			bool ret = false;
			try
			{
				email.execSqlReturnInt(sql);
				ret = true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return ret;				
		}
		/// <summary>
		/// 组成员IDs
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public string GetEmailGroupUserIDs(int groupId)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			string sql = "SELECT UserID FROM Email_GroupUser WHERE GroupID="+groupId;
			SqlDataReader dr = email.execSqlReturnDr(sql);
			StringBuilder ret = new StringBuilder();
			try
			{
				while(dr.Read())
				{
					if(!Convert.IsDBNull(dr["UserID"]))
					{
						// Returns member IDs as a comma-terminated string such as "3,7,"; after a
						// logged read failure it returns what was gathered so far.
						ret.Append(dr["UserID"].ToString()+",");
					}
				}
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			finally
			{
				dr.Close();
			}
			return ret.ToString();	
		}

		/// <summary>
		/// 增加组成员
		/// </summary>
		/// <param name="groupId"></param>
		/// <param name="userId"></param>
		/// <returns></returns>
		public bool SetEmailGroupUsers(int groupId,int userId)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			// Adds one membership row per call without first checking whether the pair already
			// exists.
			string sql = "INSERT INTO Email_GroupUser (GroupID,UserID) VALUES ("+groupId+","+userId+")";
			bool ret = false;
			try
			{
				email.execSqlReturnInt(sql);
				ret = true;
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
			return ret;				
		}
		#endregion

		#region 邮件查询
		/// <summary>
		/// 查询邮件
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="mailBox"></param>
		/// <param name="sender"></param>
		/// <param name="receiver"></param>
		/// <param name="title"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public DataSet GetEmailMesBySearch(int userID,string mailBox,string sender,string receiver,string title,string beginDate,string endDate)
		{
			IEmail email;
			email=new EOffice.EOfficeDAL.Email(ConnStr);
			DataSet ret = new DataSet();
			// With every filter empty, the data layer's folder list is returned as is and no SQL
			// is built here.
			if(sender=="" && receiver=="" && title=="" && beginDate==""&&endDate=="")
			{
				ret=email.GetEmailList(userID,mailBox);
			}
			else
			{
				string sql="";
				switch(mailBox)
				{
					case "1":
						// Mailbox 1 is the user's received mail with ReceiverStatus 0 and mailbox
						// 2 the sent mail with SenderStatus 0; both add attnumber, the attachment
						// count, and attsize, the FileSize total divided by 1024.
						sql = "SELECT MailID,Importance,Sender,Receiver,SendDate,Subject,ReadFlag,ReceiverStr,MailSize,(SELECT COUNT(*) FROM EMail_AttachFiles WHERE MailID=EMail_List.MailID) AS attnumber,(SELECT SUM(FileSize)/1024 FROM EMail_AttachFiles WHERE MailID=EMail_List.MailID) AS attsize FROM EMail_List WHERE ReceiverID = "+userID+" AND ReceiverStatus='0'";
						break;
					case "2":
						sql = "SELECT MailID,Importance,Sender,Receiver,SendDate,Subject,ReadFlag,ReceiverStr,MailSize,(SELECT COUNT(*) FROM EMail_AttachFiles WHERE MailID=EMail_List.MailID) AS attnumber,(SELECT SUM(FileSize)/1024 FROM EMail_AttachFiles WHERE MailID=EMail_List.MailID) AS attsize FROM EMail_List WHERE SenderID = "+userID+" AND SenderStatus='0'";
						break;
					// Mailbox 3 takes mails the user set to status 1 on either side, as
					// DelEmail(string, string) does.
					case "3":
						//废件箱
						sql = "SELECT MailID,Importance,Sender,Receiver,SendDate,Subject,ReadFlag,ReceiverStr,MailSize,(SELECT COUNT(*) FROM EMail_AttachFiles WHERE MailID=EMail_List.MailID) AS attnumber,(SELECT SUM(FileSize)/1024 FROM EMail_AttachFiles WHERE MailID=EMail_List.MailID) AS attsize FROM EMail_List WHERE ((SenderID = "+userID+" AND SenderStatus='1' ) OR (ReceiverID = "+userID+" AND ReceiverStatus='1'))";
						break;
				}

				// Each non-empty filter adds a LIKE substring match on its SqlEncode-quoted text.
				if(sender != "")
				{
					sql+=" AND Sender LIKE '%"+SqlEncode(sender)+"%'";
				}
				if(receiver != "")
				{
					sql+=" AND Receiver LIKE '%"+SqlEncode(receiver)+"%'";
				}
				if(title != "")
				{
					sql+=" AND Subject LIKE '%"+SqlEncode(title)+"%'";
				}
				if(!string.IsNullOrEmpty(beginDate)&&!string.IsNullOrEmpty(endDate))
				{
					// The date range applies only when both ends are given; varchar(10) with style
					// 120 keeps the year-month-day part of SendDate, the bound strings are cut to
					// their first 10 characters, and between is inclusive, so equal bounds match
					// that whole day.
					sql+=" AND (convert(varchar(10),SendDate,120) between convert(varchar(10),'"+SqlEncode(beginDate)+"',120) and convert(varchar(10),'"+SqlEncode(endDate)+"',120))";
				}
				// Newest mail IDs come first.
				sql+=" ORDER BY MailID DESC";
				ret = email.execSqlReturnDs(sql);
			}

			return ret;
		}
		#endregion

		#region  内部
		/// <summary>
		/// 用户ID
		/// </summary>
		public int UserID
		{
			get { return this.userID; }
			set { this.userID = value; }
		}
		/// <summary>
		/// 外部邮箱地址
		/// </summary>
		public string EmailName
		{
			get { return this.emailName; }
			set { this.emailName = value; }
		}
		/// <summary>
		/// Popserver
		/// </summary>
		public string Popserver
		{
			get { return this.popServer; }
			set { this.popServer = value; }
		}
		/// <summary>
		/// SmtpServer
		/// </summary>
		public string SmtpServer
		{
			get { return this.smtpServer; }
			set { this.smtpServer = value; }
		}
		/// <summary>
		/// 登陆类型
		/// </summary>
		public string LoginType
		{
			get { return this.loginType; }
			set { this.loginType = value; }
		}
		/// <summary>
		/// 邮箱密码
		/// </summary>
		public string Password
		{
			get { return this.password; }
			// Plain text after a load method; setting it encrypts nothing.
			set {this.password = value; }
		}
		/// <summary>
		/// pop 端口
		/// </summary>
		public int PopPort
		{
			get { return this.popPort; }
			set { this.popPort = value; }
		}
		/// <summary>
		/// smtp 端口
		/// </summary>
		public int SmtpPort
		{
			get { return this.smtpPort; }
			set { this.smtpPort = value; }
		}
		/// <summary>
		/// 发件人
		/// </summary>
		public string SenderName
		{
			get { return this.senderName; }
			set { this.senderName = value; }
		}
		/// <summary>
		/// 删除邮件副本
		/// </summary>
		public byte IsDel
		{
			get { return this.isDel; }
			set { this.isDel = value; }
		}
		/// <summary>
		/// 外部邮件用户ID
		/// </summary>
		public int UserIDExt
		{
			get { return this.userIDExt; }
			set { this.userIDExt = value; }
		}
		public string SubjectExt
		{
			get { return this.subjectExt; }
			set { this.subjectExt = value; }
		}
		public string BodyExt
		{
			get { return this.bodyExt; }
			set { this.bodyExt = value; }
		}
		/// <summary>
		/// 发件人
		/// </summary>
		public string SenderExt
		{
			get { return this.senderExt; }
			set { this.senderExt = value; }
		}
		/// <summary>
		/// 发送时间
		/// </summary>
		public DateTime SendDateExt
		{
			get { return this.sendDateExt; }
			// Stays DateTime.MinValue until set, or until GetEmailExtDetails loads a non-null
			// SendDate.
			set { this.sendDateExt = value; }
		}
		/// <summary>
		/// 邮件尺寸
		/// </summary>
		public int MailSizeExt
		{
			get { return this.mailSizeExt; }
			set { this.mailSizeExt = value; }
		}
		/// <summary>
		/// 收件人
		/// </summary>
		public string ReceiverExt
		{
			get { return this.receiverExt; }
			set { this.receiverExt = value; }
		}
		/// <summary>
		/// 邮件所在邮箱
		/// </summary>
		public string FromWhereExt
		{
			get { return this.fromWhereExt; }
			set { this.fromWhereExt = value; }
		}
		/// <summary>
		/// 邮件类型
		/// </summary>
		public byte MailTypeExt
		{
			get { return this.mailTypeExt; }
			set { this.mailTypeExt = value; }
		}
		/// <summary>
		/// 邮件唯一识别符
		/// </summary>
		public string MailGuIDExt
		{
			get { return this.mailGuIDExt; }
			// Written by EmailExtInsert; GetAllMailGuID lists the stored values of this field.
			set { this.mailGuIDExt = value; }
		}
		#endregion
	}
}
