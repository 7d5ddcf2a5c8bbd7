/*
 * Lets an administrator put a preselected set of users into one role. On first load, Page_Load
 * fills the role drop-down from the unit named in the "userDept" query value, shows the
 * permissions of the selected role, and lists the users whose IDs arrive in the "userIDs" query
 * value. Changing the role reloads the permission list. The add button assigns every listed user
 * to the chosen role and then empties the list.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;

public partial class Modules_Users_Admin_AddUsersToRole : EOffice.Web.BasePage
{   
    //系统人员类
    private string userDept;
    /// <summary>
    /// Both helpers are recreated in every Page_Load, so GetPermissionList and the event handlers,
    /// which run after Page_Load, always find them set.
    /// </summary>
    User u;
    Role r;

    protected void Page_Load(object sender, EventArgs e)
    {
        u = new User();
        r = new Role();
        userDept = Request.QueryString["userDept"];

        if (!IsPostBack)
        {

            // The role list is bound only on the first request; after that the drop-down keeps its
            // items and selection across postbacks.
            DataSet ds = r.GetUnitsRole(userDept);
            this.ddlRoleName.DataTextField = "Description";
            this.ddlRoleName.DataValueField = "RoleID";
            this.ddlRoleName.DataSource = ds;
            this.ddlRoleName.DataBind();   
            
            //取得权限信息并绑定
            this.GetPermissionList();

            string userIDs = Request.QueryString["userIDs"];

            // A comma-separated value such as "3,7" becomes two list items. Each item shows the
            // user's real name and keeps the ID string as its value.
            if (userIDs.Contains(","))
            {
                string[] userID = userIDs.Split(',');
                foreach (string uid in userID)
                {
                    System.Web.UI.WebControls.ListItem t = new System.Web.UI.WebControls.ListItem(u.GetRealNameByUserID(Convert.ToInt32(uid)), uid);
                    this.lbUserName.Items.Add(t);

                }
            }
            else
            {
                // A value without a comma is treated as a single user ID.
                System.Web.UI.WebControls.ListItem t = new System.Web.UI.WebControls.ListItem(u.GetRealNameByUserID(Convert.ToInt32(userIDs)), userIDs);
                this.lbUserName.Items.Add(t);
            }           
        }
    }
    //得到角色相关的权限
    private void GetPermissionList()
    {
        // Reads the role ID from the drop-down's selected item and binds that role's permissions
        // by description, with PermissionID as the item value.
        int roleID = System.Convert.ToInt32(ddlRoleName.Items[ddlRoleName.SelectedIndex].Value);
        DataSet ds = r.GetPermissionList(roleID);
        this.lbRolePermission.DataTextField = "Description";
        this.lbRolePermission.DataValueField = "PermissionID";
        this.lbRolePermission.DataSource = ds;
        this.lbRolePermission.DataBind();
    }
   
    protected void ddlRoleName_SelectedIndexChanged1(object sender, EventArgs e)
    {
        this.GetPermissionList();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("RoleManage.aspx");
    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        if (lbUserName.Items.Count > 0)
        {
            User newUser = new User();
            for (int i = 0; i < lbUserName.Items.Count; i++)
            {
                // Each listed user is added to the same role, the one selected in the drop-down.
                r.AddUserToRole(System.Convert.ToInt32(lbUserName.Items[i].Value), Convert.ToInt32(ddlRoleName.SelectedValue));
            }
            // Emptying the list means a second click shows the "select users" alert and does not
            // assign anyone again.
            this.lbUserName.Items.Clear();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请选择人员！');</script>");
        }
    }
}
