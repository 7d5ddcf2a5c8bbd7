/*
 * Contract for operation logs, online-user tracking, menu classes per role, internal messages and
 * temporary attachment records. It also has three members that run a single caller-given string.
 * Queries return DataSet, DataTable or SqlDataReader, and each reader holds its connection until
 * the caller closes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class EOfficer.
    /// </summary>
    public interface IEOffice
    {
        DataSet execSqlReturnDs(string mySql);
        SqlDataReader execSqlReturnDr(string mySql);
        int execSqlReturnInt(string mySql);
        /// <summary>
        /// The two InsertLog overloads differ by count. This one places dept between units and
        /// operationList, and the one below has five parameters. Dropping the dept argument from a
        /// call switches it to the other overload instead of failing to compile.
        /// </summary>
        int InsertLog(int userID,string realName,string units,string dept,string operationList,string ipAddress);
        bool ModifyOnlineUsers(int userID);
        DataSet GetExpireUser();
        SqlDataReader GetShowClass(string nickName,string isManager);
        DataTable GetRoleShowClass();
        SqlDataReader GetRoleChildClass(int classParentID);
        SqlDataReader GetChildClass(int classParentID,string nickName,string isManager);
        int GetRoleClass(int classID,int classParentID,int roleID);
        int GetClassParentID(int classID);
        int InsertRoleClass(int classID,int classParentID,int roleID);
        int DelRoleClass(int roleID);
        int InsertLog(int userID,string userName,string units,string operationList,string ipAddress);
        int InsertLogSuddenness(int userID,string userName,string units,string operationList,string leaveDateTime,string ipAddress);
        int InsertOnlineUser(int userID);
        DataSet GetOnlineUserMesByUserID(int userID);
        int DelLogByUserID(int userID);
        DataSet GetOnlineUserMes();
        DataSet GetOnlineUserMes(int userID);
        DataSet GetIsHaveUser(int userID);
        DataSet GetLogMes();
        DataSet GetLogMes(string units);
        DataSet GetLogMesBySearch(string mySql);
        /// <summary>
        /// DelLog takes its bounds as DateTime, while GetNologin takes beginDate and endDate as
        /// strings.
        /// </summary>
        int DelLog(string units,DateTime beginDate,DateTime endDate);
        int InsertMsg(int receiverID,int senderID,string msgContent,string sType);
        DataSet GetMsg(int userID);
        int ModifyMsg(int autoID);
        SqlDataReader GetReceiverID(int autoID);
        int DelMsg(int autoID);
        /// <summary>
        /// Overloads DelMsg(int) by argument type: an int selects the single-id form, and a string
        /// selects this one.
        /// </summary>
        int DelMsg(string mySql);
        DataSet GetMsgList(int userID,string folderType);
        SqlDataReader GetMsgStatus(int autoID);
        DataSet GetNologin(string units,string beginDate,string endDate);
        DataSet GetTmpAttFilesMes(int userID);
        int InsertTmpAttFilesMes(int userID,string fileName,int fileSize,string fileVisualPath,string fileAuthor);
        int DelTmpAttFiles(int autoID);
    }
}
