/*
 * Business-layer wrapper over the news data-access class: every method builds a fresh
 * EOffice.EOfficeDAL.News from the connection string read in the constructor and passes its call
 * through. GetNewsDetails copies one article's columns into private fields that the properties
 * expose, so it has to run before those properties hold anything read from the database. The two
 * listing queries and the comment query are assembled here as SQL text, with listing arguments
 * passed through EscapeSql, and run through execSqlReturnDs. Failures in GetNewsDetails are logged
 * through SetError instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;


namespace EOffice.EOfficeBLL
{
	/// <summary>
	/// News 的摘要说明。
	/// </summary>
	public sealed class News:EOffice.Common.BizObject 
	{
		#region 成员变量
		/// <summary>
		/// Backing fields for the properties, filled by GetNewsDetails or the setters; a column
		/// that comes back as DBNull leaves its field unchanged.
		/// </summary>
		private string title;
		private string content;
		private string units;
		private string stype;
		private string inDate;
		private string readedNum;
		private string importance;

		private byte isComment;

		/// <summary>
		/// Read once per instance from the SQLConnString app setting and handed to every DAL object
		/// this class creates.
		/// </summary>
		private string ConnStr;
		#endregion
		
		#region 构造函数和异常处理
		public News()
		{
			ConnStr = System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];	//数据连接
		}
		
		/// <summary>
		/// Wraps the message in a new EOffice.Common.Error and logs it; GetNewsDetails uses this in
		/// place of rethrowing.
		/// </summary>
		public void SetError(string ex)
		{
            EOffice.Common.Error error = new EOffice.Common.Error();

			error.Log(ex.ToString() +"/n/r");
		}
		#endregion

		#region 查询新闻详细信息
		public void GetNewsDetails(int articleID)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			SqlDataReader rd = null;

			try 
			{
				rd = News.GetNewsDetails(articleID);
		
				// Only the first row is read; if there is none, every field keeps its previous
				// value and no error is raised.
				if (rd.Read())
				{
					if (!Convert.IsDBNull(rd["Title"]))
					{
						this.title = (string)rd["Title"];
					}
					if (!Convert.IsDBNull(rd["Content"]))
					{
						this.content = (string)rd["Content"];
					}
					if (!Convert.IsDBNull(rd["Units"]))
					{
						this.units = (string)rd["Units"];
					}
					if (!Convert.IsDBNull(rd["sType"]))
					{
						this.stype = (string)rd["sType"];
					}
					if (!Convert.IsDBNull(rd["inDate"]))
					{
						// InDate, ReadedNum and Importance go through Convert.ToString rather than
						// a cast, so non-string column types are turned into text.
						this.inDate = Convert.ToString(rd["inDate"]);
					}
					if (!Convert.IsDBNull(rd["ReadedNum"]))
					{
						this.readedNum = Convert.ToString(rd["ReadedNum"]);
					}
					if (!Convert.IsDBNull(rd["Importance"]))
					{
						this.importance = Convert.ToString(rd["Importance"]);
					}
					if (!Convert.IsDBNull(rd["IsComment"]))
					{
						this.isComment = Convert.ToByte(rd["IsComment"]);
					}
				}
			}
			
			catch(System.Exception ex) 
			{
				// The exception ends here after logging, so a caller cannot tell a failed load
				// from an article with empty columns except by checking the properties.
				this.SetError(ex.ToString());
			}
			finally
			{
				// rd stays null if the DAL call threw, hence the check before closing.
				if (rd != null)
				{
					rd.Close();
				}
			}
		}
		#endregion
	
		#region 发布新闻
		public int IssueNews(string title,string content,string stype,string units,
			string releaseUnits,string nickName,string realName,string importance,byte isComment)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			
			return News.IssueNews(title,content,stype,units,
				releaseUnits,nickName,realName,importance,isComment);
		}
		#endregion

		#region 查询可见新闻
		public DataSet GetAllNewsMes(string sel,string stype)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			// sel is compared with sType, and stype is searched inside Units wrapped in commas, so
			// Units is matched as a comma-delimited list: with Units ",3,7," the pattern '%,7,%'
			// for stype "7" matches, while "37" does not. attnumber counts the
			// EOffice_NewsAttachFiles rows for each article, and the newest ArticleID comes first.
			string myStr = "SELECT *,(SELECT COUNT(*) FROM EOffice_NewsAttachFiles WHERE ArticleID=EOffice_News.ArticleID) AS attnumber FROM " +
				" EOffice_News WHERE (sType='" + EscapeSql(sel) + "')" +
				" AND (Units LIKE '%," + EscapeSql(stype) + ",%' ) ORDER BY ArticleID DESC";
			return News.execSqlReturnDs(myStr);
		}

        //for desktop
		public DataSet GetAllNewsMesDeskTop(string sel,string stype)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			// Same filter as GetAllNewsMes, cut to the five highest ArticleID values.
			string myStr = "SELECT TOP 5 *,(SELECT COUNT(*) FROM EOffice_NewsAttachFiles WHERE ArticleID=EOffice_News.ArticleID) AS attnumber FROM " +
				" EOffice_News WHERE sType='" + EscapeSql(sel) + "'" +
				" AND (Units LIKE '%," + EscapeSql(stype) + ",%' ) ORDER BY ArticleID DESC";
			return News.execSqlReturnDs(myStr);
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside the quoted SQL literal it is pasted
		/// into, e.g. O'Neil becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion

		#region 点击数加1
		public int UpdateNewsReadNum(int articleID)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			return News.UpdateNewsReadNum(articleID);
		}
		#endregion

		#region 查询发布新闻
		public DataSet GetManageNewsMes(string units, string nickName, string stype, string isManager)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			return News.GetManageNewsMes(units,nickName,stype,isManager);
		}

		#endregion
		
		#region 删除新闻
		public int DelNews(int articleID)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			return News.DelNews(articleID);
		}
		#endregion
		
		#region 修改新闻
		public int UpdateNews(string title,string content,string stype,string units, string importance, int articleID, byte isComment)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			return News.UpdateNews(title,content,stype,units,importance,articleID,isComment);
		}
		#endregion
		
		#region 发布附件
		public void AttSend(int articleID, NewsAttachFile att)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			// Only four of the attachment's properties are passed; its AutoID and ArticleID are
			// ignored and the articleID argument is used instead.
			News.AttSend(articleID, att.FileName, att.FileSize, att.FileVisualPath, att.FileAuthor);
		}
		#endregion

		#region 取得新闻附件

		 public SqlDataReader GetNewsAttachFile(int articleID)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			// The reader is handed back without being closed here, so closing it is left to the
			// caller.
			return News.GetNewsAttachFile(articleID);
		}

		#endregion
		
		#region 删除附件
		public int DelAttachFile(int articleID)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			return News.DelAttachFile(articleID);
		}
		#endregion

		#region 查看指定新闻的跟贴
		public DataSet GetArticleComment(int articleID)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			// articleID is an int, so it enters the text as a plain number; the query has no ORDER
			// BY, so the numbering below follows whatever row order comes back.
			DataSet ds = News.execSqlReturnDs("SELECT * FROM EOffice_NewsComment WHERE ArticleID=" + articleID);
			DataColumn cl = new DataColumn("floor", typeof(string));
			ds.Tables[0].Columns.Add(cl);
			// Adds a 1-based "floor" string to each row in table order: three comments get "1",
			// "2" and "3".
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				ds.Tables[0].Rows[i]["floor"] = (i+1).ToString();

			return ds;
		}
		#endregion

		#region 发表评论
		public int SetArticleComment(int articleID,string realName,string content)
		{
			EOffice.IEOfficeDAL.INews News = new EOffice.EOfficeDAL.News(ConnStr);
			return News.SetArticleComment(articleID, realName, content);
		}
        #endregion
		#region 属性
		public string Title
		{
			set
			{
				title = value;
			}
			get
			{
				return title;
			}
		}

		public string Content
		{
			set
			{
				content = value;
			}
			get
			{
				return content;
			}
		}

		public string Units
		{
			set
			{
				units = value;
			}
			get
			{
				return units;
			}
		}

		public string SType
		{
			set
			{
				stype = value;
			}
			get
			{
				return stype;
			}
		}

		public string InDate
		{
			set
			{
				inDate = value;
			}
			get
			{
				return inDate;
			}
		}

		public string ReadedNum
		{
			set
			{
				readedNum = value;
			}
			get
			{
				return readedNum;
			}
		}

		public string Importance
		{
			set
			{
				importance = value;
			}
			get
			{
				return importance;
			}
		}

		/// <summary>
		/// Stays 0 when details were never loaded or when IsComment came back as DBNull.
		/// </summary>
		public byte IsComment
		{
			set
			{
				isComment = value;
			}
			get
			{
				return isComment;
			}
		}
		#endregion
	}
}
