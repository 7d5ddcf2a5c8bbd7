/*
 * Lets a super manager set units-level power, and lets a units manager add, delete and open the
 * roles of their own units; other users see neither table. Super managers bind dlSuper from
 * GetUnitsPower on first load and after each change. The units-manager view rebinds dlRole on
 * every request. Each write on Role reports success with a positive return; otherwise an alert
 * script is registered.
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

public partial class Roles_RoleSet : EOffice.Web.BasePage 
{
    Role r;
    string personalUnits;
    protected void Page_Load(object sender, EventArgs e)
    {
        r = new Role();
        base.GetPartUserMes();
        personalUnits = Units;
        if (IsSuperManager())
        {
            tbSuper.Visible = true;
            tbRole.Visible = false;
            if (!IsPostBack)
            {
                dlSuper.DataSource = r.GetUnitsPower();
                dlSuper.DataBind();
            }
        }
        else
        {
            if (IsDeptManager()) //是单位管理员
            {
                tbSuper.Visible = false;
                tbRole.Visible = true;
                // The list is cleared and refilled each request, so it only ever holds the user's
                // own units, which btnAppendRole_Click reads.
                ddlRoleUnits.Items.Clear();
                ddlRoleUnits.Items.Add(personalUnits);
                ddlRoleUnits.Text = personalUnits;
                GetRoleDataSet();
            }
            else
            {
                tbSuper.Visible = false;
                tbRole.Visible = false;
            }
        }
    }
    private void GetRoleDataSet()
    {
        dlRole.DataSource = r.GetUnitsRole(personalUnits);
        dlRole.DataBind();
    }
    /// <summary>
    /// Returns markup, not plain text: green font for true, red font for false.
    /// </summary>
    protected string RetrunRet(bool intput)
    {
        string GetyOrN = "";
        if (intput)
        {
            GetyOrN = "<font color='green'>是</font>";
        }
        else
        {
            GetyOrN = "<font color='red'>否</font>";
        }
        return GetyOrN;
    }
    protected void lbAppendXk_Command(object sender, CommandEventArgs e)
    {
        int id = Convert.ToInt32(e.CommandArgument);
        int result=r.SetUnitsPower(id);
        if (result > 0)
        {
            dlSuper.DataSource = r.GetUnitsPower();
            dlSuper.DataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg",
                     "<script>alert('设置发生错误！');</script>");
        }
    }
    protected void btnAppendRole_Click(object sender, EventArgs e)
    {
        string roleName=txtRole.Text.Trim();
        string units=ddlRoleUnits.Text;
        // Checks run in order: an empty name after trimming, then a role of that name already in
        // the units (GetUnitsRole with a name returning a positive count), then the insert.
        if (string.IsNullOrEmpty(roleName))
        {
            ClientScript.RegisterStartupScript(GetType(), "msg",
                    "<script>alert('角色名称不能为空！');</script>");
        }
        else if (r.GetUnitsRole(units, roleName) > 0)
        {
            ClientScript.RegisterStartupScript(GetType(), "msg",
                    "<script>alert('角色已经存在！');</script>");
        }
        else if (r.SetUnitsRole(units, roleName) > 0)
        {
            // Rebinds the role list and clears the text box only after a successful insert.
            GetRoleDataSet();
            txtRole.Text = "";
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg",
                    "<script>alert('添加角色发生错误！');</script>");
        }
    }
    protected void lbdel_Command(object sender, CommandEventArgs e)
    {
        int roleid = Convert.ToInt32(e.CommandArgument);
        if (r.DelRole(roleid) > 0)
        {
            GetRoleDataSet();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg",
                    "<script>alert('删除角色发生错误！');</script>");
        }
    }
    protected void lbAppendXk_Command1(object sender, CommandEventArgs e)
    {
        int roleid = Convert.ToInt32(e.CommandArgument);
        // Opens the permission editor for the clicked role; roleid is an int, so no encoding is
        // needed.
        Response.Redirect("PermissionSet.aspx?roleid="+roleid);
    }
}
