/*
 * Data access for RSS subscriptions, their fetched articles (Rss_Details), category names and a
 * per-unit category tree (Rss_Type), all stored in SQL Server. Every public method builds one SQL
 * statement or stored procedure call and hands it, with its parameters, to a DbObject helper. Each
 * helper is one of RunSqlReturnDs, RunSqlReturnDr, RunSqlRowsAffected, RunProcedureReturnDr or
 * RunProcedureRowsAffected. The helper's result goes straight back to the caller. Database errors
 * are caught inside each method and passed to SetError, so callers see null (DataSet or reader) or
 * 0 (row count) instead of an exception. Tree rows link through ParentID to a parent's ChildID,
 * and top-level rows carry ParentID 0.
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
	/// Rss订阅数据访问类。
	/// </summary>
	public class Rss : DbObject,IRss
	{
		/// <summary>
		/// The connection string is stored by DbObject; every query in this class runs against that
		/// one connection string.
		/// </summary>
		public Rss(string newConnectionString) : base(newConnectionString)
		{		
		}
		#region 错误捕获

		/// <summary>
		/// Shared logging sink for all the catch blocks below; it only writes the text through
		/// Error.Log and never rethrows, so failures are invisible to callers apart from the null
		/// or 0 result.
		/// </summary>
		public void SetError(string ex)
		{
            Error error=new Error();
			error.Log(ex.ToString()+"/n/r");
		}
		#endregion

		/// <summary>
		/// Builds a parameter whose value is never null: a null argument becomes an empty string,
		/// so a null Units or RssID is sent as '' rather than leaving the parameter without a
		/// value. Boxed ints and DateTimes pass through unchanged.
		/// </summary>
		private static SqlParameter NewParameter(string name, object value)
		{
			return new SqlParameter(name, value ?? string.Empty);
		}

		/// <summary>
		/// 执行传进来的直接SQL语句并返回DataSet
		/// </summary>
		public DataSet execSqlReturnDs(string mySql)
		{
			DataSet ds=null;
			try
			{
				ds=RunSqlReturnDs(mySql,new SqlParameter[]{},"myTable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return ds;
		}
		
		#region 将数据表Rss添加屏幕中(SelectRss)
		/// <summary>
		/// Returns every Rss row for one unit, highest RssID first, in table "mytable"; null on a
		/// SqlException, an empty table when the unit has none.
		/// </summary>
		public DataSet SelectRss(string Units)
		{
			string mySql="SELECT * FROM Rss WHERE Units=@Units Order by  RssID Desc";
			DataSet myList=null;
			try
			{
				myList=RunSqlReturnDs(mySql,new SqlParameter[]{NewParameter("@Units",Units)},"mytable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}
		#endregion

		#region 将Rss数据添加到Rss表中(InsertRss)
        /// <summary>
        /// Adds one subscription row and returns the affected-row count, which is 1 on success and
        /// 0 when the insert threw a SqlException.
        /// </summary>
        public int InsertRss(string RssURL, string Category, int ChildClass ,string Units)
		{
			// Values are bound as named parameters; null strings are sent as empty strings by
			// NewParameter.
			string mySql="INSERT INTO Rss(RssURL,Category,ChildClass,Units) VALUES(@RssURL,@Category,@ChildClass,@Units)";
			int result=0;
			try
			{
				SqlParameter[] paras =
					{
						NewParameter("@RssURL",RssURL),
						NewParameter("@Category",Category),
						NewParameter("@ChildClass",ChildClass),
						NewParameter("@Units",Units)
					};
				result=RunSqlRowsAffected(mySql,paras);
			}
			catch(SqlException err)
			{			
				SetError(err.ToString());
			}
			return result;
		}
		#endregion

		#region 删除Rss表里的某记录(DeleteRss)
		/// <summary>
		/// Deletes by RssID and returns how many rows went, so 0 means either no such ID or a
		/// logged failure. Rss_Details rows that reference this RssID are not touched here.
		/// </summary>
		public int DeleteRss(string RssID)
		{
			string mySql="DELETE  FROM Rss WHERE RssID=@RssID";
			int result=0;
			try
			{
				result=RunSqlRowsAffected(mySql,new SqlParameter[]{NewParameter("@RssID",RssID)});
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return result;
		}
		#endregion
		
		#region 将Rss表Category_Name添加屏幕中(SelectCategory_Name)
		/// <summary>
		/// Unfiltered list of every category name in Rss_Category_Name, with one column,
		/// Category_Name.
		/// </summary>
		public DataSet SelectCategory_Name()
		{
			string mySql="SELECT Category_Name FROM Rss_Category_Name";
			DataSet myList=null;
			try
			{
				myList=RunSqlReturnDs(mySql,new SqlParameter[]{},"mytable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}
		#endregion

		#region 将Category_Name数据添加到Rss表中(InsertCategory_Name)
		/// <summary>
		/// Inserts a name without checking for duplicates; the overload SelectCategory_Name(string)
		/// below can be queried first to see whether the name already exists.
		/// </summary>
		public int InsertCategory_Name(string Category_Name)
		{
			string mySql="INSERT INTO Rss_Category_Name(Category_Name) VALUES(@Category_Name)";
			int result=0;
			try
			{
				result=RunSqlRowsAffected(mySql,new SqlParameter[]{NewParameter("@Category_Name",Category_Name)});
			}
			catch(SqlException err)
			{			
				SetError(err.ToString());
			}
			return result;
		}
		#endregion

		#region 将Category数据添加到Rss_Category表中(InsertCategory)
		/// <summary>
		/// Writes a (Category, Category_Name) pair into Rss_Category, a different table from the
		/// one InsertCategory_Name fills.
		/// </summary>
		public int InsertCategory(string Category,string Category_Name)
		{
			string mySql="INSERT INTO Rss_Category(Category,Category_Name) VALUES(@Category,@Category_Name)";
			int result=0;
			try
			{
				SqlParameter[] paras =
					{
						NewParameter("@Category",Category),
						NewParameter("@Category_Name",Category_Name)
					};
				result=RunSqlRowsAffected(mySql,paras);
			}
			catch(SqlException err)
			{			
				SetError(err.ToString());
			}
			return result;
		}
		#endregion
		
		#region 删除Rss_Category_Name表里的某记录(DeleteCategory_Name)
		/// <summary>
		/// Removes every Rss_Category_Name row with this exact name, so duplicates are all deleted
		/// at once and the return value counts them.
		/// </summary>
		public int DeleteCategory_Name(string Category_Name)
		{
			string mySql="DELETE  FROM Rss_Category_Name WHERE Category_Name=@Category_Name";
			int result=0;
			try
			{
				result=RunSqlRowsAffected(mySql,new SqlParameter[]{NewParameter("@Category_Name",Category_Name)});
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return result;
		}
		#endregion

		#region 查询Rss_Category_Name表里的某记录(SelectCategory_Name)
		/// <summary>
		/// Filtered overload: returns the rows matching one name, so an empty table means the name
		/// is absent and null means the query failed.
		/// </summary>
		public  DataSet SelectCategory_Name(string Category_Name)
		{
			string mySql="SELECT *  FROM Rss_Category_Name WHERE Category_Name=@Category_Name";
			DataSet myList=null;
			try
			{
				myList=RunSqlReturnDs(mySql,new SqlParameter[]{NewParameter("@Category_Name",Category_Name)},"mytable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}
		#endregion

		#region 将Rss数据添加到Rss_Details表中(InsertRss_Details)
		/// <summary>
		/// Stores one fetched article. RssID links it to its subscription, and ChildClass and Units
		/// are copied from the subscription so the article can be filtered without a join.
		/// </summary>
		public int InsertRss_Details(string RssID,string RssName,string Title,System.DateTime Pubdate,string RssURL,int ChildClass,string Units)
		{
			// PubDate is later read back through Selectdatetime as MAX(PubDate) per RssID.
			string mySql="INSERT INTO Rss_Details(RssID,RssName,Title,PubDate,RssURL,ChildClass,Units) VALUES(@RssID,@RssName,@Title,@PubDate,@RssURL,@ChildClass,@Units)";
			int result=0;
			try
			{
				SqlParameter[] paras =
					{
						NewParameter("@RssID",RssID),
						NewParameter("@RssName",RssName),
						NewParameter("@Title",Title),
						NewParameter("@PubDate",Pubdate),
						NewParameter("@RssURL",RssURL),
						NewParameter("@ChildClass",ChildClass),
						NewParameter("@Units",Units)
					};
				result=RunSqlRowsAffected(mySql,paras);
			}
			catch(SqlException err)
			{			
				SetError(err.ToString());
			}
			return result;
		}
		#endregion

		#region 将Rss表里的RssID添加到屏幕(SelectRssID)
		/// <summary>
		/// Returns one row with one unnamed column holding the largest RssID; because it is
		/// unnamed, callers must read it by index, and it is DBNull when Rss has no rows.
		/// </summary>
		public DataSet SelectRssID()
		{
			string mySql="SELECT  MAX(RssID) FROM Rss";
			DataSet myList=null;
			try
			{
				myList=RunSqlReturnDs(mySql,new SqlParameter[]{},"mytable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}
		#endregion

		#region 将Rss_Details表里添加到屏幕(SelectRss_Details)
		/// <summary>
		/// All articles for one unit, in no specified order because the query has no ORDER BY.
		/// </summary>
		public DataSet SelectRss_Details(string Units)
		{
			string mySql="SELECT * FROM Rss_Details WHERE Units=@Units";
			DataSet myList=null;
			try
			{
				myList=RunSqlReturnDs(mySql,new SqlParameter[]{NewParameter("@Units",Units)},"mytable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}
		#endregion
		
		#region 将Rss_Details表里某记录添加到屏幕(SelectRssDetails)
		/// <summary>
		/// Single-article lookup returned as a live SqlDataReader; the caller must read and close
		/// it. It is null if the query threw.
		/// </summary>
		public  SqlDataReader SelectRssDetails(string RssDetails_ID)
		{
			string mySql="SELECT * FROM Rss_Details WHERE RssDetails_ID=@RssDetails_ID";
			SqlDataReader myList=null;
			try
			{
				myList=RunSqlReturnDr(mySql,new SqlParameter[]{NewParameter("@RssDetails_ID",RssDetails_ID)});
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}

		#endregion 

		#region 删除Rss_Details表里的某记录(DeleteRss_Details)
		/// <summary>
		/// Deletes one article by its ID and returns the row count (0 or 1 normally, 0 on failure).
		/// </summary>
		public int DeleteRss_Details(string RssDetails_ID)
		{
			string mySql="DELETE  FROM Rss_Details WHERE RssDetails_ID=@RssDetails_ID";
			int result=0;
			try
			{
				result=RunSqlRowsAffected(mySql,new SqlParameter[]{NewParameter("@RssDetails_ID",RssDetails_ID)});
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return result;
		}

		/// <summary>
		/// Deletes several articles whose IDs arrive as one comma-separated string. Each ID is
		/// turned into its own numbered parameter, so only generated parameter names reach the SQL
		/// text.
		/// </summary>
		public int DeleteRssDetails(string Str)
		{
			// Null input is treated as empty. Surrounding parentheses are stripped, so "('3','7')"
			// becomes "'3','7'".
			string list = (Str ?? string.Empty).Trim();
			if (list.StartsWith("(") && list.EndsWith(")"))
			{
				list = list.Substring(1, list.Length - 2);
			}
			// Continuing the example: items are "'3'" and "'7'". An empty string still yields one
			// item, "", which becomes a single parameter matching only an empty ID.
			string[] items = list.Split(',');
			string[] names = new string[items.Length];
			SqlParameter[] paras = new SqlParameter[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				// Names are @RssDetails_ID0, @RssDetails_ID1, ...; each value is trimmed of spaces
				// and single quotes, so "'3'" is bound as "3".
				names[i] = "@RssDetails_ID" + i;
				paras[i] = NewParameter(names[i], items[i].Trim().Trim('\''));
			}
			// For the example this gives "DELETE FROM Rss_Details WHERE RssDetails_ID in
			// (@RssDetails_ID0,@RssDetails_ID1)", and the return value is the total number of rows
			// removed.
			string strSql="DELETE FROM Rss_Details WHERE RssDetails_ID in (" + string.Join(",", names) + ")";
            int result=0;
            try
            {
                result = RunSqlRowsAffected(strSql, paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return result;
		}


        #endregion

        #region 添加目录树分类信息(InsertRssType)
        /// <summary>
        /// Adds a tree node under parentId for one unit; passing 0 as parentId makes it a top-level
        /// node, as GetOneClass and GetShowClass select ParentID=0. Parameters are typed
        /// explicitly: VarChar 30 for the name, Int for the parent, VarChar 50 for the unit.
        /// </summary>
        public int InsertRssType(string className, int parentId, string units)
        {
            int returnInt = 0;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ClassName",SqlDbType.VarChar,30),
						new SqlParameter("@ParentID",SqlDbType.Int,4),
                        new SqlParameter("@Units",SqlDbType.VarChar,50)
                    };
                paras[0].Value = className;
                paras[1].Value = parentId;
                paras[2].Value = units;
                returnInt = RunSqlRowsAffected("INSERT INTO Rss_Type (ClassName,ParentID,Units) VALUES (@ClassName,@ParentID,@Units)",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return returnInt;
        }
        #endregion

        #region  判断类名是否存在（IsHaveClassName）
        /// <summary>
        /// Duplicate check scoped to one parent. It returns a reader over the ChildIDs of rows with
        /// the same name, unit and ParentID, so an empty reader means the name is free under that
        /// parent.
        /// </summary>
        public SqlDataReader IsHaveClassName(string className, string units, int parentID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ClassName",SqlDbType.VarChar,30),
						new SqlParameter("@Units",SqlDbType.VarChar,50),
						new SqlParameter("@ParentID",SqlDbType.Int,4)
                    };
                paras[0].Value = className;
                paras[1].Value = units;
                paras[2].Value = parentID;
                dr = RunSqlReturnDr("SELECT ChildID FROM Rss_Type WHERE ClassName=@ClassName AND Units=@Units AND ParentID=@ParentID",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion

        #region 判断类名是否存在(父目录)(IsHaveParentClassName)
        /// <summary>
        /// Same check without the parent filter: it finds the name anywhere in the unit's tree, at
        /// any level.
        /// </summary>
        public SqlDataReader IsHaveParentClassName(string className, string units)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ClassName",SqlDbType.VarChar,30),
                        new SqlParameter("@Units",SqlDbType.VarChar,50)
                    };
                paras[0].Value = className;
                paras[1].Value = units;
                dr = RunSqlReturnDr("SELECT ChildID FROM Rss_Type WHERE ClassName=@ClassName AND Units=@Units",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion

        #region 将某ParentID最大的id号添加到绑定列表中(GetOneClassMaxParentID)
        /// <summary>
        /// Maximum ParentID among rows whose ChildID equals their ParentID, in table
        /// "GetOneClassMaxParentID". It yields one row holding DBNull when no row satisfies
        /// ChildID=ParentID.
        /// </summary>
        public DataSet GetOneClassMaxParentID()
        {
            DataSet myList = null;
            try
            {
                myList = RunSqlReturnDs("SELECT Max(ParentID) FROM Rss_Type WHERE ChildID=ParentID",
                    new SqlParameter[] { }, "GetOneClassMaxParentID");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }
        #endregion

        #region 根据节点号取得类名(GetClassName)
        /// <summary>
        /// Returns a reader over the ClassName of rows where the column named by fieldName equals
        /// nodeID.
        /// </summary>
        public SqlDataReader GetClassName(int nodeID, string fieldName)
        {
            string sqlString = "SELECT ClassName FROM Rss_Type WHERE " + fieldName + "=@NodeID";
            SqlDataReader myList = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@NodeID",SqlDbType.Int,4)
					};
                paras[0].Value = nodeID;
                myList = RunSqlReturnDr(sqlString, paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }
        #endregion

        #region 取得某父目录下最大的子目录号(GetMaxChildID)
        /// <summary>
        /// Largest ChildID under one parent, aliased as ChildID so callers can read it by name.
        /// With no children the single row holds DBNull, not 0.
        /// </summary>
        public SqlDataReader GetMaxChildID(int parentID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ParentID",SqlDbType.Int,4)
                    };
                paras[0].Value = parentID;
                dr = RunSqlReturnDr("SELECT Max(ChildID) AS ChildID FROM Rss_Type WHERE ParentID=@ParentID",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion

        #region 按用户单位加载目录树的第一级(GetOneClass)
        /// <summary>
        /// First level of one unit's tree as a DataSet with ClassName and ParentID only (ParentID
        /// is always 0 here).
        /// </summary>
        public DataSet GetOneClass(string units)
        {
            DataSet myList = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@Units",SqlDbType.VarChar,50)
                    };
                paras[0].Value = units;
                myList = RunSqlReturnDs("SELECT ClassName,ParentID FROM Rss_Type WHERE ParentID=0 AND Units=@Units",
                    paras, "GetOneClass");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }
        #endregion

        #region 按用户单位加载顶级树(GetShowClass)
        /// <summary>
        /// Same top-level rows as GetOneClass but with all columns and as a reader. Unlike most
        /// methods here, this catch takes any Exception, so non-SQL failures also end in a logged
        /// null.
        /// </summary>
        public SqlDataReader GetShowClass(string units)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@Units",SqlDbType.VarChar,50)
                    };
                paras[0].Value = units;
                dr = RunSqlReturnDr(" SELECT * FROM Rss_Type WHERE (ParentID=0) AND (Units=@Units)",
                    paras);
            }
            catch (Exception err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion

        #region 绑定二级目录(GetChildClass)
        public SqlDataReader GetChildClass(int classParentID)
        {
            SqlDataReader dr = null;
            SqlParameter[] paras =
					{
						new SqlParameter("@ParentID",SqlDbType.Int,4)
					};
            paras[0].Value = classParentID;
            try
            {
                dr = RunProcedureReturnDr("sp_Rss_GetChildClass", paras);
            }
            catch (Exception err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion

        #region 得到第二级及以下目录(GetTwoClass)
        /// <summary>
        /// Direct children of parentID with name, own ID and parent ID, in table "GetTwoClass". No
        /// unit filter is applied, so children are found by ParentID alone.
        /// </summary>
        public DataSet GetTwoClass(int parentID)
        {
            DataSet myList = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ParentID",SqlDbType.Int,4)
                    };
                paras[0].Value = parentID;
                myList = RunSqlReturnDs("SELECT ClassName,ChildID,ParentID FROM Rss_Type WHERE ParentID=@ParentID",
                    paras, "GetTwoClass");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }
        #endregion

        #region 得到第三级及以下目录(GetThreeClass)
        /// <summary>
        /// Same ParentID filter as GetTwoClass but returning every column.
        /// </summary>
        public DataSet GetThreeClass(int parentID)
        {
            DataSet myList = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ParentID",SqlDbType.Int,4)
					};
                paras[0].Value = parentID;
                myList = RunSqlReturnDs("SELECT * FROM Rss_Type WHERE ParentID=@ParentID",
                    paras, "GetTwoClass");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }

        #endregion

        #region 修改类名(UpdataClass)
        /// <summary>
        /// Renames the node whose ChildID matches; the return value is the number of rows renamed,
        /// which is 0 when the ID is absent or the update failed.
        /// </summary>
        public int UpdataClass(string className, int classChildID)
        {
            int returnInt = 0;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ClassName",SqlDbType.VarChar,30),
						new SqlParameter("@ChildID",SqlDbType.Int,4)
                    };
                paras[0].Value = className;
                paras[1].Value = classChildID;
                returnInt = RunSqlRowsAffected("UPDATE Rss_Type SET ClassName=@ClassName WHERE ChildID=@ChildID",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return returnInt;
        }
        #endregion

        #region 删除子节点 (DelTreeNodes)
        public int DelTreeNodes(int childID)
        {
            int returnInt = 0;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ChildID",SqlDbType.Int,4)
                    };
                paras[0].Value = childID;
                returnInt = RunProcedureRowsAffected("sp_Rss_DelTreeNodes",
                    paras, out returnInt);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return returnInt;
        }
        #endregion

        #region 根据子节点号查询父节点号和类名(GetParentID)
        /// <summary>
        /// Looks one step up the tree: for a node ID it returns the parent's ID and the node's own
        /// name, and callers can repeat it to walk towards the top level.
        /// </summary>
        public SqlDataReader GetParentID(int childID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ChildID",SqlDbType.Int,4)
                    };
                paras[0].Value = childID;
                dr = RunSqlReturnDr("SELECT ParentID,ClassName FROM Rss_Type WHERE ChildID=@ChildID",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion

        #region 根据父节点号查询子节点(GetChildID)
        /// <summary>
        /// Child IDs under parentID. The ParentID&lt;&gt;0 condition means passing 0 returns
        /// nothing, so top-level nodes cannot be listed through this method.
        /// </summary>
        public SqlDataReader GetChildID(int parentID)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ParentID",SqlDbType.Int,4)
                    };
                paras[0].Value = parentID;
                dr = RunSqlReturnDr("SELECT ChildID FROM Rss_Type WHERE ParentID=@ParentID AND ParentID<>0",
                    paras);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return dr;
        }
        #endregion


        #region 加载系统目录树(GetTreeNode)
        public DataSet GetTreeNode(int parentID, string units)
        {
            DataSet myList = null;
            try
            {
                SqlParameter[] paras =
					{
						new SqlParameter("@ParentID",SqlDbType.Int,4),
						new SqlParameter("@Units",SqlDbType.VarChar,30)
                    };
                paras[0].Value = parentID;
                paras[1].Value = units;
                myList = RunSqlReturnDs("SELECT * FROM Rss_Type WHERE ParentID=@ParentID AND Units=@Units",
                    paras, "GetTreeNode");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }
        #endregion

        #region 根据子节点号查询分类(SelectClassName)
        /// <summary>
        /// Returns all columns of the Rss_Type rows whose ChildID matches, in table "mytable".
        /// </summary>
        public DataSet SelectClassName(int ChildID)
        {
            string mySql = "SELECT  * FROM Rss_Type WHERE ChildID='" + ChildID + "'";
            DataSet myList = null;
            try
            {
                myList = RunSqlReturnDs(mySql, new SqlParameter[] { }, "mytable");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return myList;
        }
        #endregion

        #region 将某条记录添加到文本框中(Select_Rss)
        /// <summary>
        /// One subscription by RssID as a live reader for the caller to read and close; null when
        /// the query failed.
        /// </summary>
        public SqlDataReader Select_Rss(string RssID)
		{
			string mySql="SELECT * FROM RSS WHERE RssID=@RssID";
			SqlDataReader myList=null;
			try
			{
				myList=RunSqlReturnDr(mySql,new SqlParameter[]{NewParameter("@RssID",RssID)});
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
		}
		#endregion

		#region 修改Rss表里的某条记录(UpdateRss)
        /// <summary>
        /// Moves a subscription to another category and tree node. The parameters are matched by
        /// name, so their order in the array need not follow the SQL text.
        /// </summary>
        public int UpdateRss(string RssID, string Category, int ChildClass)
		{
			int result=0;
			string mySql="UPDATE RSS SET ChildClass=@ChildClass, Category=@Category WHERE RssID=@RssID ";
			try
			{
				SqlParameter[] paras =
					{
						NewParameter("@ChildClass",ChildClass),
						NewParameter("@Category",Category),
						NewParameter("@RssID",RssID)
					};
				result=RunSqlRowsAffected(mySql,paras);
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return result;
		}
		#endregion

		#region 修改Rss_Details表里的某条记录时取出文章最更新的时间(Selectdatetime)
		/// <summary>
		/// Newest PubDate stored for one subscription. It comes back as one unnamed column, read by
		/// index, and holds DBNull when the subscription has no articles yet.
		/// </summary>
		public DataSet Selectdatetime(string RssID)
		{
			string mySql="SELECT MAX(PubDate) FROM Rss_Details WHERE RssID=@RssID";
			DataSet myList=null;
			try
			{
				myList=RunSqlReturnDs(mySql,new SqlParameter[]{NewParameter("@RssID",RssID)},"mytable");
			}
			catch(SqlException err)
			{
				SetError(err.ToString());
			}
			return myList;
        }
        #endregion

    }

}
