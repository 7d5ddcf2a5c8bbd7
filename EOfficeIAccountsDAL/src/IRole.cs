/*
 * Contract for role records, unit permissions, permission categories and role membership. Most
 * members return a DataSet or an int. GetRoleMes returns a SqlDataReader instead, which keeps its
 * connection busy until the caller closes it. GetUnitsManagerPower returns a bool.
 */
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IAccountsDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Role.
    /// </summary>
    public interface IRole
    {
        DataSet GetUnitsPower();
        int SetUnitsPower(int autoID);
        int SetUnitsRole(string units,string roleName);
        DataSet GetUnitsRole(string units);
        /// <summary>
        /// Overloads the DataSet form above by its parameter list alone. The int return type plays
        /// no part in choosing between them.
        /// </summary>
        int GetUnitsRole(string units,string roleName);
        int DelRole(int roleID);
        SqlDataReader GetRoleMes(int roleID);
        bool GetUnitsManagerPower(string units);
        DataSet GetPermissionCategorys(byte sel);
        DataSet GetPermissions(int categoryID);
        int AddPermission(int roleId, int permissionId);
        DataSet GetPermissionList(int roleId);
        int DeletePermissionOfRole(int roleId, int permissionId);
        DataSet GetAllRoleUserMesSearch(string units, string dept, string selType);
        int AddUserToRole(int userId, int roleId);
        int IsUserRole(int userId);
        int RemoveUserFromRole(int userID);
        DataSet GetDefaultRole();
        DataSet GetUserNameByRole(int roleID);
    }
}
