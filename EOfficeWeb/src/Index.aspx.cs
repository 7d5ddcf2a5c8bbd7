/*
 * Lists personnel archive records by unit and department in a 16-row paged grid, and lets the user
 * open a record to set or browse it. Super managers can pick from every unit; other users are
 * fixed to their own. Page_Load builds the dataset from the sel, sunits and sdept query values or
 * from the dropdowns, and decides which of columns 6 and 7 show. Page_LoadComplete binds the
 * current page. Searching transfers back to this page with new query values, which the next
 * Page_Load reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Web;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;

public partial class Archives_Index : BasePage
{
    private string personalUnits;
    private DataSet ds;
    private User u;
    private Dept d;
    private Archives a;
    private bool ismsuperanager;
    private string sel;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        personalUnits = this.Units;
        ismsuperanager = IsSuperManager();

        u = new User();
        d = new Dept();
        a = new Archives();


        PageNavigation1.PageSize = 16;
        //取得参数值
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "no";

        //超级管理员可选择所有单位
        if (ismsuperanager)
        {
            // Units are bound only on first load, so a postback keeps the user's selection.
            if (!IsPostBack)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }
        }
        else
        {
            //非超级管理员只能查看本单位的人事档案
            if (!IsPostBack)
            {
                ddlUnits.Items.Add(personalUnits);
                ddlUnits.Text = personalUnits;
            }
        }

        if (!IsPostBack)
        {
            //无论是哪种情况，都可以按照以上的
            //条件绑定数据，所以统一处理
            string Selunits;
            // On first load, the department list is filled for the unit in the dropdown, or after
            // a search for the sunits query value.
            if (sel.CompareTo("no") == 0)
            {
                Selunits = ddlUnits.Text;
            }
            else
            {
                Selunits = Request.QueryString["sunits"];
            }

            GetDdlMes(Selunits);
        }
        //根据查询条件获取档案数据
        if (sel.CompareTo("no") == 0)
        {
            // On a first load, ddlDept.Text is still the placeholder selected by GetDdlMes.
            // Columns 6 and 7 are both hidden.
            ds = a.GetUserMes(ddlUnits.Text, ddlDept.Text, "all");

            gvArchives.Columns[6].Visible = false;
            gvArchives.Columns[7].Visible = false;
        }
        else
        {
            // A user who is not a super manager always gets their own unit here, whatever sunits
            // says.
            string units = ismsuperanager ? Request.QueryString["sunits"] : personalUnits;
            string dept = Request.QueryString["sdept"];

            if (!IsPostBack)
            {
                ddlUnits.Text = units;
                ddlDept.Text = dept;
            }

            // noarchives shows column 6 only and archives shows column 7 only. Any other value
            // lists all records with both columns hidden.
            if (sel.CompareTo("noarchives") == 0)
            {
                ds = a.GetUserMes(units, dept, sel);

                gvArchives.Columns[6].Visible = true;
                gvArchives.Columns[7].Visible = false;
            }
            else if (sel.CompareTo("archives") == 0)
            {
                ds = a.GetUserMes(units, dept, sel);

                gvArchives.Columns[6].Visible = false;
                gvArchives.Columns[7].Visible = true;
            }
            else
            {
                ds = a.GetUserMes(units, dept, "all");

                gvArchives.Columns[6].Visible = false;
                gvArchives.Columns[7].Visible = false;
            }
        }

        PageNavigation1.DataSource = ds;
    }

    private void GetDdlMes(string selunits)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(selunits);
        ddlDept.DataBind();
        // The placeholder is appended after binding and then selected, so it follows the
        // department names in the list.
        ddlDept.Items.Add("-请选择部门-");
        ddlDept.Text = "-请选择部门-";
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // DataKeyNames is set before binding so that gvArchives_RowCommand can read UserID from
        // DataKeys.
        gvArchives.DataKeyNames = new string[] { "UserID" };
        gvArchives.DataSource = PageNavigation1.GetPage();
        gvArchives.DataBind();
    }

    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetDdlMes(ddlUnits.Text);
    }

    protected void btnSerch_Click(object sender, EventArgs e)
    {
        string strsel = ddlSel.SelectedValue.ToString();
        string Selunits = ddlUnits.Text;
        string Seldept = ddlDept.Text;

        Server.Transfer("Index.aspx?sel=" + Server.UrlEncode(strsel) + "&sunits=" + Server.UrlEncode(Selunits) + "&sdept=" + Server.UrlEncode(Seldept) + "");
    }

    protected void gvArchives_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument holds the row index within the current page, which is used to index
        // DataKeys.
        int selColumn = Convert.ToInt32(e.CommandArgument);

        string userid = Convert.ToString(gvArchives.DataKeys[selColumn]["UserID"]);
        // SetArchives opens NewArchives.aspx with Type 1 and BrowseArchives with Type 2; any other
        // command does nothing.
        switch (e.CommandName)
        {
            case "SetArchives":
                //页面间跳转
                Server.Transfer("NewArchives.aspx?UserID=" + userid + "&Type=1");
                break;

            case "BrowseArchives":
                //页面间跳转
                Server.Transfer("NewArchives.aspx?UserID=" + userid + "&Type=2");
                break;
        }
    }
}
