/*
 * Lists the documents the current user has finished handling: either all of them or, when the
 * query has sel=1, those matching a title, status and date search. The search button checks the
 * dates and transfers back to this page with the criteria in the query string. GetSearchMes then
 * reads those criteria, refills the inputs on first load and filters the list. Page_Load also
 * checks whether the user has duty entries and, if so, fills a second pager and shows its table.
 * Page_LoadComplete binds each pager's current page to its grid, and viewing a row redirects with
 * that row's keys.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;

public partial class Document_FinishedWork : EOffice.Web.BasePage,IRequiresSessionState
{

  private int userID;
    private Document dc;
    /// <summary>
    /// Set in Page_Load and read again in Page_LoadComplete to decide whether the second grid is
    /// bound.
    /// </summary>
    private bool ishaveholiday = false;
    private string sel="0" ;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        dc = new Document();

        // Any value other than "1", or no value, shows the unfiltered list.
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "0";
        if (sel == "1")//sel=1高级查询
        {
            GetSearchMes();
        }
        else
        {
            this.getDraftDataBind();
        }

        ishaveholiday = dc.IsHaveHolidayList(userID, 1);//是否有值班人员
        if (ishaveholiday)
        {
            this.GetHolidayDetailsBind();//运转公文
            tbWA.Visible = true;
        }
        else
        {
            tbWA.Visible = false;
        }
    } 
   
    private void getDraftDataBind()
    {
        PageNavigation1.DataSource = dc.GetMyDocumentFromOthers(userID, 1);

    }
    private void GetSearchMes()
    {

        string title = Request.QueryString["title"];
        string lst_status = Request.QueryString["status"];
        string begindate = Request.QueryString["begindate"];
        string enddate = Request.QueryString["enddate"];

        // Inputs are filled from the query only on first load, so values typed before a postback
        // are not overwritten.
        if (!IsPostBack)
        {
            this.txtTitle.Text = title;
            this.ddlStatus.Text = lst_status;
            this.InputCalendar1.Text = begindate;
            this.InputCalendar2.Text = enddate;
        }

        // The list is filtered by the query values, not by the current inputs, until the search
        // button transfers again.
        PageNavigation1.DataSource = dc.GetFinishedWorkBySearch(userID, title, lst_status, begindate, enddate);
    }
    private void GetHolidayDetailsBind()
    {
        PageNavigation2.DataSource = dc.GetHolidayDetails(userID,'3');

    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // WriterName is kept as a key so lbView_Command can put it into the redirect URL.
        gvFinishedWork.DataKeyNames = new string[3] { "Doc_ID", "StyleID", "WriterName" };
        gvFinishedWork.DataSource = PageNavigation1.GetPage();
        gvFinishedWork.DataBind();
        if (ishaveholiday)
        {
            dgWA.DataSource = PageNavigation2.GetPage();
            dgWA.DataBind();
        }
    }
    /// <summary>
    /// 查看公文详细
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbView_Command(object sender, CommandEventArgs e)
    {

        int index = Convert.ToInt32(e.CommandArgument);
        string DocID = Convert.ToString(gvFinishedWork.DataKeys[index]["Doc_ID"]);
        string StyleID = Convert.ToString(gvFinishedWork.DataKeys[index]["StyleID"]);
        string WriterName = Convert.ToString(gvFinishedWork.DataKeys[index]["WriterName"]);



        Response.Redirect("DocumentView.aspx?DocID=" + DocID + "&StyleID=" + StyleID + "&WriterName=" + WriterName + "&sel=0");
    }
    /// <summary>
    /// 公文流程过程查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string title = txtTitle.Text.Trim();
        string lst_status = ddlStatus.Text;
        string begindate = InputCalendar1.Text;
        string enddate = InputCalendar2.Text;
        // Order is checked only when both dates are given, so a single date passes straight to the
        // search. Convert.ToDateTime throws on text that is not a date. A begin date later than
        // the end date shows the alert and stops without searching.
        if ((string.Compare(begindate, "") != 0) && (string.Compare(enddate, "") != 0))
        {

            if (Convert.ToDateTime(begindate) > Convert.ToDateTime(enddate))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
                return;
            }
        }

        // Each criterion is URL-encoded so spaces or ampersands in the title survive. The userid
        // value is added, but this page takes the user from UserID rather than the query.
        Server.Transfer("FinishedWork.aspx?sel=1&userid=" + userID
                      + "&title=" + Server.UrlEncode(title)
                       + "&status=" + Server.UrlEncode(lst_status)
                       + "&begindate=" + Server.UrlEncode(begindate)
                       + "&enddate=" + Server.UrlEncode(enddate));
    }
    //*****************以下代码由系统生成，请勿修改*********************
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
