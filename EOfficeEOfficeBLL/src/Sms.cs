/*
 * Business-layer front for short-message data. Each public method creates a fresh
 * EOffice.EOfficeDAL.Sms on the connection string read once in the constructor, so an instance
 * holds no state besides that string. Most methods pass their arguments through and return the DAL
 * result unchanged. GetRegisterCode reads a data reader down to one string and closes it.
 * execSqlReturnDs and GetSmsSendSearch build their SQL text here and run it through the DAL's
 * execSqlReturnDs, and search values are escaped with SqlQuote before being spliced in.
 */
using System;
using System.Data;
using System.Configuration;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.EOfficeDAL;
namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// Sms 的简短描述
    /// </summary>
    public sealed class Sms : BizObject
    {
        /// <summary>
        /// Connection string from the SQLConnString app setting. If the key is absent it stays
        /// null, and that null goes to every DAL object created below.
        /// </summary>
        private string ConnStr;
        public Sms()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }
        #region
        public DataSet execSqlReturnDs()
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            // Fixed query whose DISTINCT returns each province name once, however many rows share
            // it.
            string strSql = "SELECT DISTINCT Province FROM EOffice_Province";
            return _Sms.execSqlReturnDs(strSql);
        }
        /// <summary>
        /// 往提醒内存表中增加一个提醒
        /// </summary>
        /// <param name="SendID">发送者ID</param>
        /// <param name="RealName">发送者真名</param>
        /// <param name="Units">发送者单位</param>
        /// <param name="ReceiverIDs">接受者ID</param>
        /// <param name="Content">短信内容</param>
        /// <returns>成功与否</returns>
        public int insertSms(int sendID, string realName, string units, string receiverIDs, string content)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return (_Sms.insertSms(sendID, realName, units, receiverIDs, content));
        }

        public DataSet GetCity(string province)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return (_Sms.GetCity(province));
        }


        public int InsertRegisterCode(string snh, string pwd)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return (_Sms.InsertRegisterCode(snh, pwd));
        }
        public string GetRegisterCode()
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            string resStr = "";
            // The reader arrives open. The finally block below closes it even if reading throws,
            // so from here this method owns it.
            System.Data.SqlClient.SqlDataReader reader = _Sms.GetRegisterCode();
            try
            {
                // Only the first row is read. With no rows, or a DBNull Snh, the empty string set
                // above is returned.
                if (reader.Read())
                {
                    if (!Convert.IsDBNull(reader["Snh"]))
                    {
                        // The direct cast needs Snh to be a character column; any other type
                        // throws InvalidCastException.
                        resStr = (string)reader["Snh"];
                    }
                }
            }
            finally
            {
                reader.Close();
            }
            return resStr;
        }
        public int insertSmsReplay(string specialNum, string senderNum, string content, DateTime replayDate)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return _Sms.insertSmsReplay(specialNum, senderNum, content, replayDate);
        }
        /// <summary>
        /// 登录者发送的短消息
        /// </summary>
        /// <returns></returns>
        public DataSet GetSendMes()
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return _Sms.GetSendMes();
        }
        /// <summary>
        /// 管理员登录
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataSet GetSendMes(int userID)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return _Sms.GetSendMes(userID);
        }
        /// <summary>
        /// 登录者发送的服务器消息
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetSendMes(string units)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return _Sms.GetSendMes(units);
        }
        /// <summary>
        /// 登录者的接受信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetSmsReplay()
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return _Sms.GetSmsReplay();
        }
        /// <summary>
        /// 管理员登录
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataSet GetSmsReplay(int userID)
        {
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return _Sms.GetSmsReplay(userID);
        }
        /// <summary>
        /// 短信平台查询
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetSmsSendSearch(string units, string realName)
        {
            string strSql = "";
            // Only the empty string takes the unit-only branch. A null realName goes to the else
            // branch, where SqlQuote(null) concatenates as nothing and the pattern becomes '%%'.
            if (realName == "")
            {
                strSql = "SELECT * FROM Sms_Send WHERE Units='" + SqlQuote(units) + "' ORDER BY AutoID DESC";
            }
            else
            {
                // Example: units A'B and realName Li give WHERE Units='A''B' AND RealName LIKE
                // '%Li%' ORDER BY AutoID DESC, so the highest AutoID comes first.
                strSql = "SELECT * FROM Sms_Send WHERE Units='" + SqlQuote(units) + "' AND RealName LIKE '%" + SqlQuote(realName) + "%' ORDER BY AutoID DESC";
            }
            ISms _Sms = new EOffice.EOfficeDAL.Sms(ConnStr);
            return (_Sms.execSqlReturnDs(strSql));
        }

        private static string SqlQuote(string value)
        {
            // Doubles every single quote so it is read as part of the quoted literal rather than
            // as its end, e.g. O'Neil becomes O''Neil. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
