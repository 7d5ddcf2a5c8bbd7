/*
 * Contract for unit, department and duty data. Every query returns a disconnected DataSet, and
 * every other member returns an int, so no call here leaves a reader or its connection open for
 * the caller to close.
 */
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IAccountsDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Dept.
    /// </summary>
    public interface IDept
    {
        DataSet GetUnits();
        DataSet GetDistinctUnits();
        int GetSingleUnits(string units,string dept);
        DataSet GetDept(string units);
        int InsertDeptMes(string units,string dept);
        int DelDeptMes(int autoID);
        int GetUserMesByDeptAutoID(int autoID);
        int GetuserMesByDutyAutoID(int autoID);
        DataSet GetUserMes(string units, string dept);
        DataSet GetUserPhoneNum(string units, string dept);
        DataSet GetDuty();
        int GetSingleUnitsByDuty(string units,string duty);
        DataSet GetDutyByUnits(string units);
        int InsertDutyMes(string units,string duty);
        int DelDutyByDutyID(int dutyID);
    }
}
