/*
 * Lists users of one units and department, with or without a role, a page at a time. A manager can
 * send selected role-less users to AddUsersToRole.aspx or strip roles from selected users. The
 * sel, sunits and sdept query values pick the filter. Page_Load builds the full DataSet and hands
 * it to PageNavigation1, and Page_LoadComplete binds only the current page's rows to the grid.
 * Super managers may choose any units; others are held to their own.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;

using EOffice.AccountsBLL;
using EOffice.Components;

public partial class Roles_RoleManage : EOffice.Web.BasePage 
{
    private string personalUnits;
    private Dept d;
    DataSet dsNoRole;
    DataSet dsRole;
    DataSet ds;
    User u;
    Role r;
    bool ismsuperanager;
    string sel;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        personalUnits = Units;
        ismsuperanager = IsSuperManager();
        d = new EOffice.AccountsBLL.Dept();
        u = new User();
        r = new Role();
        PageNavigation1.PageSize = 16;
        // Without sel the page shows both role and role-less users for the selected units and
        // department.
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "no";
        if (ismsuperanager)
        {
            if (!IsPostBack)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }
        }
        else
        {
            if (!IsPostBack)
            {
                ddlUnits.Items.Add(personalUnits);
                ddlUnits.Text = personalUnits;
            }
        }
        if (!IsPostBack)
        {
            string selunits;
            // On first load the department list follows either the units drop-down or the sunits
            // query value.
            if (String.Compare(sel, "no") == 0)
            {
                selunits = ddlUnits.Text;
            }
            else
            {
                selunits = Request.QueryString["sunits"];
            }
            GetDdlMes(selunits);
        }
        if (String.Compare(sel, "no") == 0)
        {
            ds = GetAllUserMes();
        }
        else
        {
            // A non-super manager always searches their own units, whatever sunits says.
            string units = ismsuperanager ? Request.QueryString["sunits"] : personalUnits;
            string dept = Request.QueryString["sdept"];
            string seltype = Request.QueryString["sel"];
            if (!IsPostBack)
            {
                ddlUnits.Text = units;
                ddlDept.Text = dept;
                ddlSel.SelectedValue = seltype;
            }
            // Both known values pass sel straight through as the search type; any other value
            // falls back to the combined list.
            if (String.Compare(sel, "norole") == 0)
            {
                ds = r.GetAllRoleUserMesSearch(units, dept, sel);
            }
            else if (String.Compare(sel, "role") == 0)
            {
                ds = r.GetAllRoleUserMesSearch(units, dept, sel);
            }
            else
            {
                ds = GetAllUserMes();
            }
        }
        // The page's Load runs before the PageNavigation control's, so the data is in place when
        // that control restores its page number.
        PageNavigation1.DataSource = ds;
    }
    private void GetDdlMes(string selunits)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(selunits);
        ddlDept.DataBind();
        // The placeholder item is appended after binding and then selected, so each new units
        // choice resets the department choice.
        ddlDept.Items.Add("-请选择部门-");
        ddlDept.Text = "-请选择部门-";
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        GvUserRole.DataKeyNames = new string[]{"UserID"};
        // Binding here, after click handlers have changed the page number, shows the page the user
        // asked for.
        GvUserRole.DataSource = PageNavigation1.GetPage();
        GvUserRole.DataBind();
    }
    protected void btnSerch_Click(object sender, EventArgs e)
    {
        string seltype = ddlSel.SelectedValue.ToString();
        string units = ddlUnits.Text;
        string dept = ddlDept.Text;
        // Each value is URL-encoded so that units or department names with spaces or symbols
        // survive the query string.
        Server.Transfer("RoleManage.aspx?sel=" + Server.UrlEncode(seltype) + 
            "&sunits=" + Server.UrlEncode(units) + "&sdept=" + Server.UrlEncode(dept));
    }
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetDdlMes(ddlUnits.Text);
    }
    private DataSet GetAllUserMes()
    {
        string units = ddlUnits.Text;
        string dept = ddlDept.Text;
        // Role-less users are passed to CombineDataSet first and users with a role second; both
        // searches read the current drop-down text.
        dsNoRole = r.GetAllRoleUserMesSearch(ddlUnits.Text, ddlDept.Text,"norole");
        dsRole = r.GetAllRoleUserMesSearch(ddlUnits.Text, ddlDept.Text, "role");
        int countnorole = dsNoRole.Tables[0].Rows.Count;
        int countrole = dsRole.Tables[0].Rows.Count;
        return DbTools.CombineDataSet(dsNoRole, dsRole);
    }
    protected void btnAddToRole_Click(object sender, EventArgs e)
    {
        StringBuilder mes = new StringBuilder();
        // Click handlers run before Page_LoadComplete rebinds, so Rows and DataKeys still hold the
        // rows shown to the user and index i matches both.
        for (int i = 0; i < GvUserRole.Rows.Count; i++ )
        {
            GridViewRow row = GvUserRole.Rows[i];
            bool isselect = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (isselect)
            {
                string userid = GvUserRole.DataKeys[i]["UserID"].ToString();
                // Users that IsUserRole reports with a positive value are skipped without notice.
                if (!(r.IsUserRole(Convert.ToInt32(userid)) > 0))
                     mes.Append(userid+",");
            }
        }
        if (!(mes.Length > 0))
        {
            ClientScript.RegisterStartupScript(GetType(), "msg",
                     "<script>alert('只能选择脱离角色的用户！');</script>");
        }
        else
        {
            string userid2 = mes.ToString();
            // Drops the trailing comma: "5,9," becomes "5,9".
            if (userid2.EndsWith(","))
            {
                userid2 = userid2.Substring(0, userid2.Length - 1);
            }
            string reqUnits;
            if (Request.QueryString["sunits"] == null)
            {
                reqUnits = ddlUnits.Text;
            }
            else
            {
                reqUnits = Request.QueryString["sunits"];
            }
            // This local d hides the Dept field; the redirect only happens if the units has at
            // least one role.
            DataSet d = r.GetUnitsRole(reqUnits);
            if (d.Tables[0].Rows.Count == 0)
            {
                ClientScript.RegisterStartupScript(GetType(),
                    "msg", "<script>alert('请先设置此单位的角色！');</script>");
            }
            else
            {
                Response.Redirect("AddUsersToRole.aspx?userIDs=" + 
                    Server.UrlEncode(userid2) + "&userDept=" + reqUnits);
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < GvUserRole.Rows.Count; i++)
        {
            GridViewRow row = GvUserRole.Rows[i];
            bool isselect = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (isselect)
            {
                int userid = Convert.ToInt32(GvUserRole.DataKeys[i]["UserID"]);
                r.RemoveUserFromRole(userid);
            }
        }
        // Redirects without query values, so the page reloads with the default combined view.
        Response.Redirect("RoleManage.aspx");
    }
}
