/*
 * Edits the permission list of one role named by the roleid query value. Each request reloads the
 * Role and shows its name and units. On first load it fills the category list, using argument 1 or
 * 0 depending on GetUnitsManagerPower for the user's units, then the permissions of the selected
 * category and the role's current permissions. Adding and deleting write through Role at once,
 * then change the list box to match.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using EOffice.AccountsBLL;

public partial class Roles_PermissionSet : EOffice.Web.BasePage 
{
    int roleid;
    /// <summary>
    /// One ListItem per request is reused for the added permission; each click adds at most one.
    /// </summary>
    protected ListItem addItem = new ListItem();
    Role r ;
    string personalUnits;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        personalUnits = Units;
        // A missing roleid converts to 0.
        roleid = Convert.ToInt32(Request.QueryString["roleid"]);
        r = new Role();
        r.GetRoleMes(roleid);
        txtRoleName.Text = r.RoleName;
        txtRoleUnits.Text = r.RoleUnits;
        if (r.GetUnitsManagerPower(personalUnits))
        {
            if (!IsPostBack)
            {
                ddlRoleType.DataSource = r.GetPermissionCategorys((byte)1);
                GetDdlRoleMes();
            }
        }
        else
        {
            if (!IsPostBack)
            {
                ddlRoleType.DataSource = r.GetPermissionCategorys((byte)0);
                GetDdlRoleMes();
            }
        }
        if (!IsPostBack)
        {
            lbRolePermission.DataTextField = "Description";
            lbRolePermission.DataValueField = "PermissionID";
            lbRolePermission.DataSource = r.GetPermissionList(roleid);
            lbRolePermission.DataBind();
        }
    }
    private void GetDdlRoleMes()
    {
        ddlRoleType.DataTextField = "Description";
        ddlRoleType.DataValueField = "CategoryID";
        ddlRoleType.DataBind();
        // Reads the first category's value right after DataBind, so ddlRoleType.DataSource must be
        // set before this is called.
        ddlPermision.DataSource = r.GetPermissions(Convert.ToInt32(ddlRoleType.SelectedValue));
        ddlPermision.DataTextField = "Description";
        ddlPermision.DataValueField = "PermissionID";
        ddlPermision.DataBind();
    }
    protected void ddlRoleType_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlPermision.DataSource = r.GetPermissions(Convert.ToInt32(ddlRoleType.SelectedValue));
        ddlPermision.DataTextField = "Description";
        ddlPermision.DataValueField = "PermissionID";
        ddlPermision.DataBind();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("RoleSet.aspx");
    }
    protected void btnRoleAppend_Click(object sender, EventArgs e)
    {
        // A ListItem's ToString returns its Text, so duplicates below are found by matching the
        // shown description, not the ID.
        string text=ddlPermision.Items[ddlPermision.SelectedIndex].ToString();
        int value=Convert.ToInt32(ddlPermision.SelectedValue);
        int i=0;
        // An empty list skips the duplicate scan. Either way the item goes into the list box only
        // when AddPermission returns a positive value; otherwise an alert script is registered.
        if (lbRolePermission.Items.Count!=0)
        {
            for (int ix = lbRolePermission.Items.Count - 1; ix >= 0; ix--)
            {
                if (lbRolePermission.Items[ix].Text == text) i++;
            }
            if (i == 0)
            {
                if (r.AddPermission(roleid, value) > 0)
                {
                    addItem.Text = text;
                    addItem.Value = value.ToString();
                    lbRolePermission.Items.Add(addItem);
                }
                else
                {
                    ClientScript.RegisterStartupScript(GetType(),
                       "msg", "<script>alert('添加许可失败！');</script>");
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(),
                    "msg", "<script>alert('许可已经存在！');</script>");
            }
        }
        else
        {
            if (r.AddPermission(roleid, value) > 0)
            {
                addItem.Text = text;
                addItem.Value = value.ToString();
                lbRolePermission.Items.Add(addItem);
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(),
                   "msg", "<script>alert('添加许可失败！');</script>");
            }
        }
    }
    protected void btnRoleDel_Click(object sender, EventArgs e)
    {
        // Walks from the end so RemoveAt does not shift items not yet visited; each selected item
        // is deleted from the role before it leaves the list.
        for (int i = lbRolePermission.Items.Count - 1; i >= 0; i--)
        {
            if (lbRolePermission.Items[i].Selected)
            {
                r.DeletePermissionOfRole(roleid,
                    Convert.ToInt32(lbRolePermission.Items[i].Value));
                lbRolePermission.Items.RemoveAt(i);
            }
        }
    }
}
