/*
 * Work-attendance data access: each method fills an array of SqlParameter objects and runs either
 * inline parameterized SQL or a named stored procedure through helpers inherited from DbObject.
 * Results come back as a DataSet, a single DataRow, an open SqlDataReader, an int, or a bool read
 * from an output parameter. Most methods catch SqlException, log it through SetError and return a
 * fallback such as null, 0, false or an empty string. IsAttendence, both GetWaSumMes overloads,
 * IsAllowOnDutyAM and HolidayDetailsDel have no catch, so their exceptions reach the caller. Every
 * SqlDataReader that is returned stays open for the caller to close, except in GetUserIDs, which
 * closes its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.IEOfficeDAL;
using EOffice.DBUtility;
using EOffice.Common;

namespace EOffice.EOfficeDAL
{
	public class Wa :DbObject,IWa
	{
		/// <summary>
		/// Wa declares no fields, so the connection string passed to the DbObject base is the only
		/// state that construction sets up.
		/// </summary>
		public Wa(string newConnectionString):base(newConnectionString){}
        

        /// <summary>
        /// Every catch block below funnels through here. The text goes to a new Error instance with
        /// a CRLF appended so each logged entry ends with a line break. Nothing is rethrown, so
        /// callers only ever see the fallback return value.
        /// </summary>
        public void SetError(string ex)
        {
            Error setError = new Error();

            setError.Log(ex.ToString() + "\r\n");

        }


        /// <summary>
        /// At most one row is returned, even if several settings rows exist for the same unit.
        /// </summary>
        public DataRow GetDutyTimeSetMes(string units)
        {
            DataRow dr=null;
            string sql = "SELECT * FROM WorkAttendence_DutyTime WHERE Units=@Units";
            try
            {
                SqlParameter[] paras = new SqlParameter[] { 
                        new SqlParameter("@Units",SqlDbType.VarChar,50)};
                paras[0].Value = units;

                using (DataSet ds = this.RunSqlReturnDs(sql, paras, "Attendance_DutyTime"))
                {
                    // Only the first row is kept; an empty result leaves the row null.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dr = ds.Tables[0].Rows[0];
                    }
                }
               
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            // Null when no row is configured or a SqlException was logged.
            return dr;
        }


        /// <summary>
        /// Types come newest first because rows are sorted by descending AutoID. A null result
        /// means a SqlException was logged, so callers must check for it before touching Tables[0].
        /// </summary>
        public DataSet GetHolidayType(string units)
        {
            DataSet ds = null;
            string sql = " SELECT * FROM WorkAttendence_HolidayType WHERE Units=@Units ORDER BY AutoID DESC";
            try
            {
                SqlParameter[] paras = new SqlParameter[] { 
                        new SqlParameter("@Units",SqlDbType.VarChar,50)};
                paras[0].Value = units;
                ds = this.RunSqlReturnDs(sql, paras, "WorkAttendence_HolidayType");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return ds;
        }

        /// <summary>
        /// This is an existence check: any row in the reader means the unit/type pair is already
        /// stored. SetHolidyType inserts without such a check, so a caller that wants to avoid
        /// duplicate types has to run this first and close the reader afterwards. Null comes back
        /// after a logged SqlException.
        /// </summary>
        public SqlDataReader GetIsHaveType(string units,string  stype)
        {
            SqlDataReader dr = null;
            string sql = " SELECT AutoID FROM WorkAttendence_HolidayType WHERE Units=@Units AND sType=@sType";
            try
            {
                SqlParameter[] paras = new SqlParameter[] { 
                        new SqlParameter("@Units",SqlDbType.VarChar,50),
                        new SqlParameter("@sType",SqlDbType.VarChar,30)};
                paras[0].Value = units;
                paras[1].Value = stype;

                dr = this.RunSqlReturnDr(sql, paras);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return dr;
        }

        /// <summary>
        /// Returns the affected-row count from RunSqlRowsAffected. A result of 0 covers both an
        /// insert that reported no rows and a logged SqlException.
        /// </summary>
        public int SetHolidyType(string units,string stype)
        {
            int num=0;
            string sql = "INSERT INTO WorkAttendence_HolidayType (Units,sType) VALUES (@Units,@sType)";
            try
            {
                SqlParameter[] paras = new SqlParameter[] { 
                        new SqlParameter("@Units",SqlDbType.VarChar,50),
                        new SqlParameter("@sType",SqlDbType.VarChar,30)};
                paras[0].Value = units;
                paras[1].Value = stype;

                num = this.RunSqlRowsAffected(sql, paras);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return num;
        }

        /// <summary>
        /// The delete filters on AutoID only, with no unit condition, so the id alone decides which
        /// holiday type goes. An AutoID that matches nothing deletes nothing.
        /// </summary>
        public int DelHolidyType(int autoID)
        {
            int num = 0;
            string sql = "DELETE FROM WorkAttendence_HolidayType WHERE AutoID=@AutoID";
            try
            {
                SqlParameter[] paras = new SqlParameter[] { 
                        new SqlParameter("@AutoID",SqlDbType.Int,4)};
                paras[0].Value = autoID;

                num = this.RunSqlRowsAffected(sql, paras);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return num;
        }

        //修改考勤数据值

        public int UpdateDutyTimeSet(DateTime onMorning, DateTime offMorning, DateTime onAfternoon, DateTime offAfternoon, int onLimit, int offLimit, string units,byte waType)
        {
            // The eight values are the morning and afternoon on/off duty times, the on/off limits,
            // the unit and the attendance type, all handed to sp_WA_UpdateDutyTimeSet.
            int num = 0;
            try
            {
                // The array indices and the paras[n].Value lines below must stay in step:
                // inserting a parameter in the middle shifts every later index.
                SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@OnDutyTimeMorning",SqlDbType.DateTime,8),
                new SqlParameter("@OffDutyTimeMorning",SqlDbType.DateTime,8),
                new SqlParameter("@OnDutyTimeAfternoon",SqlDbType.DateTime,8),
                new SqlParameter("@OffDutyTimeAfternoon",SqlDbType.DateTime,8),
                new SqlParameter("@OnDutyLimit",SqlDbType.Int,4),
                new SqlParameter("@OffDutyLimit",SqlDbType.Int,4),
                new SqlParameter("@Units",SqlDbType.VarChar,50),
                new SqlParameter("@WAType",SqlDbType.Bit,1)
                };
                paras[0].Value = onMorning;
                paras[1].Value = offMorning;
                paras[2].Value = onAfternoon;
                paras[3].Value = offAfternoon;
                paras[4].Value = onLimit;
                paras[5].Value = offLimit;
                paras[6].Value = units;
                paras[7].Value = waType;

                // num is written twice, once through the out argument and then by the assignment
                // of the return value. The assignment happens last, so the return value is what
                // this method reports.
                num = this.RunProcedureRowsAffected("sp_WA_UpdateDutyTimeSet", paras, out num);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return num;
        }

        //设置单位所有天数考勤状态

        public int SetUnitsDayData(DateTime beginDate, DateTime endDate, string units)
        {
            // The date range and unit go to sp_WA_SetUnitsDayData. As in UpdateDutyTimeSet, the
            // return value overwrites the out value, and 0 is returned after a logged
            // SqlException.
            int num = 0;
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@BeginTime",SqlDbType.DateTime,8),
                new SqlParameter("@EndTime",SqlDbType.DateTime,8),
                new SqlParameter("@Units",SqlDbType.VarChar,50)
                };
                paras[0].Value = beginDate;
                paras[1].Value = endDate;
                paras[2].Value = units;

                num = this.RunProcedureRowsAffected("sp_WA_SetUnitsDayData", paras, out num);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return num;
        }

        //获取单位指定日期天数的所有情况

        public SqlDataReader GetUnitsDayData(DateTime beginDate, DateTime endDate, string units)
        {
            SqlDataReader dr = null;

            // BETWEEN includes both ends. If endDate carries a midnight time, rows later on that
            // same day fall outside the range. Rows come in ID order.
            string sql = "SELECT * FROM WorkAttendence_DaySetting WHERE ([DateTime] BETWEEN @BeginTime AND @EndTime) AND Units=@Units ORDER BY [ID]";
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@BeginTime",SqlDbType.DateTime,8),
                new SqlParameter("@EndTime",SqlDbType.DateTime,8),
                new SqlParameter("@Units",SqlDbType.VarChar,50)
                };
                paras[0].Value = beginDate;
                paras[1].Value = endDate;
                paras[2].Value = units;


                // The open reader belongs to the caller, who must close it. Null signals a logged
                // SqlException.
                dr = this.RunSqlReturnDr(sql, paras);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dr;

        }

        public int ChangeDaySetting(string datetimeStr, byte type)
        {
            int num = 0;
            try
            {
                // All dates travel as a single string of up to 8000 characters alongside one flag,
                // so one procedure call covers every listed day. No unit is passed.
                SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@datetimestr",SqlDbType.VarChar,8000),
                new SqlParameter("@Type",SqlDbType.Bit,1)
                };
                paras[0].Value = datetimeStr;
                paras[1].Value = type;

                // Same double write as in UpdateDutyTimeSet: the return value replaces whatever
                // the out argument put into num.
                num = RunProcedureRowsAffected("sp_WA_ChangeDaySetting", paras, out num);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return num;
        }


        public SqlDataReader GetWaDetails(int userID, DateTime registerDate,byte waType)
        {
            SqlDataReader dr = null;

            // WaDate is compared for exact equality, so registerDate must carry the same time part
            // as the stored values. A date with a time of day attached matches only rows stored
            // with that same time.
            string sql = "SELECT* FROM WorkAttendence_DataTwo WHERE UserID=@UserID AND WaDate=@RegisterDate";
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@UserID",SqlDbType.Int,4),
                new SqlParameter("@RegisterDate",SqlDbType.DateTime,8),
                new SqlParameter("@WaType",SqlDbType.Bit,1),
                };
                paras[0].Value = userID;
                paras[1].Value = registerDate;
                paras[2].Value = waType;

                dr = RunSqlReturnDr(sql, paras);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return dr;
        }

        public bool IsAttendence(string units)
        {
            bool flag = false;
            int affectNum;
            SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@IsTrue",SqlDbType.Bit,1),
                        new SqlParameter("@Units",SqlDbType.VarChar,50)
                    };
            // The direction has to be Output before the call, otherwise paras[0].Value would not
            // receive the procedure's flag.
            paras[0].Direction = ParameterDirection.Output;
            paras[1].Value = units;

            RunProcedureRowsAffected("sp_WA_IsAttendence", paras, out affectNum);
            flag = (bool)paras[0].Value;
            return flag;
        }

        /// <summary>
        /// There is no try/catch, so database errors reach the caller directly. The returned reader
        /// is open and must be closed by the caller.
        /// </summary>
        public SqlDataReader GetWaSumMes(int userID)
        {
            SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@UserID",SqlDbType.Int,4)};
            paras[0].Value = userID;

            SqlDataReader dr = RunProcedureReturnDr("sp_WA_GetWaSumMes", paras);

            return dr;
        }

        /// <summary>
        /// This is the date-bounded counterpart of the one-argument overload and uses
        /// sp_WA_GetWaSumMesBySearch. It shares the same open-reader ownership and has no exception
        /// handling either.
        /// </summary>
        public SqlDataReader GetWaSumMes(int userID, DateTime begindate, DateTime enddate)
        {
            SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@UserID",SqlDbType.Int,4),
                        new SqlParameter("@BeginDate",SqlDbType.DateTime,8),
                        new SqlParameter("@EndDate",SqlDbType.DateTime,8)};
            paras[0].Value = userID;
            paras[1].Value = begindate;
            paras[2].Value = enddate;

            SqlDataReader dr = RunProcedureReturnDr("sp_WA_GetWaSumMesBySearch", paras);

            return dr;
        }

        /// <summary>
        /// Uses the same output-flag pattern as IsAttendence, but inside a try. False therefore
        /// means either that the procedure reported no list or that a SqlException was logged.
        /// </summary>
        public bool IsHaveHolidayList(int userID)
        {
            bool flag = false;

            try
            {
                int num1;
                SqlParameter[] paras = new SqlParameter[] { 
                    new SqlParameter("@IsTrue",SqlDbType.Bit,1),
                    new SqlParameter("@UserID",SqlDbType.Int,4) };
                paras[0].Direction = ParameterDirection.Output;
                paras[1].Value = userID;

                this.RunProcedureRowsAffected("sp_WA_IsHaveHolidayList", paras, out num1);
                flag = (bool)paras[0].Value;
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return flag;
        }

        //获取未审核的考勤信息 的信息

        public DataSet GetWAMesTwo(int staffid, string type)
        {
           

            DataSet ds = null;
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@UserID",SqlDbType.Int,4),
                        new SqlParameter("@Type",SqlDbType.VarChar,20)};
                paras[0].Value = staffid;
                paras[1].Value = type;
                // The procedure's rows are loaded under the table name WorkAttendence_Data. Null
                // is returned only after a logged SqlException.
                ds = this.RunProcedureReturnDs("sp_WA_GetWAMesTwo", paras, "WorkAttendence_Data");


            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return ds;
        }


        /// <summary>
        /// Identical to the two-argument overload except that beginDate and endDate are sent as
        /// well and sp_WA_GetWAMesTwoBySearch is called instead.
        /// </summary>
        public DataSet GetWAMesTwo(int staffid, string type, DateTime beginDate, DateTime endDate)
        {
            DataSet ds = null;
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@UserID",SqlDbType.Int,4),
                        new SqlParameter("@Type",SqlDbType.VarChar,20),
                        new SqlParameter("@BeginDate",SqlDbType.DateTime,8),
                        new SqlParameter("@EndDate",SqlDbType.DateTime,8)};
                paras[0].Value = staffid;
                paras[1].Value = type;
                paras[2].Value = beginDate;
                paras[3].Value = endDate;
                ds = this.RunProcedureReturnDs("sp_WA_GetWAMesTwoBySearch", paras, "WorkAttendence_Data");


            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return ds;
        }

        public  DataSet GetHolidaySetPermission(string units)
        {
            DataSet ds = null;
           
            // The nested IN subqueries select users of the unit who, through any of their roles,
            // hold PermissionID 200. The outer query reads Accounts_Users directly, so a user
            // holding several such roles still appears once.
            string sql = "SELECT UserID,RealName FROM Accounts_Users WHERE Units=@Units AND (UserID IN (SELECT UserID FROM Accounts_UserRoles WHERE RoleID IN (SELECT RoleID FROM Accounts_RolePermissions WHERE PermissionID=200)))";
            try
            {
                SqlParameter[] paras = new SqlParameter[]{ new SqlParameter("@Units",SqlDbType.VarChar,50)};
                paras[0].Value = units;

                ds = this.RunSqlReturnDs(sql, paras, "Accounts_Users");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return ds;
        }

        /// <summary>
        /// No DISTINCT and no ORDER BY are applied. The rows are the same as GetHolidayType's, but
        /// their order isn't defined.
        /// </summary>
        public DataSet GetDistinctHolidayType(string units)
        {
            DataSet ds = null;
            string sql = "SELECT * FROM WorkAttendence_HolidayType WHERE Units=@Units";
            try
            {
                SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@Units", SqlDbType.VarChar, 50) };
                paras[0].Value = units;
                ds=this.RunSqlReturnDs(sql, paras, "WorkAttendence_HolidayType");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return ds;

        }

        public DataSet GetHolidayDetails(int userID, string cType)
        {
            DataSet ds =null;
            try
            {
                SqlParameter[] paras = new SqlParameter[]
                {   new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@cType",SqlDbType.VarChar,10)     
                };
                paras[0].Value = userID;
                paras[1].Value = cType;

                // userID and cType (up to 10 characters) go to sp_WA_GetHolidayDetails, and the
                // result is loaded as WorkAttendence_HolidayData. Null is returned after a logged
                // SqlException.
                ds = this.RunProcedureReturnDs("sp_WA_GetHolidayDetails", paras, "WorkAttendence_HolidayData");
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }

            return ds;
        }

        /// <summary>
        /// beginDate and endDate are passed as strings of up to 20 characters, so any conversion to
        /// a date happens in the procedure. typeAM and typePM are ints sent as SmallInt.
        /// </summary>
        public int HolidaySend(int userID, int receiveUserID, string sType, string reason, string beginDate, string endDate, byte status, int typeAM, int typePM)
        {
            // The initial 1 never survives a normal return, because the out argument must be
            // assigned when the call completes. On a SqlException the catch sets 0, so 0 marks a
            // logged failure.
            int flag = 1;

            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@UserID",SqlDbType.Int,4),
                        new SqlParameter("@ReceiveUserID",SqlDbType.Int,4),
                        new SqlParameter("@Type",SqlDbType.VarChar,10),
                        new SqlParameter("@Reason",SqlDbType.VarChar,200),
                        new SqlParameter("@BeginDate",SqlDbType.VarChar,20),
                        new SqlParameter("@EndDate",SqlDbType.VarChar,20),
                        new SqlParameter("@Status",SqlDbType.Bit,1),
                        new SqlParameter("@TypeAM",SqlDbType.SmallInt,2),
                        new SqlParameter("@TypePM",SqlDbType.SmallInt,2)
                    };
                paras[0].Value = userID;
                paras[1].Value = receiveUserID;
                paras[2].Value = sType;
                paras[3].Value = reason;
                paras[4].Value = beginDate;
                paras[5].Value = endDate;
                paras[6].Value = status;
                paras[7].Value = typeAM;
                paras[8].Value = typePM;

                this.RunProcedureRowsAffected("sp_WA_HolidaySend", paras, out flag);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
                flag = 0;
            }
            return flag;
        }

        public bool IsAllowOnDutyAM(string beginTime, string endTime, int limitTimeCount, char cType)
        {
            bool flag = false;
            int affectNum;
            // @IsTrue is the last entry in the array, which is why the output is read from
            // paras[4] rather than paras[0] as in IsAttendence.
            SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@BeginTime",SqlDbType.VarChar,50),
                        new SqlParameter("@EndTime",SqlDbType.VarChar,50),
                        new SqlParameter("@LimitTimeCount",SqlDbType.Int,4),
                        new SqlParameter("@cType",SqlDbType.Char,1), 
                        new SqlParameter("@IsTrue",SqlDbType.Bit,1)};
            paras[0].Value = beginTime;
            paras[1].Value = endTime;
            paras[2].Value = limitTimeCount;
            paras[3].Value = cType;
            paras[4].Direction = ParameterDirection.Output;
            
            // The procedure called is sp_WA_IsAllowOnDutyTwo. With no catch here, a SqlException
            // propagates, and a DBNull @IsTrue would make the cast below throw.
            RunProcedureRowsAffected("sp_WA_IsAllowOnDutyTwo", paras, out affectNum);
            flag = (bool)paras[4].Value;
            return flag;
        }

        //更新指定用户的考勤信息

        public int Attendence(int staffid, string compareTime, char cType, int isAbsent)
        {
            int num1 = 0;
            // Building the parameters sits outside the try, so only the procedure call and the
            // output read are covered by the catch.
            SqlParameter[] paras = new SqlParameter[]{
                        new SqlParameter("@StaffID",SqlDbType.Int,4),
                        new SqlParameter("@CompareTime",SqlDbType.VarChar,50),
                        new SqlParameter("@Type",SqlDbType.Char,1), 
                        new SqlParameter("@ID",SqlDbType.Int,4),
                        new SqlParameter("@IsAbsent",SqlDbType.Int,4)};
            paras[0].Value = staffid;
            paras[1].Value = compareTime;
            paras[2].Value = cType;
            paras[3].Direction = ParameterDirection.Output;
            paras[4].Value = isAbsent;
            try
            {
                RunProcedureRowsAffected("sp_WA_SetAttendence", paras, out num1);
                // The method returns the @ID output, not the affected-row count: num1 first
                // receives the count through out and is then replaced here. If the call throws,
                // this line is skipped and the catch path returns num1 as it stood.
                num1 = (int)paras[3].Value;
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
                
            }
            return num1;

        }

        //删除请示记录

        public int HolidayDetailsDel(int ID)
        {
            // The initial 1 is always replaced by the out value when the call returns. There is no
            // catch, so a SqlException reaches the caller instead of producing a fallback.
            int flag = 1;

            SqlParameter[] paras = new SqlParameter[]{
                  new SqlParameter("@ID",SqlDbType.Int,4)};
            paras[0].Value = ID;

                RunProcedureRowsAffected("sp_WA_HolidayDetailsDel", paras, out flag);
            
            return flag;
        }

        public SqlDataReader GetAllUserWaMes(int userID, DateTime beginDate, DateTime endDate)
        {
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@BeginDate",SqlDbType.DateTime,8),
                    new SqlParameter("@EndDate",SqlDbType.DateTime,8)};
                paras[0].Value = userID;
                paras[1].Value = beginDate;
                paras[2].Value = endDate;

                // The reader is returned open for the caller to close. Null means a SqlException
                // was logged.
                dr = RunProcedureReturnDr("sp_WA_GetAllUserWaMes", paras);
            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            return dr;
        }


        /// <summary>
        /// Only the IDS column of the first row is read. No row, a DBNull value and a logged
        /// SqlException all produce the empty string.
        /// </summary>
        public string GetUserIDs(string units, string dept)
        {
            string ids = "";
            SqlDataReader dr = null;
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                    new SqlParameter("@Units",SqlDbType.VarChar,30),
                    new SqlParameter("@Dept",SqlDbType.VarChar,30)};
                paras[0].Value = units;
                paras[1].Value = dept;


                dr = RunProcedureReturnDr("sp_WA_GetUserIDs", paras);

                // Read returning false means the procedure produced no row, which leaves ids
                // empty.
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["IDS"]))
                    {
                        ids = (string)dr["IDS"];

                    }
                }
                

            }
            catch (SqlException ex)
            {
                SetError(ex.ToString());
            }
            finally
            {
                // The finally runs on every path, including after a logged SqlException. The null
                // guard covers a failure before the reader was assigned. Unlike the other reader
                // methods, nothing is left open for the caller.
                if (dr != null)
                {
                    dr.Close();
                }
            }
            return ids;

        }

      }
}
