/*
 * Contract for user accounts: login checks, registration, lookups, profile updates and manager
 * flags. The password and the distinction values are passed as byte arrays, so callers turn any
 * text into bytes before calling. Four members return a SqlDataReader, which the caller must close
 * to release its connection. The rest return int, string or DataSet.
 */
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IAccountsDAL
{
    /// <summary>
    /// What the BLL calls on the data access class User.
    /// </summary>
    public interface IUser
    {
        int ValidateLogin(string nickName, byte[] encPassword);
        int IsNickName(string nickName);
        int IsUser(string realName, string units, string dept);
        int InsertUserMes(string nickName, byte[] password, string realName, string email, string sex, string birthday, string phone,string mobile,string units, string dept, string duty, byte[] distinction);
        SqlDataReader GetPartUserMes(string nickName);
        SqlDataReader GetAllUserMes(int userID);
        int IsSuperManager(string nickName, byte[] encDistinction);
        int IsDeptManager(string nickName, byte[] encDistinction);
        DataSet GetUsersMes();
        int DelUser(int userID);
        DataSet GetUsersMes(string units);
        int InitPwd(int userID, byte[] encPwd);
        /// <summary>
        /// These three overloads share a name and differ only in parameter types and order. The
        /// third puts userID last and starts with strings, so reordering the arguments of a call
        /// can bind it to another overload or stop it compiling.
        /// </summary>
        int UpdateUserMesByUserID(int userID, string units, string dept, string duty, string sex, string birthday);
        int UpdateUserMesByUserID(int userID, byte[] encPwd, string email, string phone, string mobilePhone);
        int UpdateUserMesByUserID(string birthday, string email, string phone, string mobilePhone, int userID);
        int SetDeptManager(int userID, string units, byte[] encDeptDistinction, byte[] encCommDistinction);
        int SetSuperManager(int userID, byte[] encSuperDistinction, byte[] encCommDistinction);
        string GetNickNameByUserID(int userID);
        string GetRealNameByUserID(int userID);
        int GetUserPermission(int userID, int permissionID);
        DataSet GetUserMesByNickName(string nickName);
        SqlDataReader GetAllRealNameByUnits(string units);
        SqlDataReader GetUserContactType(int userID);
        DataSet GetUserMesByUnitsDuty(string units, string duty);
    }
}
