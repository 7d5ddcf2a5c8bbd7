/*
 * Business layer for units, departments and duties. Every public method builds a new data-access
 * object through Dal(), passes its arguments through and returns that object's result, with no
 * checks or caching of its own. The connection string is read once in the constructor and handed
 * to each new data-access object.
 */
using System.Configuration;
using System.Data;
using EOffice.Common;
using EOffice.IAccountsDAL;

namespace EOffice.AccountsBLL
{
    /// <summary>
    /// 单位、部门与职务的业务类，数据操作交给EOffice.AccountsDAL.Dept
    /// </summary>
    public sealed class Dept : BizObject
    {
        /// <summary>
        /// Read from the SQLConnString app setting when the object is built; if the setting is
        /// missing it stays null and is passed on as is.
        /// </summary>
        private string ConnStr;

        public Dept()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }

        private IDept Dal()
        {
            // A new data-access object is created on every call, so two calls share no connection
            // or state through this class.
            return new EOffice.AccountsDAL.Dept(ConnStr);
        }

        #region 部门
        public DataSet GetUnits() { return Dal().GetUnits(); }
        public DataSet GetDistinctUnits() { return Dal().GetDistinctUnits(); }
        public int GetSingleUnits(string units, string dept) { return Dal().GetSingleUnits(units, dept); }
        public DataSet GetDept(string units) { return Dal().GetDept(units); }
        public int InsertDeptMes(string units, string dept) { return Dal().InsertDeptMes(units, dept); }
        public int DelDeptMes(int autoID) { return Dal().DelDeptMes(autoID); }
        public int GetUserMesByDeptAutoID(int autoID) { return Dal().GetUserMesByDeptAutoID(autoID); }
        public DataSet GetUserMes(string units, string dept) { return Dal().GetUserMes(units, dept); }
        public DataSet GetUserPhoneNum(string units, string dept) { return Dal().GetUserPhoneNum(units, dept); }
        #endregion

        #region 职务
        public int GetuserMesByDutyAutoID(int autoID) { return Dal().GetuserMesByDutyAutoID(autoID); }
        public DataSet GetDuty() { return Dal().GetDuty(); }
        public int GetSingleUnitsByDuty(string units, string duty) { return Dal().GetSingleUnitsByDuty(units, duty); }
        public DataSet GetDutyByUnits(string units) { return Dal().GetDutyByUnits(units); }
        public int InsertDutyMes(string units, string duty) { return Dal().InsertDutyMes(units, duty); }
        public int DelDutyByDutyID(int dutyID) { return Dal().DelDutyByDutyID(dutyID); }
        #endregion
    }
}
