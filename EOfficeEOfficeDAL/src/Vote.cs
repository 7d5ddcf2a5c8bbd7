/*
 * Reads and writes the vote tables Vote_Item, Vote_Topic, Vote_People, Vote_Check and Vote_Replay
 * through the helpers it inherits from DbObject. Each method builds one SQL statement, runs it
 * once, and returns the affected row count, a DataSet or an open SqlDataReader. Text values are
 * spliced into the SQL after SafeSql doubles their single quotes, and lists of vote ids go through
 * IdListParams as numbered parameters. A SqlException is caught and written to the log by
 * SetError, so callers get 0 or null instead of the exception, while any other exception type
 * still reaches them.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using EOffice.DBUtility;
using EOffice.IEOfficeDAL;
using EOffice.Common;

namespace EOffice.EOfficeDAL
{
	/// <summary>
	/// 投票程序
	/// </summary>
	public class Vote : DbObject, IVote
	{
		/// <summary>
		/// Passes the connection string straight to DbObject, which every query method here uses.
		/// </summary>
		public Vote(string newConnectionString): base(newConnectionString)		//构造函数
		{
			
		}

		/// <summary>
		/// Every catch block in this class calls this, so a failed statement leaves the caller with
		/// only the default return value and a log entry.
		/// </summary>
		public void  SetError(string  ex)		//自定义的错处理函数类
		{
			// A new Error instance is created for each logged failure, and no logger state is kept
			// on the class.
			Error  fun=new Error ();		//错误处理类的实例化
				
			fun.Log(ex.ToString()+"/n/r");		//写日志	             
		}

		/// <summary>
		/// Doubles each single quote so that a value such as O'Neil becomes O''Neil and stays
		/// inside its quoted literal; a null input gives null, which string concatenation then
		/// treats as empty.
		/// </summary>
		private static string SafeSql(string value)		//转义SQL字符串中的单引号
		{
			return value==null ? null : value.Replace("'","''");
		}

		private static SqlParameter[] IdListParams(string list,out string names)		//把逗号分隔的编号列表转成参数
		{
			ArrayList ps=new ArrayList();
			names="";
			// A null list is handled like an empty one, so no parameters are produced.
			string[] parts=list==null ? new string[0] : list.Split(',');
			foreach(string part in parts)
			{
				// Spaces and single quotes around each id are removed, so lists written either as
				// 3,5 or as '3','5' work.
				string v=part.Trim().Trim('\'').Trim();
				if(v.Length==0)
					continue;
				// The name is taken from the current count, so skipped blank parts leave no gaps
				// in the numbering.
				string name="@VID"+ps.Count;
				names=names.Length>0 ? names+","+name : name;
				ps.Add(new SqlParameter(name,v));
			}
			// With no ids, an empty IN () would be a syntax error, so an empty subquery is used
			// instead: IN matches no rows and NOT IN matches every row.
			if(ps.Count==0)
				names="SELECT NULL WHERE 1=0";
			return (SqlParameter[])ps.ToArray(typeof(SqlParameter));
		}

		/// <summary>
		/// Adds one vote header row; the result is the inserted row count, or 0 after a logged
		/// SqlException.
		/// </summary>
		public int InsertVote(string Vote_Theme,string Vote_Pattern,string IS_Comments,string Vote_Way,DateTime Release_date,string Expired_date,string Release_person
			,string Units,string ReleaseUnits,string IS_Expired)
		{
			// Release_date is inserted as the DateTime's default string form, so the database has
			// to be able to parse that format.
			string SqlText="INSERT INTO Vote_Item(Vote_Theme,Vote_Pattern,IS_Comments,Vote_Way,Release_date, Expired_date,Release_person,Units,ReleaseUnits,IS_Expired) "
				+ "VALUES('"+SafeSql(Vote_Theme)+"','"+SafeSql(Vote_Pattern)+"','"+SafeSql(IS_Comments)+"','"+SafeSql(Vote_Way)+"','"+Release_date+"','"+SafeSql(Expired_date)+"','"+SafeSql(Release_person)+"','"+SafeSql(Units)+"','"+SafeSql(ReleaseUnits)+"','"+SafeSql(IS_Expired)+"')";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);
			}
			catch(SqlException ex)
			{	
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Updates the editable header columns of a single vote found by Vote_ID; the release
		/// fields and IS_Expired stay as they are.
		/// </summary>
		public int UpdVote(string Vote_ID,string Vote_Theme,string Vote_Pattern,string IS_Comments,string Vote_Way,string Expired_date,string Units)
		{
			string SqlText="UPDATE  Vote_Item "
							+"SET  Vote_Theme='"+SafeSql(Vote_Theme)+ "',Vote_Pattern='"+SafeSql(Vote_Pattern)+"',IS_Comments='"+SafeSql(IS_Comments)+"',Vote_Way='"+SafeSql(Vote_Way)+"',Expired_date='"+SafeSql(Expired_date)+""
						    +"',Units='"+SafeSql(Units)+"' "
							+"WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);
			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Adds one option for vote VID with an initial count of Vote_Amount.
		/// </summary>
		public int InsertItem(string VID,string Vote_Item,int Vote_Amount)
		{
			string SqlText="INSERT INTO Vote_Topic(VID,Vote_Item,Vote_Amount) VALUES('"+SafeSql(VID)+"','"+SafeSql(Vote_Item)+"','"+Vote_Amount+"')";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Sets the text of every Vote_Topic row belonging to VID, not only one option.
		/// </summary>
		public int UpdateItem(string VID,string Vote_Item)
		{
			string SqlText="UPDATE Vote_Topic SET Vote_Item='"+SafeSql(Vote_Item)+"' WHERE VID='"+SafeSql(VID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Renames one option by matching both the vote id and its current text VoteItem; if two
		/// options share that text, both are renamed.
		/// </summary>
		public int UpdateVoteItem(string VID,string Vote_Item,string VoteItem)
		{
			string SqlText="UPDATE Vote_Topic SET Vote_Item='"+SafeSql(Vote_Item)+"' WHERE VID='"+SafeSql(VID)+"' AND Vote_Item='"+SafeSql(VoteItem)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{	
				this.SetError(ex.ToString());
			}
			return lin;
		}



		/// <summary>
		/// Records that Vote_Name chose the option Item_ID of vote VID.
		/// </summary>
		public int InsertPeople(string Item_ID,string VID,string Vote_Name)
		{
			string SqlText="INSERT INTO Vote_People(Item_ID,VID,Vote_People) VALUES('"+SafeSql(Item_ID)+"','"+SafeSql(VID)+"','"+SafeSql(Vote_Name)+"')";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Lists unexpired votes that are not in strVID and that the user can see, newest id first.
		/// </summary>
		public DataSet SelectAllVote1(string strVID,string userId)
		{
			string names;
			SqlParameter[] prams=IdListParams(strVID,out names);
			// Units holds either 'all' or ids wrapped in commas, so for userId 12 the value
			// ",3,12," matches but ",112," does not.
			string SqlText="SELECT * FROM Vote_Item WHERE Vote_ID not in ("+names+") AND IS_Expired='否' AND ((Units='all') OR (Units LIKE '%,"+SafeSql(userId)+",%')) order by Vote_ID desc ";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,prams,"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Returns every vote whose IS_Expired flag is '否', newest id first.
		/// </summary>
		public DataSet SelectAllVote(DateTime dateNow)
		{
			string SqlText="SELECT * FROM Vote_Item WHERE IS_Expired='否'  order by Vote_ID desc ";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Returns the votes whose ids appear in strVID; an empty or null list gives an empty
		/// table.
		/// </summary>
		public DataSet SelectAllVote2(string strVID)
		{
			string names;
			SqlParameter[] prams=IdListParams(strVID,out names);
			string SqlText="SELECT * FROM Vote_Item WHERE Vote_ID  in ("+names+") order by Vote_ID desc ";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,prams,"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;

		}

		/// <summary>
		/// Finds unexpired votes with exactly this theme.
		/// </summary>
		public DataSet SelectVoteSame(string Vote_Theme)
		{
			string SqlText="SELECT * FROM Vote_Item WHERE Vote_Theme='"+SafeSql(Vote_Theme)+"' AND IS_Expired='否'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"SelectVoteSame");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// The returned reader is still open, so the caller has to read it and close it.
		/// </summary>
		public SqlDataReader SelectVote(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Item WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			SqlDataReader dr=null;
			SqlParameter [] prams={new SqlParameter("Vote_ID",SqlDbType.VarChar,10)};
			prams[0].Value=Vote_ID;
			try
			{
				dr=base.RunSqlReturnDr(SqlText,prams);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return dr;
		}

		/// <summary>
		/// Returns all options of the vote with this id.
		/// </summary>
		public DataSet SelectVoteItem(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Topic WHERE VID='"+SafeSql(Vote_ID)+"'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Unlike most methods here, the DataSet starts out empty, so a logged failure returns an
		/// empty DataSet rather than null.
		/// </summary>
		public DataSet SelectVotePattern(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Item WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			DataSet ds=new DataSet();
			SqlParameter [] prams={new SqlParameter("Vote_ID",SqlDbType.VarChar,10)};
			prams[0].Value=Vote_ID;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,prams,"VoteTable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Adds one to the count of the option whose text is strSelect; 0 comes back when no option
		/// has that text.
		/// </summary>
		public int UpdateVote(string strSelect,string Vote_ID)
		{
			string SqlText="UPDATE Vote_Topic SET Vote_Amount=Vote_Amount+1 WHERE Vote_Item='"+SafeSql(strSelect)+"' AND VID='"+SafeSql(Vote_ID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Returns the Vote_Check rows for this user and vote, which is empty when the user has not
		/// voted.
		/// </summary>
		public DataSet CheckVote(string Vote_ID,int User_ID)
		{
			string SqlText="SELECT * FROM Vote_Check WHERE Vote_ID='"+SafeSql(Vote_ID)+"' AND User_ID='"+User_ID+"' ";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"CheckVote");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Records that the user voted, which CheckVote and strVID read later.
		/// </summary>
		public int InsertCheck(string Vote_ID,int User_ID,string Vote_Name)
		{
			string SqlText="INSERT INTO Vote_Check (Vote_ID,User_ID,User_Name) VALUES('"+SafeSql(Vote_ID)+"','"+User_ID+"','"+SafeSql(Vote_Name)+"') ";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Returns the same row as SelectVote, as an open reader the caller closes.
		/// </summary>
		public SqlDataReader SelectResult(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Item WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			SqlDataReader dr=null;
			SqlParameter [] prams={new SqlParameter("Vote_ID",SqlDbType.VarChar,10)};
			prams[0].Value=Vote_ID;
			try
			{
				dr=base.RunSqlReturnDr(SqlText,prams);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return dr;
		}

		/// <summary>
		/// Overload of UpdateVote that rewrites header fields, including a Vote_Item column on
		/// Vote_Item.
		/// </summary>
		public int UpdateVote(string Vote_ID,string Vote_Theme,string Vote_Item,string Vote_Pattern,string IS_Comments,string Expired_date)
		{
			string SqlText="UPDATE Vote_Item "
				+ "SET Vote_Theme='"+SafeSql(Vote_Theme)+"',Vote_Item='"+SafeSql(Vote_Item)+"',Vote_Pattern='"+SafeSql(Vote_Pattern)+"',IS_Comments='"+SafeSql(IS_Comments)+"',Expired_date='"+SafeSql(Expired_date)+"' "
				+"WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Deletes only the header row; options, voter lists and checks are removed by the matching
		/// Delete methods.
		/// </summary>
		public int DeleteVote(string Vote_ID)
		{
			string SqlText="DELETE FROM Vote_Item WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Deletes every option of the vote.
		/// </summary>
		public int DeleteTopic(string Vote_ID)
		{
			string SqlText="DELETE FROM Vote_Topic WHERE VID='"+SafeSql(Vote_ID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Stores a comment; InDate is inserted as its default string form.
		/// </summary>
		public int InsertReplay(string Vote_ID,string NickName,string Content,DateTime InDate)
		{
			string SqlText="INSERT INTO Vote_Replay(Vote_ID,NickName,Content,Indate) "
				+"VALUES('"+SafeSql(Vote_ID)+"','"+SafeSql(NickName)+"','"+SafeSql(Content)+"','"+InDate+"')";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Returns all comments for the vote.
		/// </summary>
		public DataSet SelectReplay(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Replay WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Returns every check row for the vote, one for each user who voted.
		/// </summary>
		public DataSet SelectName(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Check WHERE Vote_ID='"+SafeSql(Vote_ID)+"'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;

		}

		/// <summary>
		/// One row with one unnamed column holding the largest Vote_ID, or NULL when the table is
		/// empty.
		/// </summary>
		public DataSet SelectVID()
		{
			string SqlText="SELECT Max(Vote_ID) FROM Vote_Item";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;

		}

		/// <summary>
		/// Total votes across the options; the sum is NULL when the vote has no options.
		/// </summary>
		public DataSet SelectNum(string Vote_ID)
		{
			string SqlText="SELECT SUM(Vote_Amount) FROM Vote_Topic WHERE VID='"+SafeSql(Vote_ID)+"'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}


		/// <summary>
		/// Open reader over the vote's options and their counts.
		/// </summary>
		public SqlDataReader VoteResult(string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Topic WHERE VID='"+SafeSql(Vote_ID)+"'";
			SqlDataReader dr=null;
			SqlParameter [] prams={new SqlParameter("Vote_ID",SqlDbType.VarChar,10)};
			prams[0].Value=Vote_ID;
			try
			{
				dr=base.RunSqlReturnDr(SqlText,prams);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return dr;
		}

		/// <summary>
		/// Looks up an option by its text, with the vote id sent as a parameter.
		/// </summary>
		public DataSet SelectItemID(string strSelect,string Vote_ID)
		{
			string SqlText="SELECT * FROM Vote_Topic WHERE Vote_Item='"+SafeSql(strSelect)+"' AND VID=@VID";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[] {new SqlParameter("@VID",Vote_ID)},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Lists the voters recorded for one option.
		/// </summary>
		public DataSet SelectItemPeople(string ItemID)
		{
			string SqlText="SELECT * FROM Vote_People WHERE Item_ID='"+SafeSql(ItemID)+"'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Returns the votes that UpdateExpired has marked as '是'.
		/// </summary>
		public DataSet SelectVoteOver(DateTime dateNow)
		{
			string SqlText="SELECT * FROM Vote_Item WHERE IS_Expired='是'";
			DataSet ds=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return ds;
		}

		/// <summary>
		/// Removes every option of VID that has this text.
		/// </summary>
		public int DeleteVoteItem(string VID,string Vote_Item)
		{
			string SqlText="DELETE FROM Vote_Topic WHERE VID='"+SafeSql(VID)+"' AND Vote_Item='"+SafeSql(Vote_Item)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Clears all check rows for the vote, so every user can vote on it again.
		/// </summary>
		public int DeleteCheck(string VID)
		{
			string SqlText="DELETE FROM Vote_Check WHERE Vote_ID='"+SafeSql(VID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Removes every per-option voter row for the vote.
		/// </summary>
		public int DeletePeople(string VID)
		{
			string SqlText="DELETE FROM Vote_People WHERE VID='"+SafeSql(VID)+"'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

		/// <summary>
		/// Builds a list of the vote ids this user has voted on, e.g. "3,5,"; the result is null
		/// when there are none.
		/// </summary>
		public string strVID(string userid)
		{
			string SqlText="SELECT * FROM Vote_Check WHERE User_ID='"+SafeSql(userid)+"'";
			DataSet ds=null;
			string str=null;
			try
			{
				ds=base.RunSqlReturnDs(SqlText,new SqlParameter[0] {},"mytable");
				for(int i=0;i<ds.Tables["mytable"].Rows.Count;i++)
				{
					string Vote_ID=ds.Tables["mytable"].Rows [i]["Vote_ID"].ToString();
					// The trailing comma produces an empty last part, which IdListParams skips.
					str=str+Vote_ID+',';
				}

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return str;
		}

		/// <summary>
		/// Marks votes whose expiry date is earlier than dateNow; votes with the date '0000-00-00'
		/// never expire.
		/// </summary>
		public int UpdateExpired(DateTime dateNow)
		{
			// NULLIF turns the placeholder into NULL before Convert runs, so the conversion never
			// parses it, and the comparison against NULL is not true.
			string SqlText="UPDATE Vote_Item SET IS_Expired='是' WHERE  Convert(Datetime,NULLIF(Expired_date,'0000-00-00'))<'"+dateNow+"' AND Expired_date!='0000-00-00'";
			int lin=0;
			try
			{
				lin=base.RunSqlRowsAffected(SqlText);

			}
			catch(SqlException ex)
			{				
				this.SetError(ex.ToString());
			}
			return lin;
		}

	}
}
