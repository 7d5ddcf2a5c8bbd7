/*
 * Declares the data operations for RSS feeds, their categories, stored feed items and a
 * unit-scoped class tree. Most tree methods carry the same names and parameters as in IResource,
 * such as IsHaveClassName, GetShowClass, UpdataClass, DelTreeNodes and GetTreeNode.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Rss.
    /// </summary>
    public interface IRss
    {
        DataSet execSqlReturnDs(string mySql);
        DataSet SelectRss(string Units);
        int InsertRss(string RssURL, string Category, int ChildClass ,string Units);
        /// <summary>
        /// Feed and feed-item keys (RssID, RssDetails_ID) are passed as strings, while tree nodes
        /// use int IDs.
        /// </summary>
        int DeleteRss(string RssID);
        /// <summary>
        /// SelectCategory_Name is overloaded: one form takes no arguments, the other takes a
        /// Category_Name.
        /// </summary>
        DataSet SelectCategory_Name();
        int InsertCategory_Name(string Category_Name);
        int InsertCategory(string Category,string Category_Name);
        int DeleteCategory_Name(string Category_Name);
        DataSet SelectCategory_Name(string Category_Name);
        /// <summary>
        /// Pubdate is the only DateTime parameter in this interface.
        /// </summary>
        int InsertRss_Details(string RssID,string RssName,string Title,System.DateTime Pubdate,string RssURL,int ChildClass,string Units);
        DataSet SelectRssID();
        DataSet SelectRss_Details(string Units);
        SqlDataReader SelectRssDetails(string RssDetails_ID);
        int DeleteRss_Details(string RssDetails_ID);
        /// <summary>
        /// DeleteRssDetails takes a free string, unlike DeleteRss_Details, which takes one
        /// RssDetails_ID.
        /// </summary>
        int DeleteRssDetails(string Str);
        int InsertRssType(string className, int parentId, string units);
        SqlDataReader IsHaveClassName(string className, string units, int parentID);
        SqlDataReader IsHaveParentClassName(string className, string units);
        DataSet GetOneClassMaxParentID();
        SqlDataReader GetClassName(int nodeID, string fieldName);
        SqlDataReader GetMaxChildID(int parentID);
        DataSet GetOneClass(string units);
        SqlDataReader GetShowClass(string units);
        SqlDataReader GetChildClass(int classParentID);
        DataSet GetTwoClass(int parentID);
        DataSet GetThreeClass(int parentID);
        int UpdataClass(string className, int classChildID);
        int DelTreeNodes(int childID);
        SqlDataReader GetParentID(int childID);
        SqlDataReader GetChildID(int parentID);
        DataSet GetTreeNode(int parentID, string units);
        DataSet SelectClassName(int ChildID);
        SqlDataReader Select_Rss(string RssID);
        int UpdateRss(string RssID, string Category, int ChildClass);
        DataSet Selectdatetime(string RssID);
    }
}
