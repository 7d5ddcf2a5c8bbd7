/*
 * Lists users, eight per page, with a monitoring status on each row so one can be picked for
 * document-view control setup. The query value sel chooses the mode. If sel is absent or anything
 * other than "1", a super manager sees all users and anyone else sees their own unit. If sel is
 * "1", the list is filtered by the sunits and sdept query values. Search and row selection both
 * redirect and carry the unit and department URL-encoded. Page_LoadComplete binds the current page
 * of ds to gvUserMes.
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
using EOffice.Components;

public partial class Document_DocumentViewSet : EOffice.Web.BasePage
{
    private string personalUnits;
    private Dept d;
    private DataSet ds;
    private User u;
    private string sel;
    protected string userid;
    private Document dc;
    private string sunits;
    private string sdept;
    private bool ismsuperanager;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        personalUnits = this.Units;
        ismsuperanager = base.IsSuperManager();
        d = new Dept();
        u = new User();
        dc = new Document();
        if (!IsPostBack)
        {
            ddlUnits.Items.Add(personalUnits);
            ddlUnits.Text = personalUnits;
        }
        // A missing sel becomes "2", which, like every value other than "1", means the unfiltered
        // list.
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "2";
        if (!IsPostBack)
        {
            string selunits;
            if (string.Compare(sel, "1") != 0)
            {
                selunits = ddlUnits.Text;
            }
            else
            {
                selunits = Request.QueryString["sunits"];
            }
            GetDdlMes(selunits);
        }

        if (string.Compare(sel, "1") != 0)//直接访问无参数列表
        {
            if (ismsuperanager)
            {
                ds = u.GetUsersMes();
            }
            else
            {
                ds = u.GetUserMesByUnitsDept(personalUnits, "全部人员");
            }
        }
        else//指定查找条件的参数列表
        {
            // Only a super manager may search another unit. Everyone else is held to their own
            // unit, whatever sunits says.
            string searchUnits = ismsuperanager ? Request.QueryString["sunits"] : personalUnits;
            string searchDept = Request.QueryString["sdept"];
            if (!IsPostBack)
            {
                ddlUnits.SelectedIndex = ddlUnits.Items.IndexOf(ddlUnits.Items.FindByText(searchUnits));
                ddlDept.SelectedIndex = ddlDept.Items.IndexOf(ddlDept.Items.FindByText(searchDept));
            }
            GetSearchMes(searchUnits, searchDept);
        }
        //实现分页功能
        PageNavigation1.PageSize = 8;
        PageNavigation1.DataSource = ds;

    }
    /// <summary>
    /// Adds a "全部人员" entry after the unit's departments and selects it, so the default department
    /// choice is the whole unit. This matches the value passed to GetUserMesByUnitsDept in the
    /// unfiltered branch.
    /// </summary>
    private void GetDdlMes(string selunits)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(selunits);
        ddlDept.DataBind();
        ddlDept.Items.Add("全部人员");
        ddlDept.Text = "全部人员";
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        gvUserMes.DataSource = PageNavigation1.GetPage();
        gvUserMes.DataKeyNames = new string[] { "UserID" };
        gvUserMes.DataBind();
    }
    private void GetSearchMes(string units, string dept)
    {
        ds = u.GetUserMesByUnitsDept(units, dept);
    }
    /// <summary>
    /// 搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSerach_Click(object sender, EventArgs e)
    {
        string sunits = Request.Form["ddlUnits"].ToString();
        string sdept = Request.Form["ddlDept"].ToString();
        Response.Redirect("DocumentViewSet.aspx?sel=1&sunits=" + Server.UrlEncode(sunits) + "&sdept=" + Server.UrlEncode(sdept));
    }
    /// <summary>
    /// 设置人员可查看的公文
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbUpdate_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int userID = Convert.ToInt32(gvUserMes.DataKeys[index]["UserID"]);
        string sunits = Request.Form["ddlUnits"].ToString();
        string sdept = Request.Form["ddlDept"].ToString();
        // Passes the current unit and department on, so the control page receives the filter that
        // is in use.
        Response.Redirect("DocumentViewControlSet.aspx?UserID=" + userID + "&sunits=" + Server.UrlEncode(sunits) + "&sdept=" + Server.UrlEncode(sdept));
    }
    protected string GetStr(string userId)
    {
        string s = "";
        // Called for each row to build the status column. The red markup is returned as raw HTML
        // text.
        if (dc.IsHaveControlUser(Convert.ToInt32(userId)))
        {
            s = "<font color='red'>已监控</font>";
        }
        else
        {
            s = "未监控";
        }
        return s;
    }
}
