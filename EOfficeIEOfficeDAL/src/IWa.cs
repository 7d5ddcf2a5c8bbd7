/*
 * Declares the attendance operations: duty-time settings, holiday types and requests, per-day
 * working or rest settings for a unit, and clock-in records and summaries.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Wa.
    /// </summary>
    public interface IWa
    {
        /// <summary>
        /// Returns a single DataRow rather than a DataSet or reader.
        /// </summary>
        DataRow GetDutyTimeSetMes(string units);
        DataSet GetHolidayType(string units);
        SqlDataReader GetIsHaveType(string units,string stype);
        int SetHolidyType(string units,string stype);
        int DelHolidyType(int autoID);
        int UpdateDutyTimeSet(DateTime onMorning, DateTime offMorning, DateTime onAfternoon, DateTime offAfternoon, int onLimit, int offLimit, string units,byte waType);
        int SetUnitsDayData(DateTime beginDate, DateTime endDate, string units);
        SqlDataReader GetUnitsDayData(DateTime beginDate, DateTime endDate, string units);
        /// <summary>
        /// ShowDay calls the same-named Wa methods; there ChangeDaySetting gets a comma-separated
        /// key list ending in a comma, e.g. ticked days 12 and 15 give "12,15,", and the type byte
        /// from the button's CommandArgument.
        /// </summary>
        int ChangeDaySetting(string datetimeStr, byte type);
        SqlDataReader GetWaDetails(int userID, DateTime registerDate,byte waType);
        bool IsAttendence(string units);
        SqlDataReader GetWaSumMes(int userID);
        SqlDataReader GetWaSumMes(int userID, DateTime begindate, DateTime enddate);
        bool IsHaveHolidayList(int userID);
        DataSet GetWAMesTwo(int staffid, string type);
        DataSet GetWAMesTwo(int staffid, string type, DateTime beginDate, DateTime endDate);
        DataSet GetHolidaySetPermission(string units);
        DataSet GetDistinctHolidayType(string units);
        DataSet GetHolidayDetails(int userID, string cType);
        /// <summary>
        /// Begin and end dates arrive as strings here, unlike the DateTime ranges elsewhere in this
        /// interface.
        /// </summary>
        int HolidaySend(int userID, int receiveUserID, string sType, string reason, string beginDate, string endDate, byte status, int typeAM, int typePM);
        bool IsAllowOnDutyAM(string beginTime, string endTime, int limitTimeCount, char cType);
        int Attendence(int staffid, string compareTime, char cType, int isAbsent);
        int HolidayDetailsDel(int ID);
        SqlDataReader GetAllUserWaMes(int userID, DateTime beginDate, DateTime endDate);
        string GetUserIDs(string units, string dept);
    }
}
