/*
 * Lets a user look up archived documents through three chained category lists and then act on one
 * result row. On the first request, Page_Load fills the first list and then binds the second and
 * third from the current selections. When an earlier list changes, the later ones are rebound. The
 * search button only sets a ViewState flag. Page_LoadComplete runs after the control events, asks
 * the DocumentFlow object for matching files, hands them to the pager and binds the grid's current
 * page. Row commands read the row's RecordID from the grid keys to open the document or to show
 * one of two hidden panels.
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
using EOffice.Common;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;

/// <summary>
/// 模块名称：EOffice行政办公管理系统
/// 程序文件：归档公文查询
/// </summary>
public partial class DocumentFlow_GuiDangSearch : BasePage
{
    #region 定义变量
    private int userID;
    private string units;
    DocumentFlow df;
    #endregion
    #region Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both panels are hidden at the start of every request, so a panel opened by a row command
        // shows only in the response to that postback.
        Panel1.Visible = false;
        Panel2.Visible = false;
        GetPartUserMes();
        userID = this.UserID;
        units = this.Units;
        // A new page instance serves each request, so df and the user fields are set here every
        // time, before any event handler uses them.
        df = new DocumentFlow();

        if (!IsPostBack)
        {
            DataSet ds = df.GetGuiDangSet("one", "", units);
            ddlOne.DataSource = ds;
            ddlOne.DataValueField = "ClassOne";
            ddlOne.DataTextField = "ClassOne";
            ddlOne.DataBind();

            // The order matters: the second list is bound from the first list's selected value,
            // and the third from both, so each call sees the selection that was just bound.
            ddlTwodataBind();
            ddlThreedataBind();
        }
    }
    #endregion
    #region
    //类别二绑定
    private void ddlTwodataBind()
    {
        DataSet ds = df.GetGuiDangSet("one", ddlOne.SelectedValue.ToString(), units);
        ddlTwo.DataSource = ds;
        ddlTwo.DataTextField = "ClassTwo";
        ddlTwo.DataValueField = "ClassTwo";
        ddlTwo.DataBind();

    }
    //类别三绑定
    private void ddlThreedataBind()
    {
        // Unlike ddlTwodataBind, this passes both current selections, so it must run after ddlTwo
        // has been bound.
        DataSet ds = df.GetGuiDangSet(ddlOne.SelectedValue.ToString(), ddlTwo.SelectedValue.ToString(), units);
        ddlThree.DataSource = ds;
        ddlThree.DataTextField = "ClassThree";
        ddlThree.DataValueField = "ClassThree";
        ddlThree.DataBind();
    }
    //类别一改变事件
    protected void ddlOne_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the first category rebinds both lists, because the third depends on the second
        // list's new selection.
        ddlTwodataBind();
        ddlThreedataBind();
    }
    //类别二改变事件
    protected void ddlTwo_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlThreedataBind();
    }
    //查看内容
    protected void lbContent_Command1(object sender, CommandEventArgs e)
    {
        // The command argument is used as the row's index within GridView1.DataKeys, which holds
        // RecordID because Page_LoadComplete sets DataKeyNames before binding.
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(GridView1.DataKeys[rowIndex]["RecordID"]);

        this.ClientScript.RegisterStartupScript(this.GetType(), "browse", "<script>window.open('DocumentBrowse.aspx?RecordID=" + recordID + "','_blank')</script>");
    }
    //批示
    protected void lbFp_Command1(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(GridView1.DataKeys[rowIndex]["RecordID"]);
        Panel1.Visible = true;
        this.FpAdvice1.RecordID = recordID;
    }
    //办理结果
    protected void lbResult_Command(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(GridView1.DataKeys[rowIndex]["RecordID"]);
        Panel2.Visible = true;
        this.Advice1.RecordID = recordID;
    }
    //查询事件
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Nothing is queried here. Page_LoadComplete runs after this handler and sees the flag in
        // the same request, and ViewState carries it into later postbacks.
        ViewState["Search"] = true;
    }
    // Once a search was made, this and later postbacks (the pager's) show their page of the search.
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        if (ViewState["Search"] == null)
            return;
        PageNavigation1.DataSource = df.GetSearchArchivesFile(ddlOne.SelectedValue.ToString(), ddlTwo.SelectedValue.ToString(), ddlThree.SelectedValue.ToString());
        this.GridView1.DataKeyNames = new string[] { "RecordID" };
        // GetPage returns the pager's current page of the data source assigned two lines above.
        GridView1.DataSource = PageNavigation1.GetPage();
        GridView1.DataBind();
    }
    #endregion
}
