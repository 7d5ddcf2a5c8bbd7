/*
 * Business operations for RSS sources, their categories, fetched RSS items (Rss_Details) and a
 * tree of resource classes linked by ChildID and ParentID. Every method builds a new data-access
 * object from the connection string read in the constructor and passes the call on, sometimes
 * reshaping the result. SelectRssDetails and Select_Rss copy columns of one row into private
 * fields that the properties at the end expose, so those properties show data only after such a
 * call. The tree methods walk the hierarchy one query per node: GetChild and GetListTreeProc go
 * down recursively, and GetParentID goes up.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using System.Text.RegularExpressions;
namespace EOffice.EOfficeBLL
{
	/// <summary>
	/// RSS源及资源分类的业务操作
	/// </summary>
	public sealed class Rss : EOffice.Common.BizObject
	{
		/// <summary>
		/// Read once in the constructor and handed to each data-access object this class creates.
		/// </summary>
		private string ConnStr;		
		/// <summary>
		/// SelectRss, SelectRss_Details, SelectRssID, SelectCategory_Name(string),
		/// GetResourceMesBySearch, SelectClassName and Selectdatetime store their latest DataSet
		/// here, so each such call overwrites it.
		/// </summary>
		DataSet ds;
		SqlDataReader dr;
		private string title;
		private DateTime pubdate;
		/// <summary>
		/// rssurl and rssname are filled by SelectRssDetails; url, category and childclass are
		/// filled by Select_Rss. A field keeps its earlier value when no row is found or the column
		/// is DBNull.
		/// </summary>
		private string rssurl;
		private string rssname;
		private string url;
		private int childclass;
		private string category;

		public Rss()
		{
			// Uses the appSettings entry "SQLConnString" for every query this instance runs.
			ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
		}
		/// <summary>
		/// 写入Error类
		/// </summary>
		/// <param name="ex"></param>
		public void SetError(string ex) 
		{
			// Writes the text through the common Error logger; callers pass exception text from
			// the catch blocks below.
			EOffice.Common.Error er = new EOffice.Common.Error();
			er.Log(ex.ToString() + "/n/r"); 
		}
		/// <summary>
		/// 查找RSS源分类信息
		/// </summary>
		/// <param name="Units"></param>
		/// <returns></returns>
		public DataSet SelectRss(string Units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// Returns the DataSet and also keeps it in the ds field.
			return ds=_rss.SelectRss(Units);
		}
		/// <summary>
		/// 修改Rss
		/// </summary>
		/// <param name="RssID"></param>
		/// <param name="Category"></param>
		/// <param name="ChildClass"></param>
		/// <returns></returns>
		public int UpdateRss(string RssID,string Category,int ChildClass)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.UpdateRss(RssID,Category,ChildClass);
		}

		/// <summary>
		/// 增加rss
		/// </summary>
		/// <param name="RssURL"></param>
		/// <param name="Category"></param>
		/// <param name="ChildClass"></param>
		/// <param name="Units"></param>
		/// <returns></returns>
		public int InsertRss(string RssURL,string Category,int ChildClass,string Units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.InsertRss(RssURL,Category,ChildClass,Units);
		}

		/// <summary>
		/// 删除Rss
		/// </summary>
		/// <param name="RssID"></param>
		/// <returns></returns>
		public int DeleteRss(string RssID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.DeleteRss(RssID);
		}
		/// <summary>
		/// 查询所有分类信息
		/// </summary>
		/// <returns></returns>
		public DataSet SelectCategory_Name()
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.SelectCategory_Name();
		}
		/// <summary>
		/// 增加分类信息
		/// </summary>
		/// <param name="Category_Name"></param>
		/// <returns></returns>
		public int InsertCategory_Name(string Category_Name)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.InsertCategory_Name(Category_Name);
		}
		/// <summary>
		/// 添加分类
		/// </summary>
		/// <param name="Category_Name"></param>
		/// <param name="Category"></param>
		/// <returns></returns>
		public int InsertCategory(string Category_Name,string Category)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// The data layer takes the category first and the name second, the reverse of this
			// method's parameters, so a change to either signature must keep the two in step.
			return _rss.InsertCategory(Category,Category_Name);
		}

		/// <summary>
		/// 删除分类信息
		/// </summary>
		/// <param name="Category_Name"></param>
		/// <returns></returns>
		public int DeleteCategory_Name(string Category_Name)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.DeleteCategory_Name(Category_Name);
		}
		/// <summary>
		/// 查询记录数
		/// </summary>
		/// <param name="Category_Name"></param>
		/// <returns></returns>
		public int SelectCategory_Name(string Category_Name)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			ds=_rss.SelectCategory_Name(Category_Name);
			// Returns the number of matching rows, so 0 means no category of that name exists; a
			// value above 0 can serve as an existence check.
			return ds.Tables[0].Rows.Count;
		}

		/// <summary>
		/// 增加资源信息
		/// </summary>
		/// <param name="RssID"></param>
		/// <param name="RssName"></param>
		/// <param name="Title"></param>
		/// <param name="PubDate"></param>
		/// <param name="RssURL"></param>
		/// <param name="ChildClass"></param>
		/// <param name="Units"></param>
		/// <returns></returns>
		public int InsertRss_Details(string RssID,string RssName,string Title,DateTime PubDate,string RssURL,int ChildClass,string Units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.InsertRss_Details(RssID,RssName,Title,PubDate,RssURL,ChildClass,Units);
		}

		/// <summary>
		/// 查找资源信息
		/// </summary>
		/// <returns></returns>
		public string SelectRssID()
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			ds= _rss.SelectRssID();
			// Returns the first column of the first row as a string; with no rows, Rows[0] throws.
			string Graph_ID = ds.Tables[0].Rows[0][0].ToString();
			return Graph_ID;
		}
		/// <summary>
		/// 查询所有信息
		/// </summary>
		/// <param name="Units"></param>
		/// <returns></returns>
		public DataSet SelectRss_Details(string Units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return ds=_rss.SelectRss_Details(Units);
		}

		/// <summary>
		/// 删除RssDetails
		/// </summary>
		/// <param name="Str"></param>
		/// <returns></returns>
		public int DeleteRssDetails(string Str)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.DeleteRssDetails(Str);
		}
		/// <summary>
		/// 查询RSS地址
		/// </summary>
		/// <param name="RssDetails_ID"></param>
		public void SelectRssDetails(string RssDetails_ID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// This local shadows the dr field. Only the first row is read; exceptions are logged
			// rather than rethrown, so the caller sees only unchanged fields.
			SqlDataReader dr=null;
			try 
			{
				dr=_rss.SelectRssDetails(RssDetails_ID);
				if (dr.Read())
				{
					if(!Convert.IsDBNull(dr["RssName"]))
					{
						rssname=(string)dr["RssName"];
					}
					if(!Convert.IsDBNull(dr["RssURL"]))
					{
						rssurl=(string)dr["RssURL"];
					}
				}
			}
			catch(Exception er)
			{
				this.SetError(er.ToString());
			}
			finally
			{
				dr.Close();
			}	
	
		}

		/// <summary>
		/// 删除RssDetails
		/// </summary>
		/// <param name="RssDetails_ID"></param>
		/// <returns></returns>

		public int DeleteRss_Details(string RssDetails_ID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			
			return _rss.DeleteRss_Details(RssDetails_ID);
			
		}

		#region 资源管理

		public int RssMesInsert(string className,string parentID,string units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			int classChildID=0;
            // A null or empty parentID inserts a top-level class under parent 0; any other value
            // must parse as an integer, or int.Parse throws a FormatException.
            if(string.IsNullOrEmpty(parentID))
			{
				classChildID=_rss.InsertRssType(className,0,units);
            
			}
			else
			{
				classChildID=_rss.InsertRssType(className,int.Parse(parentID),units);
			}
			// Returns whatever the data layer's InsertRssType gives back for the new class.
			return classChildID;
		}
	
	
		/// <summary>
		/// 查询出大类中ParentID最大值
		/// </summary>
		/// <returns></returns>
		private int GetOneClassParentID()
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// Starts at 1 so that an empty result gives 1 and a maximum of 7 gives 8.
			int nodeID=1;
			DataSet ds=_rss.GetOneClassMaxParentID();
			try
			{
				if(ds.Tables[0].Rows.Count>0)
				{
					// A DBNull value becomes an empty string here, which Convert.ToInt32 rejects
					// with a FormatException.
					int mayID=Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
					nodeID=nodeID+mayID;
				}
			}
			finally
			{
				if(ds!=null)  ds.Dispose();
			}
			return nodeID;
		}

		/// <summary>
		/// 查询大类中，最大的ChildID
		/// </summary>
		/// <param name="parentID"></param>
		/// <returns></returns>
		private int GetOneClassMaxChildID(int parentID)
		{		
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			SqlDataReader er=_rss.GetMaxChildID(parentID);
			int childID=0;
			try
			{
				if(er.Read())
				{
					if(!Convert.IsDBNull(er["ChildID"]))
					{
						childID=(int)er["ChildID"];
					}
					else
					{
						// When the parent has no child yet, the result is parentID times 1000;
						// parent 3 gives 3000. When no row comes back at all, 0 is returned.
						childID=parentID*1000;
					}
				}

			}
			finally
			{
				er.Close();
			}

			return childID;
		}
		/// <summary>
		/// 二类中导航类编号最大
		/// </summary>
		/// <param name="parentID"></param>
		/// <returns></returns>
		private int GetTwoClassMaxChildID(int parentID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			SqlDataReader er=_rss.GetMaxChildID(parentID);
			int childID=0;
			try
			{
				if(er.Read())
				{
					if(!Convert.IsDBNull(er["ChildID"]))
					{
						childID=(int)er["ChildID"];
					}
					else
					{
						// Here a parent with no children gives the parent's own ID, unlike the
						// one-level version above, which multiplies by 1000.
						childID=parentID;
					}
				}

			}
			finally
			{
				er.Close();
			}
			return childID;
		}
		/// <summary>
		/// 得到当前分类名称
		/// </summary>
		/// <param name="nodeID"></param>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public string GetClassName(int nodeID,string fieldName)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// fieldName is passed to the data layer along with nodeID. The method returns an empty
			// string when no row or a null name comes back.
			SqlDataReader sr=_rss.GetClassName(nodeID,fieldName);
			string nodeName="";
			try
			{
				if(sr.Read())
				{
					if(!Convert.IsDBNull(sr["ClassName"]))
					{
						nodeName=(string)sr["ClassName"];
					}
				}
			}
			finally
			{
				sr.Close();
			}
			return nodeName;
		}
		/// <summary>
		/// 获得一级分类信息
		/// </summary>
		/// <returns></returns>
		public DataSet GetOneClass(string units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.GetOneClass(units);
		}
		/// <summary>
		/// 查询所有子类
		/// </summary>
		/// <param name="units"></param>
		/// <returns></returns>
		public SqlDataReader GetShowClass(string units)
		{
				EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// Returns an open reader; the caller takes ownership and must close it. GetChildClass
			// below does the same.
			return _rss.GetShowClass(units);
		}

		/// <summary>
		/// 查询指定父类ID的所有子类
		/// </summary>
		/// <param name="classParentID"></param>
		/// <returns></returns>
		public SqlDataReader  GetChildClass(int classParentID)
		{		
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.GetChildClass(classParentID);
		}

		/// <summary>
		/// 二级分类所有信息
		/// </summary>
		/// <param name="classParentID"></param>
		/// <returns></returns>
		public DataSet GetTwoClass(int classParentID)
		{		
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.GetTwoClass(classParentID);
		}

		/// <summary>
		/// 三级分类所有信息
		/// </summary>
		/// <param name="classParentID"></param>
		/// <returns></returns>
		public DataSet GetThreeClass(int classParentID )
		{		
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.GetThreeClass(classParentID);
		}
	

		/// <summary>
		/// 根据分类ChildID修改分类名称
		/// </summary>
		/// <param name="className"></param>
	    /// <param name="classChildID"></param>
		public int UpdataClass(string className,int classChildID)
		{		
			
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			return _rss.UpdataClass(className,classChildID);
			
		}

		/// <summary>
		/// 获得树节点
		/// </summary>
		/// <param name="units"></param>
		/// <returns></returns>
		public DataSet GetAllTreeNode(string units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			DataSet ds=new DataSet();
			DataTable dtClone;
			DataSet dt=new DataSet();
			string dept="";
			// Parent 0 selects the top-level classes; dept stays empty for them, so their names
			// get no prefix.
			dt=_rss.GetTreeNode(0,units);
			// Clone copies only the schema, giving an empty table that rows can be imported into
			// in display order.
			dtClone=dt.Tables[0].Clone();
			int n = 0;
			foreach(DataRow dr in dt.Tables[0].Rows)
			{
				// Each top-level row goes in before its descendants, so the table lists the tree
				// depth-first, each parent followed by its subtree.
				dtClone.ImportRow(dr);
				//递归遍历子节点
				GetListTreeProc((int)dr["ChildID"], ref dtClone,dept,units);	
				n++;
			}
			ds.Tables.Add(dtClone);
			return ds;
		}
		
		 
		/// <summary>
		/// 递归遍历子节点
		/// </summary>
		/// <param name="childID"></param>
		/// <param name="t"></param>
		private void GetListTreeProc(int childID,ref DataTable t,string dept,string units)
		{
			// Runs one query per node visited, so a tree of N classes costs N plus one queries in
			// all.
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			DataSet ds=_rss.GetTreeNode(childID,units);
			int n=0;
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				// Every child except the last gets the branch mark "├ ", and its subtree is
				// indented with "│ " so the vertical line continues past it.
				if(n<ds.Tables[0].Rows.Count-1)
				{
					dr["ClassName"]=dept+"├ "+dr["ClassName"];
					dept+="│ ";
				}
				else
				{
					// The last child gets the end mark "└ ", and its subtree is indented with
					// blank space, since no sibling follows. For root A with children B and C,
					// where B has child D, the names become "├ B", "│ └ D", "└ C".
					dr["ClassName"]=dept+"└ "+dr["ClassName"];
					dept+="\u3000 ";
				}
				// The ClassName cell is changed before ImportRow, so the copy in t carries the
				// prefix.
				t.ImportRow(dr);
				//递归遍历子节点
				GetListTreeProc((int)dr["ChildID"], ref t,dept,units);
				// Removes the two characters added for this child, restoring the prefix before the
				// next sibling. dept is a local copy, so the caller's prefix is unaffected.
				dept=Components.StringTools.Left(dept,dept.Length-2);
				n++;
			}
		}
	
		/// <summary>
		/// 删除资源
		/// </summary>
		/// <param name="childID"></param>
		/// <returns></returns>
		public int DelTreeNodes(int childID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
		
			int i=0;
			// GetChild ends each ID with a comma. For node 5 with children 51 and 52 this gives
			// "5,51,52,", which splits into four parts with an empty last one.
			string nodes=childID.ToString()+","+GetChild(childID);
			string[] node=System.Text.RegularExpressions.Regex.Split(nodes,",");
			// Stops before the last element to skip that empty part. The full ID list is gathered
			// before any row is deleted.
			for(int j=0;j<node.Length-1;j++)
			{
				i=_rss.DelTreeNodes(Convert.ToInt32(node[j]));
			}
			// Returns only the result of the last delete, not a total.
			return i;
		}
		/// <summary>
		/// 取出所有子节点
		/// </summary>
		/// <param name="parentID"></param>
		/// <returns></returns>
		public System.Collections.ArrayList GetChildID(int parentID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			System.Collections.ArrayList list=new System.Collections.ArrayList();

			SqlDataReader sr=_rss.GetChildID(parentID);
			try
			{
				// Lists direct children only, in reader order, skipping null IDs; GetChild below
				// gives all descendants.
				while(sr.Read())
				{
					if(!Convert.IsDBNull(sr["ChildID"]))
					{
						int childID=(int)sr["ChildID"];
						list.Add((int)sr["ChildID"]);
					}
				}
			}
			finally
			{
				sr.Close();
			}
			return list;
		}

		/// <summary>
		/// 判断在同一个父目录下是否有重名分类
		/// </summary>
		/// <param name="className"></param>
		/// <param name="units"></param>
		/// <param name="parentID"></param>
		/// <returns></returns>
		public int IsHaveClassName(string className,string units,string parentID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			int classParentID=0;
			SqlDataReader sr=null;
			if(string.IsNullOrEmpty(parentID))
			{
				// Parent 0 checks top-level classes for the name.
				sr=_rss.IsHaveClassName(className,units,0);
			}
			else
			{
				sr=_rss.IsHaveClassName(className,units,int.Parse(parentID));
			}
			try
			{
				if(sr.Read())
				{
					if(!Convert.IsDBNull(sr["ChildID"]))
					{
						classParentID=(int)sr["ChildID"];
					}
				}
			}
			finally
			{
				sr.Close();
			}
			// Returns the ChildID of a class with this name under the given parent, or 0 when none
			// exists, so a nonzero result signals a duplicate.
			return classParentID;
		}
	
		/// <summary>
		/// 判断一类目录中不存在重名类名
		/// </summary>
		/// <param name="className"></param>
		/// <param name="units"></param>
		/// <returns></returns>
		public int IsHaveParentClassName(string className,string units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			int classParentID=0;
			SqlDataReader sr=_rss.IsHaveParentClassName(className,units);
			try
			{
				if(sr.Read())
				{
					if(!Convert.IsDBNull(sr["ChildID"]))
					{
						classParentID=(int)sr["ChildID"];
					}
				}
			}
			finally
			{
				sr.Close();
			}
			// Like IsHaveClassName, but without a parent: a nonzero ChildID means the name is
			// already used, and 0 means it is free.
			return classParentID;
		}
		/// <summary>
		/// 得到分类名称
		/// </summary>
		/// <param name="classID"></param>
		/// <returns></returns>
		public string GetClassName(int classID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			string className="";
			// Uses the same GetParentID query as the private GetParentID below, but reads the
			// ClassName column from its row.
			SqlDataReader sr=_rss.GetParentID(classID);
			try
			{
				if(sr.Read())
				{
					if(!Convert.IsDBNull(sr["ClassName"]))
					{
						className=(string)sr["ClassName"];
					}
				}
			}
			finally
			{
				sr.Close();
			}
			return className;
		}


		/// <summary>
		/// 资源检索
		/// </summary>
		/// <param name="units"></param>
		/// <param name="childClass"></param>
		/// <returns></returns>		
		public DataSet GetResourceMesBySearch(string units,int childClass)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
		
			// units has its quotes doubled before it goes into the literal; childClass is an int,
			// so it cannot break out of the statement.
			string sql="SELECT * FROM Rss_Details WHERE Units='"+EscapeSql(units)+"' AND ChildClass="+childClass+"  ORDER BY RssDetails_ID DESC";
			ds=_rss.execSqlReturnDs(sql);
			//取出所有子类
			string[] childClasses=Regex.Split(this.GetChild(childClass),",");
			// The split of GetChild's comma-terminated list leaves an empty last part, which the
			// bound skips. This runs one query per descendant.
			for(int i=0;i<childClasses.Length-1;i++)
			{
				int child=Convert.ToInt32(childClasses[i]);
				string sql1="SELECT * FROM Rss_Details WHERE Units='"+EscapeSql(units)+"' AND ChildClass="+child+" ORDER BY RssDetails_ID DESC";
				DataSet ds1=new DataSet();
				ds1=_rss.execSqlReturnDs(sql1);
				// Results are appended class by class in depth-first order, each part sorted
				// newest first, so the merged set is not sorted by ID as a whole.
				ds=Components.DbTools.CombineDataSet(ds, ds1);
			}

			return ds;
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeSql(string value)
		{
			// Doubling each single quote keeps the value inside a quoted SQL literal; a null stays
			// null, and in string concatenation that becomes an empty string.
			return value==null?null:value.Replace("'","''");
		}

		/// <summary>
		/// 获得所有子类ID
		/// </summary>
		/// <param name="parendID"></param>
		/// <returns></returns>
		private string GetChild(int parendID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// Builds a depth-first list of every descendant of parendID, not including parendID
			// itself, each ID followed by a comma. Node 5 with child 51, which has child 511, and
			// child 52 gives "51,511,52,"; a leaf gives "".
			StringBuilder childids=new StringBuilder();
			SqlDataReader dr=null;
			dr=_rss.GetChildID(parendID);
			try
			{
				while(dr.Read())
				{
					if(!Convert.IsDBNull(dr["ChildID"]))
					{
						int childID=(int)dr["ChildID"];
						childids.Append(childID.ToString()+",");
						// The recursion runs while this reader is still open, so one reader per
						// tree level is open at the same time.
						childids.Append(this.GetChild(childID));
					}
				}
			}
			finally
			{
				dr.Close();
			}
			return childids.ToString();
		}


		/// <summary>
		/// 导航栏当前节点目录
		/// </summary>
		/// <param name="childID"></param>
		/// <returns></returns>
		public string GetNodeCurrentType(int childID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
		
			StringBuilder parentIDs=new StringBuilder();
			// Climbs from the node toward the root. The loop ends only when GetParentID yields 0,
			// which it also does for a missing row, so the parent chain must end at a class with
			// no parent.
			while(childID>0)
			{
				parentIDs.Append(childID.ToString()+",");
				childID=GetParentID(childID);
			}			
			string nodeTypes="";
			string[] parentIDss=Regex.Split(parentIDs.ToString(),",");
            System.Collections.ArrayList nodeClassName=new System.Collections.ArrayList();
			for(int i=0;i<parentIDss.Length-1;i++)
			{
				// Looks up each name by ChildID and escapes XML special characters in it, because
				// the result is inserted into HTML.
				nodeClassName.Add(System.Security.SecurityElement.Escape(GetClassName(int.Parse(parentIDss[i]),"ChildID")));
			}
			// IDs were collected leaf first; reversing puts the root first. For 511 under 51 under
			// 5, the path reads " → name of 5 → name of 51 → name of 511".
			nodeClassName.Reverse();
			for(int j=0;j<nodeClassName.Count;j++)
			{
				nodeTypes=nodeTypes+" <font color='black'>→</font> "+nodeClassName[j].ToString();
			}
			return nodeTypes;
		}

		/// <summary>
		/// 得到ParentID
		/// </summary>
		/// <param name="classID"></param>
		/// <returns></returns>
		private int GetParentID(int classID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// Gives 0 when no row is found or ParentID is null. GetNodeCurrentType relies on this
			// 0 to stop climbing.
			int parentID=0;
			SqlDataReader sr=_rss.GetParentID(classID);
			try
			{
				if(sr.Read())
				{
					if(!Convert.IsDBNull(sr["ParentID"]))
					{
						parentID=(int)sr["ParentID"];
					}
				}
			}
			finally
			{
				sr.Close();
			}
			return parentID;
		}

		/// <summary>
		/// 得到资源信息 
		/// </summary>
		/// <param name="units"></param>
		/// <returns></returns>
		public DataSet GetResourceMes(string units)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			// Escapes units the same way as in GetResourceMesBySearch and returns every item for
			// those units, highest RssDetails_ID first.
			string sql="SELECT *  FROM Rss_Details WHERE Units='"+EscapeSql(units)+"' ORDER BY RssDetails_ID DESC";
			return _rss.execSqlReturnDs(sql);
		}

		
        /// <summary>
        /// 查询出当前节点名称
        /// </summary>
        /// <param name="ChildID"></param>
        /// <returns></returns>
        public string SelectClassName(int ChildID)
        {
            EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
            this.ds = _rss.SelectClassName(ChildID);
            // Reads the first row only and trims the name; with no row, Rows[0] throws.
            string ClassName = ds.Tables[0].Rows[0]["ClassName"].ToString().Trim();
            return ClassName;
        }


		/// <summary>
		/// 获得子类资源 
		/// </summary>
		/// <param name="childID"></param>
		/// <returns></returns>
		public DataSet GetResourceMesByChildID(int childID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			StringBuilder idsb=new StringBuilder();
		
			string str="";
			str=this.GetChild(childID);
			// Puts the node itself before its descendants and trims the final comma. Node 5 with
			// children 51 and 52 gives "5,51,52", a list of integers for the IN clause.
			str=childID.ToString()+","+str;
			str=str.TrimEnd(',');
			// Returns only the item IDs, across all units, for the node and its whole subtree.
			string sql="SELECT RssDetails_ID FROM Rss_Details WHERE ChildClass IN ("+str+")";
			return _rss.execSqlReturnDs(sql);			
		}
		#endregion

		/// <summary>
		/// 查询RSS地址
		/// </summary>
		/// <param name="RssID"></param>
		public void Select_Rss(string RssID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			SqlDataReader dr=null;
			try 
			{
				// Reads the first row only; URL and ChildClass expose what it loads, and category
				// is kept too. Errors are logged, not rethrown.
				dr=_rss.Select_Rss(RssID);
				if (dr.Read())
				{
					if(!Convert.IsDBNull(dr["RssURL"]))
					{
						url=(string)dr["RssURL"];
					}
					if(!Convert.IsDBNull(dr["Category"]))
					{
						category=(string)dr["Category"];
					}
					if(!Convert.IsDBNull(dr["ChildClass"]))
					{
						childclass=(int)dr["ChildClass"];
					}
				}
			}
			catch(Exception er)
			{
				this.SetError(er.ToString());
			}
			finally
			{
				dr.Close();
			}	
	
		}

		/// <summary>
		/// 查询所更新的时间
		/// </summary>
		/// <param name="RssID"></param>
		/// <returns></returns>
		public DateTime Selectdatetime(string RssID)
		{
			EOffice.IEOfficeDAL.IRss _rss = new EOffice.EOfficeDAL.Rss(ConnStr);
			ds= _rss.Selectdatetime(RssID);
			// The first cell is turned into a string and parsed with Convert.ToDateTime under the
			// current culture. An empty result set throws, and a DBNull cell becomes an empty
			// string that fails to parse.
			string datetime = ds.Tables[0].Rows[0][0].ToString();
			DateTime dt=System.Convert.ToDateTime(datetime);
			return dt;

		}
		#region 属性
		/// <summary>
		/// RssName and RssURL return what SelectRssDetails loaded, and URL and ChildClass what
		/// Select_Rss loaded; a setter replaces the value until the next such call.
		/// </summary>
		public string RssName
		{
			get{return rssname;}
			set{rssname=value;}
		}
		public string RssURL
		{
			get{return rssurl;}
			set{rssurl=value;}
		}
		public string URL
		{
			get{return url;}
			set{url=value;}
		}
		public int ChildClass
		{
			get{return childclass;}
			set{childclass=value;}
		}
		
		#endregion
	}
}
