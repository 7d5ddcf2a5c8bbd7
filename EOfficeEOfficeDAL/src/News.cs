/*
 * Data access for news articles, their attachment files and reader comments, built on the DbObject
 * query runners, with the connection string passed to the base constructor. Each method builds a
 * typed SqlParameter array and fills its values by position in the same order. It then runs either
 * inline SQL against EOffice_News, EOffice_NewsAttachFiles and EOffice_NewsComment, or a stored
 * procedure. A caught SqlException (any exception in AttSend) is handed to SetError for logging
 * and is not rethrown. Methods that return a value then return their starting value: null for
 * DataSet and reader results, 0 for counts. Articles and attachment rows are linked only by
 * ArticleID, so removing both takes separate calls to DelNews and DelAttachFile.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.Common;

namespace EOffice.EOfficeDAL
{
	public class News : EOffice.DBUtility.DbObject, EOffice.IEOfficeDAL.INews
	{
		public News(string newConnectionString) : base(newConnectionString)
		{ }
		/// <summary>
		/// Creates a new Error logger on each call and logs the text; every catch block in this
		/// class goes through here.
		/// </summary>
		public void SetError(string ex)
		{
			EOffice.Common.Error newEr = new Error();
			newEr.Log(ex.ToString() +"/n/r");
		}
		/// <summary>
		/// Runs the given SQL text as-is with an empty parameter list and returns the rows in a
		/// table named myTable.
		/// </summary>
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
		/// Returns a reader over the full EOffice_News row for one article; it is null only when
		/// the query throws a SqlException.
		/// </summary>
		public SqlDataReader GetNewsDetails(int articleID)
		{
			SqlDataReader reader = null;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@ArticleID",SqlDbType.Int,4)
				};
				prams[0].Value = articleID;
				reader = RunSqlReturnDr("SELECT * FROM  EOffice_News WHERE ArticleID=@ArticleID",prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return reader;
		}
		/// <summary>
		/// Inserts a new article through sp_EOffice_NewsInsert and returns the procedure runner's
		/// result, or 0 if it throws.
		/// </summary>
		public int IssueNews(string title,string content,string stype,string units,string releaseUnits,string nickName,string realName,string importance,byte isComment)
		{
			int articleID = 0;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
					{
						new SqlParameter("@Title",SqlDbType.VarChar,200),
						new SqlParameter("@Content",SqlDbType.Text),
						new SqlParameter("@sType",SqlDbType.VarChar,30),
						new SqlParameter("@Units",SqlDbType.VarChar,2000),
						new SqlParameter("@ReleaseUnits",SqlDbType.VarChar,50),
						new SqlParameter("@InDate",SqlDbType.DateTime,8),
						new SqlParameter("@NickName",SqlDbType.VarChar,30),
						new SqlParameter("@RealName",SqlDbType.VarChar,20),
						new SqlParameter("@ReadedNum",SqlDbType.Int,4),
						new SqlParameter("@Importance",SqlDbType.VarChar,10),
						new SqlParameter("@IsComment",SqlDbType.Bit,1)
					};
				prams[0].Value = title;
				prams[1].Value = content;
				prams[2].Value = stype;
				prams[3].Value = units;
				prams[4].Value = releaseUnits;
				// The publication time comes from the application's clock, not from the database
				// server.
				prams[5].Value = DateTime.Now;
				prams[6].Value = nickName;
				prams[7].Value = realName;
				// New articles start with a read count of 0, which UpdateNewsReadNum raises later.
				prams[8].Value = 0;
				prams[9].Value = importance;
				prams[10].Value = isComment;
				// articleID receives both the out argument and the return value; the return value
				// is assigned last, so it is what this method returns.
				articleID = RunProcedureRowsAffected("sp_EOffice_NewsInsert",prams,out articleID);
			}
			catch (SqlException ex)
			{
				SetError(ex.ToString());
			}
			return articleID;
		}
		/// <summary>
		/// sel and sType are forwarded unchanged to sp_News_GetAllNewsMes, which does the
		/// filtering; the result table is named EOffice_News.
		/// </summary>
		public DataSet GetAllNewsMes(byte sel,string sType)
		{
			DataSet myDs = null;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
					{
						new SqlParameter("@Sel",SqlDbType.Bit,1),
						new SqlParameter("@sType",SqlDbType.VarChar,30)
					};
				prams[0].Value = sel;
				prams[1].Value = sType;
				myDs = RunProcedureReturnDs("sp_News_GetAllNewsMes",prams,"EOffice_News");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		/// <summary>
		/// Same parameters and result table name as GetAllNewsMes, but against the desktop
		/// procedure.
		/// </summary>
		public DataSet GetAllNewsMesDeskTop(byte sel,string sType)
		{
			DataSet myDs = null;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@Sel",SqlDbType.Bit,1),
					new SqlParameter("@sType",SqlDbType.VarChar,30)
				};
				prams[0].Value = sel;
				prams[1].Value = sType;
				myDs = RunProcedureReturnDs("sp_News_GetAllNewsMesDeskTop",prams,"EOffice_News");
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDs;
		}
		/// <summary>
		/// The increment happens inside the UPDATE, so concurrent views each add one without a
		/// read-then-write in this code; returns the affected row count, 0 when no row matches or
		/// the update throws.
		/// </summary>
		public int UpdateNewsReadNum(int articleID)
		{
			int num = 0;
			SqlParameter[] prams = new SqlParameter[]
					 {
						 new SqlParameter("@ArticleID",SqlDbType.Int,4)
					 };
			prams[0].Value = articleID;
			try
			{
				num = RunSqlRowsAffected("UPDATE EOffice_News SET ReadedNum=ReadedNum+1 WHERE ArticleID=@ArticleID",prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return num;
		}
		public DataSet GetManageNewsMes(string units,string nickName,string stype,string isManager)
		{
			DataSet byIDs = null;

			string sql;
			// isManager is compared with the exact string "yes"; any other value, including null,
			// takes the default branch. That branch also filters by nickName, so a manager gets
			// every article of the unit and type while others get only their own.
			switch(isManager)
			{
				case "yes":
					// attnumber counts each article's attachment rows with a correlated subquery;
					// rows come newest ArticleID first.
					sql = "SELECT *,(SELECT COUNT(*) FROM EOffice_NewsAttachFiles WHERE ArticleID=EOffice_News.ArticleID) AS attnumber FROM EOffice_News WHERE ReleaseUnits=@Units AND SType=@SType ORDER BY ArticleID DESC";
					SqlParameter[] prams1 = new SqlParameter[]
					{
						new SqlParameter("@Units",SqlDbType.VarChar,50),
						new SqlParameter("@sType",SqlDbType.VarChar,10)
					};
					prams1[0].Value = units;
					prams1[1].Value = stype;
					try
					{
						byIDs = RunSqlReturnDs(sql,prams1,"EOffice_News");
					}
					catch(SqlException e)
					{
						SetError(e.ToString());
					}
					break;
				default:
					sql = "SELECT *,(SELECT COUNT(*) FROM EOffice_NewsAttachFiles WHERE ArticleID=EOffice_News.ArticleID) AS attnumber FROM EOffice_News WHERE ReleaseUnits=@Units AND NickName=@NickName AND SType=@SType ORDER BY ArticleID DESC";
					SqlParameter[] prams = new SqlParameter[]
					{
						new SqlParameter("@Units",SqlDbType.VarChar,50),
						new SqlParameter("@sType",SqlDbType.VarChar,10),
						new SqlParameter("@NickName",SqlDbType.VarChar,30)
					};
					prams[0].Value = units;
					prams[1].Value = stype;
					prams[2].Value = nickName;
					try
					{
						byIDs = RunSqlReturnDs(sql,prams,"EOffice_News");
					}
					catch(SqlException e)
					{
						SetError(e.ToString());
					}
					break;
			}
			return byIDs;
		}
		/// <summary>
		/// Removes only the article row; its EOffice_NewsAttachFiles rows stay until DelAttachFile
		/// is called with the same ID.
		/// </summary>
		public int DelNews(int articleID)
		{
			int num = 0;
			SqlParameter[] prams = new SqlParameter[]
				 {
					 new SqlParameter("@ArticleID",SqlDbType.Int,4)
				 };
			prams[0].Value = articleID;
			try
			{
				num = RunSqlRowsAffected("DELETE FROM EOffice_News WHERE ArticleID=@ArticleID",prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return num;
		}
		/// <summary>
		/// Edits the content fields in place; InDate, NickName, RealName, ReleaseUnits and
		/// ReadedNum are left as they were. Returns the affected row count.
		/// </summary>
		public int UpdateNews(string title,string content,string stype,string units,string importance,int articleID,byte isComment)
		{
			int num = 0;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@Title",SqlDbType.VarChar,200),
					new SqlParameter("@Content",SqlDbType.Text),
					new SqlParameter("@SType",SqlDbType.VarChar,10),
					new SqlParameter("@Units",SqlDbType.VarChar,2000),
					new SqlParameter("@Importance",SqlDbType.VarChar,10),
					new SqlParameter("@ArticleID",SqlDbType.Int,4),
					new SqlParameter("@IsComment",SqlDbType.Bit,1)
				};
				prams[0].Value = title;
				prams[1].Value = content;
				prams[2].Value = stype;
				prams[3].Value = units;
				prams[4].Value = importance;
				prams[5].Value = articleID;
				prams[6].Value = isComment;
				num = RunSqlRowsAffected("UPDATE EOffice_News SET Title=@Title,Content=@Content,SType=@SType,Units=@Units,Importance=@Importance,IsComment=@IsComment WHERE ArticleID=@ArticleID",prams);
			}
			catch (SqlException ex)
			{
				SetError(ex.ToString());
			}
			return num;
		}
		/// <summary>
		/// Records one attachment row for an article: its name, size, path and author. No file is
		/// written here, and the inserted row count is discarded.
		/// </summary>
		public void AttSend(int articleID,string fileName,int fileSize,string fileVisualPath,string fileAuthor)
		{
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@ArticleID",SqlDbType.Int,4),
					new SqlParameter("@FileName",SqlDbType.VarChar,300),
					new SqlParameter("@FileSize",SqlDbType.Int,4),
					new SqlParameter("@FileVisualPath",SqlDbType.VarChar,255),
					new SqlParameter("@FileAuthor",SqlDbType.VarChar,20)
				};
				prams[0].Value = articleID;
				prams[1].Value = fileName;
				prams[2].Value = fileSize;
				prams[3].Value = fileVisualPath;
				prams[4].Value = fileAuthor;
		
				string insertCommand = "INSERT INTO EOffice_NewsAttachFiles (ArticleID,FileName,FileSize,FileVisualPath,FileAuthor) VALUES (@ArticleID,@FileName,@FileSize,@FileVisualPath,@FileAuthor)";
				RunSqlRowsAffected(insertCommand,prams);
			}
			catch(Exception e)
			{
				SetError(e.ToString());
			}
		}
		/// <summary>
		/// Reader over all attachment rows of one article; null only if the query throws a
		/// SqlException.
		/// </summary>
		public SqlDataReader GetNewsAttachFile(int articleID)
		{
			SqlDataReader myDr = null;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@ArticleID",SqlDbType.Int,4)
				};
				prams[0].Value = articleID;
				myDr = RunSqlReturnDr("SELECT * FROM EOffice_NewsAttachFiles WHERE ArticleID=@ArticleID",prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return myDr;
		}
		/// <summary>
		/// Deletes every attachment row of the article and returns how many were removed.
		/// </summary>
		public int DelAttachFile(int articleID)
		{
			int num = 0;
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@ArticleID",SqlDbType.Int,4)
				};
				prams[0].Value = articleID;
				num = RunSqlRowsAffected("DELETE FROM EOffice_NewsAttachFiles WHERE ArticleID=@ArticleID",prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return num;
		}
		/// <summary>
		/// Stores realName in the ReleaseName column and timestamps the comment with the
		/// application clock; returns the inserted row count.
		/// </summary>
		public int SetArticleComment(int articleID,string realName,string content)
		{
			int num = 0;
			string sql = "INSERT INTO EOffice_NewsComment (ArticleID,ReleaseName,Content,InDate) VALUES (@ArticleID,@ReleaseName,@Content,@InDate)";
			try
			{
				SqlParameter[] prams = new SqlParameter[]
				{
					new SqlParameter("@ArticleID",SqlDbType.Int,4),
					new SqlParameter("@ReleaseName",SqlDbType.NVarChar,30),
					new SqlParameter("@Content",SqlDbType.Text),
					new SqlParameter("@InDate",SqlDbType.DateTime,8)
				};
				prams[0].Value = articleID;
				prams[1].Value = realName;
				prams[2].Value = content;
				prams[3].Value = DateTime.Now;
				num = RunSqlRowsAffected(sql,prams);
			}
			catch(SqlException e)
			{
				SetError(e.ToString());
			}
			return num;
		}
	}
}
