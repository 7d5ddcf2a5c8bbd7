/*
 * Business layer for roles, unit roles and permissions. Most methods pass their arguments to a
 * data-access object made new by Dal() and return its result. GetRoleMes works differently: it
 * reads one record and keeps the role's name and unit in fields. RoleName and RoleUnits therefore
 * only hold database values after GetRoleMes has run, or after a caller has set them.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.IAccountsDAL;

namespace EOffice.AccountsBLL
{
    /// <summary>
    /// 角色与权限的业务类，数据操作交给EOffice.AccountsDAL.Role
    /// </summary>
    public sealed class Role : BizObject
    {
        /// <summary>
        /// Taken from the SQLConnString app setting in the constructor and passed to every
        /// data-access object that Dal() creates.
        /// </summary>
        private string ConnStr;
        private string roleName;
        private string roleUnits;

        public Role()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }

        private IRole Dal()
        {
            return new EOffice.AccountsDAL.Role(ConnStr);
        }

        /// <summary>
        /// 角色名称，由GetRoleMes取得
        /// </summary>
        public string RoleName
        {
            get { return roleName; }
            set { roleName = value; }
        }

        /// <summary>
        /// 角色所属单位，由GetRoleMes取得
        /// </summary>
        public string RoleUnits
        {
            get { return roleUnits; }
            set { roleUnits = value; }
        }

        /// <summary>
        /// 取得角色的名称与单位，存入RoleName、RoleUnits
        /// </summary>
        public void GetRoleMes(int roleID)
        {
            // If the data layer returns a null reader, there is nothing to read, and RoleName and
            // RoleUnits keep whatever values they had.
            SqlDataReader dr = Dal().GetRoleMes(roleID);
            if (dr == null)
                return;
            try
            {
                // Only the first row is used. When there is no row, the two fields are left as
                // they were rather than cleared.
                if (dr.Read())
                {
                    // The role name comes from the Description column. Convert.ToString turns a
                    // database null into an empty string, so a null column never leaves a null
                    // field.
                    roleName = Convert.ToString(dr["Description"]);
                    roleUnits = Convert.ToString(dr["Units"]);
                }
            }
            finally
            {
                // Closing the reader in finally frees it even when a column is missing and the
                // indexer throws.
                dr.Close();
            }
        }

        public DataSet GetUnitsPower() { return Dal().GetUnitsPower(); }
        public int SetUnitsPower(int autoID) { return Dal().SetUnitsPower(autoID); }
        public int SetUnitsRole(string units, string roleName) { return Dal().SetUnitsRole(units, roleName); }
        public DataSet GetUnitsRole(string units) { return Dal().GetUnitsRole(units); }
        public int GetUnitsRole(string units, string roleName) { return Dal().GetUnitsRole(units, roleName); }
        public int DelRole(int roleID) { return Dal().DelRole(roleID); }
        public bool GetUnitsManagerPower(string units) { return Dal().GetUnitsManagerPower(units); }
        public DataSet GetPermissionCategorys(byte sel) { return Dal().GetPermissionCategorys(sel); }
        public DataSet GetPermissions(int categoryID) { return Dal().GetPermissions(categoryID); }
        public int AddPermission(int roleId, int permissionId) { return Dal().AddPermission(roleId, permissionId); }
        public DataSet GetPermissionList(int roleId) { return Dal().GetPermissionList(roleId); }
        public int DeletePermissionOfRole(int roleId, int permissionId) { return Dal().DeletePermissionOfRole(roleId, permissionId); }
        public DataSet GetAllRoleUserMesSearch(string units, string dept, string selType) { return Dal().GetAllRoleUserMesSearch(units, dept, selType); }
        public int AddUserToRole(int userId, int roleId) { return Dal().AddUserToRole(userId, roleId); }
        public int IsUserRole(int userId) { return Dal().IsUserRole(userId); }
        public int RemoveUserFromRole(int userID) { return Dal().RemoveUserFromRole(userID); }
        public DataSet GetDefaultRole() { return Dal().GetDefaultRole(); }
        public DataSet GetUserNameByRole(int roleID) { return Dal().GetUserNameByRole(roleID); }
    }
}
