/*
 * Contract for two mail sets, the plain one and the Ext one. Each set has members for listing,
 * details, attachments, deleting, restoring and read flags, and the Ext set adds account settings.
 * Results come back as DataSet, SqlDataReader, ArrayList, string, int or nothing. A SqlDataReader
 * must be closed by the caller to release its connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Email.
    /// </summary>
    public interface IEmail
    {
        DataSet execSqlReturnDs(string mySql);
        SqlDataReader execSqlReturnDr(string mySql);
        int execSqlReturnInt(string mySql);
        DataSet GetEmailList(int userID, string folerType);
        SqlDataReader GetEmailDetails(int mailID);
        SqlDataReader GetEmailAttachFile(int mailID);
        /// <summary>
        /// Takes receivers as two strings, receiverStr and receiverIDs, with importance and
        /// mailSize as ints. It returns an untyped ArrayList, so callers cast each element.
        /// </summary>
        ArrayList MailSend(string receiverStr, int importance, string sender, int senderID, string receiverIDs, string subject, string body, int mailSize);
        void AttSend(int mailID, string fileName, int fileSize, string fileVisualPath, string fileAuthor);
        void AttFileSend(string mailIDs, int userID);
        void UpdateReadFlag(int mailID);
        int DelEmail(int mailID, string fieldName, string fieldValue);
        int EmailComeBack(int mailID, string folderType);
        string GetReceiver(int mailID);
        string GetSender(int mailID);
        int DelEmailComplete(int mailID);
        /// <summary>
        /// Overloaded by the GetEmailCount that takes (string, int) and returns a SqlDataReader.
        /// Parameter types decide which one binds, and this one returns an int.
        /// </summary>
        int GetEmailCount(int userID, byte readFlag, string folderType);
        DataSet GetEmailReadOrNo(int userID, byte readFlag);
        SqlDataReader GetEmailExtListByUserID(int userID);
        SqlDataReader GetEmailExtListByAutoID(int autoID);
        int AddEmailExtList(int userID, string emailName, string popServer, string smtpServer, string loginType, string password, int popPort, int smtpPort, string senderName, byte isDel);
        /// <summary>
        /// Takes the same nine trailing parameters as AddEmailExtList, with autoID in place of
        /// userID. The password here is a string, not a byte array.
        /// </summary>
        int UpdateEmailExtListByAutoID(int autoID, string emailName, string popServer, string smtpServer, string loginType, string password, int popPort, int smtpPort, string senderName, byte isDel);
        int DelEmailExtListByAutoID(int autoID);
        DataSet GetEmailExtList(int userID, string folerType);
        DataSet GetEmailListByEmailName(string emailName);
        /// <summary>
        /// sendDate is a DateTime and mailType a byte. The nine other arguments before it are
        /// mostly strings, so their order must match exactly.
        /// </summary>
        int EmailExtInsert(int userID, string subject, string body, string sender, string fromWhere, DateTime sendDate, int mailSize, string receiver, byte mailType, string mailGuID);
        int EmailExtAttInsert(int mailID, string fileName, string fileVisualPath, int fileSize, string fileAuthor);
        int DelEmailExt(int mailID, string fieldName, string fieldValue);
        int DelEmailExtComplete(int mailID);
        SqlDataReader GetEmailExtAttachFile(int mailID);
        int EmailExtComeBack(int mailID);
        SqlDataReader GetEmailCount(string stype, int userID);
        SqlDataReader GetEmailExtDetails(int mailID);
        void AttExtSend(int mailID, string fileName, int fileSize, string fileVisualPath, string fileAuthor);
        void UpdateEmailExtReadFlag(int mailID);
        SqlDataReader GetAllMailGuID(int userID, string receiverEmail);
    }
}
