/*
 * Declares the news data operations as one interface: list and raw-SQL queries come back as
 * DataSet, single-article and attachment reads as SqlDataReader, and most writes return int.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class News.
    /// </summary>
    public interface INews
    {
        /// <summary>
        /// Takes a whole SQL statement as text with no parameter array, unlike the IResource
        /// overload.
        /// </summary>
        DataSet execSqlReturnDs(string mySql);
        SqlDataReader GetNewsDetails(int articleID);
        int IssueNews(string title,string content,string stype,string units,string releaseUnits,string nickName,string realName,string importance,byte isComment);
        int UpdateNewsReadNum(int articleID);
        DataSet GetManageNewsMes(string units,string nickName,string stype,string isManager);
        int DelNews(int articleID);
        int UpdateNews(string title,string content,string stype,string units,string importance,int articleID,byte isComment);
        /// <summary>
        /// AttSend is the only write here that returns nothing.
        /// </summary>
        void AttSend(int articleID,string fileName,int fileSize,string fileVisualPath,string fileAuthor);
        SqlDataReader GetNewsAttachFile(int articleID);
        int DelAttachFile(int articleID);
        int SetArticleComment(int articleID,string realName,string content);
    }
}
