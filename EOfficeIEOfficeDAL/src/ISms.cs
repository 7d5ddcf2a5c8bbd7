/*
 * Declares SMS sending and reply storage plus city and register-code lookups; GetSendMes is
 * overloaded with no filter, a user ID or a unit name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Sms.
    /// </summary>
    public interface ISms
    {
        DataSet execSqlReturnDs(string mySql);
        int insertSms(int sendID,string realName,string units,string receiverIDs,string content);
        DataSet GetCity(string province);
        int InsertRegisterCode(string snh,string pwd);
        SqlDataReader GetRegisterCode();
        /// <summary>
        /// The reply time comes from the caller as a DateTime.
        /// </summary>
        int insertSmsReplay(string specialNum,string senderNum,string content,DateTime replayDate);
        DataSet GetSendMes();
        DataSet GetSendMes(int userID);
        DataSet GetSendMes(string units);
        DataSet GetSmsReplay();
        DataSet GetSmsReplay(int userID);
    }
}
