/*
 * Business layer for personal and shared address books, shared web addresses, resource categories
 * with their user access lists, and the resources filed under those categories. Most methods build
 * a new data-access object from ConnStr and pass the call through. Others write parameterised SQL
 * and run it through execSqlReturnDs or execSqlReturnInt. The instance also carries state: contact
 * fields that CreateContacter and UpdateContacter send and GetContacterMes fills, and read-only
 * resource fields that GetResourceMesByAutoID fills. Categories form a tree linked by ChildID and
 * ParentID. GetChild walks that tree recursively, and its list of IDs feeds the cascading delete
 * and the IN lists built by ChildClassIn.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using EOffice.Common;
using EOffice.IEOfficeDAL;

namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// 通讯录、网址、内部资源及其类别的业务操作
    /// </summary>
    public sealed class Resource : BizObject
    {
        #region 成员变量
        /// <summary>
        /// Read from the SQLConnString app setting in the constructor; every data-access object
        /// created below receives it.
        /// </summary>
        private string ConnStr;
        //联系人
        private int autoID;
        private string belongsType;
        private string name;
        private string sex;
        private string depName;
        private string duty;
        private string depAddress;
        private string depZip;
        private string depPhone;
        private string depFax;
        private string familyAddress;
        private string familyZip;
        private string familyPhone;
        private string mobilePhone;
        private string email;
        private string others;
        private string cMemo;
        private int userID;
        private string belongsDep;
        private byte isPublic;
        private byte isRelease;
        //资源
        private string rTitle;
        private string rSummary;
        private string rContent;
        private string rInDate;
        private int rChildClass;
        private string rReceiverIDs;
        private string rReleaseName;
        #endregion

        public Resource()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }

        public void SetError(string ex)
        {
            // Writes the text through EOffice.Common.Error. The catch blocks in GetContacterMes
            // and GetResourceMesByAutoID use this method to log an exception and then swallow it.
            EOffice.Common.Error errorLog = new EOffice.Common.Error();
            errorLog.Log(ex.ToString() + "/n/r");
        }

        private static SqlParameter Param(string name, object value)
        {
            // Null is mapped to DBNull.Value because ADO.NET treats a parameter whose Value is
            // null as not supplied. For example, Param("@sType", null) sends SQL NULL.
            return new SqlParameter(name, value ?? (object)DBNull.Value);
        }

        /// <summary>
        /// 类别及其全部子孙类别的编号，作为参数@C0,@C1…写进IN ( )
        /// </summary>
        private string ChildClassIn(int childID, System.Collections.Generic.List<SqlParameter> paras)
        {
            StringBuilder names = new StringBuilder();
            // The list holds the category itself followed by every descendant from GetChild;
            // RemoveEmptyEntries drops the empty piece after GetChild's trailing comma. For
            // example, category 5 with descendants 7, 8 and 9 gives "5,7,8,9,", which is four IDs.
            foreach (string id in (childID + "," + GetChild(childID)).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Names are numbered from the current list size, so they continue after parameters
                // already added. With @Units already in the list, the four IDs become @C1, @C2,
                // @C3 and @C4.
                string name = "@C" + paras.Count;
                paras.Add(Param(name, int.Parse(id)));
                names.Append(names.Length > 0 ? "," : "").Append(name);
            }
            // Returns only the comma-joined names, for the caller to put inside IN ( ); the values
            // travel in paras.
            return names.ToString();
        }

        private static string GetStr(SqlDataReader dr, string field)
        {
            // A database null becomes an empty string instead of being converted from DBNull.
            return Convert.IsDBNull(dr[field]) ? "" : Convert.ToString(dr[field]);
        }

        #region 个人通讯录
        public DataSet GetContactMesByUserID(int userID)
        {
            // In this region, each method makes a new data-access object per call and returns its
            // result directly.
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetContactMesByUserID(userID);
        }

        public int DelContactMesByUserID(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.DelContactMesByUserID(autoID);
        }

        public DataSet GetContactMesBySearch(int userID, string sName, string sDep)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetContactMesBySearch(userID, sName, sDep);
        }

        public int AppendContactType(int userID, string contactType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.AppendContactType(userID, contactType);
        }

        public int DelContactType(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.DelContactType(autoID);
        }

        public DataSet GetContactType(int userID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetContactType(userID);
        }

        public string GetContactTypeByAutoID(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetContactTypeByAutoID(autoID);
        }

        public int UpdateContactTypeByAutoID(int autoID, string contactType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.UpdateContactTypeByAutoID(autoID, contactType);
        }

        public DataSet GetContactTypeByUserID(int userID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetContactTypeByUserID(userID);
        }

        /// <summary>
        /// 以本对象的属性创建联系人
        /// </summary>
        public int CreateContacter()
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Sends the current field values. autoID is not sent, so it plays no part in creating
            // the contact.
            return _resource.CreateContacter(belongsType, name, sex, depName, duty, depAddress, depZip,
                depPhone, depFax, familyAddress, familyZip, familyPhone, mobilePhone, email,
                others, cMemo, userID, belongsDep, isPublic, isRelease);
        }

        /// <summary>
        /// 以本对象的属性更新联系人
        /// </summary>
        public int UpdateContacter()
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Sends the same fields as CreateContacter, with autoID last to pick the row to
            // update.
            return _resource.UpdateContacter(belongsType, name, sex, depName, duty, depAddress, depZip,
                depPhone, depFax, familyAddress, familyZip, familyPhone, mobilePhone, email,
                others, cMemo, userID, belongsDep, isPublic, isRelease, autoID);
        }

        /// <summary>
        /// 取联系人信息到本对象的属性
        /// </summary>
        public void GetContacterMes(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            SqlDataReader dr = null;
            // Any exception, including one from a null reader, is logged through SetError and
            // swallowed. Fields assigned before the failure keep their new values and the rest
            // keep their old ones.
            try
            {
                dr = _resource.GetContacterMes(autoID);
                // Only the first row is read; when there is none, no field changes.
                if (dr.Read())
                {
                    // AutoID and UserID are unboxed directly, so a database null or a column of
                    // another type throws and ends in the catch.
                    this.autoID = (int)dr["AutoID"];
                    belongsType = GetStr(dr, "BelongsType");
                    name = GetStr(dr, "Name");
                    sex = GetStr(dr, "Sex");
                    depName = GetStr(dr, "DepName");
                    duty = GetStr(dr, "Duty");
                    depAddress = GetStr(dr, "DepAddress");
                    depZip = GetStr(dr, "DepZip");
                    depPhone = GetStr(dr, "DepPhone");
                    depFax = GetStr(dr, "DepFax");
                    familyAddress = GetStr(dr, "FamilyAddress");
                    // The column names here differ in case from the others (Familyzip,
                    // Mobilephone); the reader's name lookup falls back to a case-insensitive
                    // match.
                    familyZip = GetStr(dr, "Familyzip");
                    familyPhone = GetStr(dr, "FamilyPhone");
                    mobilePhone = GetStr(dr, "Mobilephone");
                    email = GetStr(dr, "Email");
                    others = GetStr(dr, "Others");
                    cMemo = GetStr(dr, "CMemo");
                    userID = (int)dr["UserID"];
                    belongsDep = GetStr(dr, "BelongsDep");
                    // Convert.ToByte throws on a database null, which the catch then logs.
                    isPublic = Convert.ToByte(dr["IsPublic"]);
                    isRelease = Convert.ToByte(dr["IsRelease"]);
                }
            }
            catch (Exception ex)
            {
                SetError(ex.ToString());
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }

        public int GetUserIDByAutoID(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            int id = 0;
            // Returns 0 when no row is found. Unlike GetContacterMes, this method does not catch
            // exceptions, so they reach the caller.
            SqlDataReader dr = _resource.GetUserIDByAutoID(autoID);
            try
            {
                if (dr.Read()) id = (int)dr["UserID"];
            }
            finally
            {
                dr.Close();
            }
            return id;
        }
        #endregion

        #region 公共通讯录
        public DataSet GetCommContactMes(string dep)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetCommContactMes(dep);
        }

        public DataSet GetCommContactMesBySearch(string dep, string sName, string sDep)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetCommContactMesBySearch(dep, sName, sDep);
        }

        public DataSet GetCommContactMesByManage(string dept)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetCommContactMesByManage(dept);
        }

        public bool IsContacterRelease(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.IsContacterRelease(autoID);
        }

        public bool ShareContacter(int autoID, byte bitType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.ShareContacter(autoID, bitType);
        }
        #endregion

        #region 网址
        public DataSet GetWebAddress(int userID, string webType, string selType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetWebAddress(userID, webType, selType);
        }

        /// <summary>
        /// 按网站名称和类型查找共享网址
        /// </summary>
        public DataSet GetWebAddress(string webName, string sType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Only shared rows (isRelease=1) match, newest AutoID first. The name is wrapped in %
            // for a contains search, so % or _ inside webName act as wildcards, and a null webName
            // becomes "%%".
            return _resource.execSqlReturnDs("SELECT * FROM EOffice_WebAddress WHERE isRelease=1 AND WebName LIKE @WebName" +
                " AND sType=@sType ORDER BY AutoID DESC", new SqlParameter[] { Param("@WebName", "%" + webName + "%"), Param("@sType", sType) });
        }

        public int InsertWebAddress(int userID, string webAddress, string webName, string sType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.InsertWebAddress(userID, webAddress, webName, sType);
        }

        public bool IsRelease(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.IsRelease(autoID);
        }

        public int ShareWebAddress(int autoID, byte bitType)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.ShareWebAddress(autoID, bitType);
        }

        public int DelWebAddress(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.DelWebAddress(autoID);
        }
        #endregion

        #region 资源类别
        public int ResourceMesInsert(string className, string parentID, string units)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // An empty or null parentID means top level (0); any other text must parse as an int,
            // or int.Parse throws.
            return _resource.InsertResourceType(className, string.IsNullOrEmpty(parentID) ? 0 : int.Parse(parentID), units);
        }

        public int IsHaveClassName(string className, string units, string parentID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Returns the ChildID that was found, or 0 when there is none.
            return ReadChildID(_resource.IsHaveClassName(className, units, string.IsNullOrEmpty(parentID) ? 0 : int.Parse(parentID)));
        }

        public int IsHaveParentClassName(string className, string units)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return ReadChildID(_resource.IsHaveParentClassName(className, units));
        }

        /// <summary>
        /// Returns 0 when there is no row or ChildID is null, and closes the reader in every case.
        /// </summary>
        private static int ReadChildID(SqlDataReader dr)
        {
            int childID = 0;
            try
            {
                if (dr.Read() && !Convert.IsDBNull(dr["ChildID"])) childID = (int)dr["ChildID"];
            }
            finally
            {
                dr.Close();
            }
            return childID;
        }

        /// <summary>
        /// 得到分类名称
        /// </summary>
        public string GetClassName(int nodeID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return ReadClassName(_resource.GetClassName(nodeID, "ChildID"));
        }

        private static string ReadClassName(SqlDataReader dr)
        {
            // Returns an empty string when there is no row or ClassName is null.
            string className = "";
            try
            {
                if (dr.Read() && !Convert.IsDBNull(dr["ClassName"])) className = (string)dr["ClassName"];
            }
            finally
            {
                dr.Close();
            }
            return className;
        }

        public SqlDataReader GetShowClass(string units)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // The returned reader is still open, so the caller must close it; the same holds for
            // GetChildClass.
            return _resource.GetShowClass(units);
        }

        public SqlDataReader GetChildClass(int classParentID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetChildClass(classParentID);
        }

        public int UpdataClass(string className, int classChildID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.UpdataClass(className, classChildID);
        }

        /// <summary>
        /// 单位的全部类别，按树的顺序，子类名称前加树线
        /// </summary>
        public DataSet GetAllTreeNode(string units)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Parent 0 selects the unit's top-level categories; GetTree then adds every subtree
            // beneath them.
            return GetTree(_resource.GetTreeNode(0, units), units);
        }

        /// <summary>
        /// 授权给某人员的大类及其子类
        /// </summary>
        public DataSet GetAllTreeNode(string units, int userID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Only the top level is limited by userID. The subtrees are loaded by GetListTreeProc
            // without it, so every descendant of a granted category appears.
            return GetTree(_resource.GetTreeNode(0, units, userID), units);
        }

        private DataSet GetTree(DataSet top, string units)
        {
            DataSet ds = new DataSet();
            // Clone copies only the schema, so the rows imported below land in a table with the
            // same columns.
            DataTable t = top.Tables[0].Clone();
            foreach (DataRow dr in top.Tables[0].Rows)
            {
                // Top-level rows keep their names unchanged; only descendants get tree lines.
                t.ImportRow(dr);
                GetListTreeProc((int)dr["ChildID"], t, "", units);
            }
            ds.Tables.Add(t);
            return ds;
        }

        //递归遍历子节点
        private void GetListTreeProc(int childID, DataTable t, string dept, string units)
        {
            // Depth-first: each child is imported and then its own subtree, so children appear
            // directly under their parent. One query runs per visited category, and the ParentID
            // links must contain no cycle, or the recursion never ends.
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            DataSet ds = _resource.GetTreeNode(childID, units);
            int n = 0;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The last child of a parent gets └ and every other child gets ├.
                bool last = n == ds.Tables[0].Rows.Count - 1;
                // The name is rewritten in the fetched row before the row is copied. For example,
                // top category A with children B and C, where B has child D, comes out as A, ├ B,
                // │ └ D, └ C.
                dr["ClassName"] = dept + (last ? "└ " : "├ ") + dr["ClassName"];
                t.ImportRow(dr);
                // The prefix grows by one step per level: a bar under a child that is not last,
                // and an ideographic space plus a space under the last child, so the columns stay
                // aligned.
                GetListTreeProc((int)dr["ChildID"], t, dept + (last ? "\u3000 " : "│ "), units);
                n++;
            }
        }

        /// <summary>
        /// 全部子孙类别编号，每个后跟逗号
        /// </summary>
        private string GetChild(int parentID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            StringBuilder ids = new StringBuilder();
            // Direct children are read and the reader is closed before any recursion, so this
            // method keeps only one reader open at a time.
            SqlDataReader dr = _resource.GetChildID(parentID);
            try
            {
                while (dr.Read())
                {
                    ids.Append(dr["ChildID"].ToString() + ",");
                }
            }
            finally
            {
                dr.Close();
            }
            // The result lists the direct children first, then each child's descendants in turn,
            // with every ID followed by a comma. For example, 5 with children 7 and 8, and 9 under
            // 7, gives "7,8,9,", while a leaf gives an empty string.
            string children = ids.ToString();
            foreach (string id in children.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ids.Append(GetChild(int.Parse(id)));
            }
            return ids.ToString();
        }

        /// <summary>
        /// 删除类别及其子类
        /// </summary>
        public int DelTreeNodes(int childID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // The descendants are collected before the first delete, so the lookup still sees the
            // full subtree.
            string children = GetChild(childID);
            // Only the count from deleting the category itself is returned; the results for its
            // descendants are ignored.
            int i = _resource.DelTreeNodes(childID);
            foreach (string id in children.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                _resource.DelTreeNodes(int.Parse(id));
            }
            return i;
        }

        /// <summary>
        /// 导航栏当前节点目录
        /// </summary>
        public string GetNodeCurrentType(int childID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            string nodeTypes = "";
            // Climbs from the node to the root, putting each name in front of the text so far, so
            // the result reads from the root down. For example, 9 under 7 under 5 gives arrows and
            // names for 5, then 7, then 9.
            while (childID > 0)
            {
                SqlDataReader dr = _resource.GetParentID(childID);
                string className = "";
                int parentID = 0;
                try
                {
                    // When there is no row, parentID stays 0 and the loop ends after adding an
                    // arrow with an empty name.
                    if (dr.Read())
                    {
                        className = Convert.ToString(dr["ClassName"]);
                        // A null ParentID also counts as reaching the root.
                        parentID = Convert.IsDBNull(dr["ParentID"]) ? 0 : (int)dr["ParentID"];
                    }
                }
                finally
                {
                    dr.Close();
                }
                // Names are XML-escaped before going into the HTML fragment; the arrow markup is
                // not escaped.
                nodeTypes = " <font color='black'>→</font> " + System.Security.SecurityElement.Escape(className) + nodeTypes;
                childID = parentID;
            }
            return nodeTypes;
        }

        /// <summary>
        /// 单位的大类
        /// </summary>
        public DataSet GetResourceByUnits(string units)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetTreeNode(0, units);
        }
        #endregion

        #region 类别授权
        public DataSet GetResourceUserMes(int childID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Joins the category's access list to the user table, giving one row per granted user
            // in UserID order.
            return _resource.execSqlReturnDs("SELECT u.UserID,u.NickName,u.RealName,u.Units,u.Dept FROM Resource_Users r INNER JOIN Accounts_Users u ON r.UserID=u.UserID WHERE r.ChildID=@ChildID ORDER BY u.UserID",
                new SqlParameter[] { Param("@ChildID", childID) });
        }

        /// <summary>
        /// 授权人员编号，每个后跟逗号
        /// </summary>
        public string GetResourceUserIDs(int childID)
        {
            StringBuilder ids = new StringBuilder();
            foreach (DataRow dr in GetResourceUserMes(childID).Tables[0].Rows)
            {
                // For example, users 3 and 8 give "3,8,", and no users give an empty string.
                ids.Append(dr["UserID"].ToString() + ",");
            }
            return ids.ToString();
        }

        public int SetResourceUsers(int childID, int userID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // No check for an existing grant is made before the insert.
            return _resource.execSqlReturnInt("INSERT INTO Resource_Users (ChildID,UserID) VALUES (@ChildID,@UserID)",
                new SqlParameter[] { Param("@ChildID", childID), Param("@UserID", userID) });
        }

        public bool DelResourceUser(int childID, int userID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Returns true when the count returned is above zero.
            return _resource.execSqlReturnInt("DELETE FROM Resource_Users WHERE ChildID=@ChildID AND UserID=@UserID",
                new SqlParameter[] { Param("@ChildID", childID), Param("@UserID", userID) }) > 0;
        }
        #endregion

        #region 资源
        public int InsertResourceMes(string title, string summary, string content, int childClass, string units, string receiverIDs, string releaseName, int userID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // receiverIDs is stored exactly as given; GetResourceDetails later matches readers
            // against it either as 'all' or as an ID with a comma on each side.
            return _resource.InsertResourceMes(title, summary, content, childClass, units, receiverIDs, releaseName, userID);
        }

        public int UpdateResourceMes(int autoID, string title, string summary, string content, int childClass, string units, string receiverIDs, string releaseName)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.UpdateResourceMes(autoID, title, summary, content, childClass, units, receiverIDs, releaseName);
        }

        public int DelResourceMes(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.DelResourceMes(autoID);
        }

        /// <summary>
        /// 取资源信息到本对象的属性
        /// </summary>
        public void GetResourceMesByAutoID(int autoID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            SqlDataReader dr = null;
            try
            {
                // Errors are logged and swallowed in the same way as in GetContacterMes, and when
                // there is no row all the r fields stay unchanged.
                dr = _resource.GetResourceMesByAutoID(autoID);
                if (dr.Read())
                {
                    rTitle = GetStr(dr, "Title");
                    rSummary = GetStr(dr, "Summary");
                    rContent = GetStr(dr, "Content");
                    rInDate = GetStr(dr, "InDate");
                    // ChildClass is unboxed as int, so a null value throws, is logged, and leaves
                    // the later fields unchanged.
                    rChildClass = (int)dr["ChildClass"];
                    rReceiverIDs = GetStr(dr, "ReceiverIDs");
                    rReleaseName = GetStr(dr, "ReleaseName");
                }
            }
            catch (Exception ex)
            {
                SetError(ex.ToString());
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }

        /// <summary>
        /// 本单位的资源：readerID不为0时只取发给全部人员或发给他的，ownerID不为0时只取他发布的，
        /// childClass不为0时只取该类别及其子类中的
        /// </summary>
        private DataSet GetResourceDetails(string units, int readerID, int ownerID, int childClass)
        {
            System.Collections.Generic.List<SqlParameter> paras = new System.Collections.Generic.List<SqlParameter>();
            paras.Add(Param("@Units", units));
            // Every query is limited to the unit. Further filters are appended with AND, and their
            // values go in as parameters rather than into the SQL text.
            StringBuilder sql = new StringBuilder("SELECT * FROM Resource_Details WHERE Units=@Units");
            if (readerID != 0)
            {
                // ReceiverIDs 'all' means everyone; otherwise the reader's ID must appear with a
                // comma on each side. For example, reader 12 matches ",3,12," but not "12,3" or
                // ",112,".
                sql.Append(" AND (ReceiverIDs='all' OR ReceiverIDs LIKE @Reader)");
                paras.Add(Param("@Reader", "%," + readerID + ",%"));
            }
            if (ownerID != 0)
            {
                sql.Append(" AND UserID=@UserID");
                paras.Add(Param("@UserID", ownerID));
            }
            if (childClass != 0)
                sql.Append(" AND ChildClass IN (" + ChildClassIn(childClass, paras) + ")");
            sql.Append(" ORDER BY AutoID DESC");
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.execSqlReturnDs(sql.ToString(), paras.ToArray());
        }

        /// <summary>
        /// 可查看的资源：发给全部人员或发给本人
        /// </summary>
        public DataSet GetResourceMes(string units, int userID)
        {
            // This applies the reader filter only, with no owner or category limit.
            return GetResourceDetails(units, userID, 0, 0);
        }

        /// <summary>
        /// 可管理的资源：有管理他人资源权限的为单位全部，否则为本人发布的
        /// </summary>
        public DataSet GetResourceMes(string units, int userID, int isManager)
        {
            // isManager 1 removes the owner filter; any other value limits the list to the user's
            // own items.
            return GetResourceDetails(units, 0, isManager == 1 ? 0 : userID, 0);
        }

        /// <summary>
        /// 某类别及其子类中可查看的资源
        /// </summary>
        public DataSet GetResourceMesBySearch(string units, int userID, int childClass)
        {
            return GetResourceDetails(units, userID, 0, childClass);
        }

        /// <summary>
        /// 某类别及其子类中可管理的资源
        /// </summary>
        public DataSet GetResourceMesBySearch(string units, int userID, int childClass, int isManager)
        {
            // Same manager rule as above, combined with the category and descendant filter.
            return GetResourceDetails(units, 0, isManager == 1 ? 0 : userID, childClass);
        }

        /// <summary>
        /// 某类别及其子类中的资源
        /// </summary>
        public DataSet GetResourceMesByChildID(int childID)
        {
            System.Collections.Generic.List<SqlParameter> paras = new System.Collections.Generic.List<SqlParameter>();
            // Only AutoID is selected, and since no Units filter is added, rows from every unit
            // match.
            string sql = "SELECT AutoID FROM Resource_Details WHERE ChildClass IN (" + ChildClassIn(childID, paras) + ")";
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.execSqlReturnDs(sql, paras.ToArray());
        }

        public void AttSend(int resourceID, ResourceAttachFile att)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            // Only the name, size, path and author of att are sent.
            _resource.AttSend(resourceID, att.FileName, att.FileSize, att.FileVisualPath, att.FileAuthor);
        }

        public SqlDataReader GetResourceAttachFile(int resourceID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetResourceAttachFile(resourceID);
        }

        public int DelAttachFile(int resourceID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.DelAttachFile(resourceID);
        }

        public DataSet GetResourceReplayMes(int resourceID)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.GetResourceReplayMes(resourceID);
        }

        public int insertResourceMes(int resourceID, string nickName, string content)
        {
            IResource _resource = new EOffice.EOfficeDAL.Resource(ConnStr);
            return _resource.insertResourceMes(resourceID, nickName, content);
        }
        #endregion

        #region 属性
        public int AutoID { get { return autoID; } set { autoID = value; } }
        public string BelongsType { get { return belongsType; } set { belongsType = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Sex { get { return sex; } set { sex = value; } }
        public string DepName { get { return depName; } set { depName = value; } }
        public string Duty { get { return duty; } set { duty = value; } }
        public string DepAddress { get { return depAddress; } set { depAddress = value; } }
        public string DepZip { get { return depZip; } set { depZip = value; } }
        public string DepPhone { get { return depPhone; } set { depPhone = value; } }
        public string DepFax { get { return depFax; } set { depFax = value; } }
        public string FamilyAddress { get { return familyAddress; } set { familyAddress = value; } }
        public string FamilyZip { get { return familyZip; } set { familyZip = value; } }
        public string FamilyPhone { get { return familyPhone; } set { familyPhone = value; } }
        public string MobilePhone { get { return mobilePhone; } set { mobilePhone = value; } }
        public string Email { get { return email; } set { email = value; } }
        public string Others { get { return others; } set { others = value; } }
        public string CMemo { get { return cMemo; } set { cMemo = value; } }
        public int UserID { get { return userID; } set { userID = value; } }
        public string BelongsDep { get { return belongsDep; } set { belongsDep = value; } }
        /// <summary>公共址簿（1公共、0私人）</summary>
        public byte IsPublic { get { return isPublic; } set { isPublic = value; } }
        /// <summary>共享（1共享）</summary>
        public byte _IsRelease { get { return isRelease; } set { isRelease = value; } }

        public string RTitle { get { return rTitle; } }
        public string RSummary { get { return rSummary; } }
        public string RContent { get { return rContent; } }
        public string RInDate { get { return rInDate; } }
        public int RChildClass { get { return rChildClass; } }
        public string RReceiverIDs { get { return rReceiverIDs; } }
        public string RReleaseName { get { return rReleaseName; } }
        #endregion
    }
}
