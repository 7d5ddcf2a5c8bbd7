/*
 * Declares the data operations for three groups sharing one interface: personal and shared
 * contacts with their contact types, saved web addresses, and a unit-scoped tree of resource
 * classes holding resource entries with attachments and replies. Raw-SQL helpers take a
 * SqlParameter array, list queries return DataSet, single-record and lookup queries return
 * SqlDataReader, and most writes return int.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Resource.
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// Unlike the News, Rss and Sms variants, both raw-SQL helpers here take a SqlParameter
        /// array alongside the statement text.
        /// </summary>
        DataSet execSqlReturnDs(string mySql, SqlParameter[] parameters);
        int execSqlReturnInt(string mySql, SqlParameter[] parameters);
        DataSet GetContactMesByUserID(int userID);
        int DelContactMesByUserID(int autoID);
        DataSet GetContactMesBySearch(int userID, string sName, string sDep);
        int AppendContactType(int userID, string contactType);
        int DelContactType(int autoID);
        DataSet GetContactType(int userID);
        string GetContactTypeByAutoID(int autoID);
        int UpdateContactTypeByAutoID(int autoID, string contactType);
        DataSet GetContactTypeByUserID(int userID);
        /// <summary>
        /// CreateContacter and UpdateContacter take the same twenty contact fields in the same
        /// order, and UpdateContacter adds autoID last; most fields are strings, so arguments are
        /// matched only by position.
        /// </summary>
        int CreateContacter(string belongsType, string name, string sex, string depName, string duty, string depAddress, string depZip, string depPhone, string depFax, string familyAddress, string familyzip, string familyPhone, string mobilephone, string email, string others,string cMemo, int userID, string belongsDep, byte isPublick,byte isRelease);
        SqlDataReader GetContacterMes(int autoID);
        DataSet GetCommContactMes(string dep);
        DataSet GetCommContactMesBySearch(string dep, string sName, string sDep);
        bool IsContacterRelease(int autoID);
        /// <summary>
        /// ShareContacter returns bool, while ShareWebAddress takes the same (autoID, bitType)
        /// shape but returns int.
        /// </summary>
        bool ShareContacter(int autoID, byte bitType);
        DataSet GetWebAddress(int userID,string webType,string selType);
        int InsertWebAddress(int userID,string webAddress,string webName,string sType);
        bool IsRelease(int autoID);
        int ShareWebAddress(int autoID,byte bitType);
        int DelWebAddress(int autoID);
        DataSet GetCommContactMesByManage(string dept);
        int UpdateContacter(string belongsType, string name, string sex, string depName, string duty, string depAddress, string depZip, string depPhone, string depFax, string familyAddress, string familyzip, string familyPhone, string mobilephone, string email, string others,string cMemo, int userID, string belongsDep, byte isPublick,byte isRelease,int autoID);
        SqlDataReader GetUserIDByAutoID(int autoID);
        int InsertResourceType(string className,int parentId,string units);
        SqlDataReader IsHaveClassName(string className,string units,int parentID);
        SqlDataReader IsHaveParentClassName(string className,string units);
        SqlDataReader GetClassName(int nodeID,string fieldName);
        SqlDataReader GetShowClass(string units);
        SqlDataReader GetChildClass(int classParentID);
        int UpdataClass(string className,int classChildID);
        int DelTreeNodes(int childID);
        int InsertResourceMes(string title, string summary, string content, int childClass, string units,string receiverIDs,string releaseName,int userID);
        SqlDataReader GetParentID(int childID);
        SqlDataReader GetChildID(int parentID);
        SqlDataReader GetResourceMesByAutoID(int autoid);
        DataSet GetTreeNode(int parentID,string units);
        DataSet GetTreeNode(int parentID,string units,int userID);
        int DelResourceMes(int autoID);
        /// <summary>
        /// UpdateResourceMes takes its key autoID first, while UpdateContacter and UpdataClass take
        /// theirs last.
        /// </summary>
        int UpdateResourceMes(int autoID, string title, string summary, string content, int childClass, string units,string receiverIDs,string releaseName);
        void AttSend(int resourceID,string fileName,int fileSize,string fileVisualPath,string fileAuthor);
        SqlDataReader GetResourceAttachFile(int resourceID);
        int DelAttachFile(int resourceID);
        DataSet GetResourceReplayMes(int resourceID);
        /// <summary>
        /// insertResourceMes differs from InsertResourceMes in letter case and arguments; C# treats
        /// them as two separate methods.
        /// </summary>
        int insertResourceMes(int resourceID,string nickName,string content);
    }
}
