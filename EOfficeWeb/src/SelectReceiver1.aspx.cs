/*
 * Lets the user pick mail receivers in listAccount by narrowing people down by department, duty,
 * role or group within a unit. The first request fills the unit list, binds all four filter
 * dropdowns for the selected unit and shows only the department filter; changing the unit rebinds
 * all four. Each filter dropdown refills listAccount with matching users, and four buttons switch
 * which filter is visible. When a query returns no rows, "请选择" becomes the only item, and the
 * listAccount binders skip their work while it is selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
using EOffice.Common;

public partial class Email_SelectReceiver1 : EOffice.Web.BasePage
{
    private int userID;
    private EOffice.AccountsBLL.Dept d;
    private EOffice.AccountsBLL.User u;
    private EOffice.AccountsBLL.Role r;
    private EOffice.EOfficeBLL.Email em;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The business objects are created on every request because the change and click handlers,
        // which run after Page_Load, use them.
        GetPartUserMes();
        userID = UserID;
        d = new EOffice.AccountsBLL.Dept();
        u = new EOffice.AccountsBLL.User();
        r = new EOffice.AccountsBLL.Role();
        em = new EOffice.EOfficeBLL.Email();
        if (!this.Page.IsPostBack)
        {
            // Users holding the DisplayDep permission may pick from every distinct unit; everyone
            // else gets a single item holding their own unit, already selected.
            if (u.GetUserPermission(userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                this.ddlUnits.DataTextField = "Units";
                this.ddlUnits.DataValueField = "Units";
                this.ddlUnits.DataSource = d.GetDistinctUnits();
                this.ddlUnits.DataBind();
            }
            else
            {
                string units = this.Units;
                this.ddlUnits.Items.Add(units);
                this.ddlUnits.SelectedValue = units;
            }
            // ddlUnits.Text is the selected value, so every binder below works on the unit just
            // chosen.
            DeptDataBind(ddlUnits.Text);
            DdlDutyDataBind(ddlUnits.Text);
            DdlRoleDataBind();
            DdlGroupDataBind();
            lbDept.Visible = true;
            ddlDept.Visible = true;
            lbDuty.Visible = false;
            ddlDuty.Visible = false;
            lbRole.Visible = false;
            ddlRole.Visible = false;
            lbGroup.Visible = false;
            ddlGroup.Visible = false;
        }
    }

    /// <summary>
    /// Binds departments for a unit and, when there are any, refreshes listAccount for the selected
    /// department; with none it clears both lists so users from the previous unit do not linger.
    /// </summary>
    private void DeptDataBind(string units)
    {
        DataSet ds = d.GetDept(units);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // No value field is set, so each item's value equals its department text, which
            // listAccountDeptDataBind passes on through ddlDept.Text.
            ddlDept.DataTextField = "Dept";
            ddlDept.DataSource = ds;
            ddlDept.DataBind();
            listAccountDeptDataBind();
        }
        else
        {
            ddlDept.Items.Clear();
            listAccount.Items.Clear();
            ListItem l = new ListItem("请选择", "请选择");
            ddlDept.Items.Add(l);
        }
    }

    /// <summary>
    /// Unlike the department binder, this one and the role and group binders leave listAccount
    /// untouched; it is refilled only when the user changes that dropdown or presses its button.
    /// </summary>
    private void DdlDutyDataBind(string units)
    {
        ddlDuty.Items.Clear();
        DataSet ds = d.GetDutyByUnits(units);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlDuty.DataTextField = "Duty";
            ddlDuty.DataSource = ds;
            ddlDuty.DataBind();
        }
        else
        {
            ListItem l = new ListItem("请选择", "请选择");
            ddlDuty.Items.Add(l);
        }
    }

    private void DdlRoleDataBind()
    {
        ddlRole.Items.Clear();
        DataSet ds = r.GetUnitsRole(ddlUnits.Text);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // RoleID becomes the item value and is later parsed with Convert.ToInt32 in
            // listAccountRoleDataBind.
            ddlRole.DataTextField = "Description";
            ddlRole.DataValueField = "RoleID";
            ddlRole.DataSource = ds;
            ddlRole.DataBind();
        }
        else
        {
            ListItem l = new ListItem("请选择", "请选择");
            ddlRole.Items.Add(l);
        }
    }

    private void DdlGroupDataBind()
    {
        ddlGroup.Items.Clear();
        DataSet ds = em.GetEmailGroupByUnits(ddlUnits.Text);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlGroup.DataTextField = "GroupName";
            ddlGroup.DataValueField = "GroupID";
            ddlGroup.DataSource = ds;
            ddlGroup.DataBind();
        }
        else
        {
            ListItem l = new ListItem("请选择", "请选择");
            ddlGroup.Items.Add(l);
        }
    }

    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        DeptDataBind(this.ddlUnits.Text);
        DdlDutyDataBind(this.ddlUnits.Text);
        DdlRoleDataBind();
        DdlGroupDataBind();
    }

    /// <summary>
    /// Each listAccount binder does nothing while the placeholder is selected, keeping the current
    /// user list; in the role and group binders this also keeps "请选择" away from Convert.ToInt32,
    /// which could not parse it.
    /// </summary>
    private void listAccountDeptDataBind()
    {
        if (this.ddlDept.SelectedItem.Text != "请选择")
        {
            listAccount.DataTextField = "RealName";
            listAccount.DataValueField = "UserID";
            listAccount.DataSource = d.GetUserMes(this.ddlUnits.Text, this.ddlDept.Text);
            listAccount.DataBind();
        }
    }

    private void listAccountDutyDataBind()
    {
        if (this.ddlDuty.SelectedItem.Text != "请选择")
        {
            listAccount.DataTextField = "RealName";
            listAccount.DataValueField = "UserID";
            listAccount.DataSource = u.GetUserMesByUnitsDuty(ddlUnits.Text, ddlDuty.Text);
            listAccount.DataBind();
        }
    }

    private void listAccountRoleDataBind()
    {
        if (this.ddlRole.SelectedItem.Text != "请选择")
        {
            listAccount.DataTextField = "RealName";
            listAccount.DataValueField = "UserID";
            listAccount.DataSource = r.GetUserNameByRole(Convert.ToInt32(ddlRole.SelectedItem.Value));
            listAccount.DataBind();
        }
    }

    private void listAccountGroupDataBind()
    {
        if (this.ddlGroup.SelectedItem.Text != "请选择")
        {
            listAccount.DataTextField = "RealName";
            listAccount.DataValueField = "UserID";
            listAccount.DataSource = em.GetEmailGroupUserMes(Convert.ToInt32(ddlGroup.SelectedItem.Value));
            listAccount.DataBind();
        }
    }

    /// <summary>
    /// Changing a filter dropdown rebinds listAccount from that filter alone, replacing users found
    /// through any other filter.
    /// </summary>
    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        listAccountDeptDataBind();
    }

    protected void ddlDuty_SelectedIndexChanged(object sender, EventArgs e)
    {
        listAccountDutyDataBind();
    }

    protected void ddlRole_SelectedIndexChanged(object sender, EventArgs e)
    {
        listAccountRoleDataBind();
    }

    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        listAccountGroupDataBind();
    }

    /// <summary>
    /// The department button only switches visibility, so listAccount keeps what the last filter
    /// bound; the other three buttons rebind it from their own dropdowns.
    /// </summary>
    protected void btnDept_Click(object sender, EventArgs e)
    {
        lbDept.Visible = true;
        ddlDept.Visible = true;
        lbDuty.Visible = false;
        ddlDuty.Visible = false;
        lbRole.Visible = false;
        ddlRole.Visible = false;
        lbGroup.Visible = false;
        ddlGroup.Visible = false;
    }

    protected void btnDuty_Click(object sender, EventArgs e)
    {
        lbDept.Visible = false;
        ddlDept.Visible = false;
        lbDuty.Visible = true;
        ddlDuty.Visible = true;
        lbRole.Visible = false;
        ddlRole.Visible = false;
        lbGroup.Visible = false;
        ddlGroup.Visible = false;
        listAccountDutyDataBind();
    }

    protected void btnRole_Click(object sender, EventArgs e)
    {
        lbDept.Visible = false;
        ddlDept.Visible = false;
        lbDuty.Visible = false;
        ddlDuty.Visible = false;
        lbRole.Visible = true;
        ddlRole.Visible = true;
        lbGroup.Visible = false;
        ddlGroup.Visible = false;
        listAccountRoleDataBind();

    }

    protected void btnGroup_Click(object sender, EventArgs e)
    {
        lbDept.Visible = false;
        ddlDept.Visible = false;
        lbDuty.Visible = false;
        ddlDuty.Visible = false;
        lbRole.Visible = false;
        ddlRole.Visible = false;
        lbGroup.Visible = true;
        ddlGroup.Visible = true;
        // The group button alone reloads its dropdown before binding, so groups added since the
        // page loaded appear here.
        DdlGroupDataBind();
        listAccountGroupDataBind();
    }
}
