/*
 * Business layer for user accounts, whose private fields hold one user's data. GetPartUserMes and
 * GetAllUserMes fill those fields from the database, and InsertUserMes sends them back, so a
 * caller sets the properties first, with Password and Distinction already encrypted. Most other
 * methods pass straight through to a data-access object that Dal() creates for each call. A few
 * shape the result themselves: GetUserMesByUnitsDept filters a unit's users in memory,
 * GetUserContactType gathers mobile numbers one ID at a time, and the Excel methods reduce a user
 * table to ten columns with Chinese captions.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using EOffice.Common;
using EOffice.Components;
using EOffice.IAccountsDAL;

namespace EOffice.AccountsBLL
{
    /// <summary>
    /// 用户的业务类，数据操作交给EOffice.AccountsDAL.User；属性保存一个用户的资料
    /// </summary>
    public sealed class User : BizObject
    {
        private string ConnStr;
        private int userID;
        private string nickName;
        /// <summary>
        /// Holds encrypted bytes; InsertUserMes sends them to the data layer exactly as stored.
        /// </summary>
        private byte[] password;
        private string realName;
        private string email;
        private string sex;
        private string birthday;
        private string phone;
        private string mobilePhone;
        private string units;
        private string dept;
        private string duty;
        private byte[] distinction;

        public User()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }

        private IUser Dal()
        {
            return new EOffice.AccountsDAL.User(ConnStr);
        }

        #region 属性
        public int UserID { get { return userID; } set { userID = value; } }
        public string NickName { get { return nickName; } set { nickName = value; } }
        /// <summary>
        /// 加密后的密码
        /// </summary>
        public byte[] Password { get { return password; } set { password = value; } }
        public string RealName { get { return realName; } set { realName = value; } }
        public string Email { get { return email; } set { email = value; } }
        public string Sex { get { return sex; } set { sex = value; } }
        public string Birthday { get { return birthday; } set { birthday = value; } }
        public string Phone { get { return phone; } set { phone = value; } }
        public string MobilePhone { get { return mobilePhone; } set { mobilePhone = value; } }
        public string Units { get { return units; } set { units = value; } }
        public string Dept { get { return dept; } set { dept = value; } }
        public string Duty { get { return duty; } set { duty = value; } }
        /// <summary>
        /// 加密后的身份标识（管理员判断用）
        /// </summary>
        public byte[] Distinction { get { return distinction; } set { distinction = value; } }
        #endregion

        #region 登录与身份
        /// <summary>
        /// 验证登录，密码为明文；成功返回用户ID，否则为0
        /// </summary>
        public int ValidateLogin(string nickName, string password)
        {
            // The plain password is first encrypted with Utility.EncryptPassword, so the data
            // layer compares encrypted values only.
            return Dal().ValidateLogin(nickName, Utility.EncryptPassword(password));
        }

        public int IsNickName(string nickName) { return Dal().IsNickName(nickName); }
        public int IsUser(string realName, string units, string dept) { return Dal().IsUser(realName, units, dept); }
        public int IsSuperManager(string nickName, byte[] encDistinction) { return Dal().IsSuperManager(nickName, encDistinction); }
        public int IsDeptManager(string nickName, byte[] encDistinction) { return Dal().IsDeptManager(nickName, encDistinction); }
        public int GetUserPermission(int userID, int permissionID) { return Dal().GetUserPermission(userID, permissionID); }
        #endregion

        #region 读取用户资料
        /// <summary>
        /// 按昵称取得用户ID、真实姓名、单位和部门，存入属性
        /// </summary>
        public void GetPartUserMes(string nickName)
        {
            // A null reader leaves every field untouched.
            SqlDataReader dr = Dal().GetPartUserMes(nickName);
            if (dr == null)
                return;
            try
            {
                // When no row matches, nothing is assigned, so values from an earlier load or from
                // the setters remain.
                if (dr.Read())
                {
                    // The nickname is taken from the argument, not read from the row.
                    this.nickName = nickName;
                    // Convert.ToInt32 throws on a database null, whereas the string columns below
                    // turn a null into an empty string. The reader is still closed by finally.
                    userID = Convert.ToInt32(dr["UserID"]);
                    realName = Convert.ToString(dr["RealName"]);
                    units = Convert.ToString(dr["Units"]);
                    dept = Convert.ToString(dr["Dept"]);
                }
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>
        /// 按用户ID取得用户的全部资料，存入属性
        /// </summary>
        public void GetAllUserMes(int userID)
        {
            // As in GetPartUserMes, a null reader or a missing row leaves all fields unchanged.
            SqlDataReader dr = Dal().GetAllUserMes(userID);
            if (dr == null)
                return;
            try
            {
                if (dr.Read())
                {
                    // The ID comes from the argument; the query result is not asked for it.
                    this.userID = userID;
                    nickName = Convert.ToString(dr["NickName"]);
                    realName = Convert.ToString(dr["RealName"]);
                    email = Convert.ToString(dr["Email"]);
                    sex = Convert.ToString(dr["Sex"]);
                    birthday = Convert.ToString(dr["Birthday"]);
                    phone = Convert.ToString(dr["Phone"]);
                    // The MobilePhone property is filled from the column named Mobile.
                    mobilePhone = Convert.ToString(dr["Mobile"]);
                    units = Convert.ToString(dr["Units"]);
                    dept = Convert.ToString(dr["Dept"]);
                    duty = Convert.ToString(dr["Duty"]);
                }
            }
            finally
            {
                dr.Close();
            }
        }

        public string GetNickNameByUserID(int userID) { return Dal().GetNickNameByUserID(userID); }
        public string GetRealNameByUserID(int userID) { return Dal().GetRealNameByUserID(userID); }
        public DataSet GetUserMesByNickName(string nickName) { return Dal().GetUserMesByNickName(nickName); }
        public SqlDataReader GetAllRealNameByUnits(string units) { return Dal().GetAllRealNameByUnits(units); }
        public DataSet GetUserMesByUnitsDuty(string units, string duty) { return Dal().GetUserMesByUnitsDuty(units, duty); }
        public DataSet GetUsersMes() { return Dal().GetUsersMes(); }
        public DataSet GetUsersMes(string units) { return Dal().GetUsersMes(units); }

        /// <summary>
        /// 某单位某部门的用户；部门为“全部人员”时取整个单位
        /// </summary>
        public DataSet GetUserMesByUnitsDept(string units, string dept)
        {
            // The whole unit is loaded and then narrowed to one department in memory.
            DataSet ds = Dal().GetUsersMes(units);
            // A null data set is returned before anything touches Tables[0].
            if (ds == null || dept == "全部人员")
                return ds;
            DataView view = new DataView(ds.Tables[0]);
            // Single quotes are doubled for the RowFilter expression syntax, so a department named
            // A'B becomes Dept='A''B'. A null dept filters on the empty string.
            view.RowFilter = "Dept='" + (dept ?? "").Replace("'", "''") + "'";
            // The filtered rows are copied into a new table inside a new data set, so the set
            // returned by the data layer stays unfiltered.
            DataSet result = new DataSet();
            result.Tables.Add(view.ToTable());
            return result;
        }

        /// <summary>
        /// 取得接收人的手机号码，以逗号分隔
        /// </summary>
        /// <param name="receiverIDs">以逗号分隔的用户ID</param>
        public string GetUserContactType(string receiverIDs)
        {
            StringBuilder mobiles = new StringBuilder();
            // A null list is treated as empty. Each piece is trimmed and parsed as an integer;
            // pieces that are not integers are skipped, including the empty piece after a trailing
            // comma.
            foreach (string id in (receiverIDs ?? "").Split(','))
            {
                int receiverID;
                if (!int.TryParse(id.Trim(), out receiverID))
                    continue;
                // This makes one database round trip per receiver ID.
                SqlDataReader dr = Dal().GetUserContactType(receiverID);
                if (dr == null)
                    continue;
                try
                {
                    // A receiver with no row, or with an empty or null Mobile value, adds nothing.
                    // Each number found is followed by a comma, so receivers 3 and 5 give "m3,m5,"
                    // with a trailing comma. A repeated ID adds its number twice.
                    if (dr.Read() && Convert.ToString(dr["Mobile"]).Length > 0)
                        mobiles.Append(Convert.ToString(dr["Mobile"])).Append(",");
                }
                finally
                {
                    dr.Close();
                }
            }
            return mobiles.ToString();
        }
        #endregion

        #region 导出Excel
        /// <summary>
        /// ExcelColumns and ExcelCaptions are parallel arrays: the caption at index i renames the
        /// column at index i, so both must keep the same length and order.
        /// </summary>
        private static readonly string[] ExcelColumns = { "NickName", "RealName", "Sex", "Birthday", "Units", "Dept", "Duty", "Phone", "Mobile", "Email" };
        private static readonly string[] ExcelCaptions = { "用户名", "真实姓名", "性别", "出生日期", "单位", "部门", "职务", "电话", "手机", "电子邮件" };

        /// <summary>
        /// 只保留可导出的列，列名换成中文
        /// </summary>
        private static DataSet ForExcel(DataSet ds)
        {
            if (ds == null)
                return null;
            // Only the first table of the set is used. ToTable(false, ExcelColumns) copies just
            // these ten columns, in this order, and keeps duplicate rows; it throws if the source
            // table lacks any of them.
            DataTable table = new DataView(ds.Tables[0]).ToTable(false, ExcelColumns);
            for (int i = 0; i < ExcelCaptions.Length; i++)
                table.Columns[i].ColumnName = ExcelCaptions[i];
            DataSet result = new DataSet();
            result.Tables.Add(table);
            return result;
        }

        /// <summary>
        /// The three export methods use the same loaders as their non-Excel forms, so the unit and
        /// department filtering is the same, and a null load gives null.
        /// </summary>
        public DataSet GetUsersMesImportExcel() { return ForExcel(GetUsersMes()); }
        public DataSet GetUsersMesImportExcel(string units) { return ForExcel(GetUsersMes(units)); }
        public DataSet GetUserMesByUnitsDeptImportExcel(string units, string dept) { return ForExcel(GetUserMesByUnitsDept(units, dept)); }
        #endregion

        #region 修改用户资料
        /// <summary>
        /// 按属性新增用户
        /// </summary>
        public int InsertUserMes()
        {
            // Sends the current field values, so the properties must be set first. userID is not
            // sent.
            return Dal().InsertUserMes(nickName, password, realName, email, sex, birthday, phone, mobilePhone, units, dept, duty, distinction);
        }

        public int DelUser(int userID) { return Dal().DelUser(userID); }
        public int InitPwd(int userID, byte[] encPwd) { return Dal().InitPwd(userID, encPwd); }
        public int UpdateUserMesByUserID(int userID, string units, string dept, string duty, string sex, string birthday) { return Dal().UpdateUserMesByUserID(userID, units, dept, duty, sex, birthday); }
        public int UpdateUserMesByUserID(int userID, byte[] encPwd, string email, string phone, string mobilePhone) { return Dal().UpdateUserMesByUserID(userID, encPwd, email, phone, mobilePhone); }
        public int UpdateUserMesByUserID(string birthday, string email, string phone, string mobilePhone, int userID) { return Dal().UpdateUserMesByUserID(birthday, email, phone, mobilePhone, userID); }
        public int SetDeptManager(int userID, string units, byte[] encDeptDistinction, byte[] encCommDistinction) { return Dal().SetDeptManager(userID, units, encDeptDistinction, encCommDistinction); }
        public int SetSuperManager(int userID, byte[] encSuperDistinction, byte[] encCommDistinction) { return Dal().SetSuperManager(userID, encSuperDistinction, encCommDistinction); }
        #endregion
    }
}
