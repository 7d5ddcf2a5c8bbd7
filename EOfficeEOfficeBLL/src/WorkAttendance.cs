/*
 * Attendance business object that keeps results in fields. GetDutyTimeSetMes loads a unit's duty
 * schedule, GetWaDetails loads one day's record, and the GetWaSumMes overloads load summary
 * counts. Callers then read these through the matching properties, so a loading method must run on
 * the same instance before its properties hold data. GetWaDetails and GetWaSumMes assign a field
 * only when a row exists and its column is not DBNull, so values from an earlier call can remain.
 * The other methods create a fresh EOffice.EOfficeDAL.Wa per call and pass arguments through.
 */
using System;
using System.Data;
using System.Configuration;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.EOfficeDAL;
using System.Web;
namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// WorkAttendance 
    /// </summary>
    public sealed class Wa : BizObject
    {
        /// <summary>
        /// Duty schedule of a unit, written by GetDutyTimeSetMes. The four times are kept as short
        /// time strings and the two limits as the plain text of their columns.
        /// </summary>
        private string onMorning;
        private string offMorning;
        private string onAfternoon;
        private string offAfternoon;
        private string onDutyLimit;
        private string offDutyLimit;
        private string units;
        /// <summary>
        /// Loaded from the WAType column by GetDutyTimeSetMes as a bool, while UpdateDutyTimeSet
        /// takes the same setting as a byte.
        /// </summary>
        private bool waType;
        /// <summary>
        /// One day's attendance record, written by GetWaDetails. Each field keeps its earlier value
        /// when no row comes back or its column is DBNull.
        /// </summary>
        private string waDate;
        private string onDutyTime;
        private string offDutyTime;
        private bool isLate;
        private string lateTime;
        private bool isLeave;
        private string leaveTime;
        private string isAbsent;
        private string cMemo;
        /// <summary>
        /// Summary counts written by GetWaSumMes as the text of the numeric columns. holidayCount
        /// falls back to "0" on DBNull, while the others keep earlier values and are null on a
        /// fresh instance.
        /// </summary>
        private string totalCount;
        private string currentCount;
        private string lateCount;
        private string leaveCount;
        private string holidayCount;
        private string absentCount;
        /// <summary>
        /// Connection string from the SQLConnString app setting, read once in the constructor and
        /// handed to every DAL object this class creates.
        /// </summary>
        private string ConnStr;
        public Wa()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }
        #region
        public void SetError(string ex)
        {
            EOffice.Common.Error errorLog = new EOffice.Common.Error();
            // GetIsHaveType sends its caught exceptions here. ex is already text, so ToString
            // leaves it unchanged, and a null ex throws before logging.
            errorLog.Log(ex.ToString() + "/n/r");
        }
        /// <summary>
        /// 得到出勤设置详细
        /// </summary>
        /// <param name="units"></param>
        public void GetDutyTimeSetMes(string units)
        {

            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // Every column is read below without a DBNull check. For a null time column,
            // DBNull.ToString() gives "" and DateTime.Parse("") throws FormatException, and the
            // bool cast throws InvalidCastException.
            DataRow dr = _wa.GetDutyTimeSetMes(units);
            #region 赋值
            // Each time column is parsed and cut down to the current culture's short time pattern,
            // dropping seconds and date, e.g. 08:30:00 becomes 8:30 AM under en-US.
            onMorning = DateTime.Parse(dr["OnDutyTimeMorning"].ToString()).ToShortTimeString();
            offMorning = DateTime.Parse(dr["OffDutyTimeMorning"].ToString()).ToShortTimeString();
            onAfternoon = DateTime.Parse(dr["OnDutyTimeAfternoon"].ToString()).ToShortTimeString();
            offAfternoon = DateTime.Parse(dr["OffDutyTimeAfternoon"].ToString()).ToShortTimeString();
            // The limits are not parsed, only turned to text, so a numeric column value of 15 is
            // stored as "15" and must be parsed again before arithmetic.
            onDutyLimit = dr["OnDutyLimit"].ToString();
            offDutyLimit = dr["OffDutyLimit"].ToString();
            // Direct unboxing: WAType must come back as a bool, as a SQL bit column does, or this
            // throws InvalidCastException.
            waType = (bool)dr["WAType"];
            #endregion
        }
        /// <summary>
        /// 得到某个单位的类别数据集
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetHolidayType(string units)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.GetHolidayType(units);
        }

        /// <summary>
        /// 判断某个类型是否存在
        /// </summary>
        /// <param name="units"></param>
        /// <param name="stype"></param>
        /// <returns></returns>
        public int GetIsHaveType(string units, string stype)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // Declared outside the try so the finally block can reach it. It stays null if the DAL
            // call throws, hence the null check there.
            System.Data.SqlClient.SqlDataReader reader = null;
            int resInt = 0;
            try
            {
                reader = _wa.GetIsHaveType(units, stype);
                // Only the first row counts. resInt stays 0 when there is no row, when AutoID is
                // DBNull, or when an exception is caught, so callers cannot tell "not found" from
                // "failed" by the result alone.
                if (reader.Read())
                {
                    if (!Convert.IsDBNull(reader["AutoID"]))
                    {
                        // Unboxing to int needs AutoID to be a 32-bit integer column. A bigint
                        // value throws InvalidCastException, which the catch below logs and turns
                        // into a 0 result.
                        resInt = (int)reader["AutoID"];
                    }
                }
            }
            catch (Exception err)
            {
                // The exception is logged and not rethrown, so the caller only ever sees the 0
                // return value.
                SetError(err.ToString());
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return resInt;
        }
        /// <summary>
        /// 设置一个休假类别
        /// </summary>
        /// <param name="units">某单位</param>
        /// <param name="stype">休假类别</param>
        /// <returns>成功与否</returns>
        public int SetHolidyType(string units, string stype)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.SetHolidyType(units, stype);
        }
        /// <summary>
        /// 删除类别
        /// </summary>
        /// <param name="autoID">自动编号</param>
        /// <returns>成功与否</returns>
        public int DelHolidyType(int autoID)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.DelHolidyType(autoID);
        }

        /// <summary>
        /// 更新设置
        /// </summary>
        /// <param name="onMorning">早晨上班时间</param>
        /// <param name="offMoring">早晨下班时间</param>
        /// <param name="onAfternoon">下午上班时间</param>
        /// <param name="offAfternoon">下午下班时间</param>
        /// <param name="onLimit">上班时间范围</param>
        /// <param name="offLimit">下班时间范围</param>
        /// <returns>成功与否</returns>
        public int UpdateDutyTimeSet(DateTime onMorning, DateTime offMoring, DateTime onAfternoon, DateTime offAfternoon, int onLimit, int offLimit, string units, byte waType)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // All eight values pass to the DAL unchanged. The limits are integers here although
            // GetDutyTimeSetMes reads them back as strings, and waType is a byte where the WaType
            // property is a bool, e.g. Convert.ToByte(true) gives 1.
            return _wa.UpdateDutyTimeSet(onMorning, offMoring, onAfternoon, offAfternoon, onLimit, offLimit, units, waType);


        }

        /// <summary>
        /// 大量设置某个单位的出勤时间
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        public int SetUnitsDayData(DateTime beginDate, DateTime endDate, string units)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.SetUnitsDayData(beginDate, endDate, units);
        }

        /// <summary>
        /// 得到某个单位的设置日期的数据
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        public System.Data.SqlClient.SqlDataReader GetUnitsDayData(DateTime beginDate, DateTime endDate, string units)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // The reader is returned open and never closed here. The caller must Close it after
            // reading the day rows.
            return _wa.GetUnitsDayData(beginDate, endDate, units);
        }

        /// <summary>
        /// 设置天设置
        /// </summary>
        /// <param name="datetimeStr"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public int ChangeDaySetting(string datetimeStr, byte type)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // datetimeStr is passed as text without any parsing here, so its format must be one
            // the DAL accepts; type travels as a byte.
            return _wa.ChangeDaySetting(datetimeStr, type);
        }

        /// <summary>
        /// 得到出勤详细
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="registerDate"></param>
        /// <param name="waType"></param>
        public void GetWaDetails(int userID, DateTime registerDate, byte waType)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // Assigned before the try: if the DAL call throws, there is no reader yet and nothing
            // for the finally block to close.
            System.Data.SqlClient.SqlDataReader reader = _wa.GetWaDetails(userID, registerDate, waType);
            try
            {
                // Only the first row is read. With no row, every record field keeps whatever an
                // earlier call on this instance left in it.
                if (reader.Read())
                {
                    // The check names WADate and the read names WaDate. SqlDataReader's name
                    // lookup falls back to a case-insensitive match, so both reach the same column
                    // when only one spelling exists.
                    if (!Convert.IsDBNull(reader["WADate"]))
                    {
                        // Parsed and cut down to the current culture's short date pattern, so any
                        // time-of-day part of WADate is dropped.
                        this.waDate = DateTime.Parse(reader["WaDate"].ToString()).ToShortDateString();
                    }
                    if (!Convert.IsDBNull(reader["OnDutyTime"]))
                    {
                        // Parse and ToString together normalise the stored value to the current
                        // culture's general date-and-time format, keeping seconds. offDutyTime
                        // below gets the same treatment.
                        this.onDutyTime = DateTime.Parse(reader["OnDutyTime"].ToString()).ToString();
                    }
                    if (!Convert.IsDBNull(reader["OffDutyTime"]))
                    {
                        this.offDutyTime = DateTime.Parse(reader["OffDutyTime"].ToString()).ToString();
                    }
                    if (!Convert.IsDBNull(reader["isLate"]))
                    {
                        // Direct unboxing, so isLate must be a bit-like column. isLeave below
                        // follows the same rule, and any other type throws InvalidCastException.
                        this.isLate = (bool)reader["isLate"];
                    }
                    if (!Convert.IsDBNull(reader["LateTime"]))
                    {
                        // LateTime and LeaveTime are kept as the column's own text form, with no
                        // parsing or unit conversion.
                        this.lateTime = reader["LateTime"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["isLeave"]))
                    {
                        this.isLeave = (bool)reader["isLeave"];
                    }
                    if (!Convert.IsDBNull(reader["LeaveTime"]))
                    {
                        this.leaveTime = (string)reader["LeaveTime"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["isAbsent"]))
                    {
                        // isAbsent is stored as text, not bool. For a bit column, ToString gives
                        // "True" or "False", which is what the IsAbsent property then returns.
                        this.isAbsent = reader["isAbsent"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["cMemo"]))
                    {
                        this.cMemo = reader["cMemo"].ToString();
                    }
                }
            }
            finally
            {
                // Closing in finally releases the reader whether the row was read cleanly or a
                // cast above threw.
                reader.Close();
            }
        }
        /// <summary>
        /// 是否已经设置该单位的考勤设置
        /// </summary>
        /// <param name="Units"></param>
        /// <returns></returns>
        public bool IsAttendence(string Units)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // Returns the DAL's bool directly, with no reader or DataSet to unpack and no state
            // change on this object.
            return _wa.IsAttendence(Units);
        }


        /// <summary>
        /// 得到统计数据
        /// </summary>
        /// <param name="userID"></param>
        public void GetWaSumMes(int userID)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // The reader is assigned before the try, so a throwing DAL call leaves nothing to
            // close and propagates to the caller.
            System.Data.SqlClient.SqlDataReader reader = _wa.GetWaSumMes(userID);
            try
            {
                // One summary row is expected. Each count column is turned to its text, e.g. a
                // LateCount of 3 becomes "3". With no row, no count field changes.
                if (reader.Read())
                {
                    if (!Convert.IsDBNull(reader["TotalCount"]))
                    {
                        this.totalCount = reader["TotalCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["CurrentCount"]))
                    {
                        this.currentCount = reader["CurrentCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["LateCount"]))
                    {
                        this.lateCount = reader["LateCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["LeaveCount"]))
                    {
                        this.leaveCount = reader["LeaveCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["HolidayCount"]))
                    {
                        this.holidayCount = reader["HolidayCount"].ToString();
                    }
                    else
                    {
                        // Only HolidayCount gets a default. A DBNull in any other count leaves
                        // that field at its earlier value, null on a fresh instance.
                        holidayCount = "0";
                    }
                    if (!Convert.IsDBNull(reader["AbsentCount"]))
                    {
                        this.absentCount = reader["AbsentCount"].ToString();
                    }
                }
            }
            finally
            {
                reader.Close();
            }
        }
        /// <summary>
        /// 得到某段时间中统计数据
        /// </summary>
        /// <param name="userID"></param>
        public void GetWaSumMes(int userID, DateTime begindate, DateTime enddate)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // Mirrors the overload above field for field, including the "0" fallback for
            // HolidayCount; only the DAL call differs, taking the begin and end dates.
            System.Data.SqlClient.SqlDataReader reader = _wa.GetWaSumMes(userID, begindate, enddate);
            try
            {
                if (reader.Read())
                {
                    if (!Convert.IsDBNull(reader["TotalCount"]))
                    {
                        this.totalCount = reader["TotalCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["CurrentCount"]))
                    {
                        this.currentCount = reader["CurrentCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["LateCount"]))
                    {
                        this.lateCount = reader["LateCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["LeaveCount"]))
                    {
                        this.leaveCount = reader["LeaveCount"].ToString();
                    }
                    if (!Convert.IsDBNull(reader["HolidayCount"]))
                    {
                        this.holidayCount = reader["HolidayCount"].ToString();
                    }
                    else
                    {
                        holidayCount = "0";
                    }
                    if (!Convert.IsDBNull(reader["AbsentCount"]))
                    {
                        this.absentCount = reader["AbsentCount"].ToString();
                    }
                }
            }
            finally
            {
                // Closed in finally so the reader is released even when a column read above
                // throws.
                reader.Close();
            }
        }
        /// <summary>
        /// 否有休假数据
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool IsHaveHolidayList(int UserID)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.IsHaveHolidayList(UserID);
        }
        /// <summary>
        /// 得到用户的私人能查看的其他出勤信息（或个人出勤信息）
        /// </summary>
        /// <param name="staffid"></param>
        /// <param name="type">0,1 为查看个人，2,3为查看多人</param>
        /// <returns></returns>
        public DataSet GetWAMesTwo(int staffid, string type)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // type is forwarded as a string, so the codes listed in the summary arrive at the DAL
            // as text, not as numbers.
            return _wa.GetWAMesTwo(staffid, type);
        }
        /// <summary>
        /// 得到出勤信息
        /// </summary>
        /// <param name="staffid"></param>
        /// <param name="type"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataSet GetWAMesTwo(int staffid, string type, DateTime beginDate, DateTime endDate)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // Same pass-through as the two-argument overload, with the date range added unchanged.
            return _wa.GetWAMesTwo(staffid, type, beginDate, endDate);
        }
        /// <summary>
        /// 判断某单位是否有人有假单设置权限
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetHolidaySetPermission(string units)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.GetHolidaySetPermission(units);
        }

        /// <summary>
        /// 得到某个公司的假单类型
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetDistinctHolidayType(string units)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.GetDistinctHolidayType(units);
        }

        /// <summary>
        /// 得到个人的假单信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataSet GetHolidayDetails(int userID, string cType)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            return _wa.GetHolidayDetails(userID, cType);
        }
        /// <summary>
        /// 数据库中建立一个假单申请
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="receiveUserID"></param>
        /// <param name="sType"></param>
        /// <param name="reason"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public int HolidaySend(int userId, int receiveUserID, string sType, string reason, string beginDate, string endDate, byte status, int typeAM, int typePM)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // The dates travel as strings and status as a byte, so no date parsing or range check
            // happens in this layer; typeAM and typePM are plain integers.
            return _wa.HolidaySend(userId, receiveUserID, sType, reason, beginDate, endDate, status, typeAM, typePM);
        }



        /// <summary>
        /// 判断是否可以迟到
        /// </summary>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        /// <param name="limitTimeCount"></param>
        /// <param name="cType">'M'上午'A'下午 'O'名义加上下午</param>
        /// <returns></returns>
        public bool IsAllowOnDutyAM(string beginTime, string endTime, int limitTimeCount, char cType)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // All four arguments go to the DAL unchanged, and the allow-or-deny decision is made
            // entirely there.
            return _wa.IsAllowOnDutyAM(beginTime, endTime, limitTimeCount, cType);
        }

        /// <summary>
        /// 迟到判断操作
        /// </summary>
        /// <param name="staffID"></param>
        /// <param name="compareTime">登录时间</param>
        /// <param name="cType">'M'上午'A'下午 'O'名义加上下午</param>
        /// <param name="isAbsent">是否今天为缺勤 </param>
        /// <returns></returns>
        public int Attendence(int staffID, string compareTime, char cType, int isAbsent)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // cType uses the same 'M', 'A' and 'O' codes as IsAllowOnDutyAM. compareTime is text,
            // not a DateTime, so its format must suit the DAL.
            return _wa.Attendence(staffID, compareTime, cType, isAbsent);
        }

        /// <summary>
        /// 删除个人的假单信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int HolidayDetailsDel(int ID)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // ID is passed unchanged, and the integer result is the DAL's.
            return _wa.HolidayDetailsDel(ID);
        }
        /// <summary>
        /// 得到出勤的统计
        /// </summary>
        /// <param name="userID">个人的ID</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns>大概包括：迟到数，请假数。。。。</returns>
        public System.Data.SqlClient.SqlDataReader GetAllUserWaMes(int userID, DateTime beginDate, DateTime endDate)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // The reader is returned open with the per-user statistics. The caller must read and
            // Close it, as this class keeps no reference to it.
            return _wa.GetAllUserWaMes(userID, beginDate, endDate);
        }
        /// <summary>
        /// 得到其他用户出勤信息
        /// </summary>
        /// <param name="units"></param>
        /// <param name="dept"></param>
        /// <returns></returns>
        public string GetUserIDs(string units, string dept)
        {
            IWa _wa = new EOffice.EOfficeDAL.Wa(ConnStr);
            // The DAL builds and returns one string for the unit and department; nothing is split
            // or parsed here.
            return _wa.GetUserIDs(units, dept);
        }
        /// <summary>
        /// 早上上班时间
        /// </summary>
        public string OnMorning
        {
            // Holds what GetDutyTimeSetMes produced. Assigning it changes only this object, not
            // the stored settings; that needs UpdateDutyTimeSet.
            get { return this.onMorning; }
            set { this.onMorning = value; }
        }
        /// <summary>
        /// 早上下班时间
        /// </summary>
        public string OffMoring
        {
            get { return this.offMorning; }
            set { this.offMorning = value; }
        }
        /// <summary>
        /// 下午上班时间
        /// </summary>
        public string OnAfternoon
        {
            get { return this.onAfternoon; }
            set { this.onAfternoon = value; }
        }
        /// <summary>
        /// 下午下班时间
        /// </summary>
        public string OffAfternoon
        {
            get { return this.offAfternoon; }
            set { this.offAfternoon = value; }
        }
        /// <summary>
        /// 上班时间范围
        /// </summary>
        public string OnDutyLimit
        {
            // Text form of the OnDutyLimit column, not a number; parse it before any time
            // arithmetic.
            get { return this.onDutyLimit; }
            set { this.onDutyLimit = value; }
        }
        /// <summary>
        /// 下班时间范围
        /// </summary>
        public string OffDutyLimit
        {
            get { return this.offDutyLimit; }
            set { this.offDutyLimit = value; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Units
        {
            // Only this property reads or writes the backing field; none of the loading methods
            // fill it.
            get { return this.units; }
            set { this.units = value; }
        }
        /// <summary>
        /// 是否是全天
        /// </summary>
        public bool WaType
        {
            // Bool view of WAType from GetDutyTimeSetMes. UpdateDutyTimeSet expects a byte, so a
            // caller writing it back has to convert it.
            get { return this.waType; }
            set { this.waType = value; }
        }
        /// <summary>
        /// 考勤日期
        /// </summary>
        public string WaDate
        {
            // Short date string from GetWaDetails. It stays null until a record with a non-null
            // WADate has been read.
            get { return this.waDate; }
            set { this.waDate = value; }
        }
        /// <summary>
        /// 上班时间
        /// </summary>
        public string OnDutyTime
        {
            // Full date-and-time text normalised by GetWaDetails in the current culture's format,
            // not a DateTime.
            get { return this.onDutyTime; }
            set { this.onDutyTime = value; }
        }
        /// <summary>
        /// 下班时间
        /// </summary>
        public string OffDutyTime
        {
            get { return this.offDutyTime; }
            set { this.offDutyTime = value; }
        }
        /// <summary>
        /// 是否迟到
        /// </summary>
        public bool IsLate
        {
            // A bool defaulting to false, so an instance that never loaded a record reports not
            // late.
            get { return this.isLate; }
            set { this.isLate = value; }
        }
        /// <summary>
        /// 迟到时间
        /// </summary>
        public string LateTime
        {
            get { return this.lateTime; }
            set { this.lateTime = value; }
        }
        /// <summary>
        /// 是否早退
        /// </summary>
        public bool IsLeave
        {
            get { return this.isLeave; }
            set { this.isLeave = value; }
        }
        /// <summary>
        /// 早退时间
        /// </summary>
        public string LeaveTime
        {
            get { return this.leaveTime; }
            set { this.leaveTime = value; }
        }
        /// <summary>
        /// 是否缺勤
        /// </summary>
        public string IsAbsent
        {
            // Text, not bool: the ToString form of the isAbsent column, e.g. "True" or "False" for
            // a bit column, or null if never loaded.
            get { return this.isAbsent; }
            set { this.isAbsent = value; }
        }
        /// <summary>
        /// 考勤MEMO
        /// </summary>
        public string CMemo
        {
            get { return this.cMemo; }
            set { this.cMemo = value; }
        }
        /// <summary>
        /// 考勤总次数
        /// </summary>
        public string TotalCount
        {
            // Counts from GetWaSumMes are strings and must be parsed before arithmetic. They are
            // null until a summary row supplies them.
            get { return this.totalCount; }
            set { this.totalCount = value; }
        }
        /// <summary>
        /// 考勤已考勤的次数
        /// </summary>
        public string CurrentCount
        {
            get { return this.currentCount; }
            set { this.currentCount = value; }
        }
        /// <summary>
        /// 考勤迟到次数
        /// </summary>
        public string LateCount
        {
            get { return this.lateCount; }
            set { this.lateCount = value; }
        }
        /// <summary>
        /// 早退次数
        /// </summary>
        public string LeaveCount
        {
            get { return this.leaveCount; }
            set { this.leaveCount = value; }
        }
        /// <summary>
        /// 休假次数
        /// </summary>
        public string HolidayCount
        {
            // The only count with a fallback: "0" whenever a loaded summary row has a DBNull
            // HolidayCount.
            get { return this.holidayCount; }
            set { this.holidayCount = value; }
        }
        /// <summary>
        /// 缺勤次数
        /// </summary>
        public string AbsentCount
        {
            // Null on a fresh instance, and left unchanged when a loaded row has a DBNull
            // AbsentCount.
            get { return this.absentCount; }
            set { this.absentCount = value; }
        }
        #endregion
    }
}
