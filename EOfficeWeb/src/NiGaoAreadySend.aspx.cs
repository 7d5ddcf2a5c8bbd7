/*
 * Lists a user's documents in one of three views, chosen by the SelID query value: sent drafts,
 * the draft inbox and handled incoming files. Each view reads its data from DocumentFlow with
 * different arguments. Page_Load picks the title and data set and gives the set to the pager at
 * eight rows a page. Page_LoadComplete runs after the control events, binds the grid to the
 * pager's current page and hides the columns that don't suit the view. Row commands use the grid's
 * data keys to open, handle, resend or comment on a document, or to mark it read and switch to the
 * handled view.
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
/// 程序文件：已发拟稿
/// </summary>
public partial class DocumentFlow_NiGaoAreadySend : BasePage
{
    #region 定义变量
    private string realName;
    private string SelID;
    private int userID;
    private string units;
    DocumentFlow df;
    DataSet ds;
    #endregion
    #region Load
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        realName = this.RealName;
        userID = this.UserID;
        units = this.Units;
        df = new DocumentFlow();
        // The comment table is hidden on every request, so lbFengPi_Command shows it only in the
        // response to its own postback.
        this.tabfp.Visible = false;
        //得到参数
        SelID = Request.QueryString["SelID"];
        // With no SelID, or any value other than these three, no case runs and ds keeps its
        // default null, which is what the pager then receives.
        switch (SelID)
        {
            //已发拟稿
            case "1":
                lbTitle.Text = "已发拟稿";
                ds = df.GetDraftList(realName, units, '1');

                break;
            //拟稿收件箱
            case "2":
                lbTitle.Text = "拟稿收件箱";
                // The second character argument is the only difference between this call and the
                // one in case "3", which passes '1' instead of '0'.
                ds = df.GetReceiveFile(userID, '0', '1');

                break;
            //已办收文
            case "3":
                lbTitle.Text = "已办收文";
                ds = df.GetReceiveFile(userID, '1', '1');
                break;
        }
        PageNavigation1.PageSize = 8;
        PageNavigation1.DataSource = ds;
    }
    #endregion
    #region LoadComplete
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // DataKeyNames is set before DataBind so that DataKeys carries RecordID, Subject and
        // FileType, which the row commands read by row index.
        gvCaoGao.DataKeyNames = new string[] { "RecordID", "Subject", "FileType" };
        gvCaoGao.DataSource = PageNavigation1.GetPage();
        gvCaoGao.DataBind();
        // Column numbers are zero-based positions in gvCaoGao.Columns. Views "1" and "3" hide the
        // same three columns, 4, 5 and 7, while view "2" hides only column 3.
        switch (SelID)
        {
            //已发拟稿
            case "1":
                gvCaoGao.Columns[4].Visible = false;
                gvCaoGao.Columns[5].Visible = false;
                gvCaoGao.Columns[7].Visible = false;
                break;
            //拟稿收件箱
            case "2":
                gvCaoGao.Columns[3].Visible = false;
                break;
            //已办收文
            case "3":
                gvCaoGao.Columns[4].Visible = false;
                gvCaoGao.Columns[5].Visible = false;
                gvCaoGao.Columns[7].Visible = false;
                break;
        }


    }
    #endregion
    #region 函数
    //查看内容
    protected void lbContent_Command(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["RecordID"]);

        this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>window.open('DocumentBrowse.aspx?RecordID=" + recordID + "','_blank')</script>");
    }
    //办理
    protected void lbBanLi_Command(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["RecordID"]);
        string fileType = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["FileType"]);
        // FileType from the same data key row is passed along with RecordID, so the handling page
        // receives both values.
        this.ClientScript.RegisterStartupScript(this.GetType(), "msge", "<script>javascript:window.open('DocumentBanLi.aspx?RecordID=" + recordID + "&FileType=" + fileType + "')</script>");
    }
    //重新发送
    protected void lbReSend_Command(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["RecordID"]);
        string subject = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["Subject"]);
        // The subject is free text, so it is URL-encoded before going into the query string.
        // Response.Redirect ends this request here, so the grid binding in Page_LoadComplete does
        // not run.
        Response.Redirect("DocumentFlowSend.aspx?recordID=" + recordID + "&subject=" + Server.UrlEncode(subject) + "&sendType=" + Server.UrlEncode("1") + "");
    }
    //批示
    protected void lbFengPi_Command(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["RecordID"]);
        this.tabfp.Visible = true;
        this.Fp1.RecordID = recordID;
    }
    #endregion

    //已阅
    protected void lbAreadyBl_Command(object sender, CommandEventArgs e)
    {
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(gvCaoGao.DataKeys[rowIndex]["RecordID"]);
        // Only a result greater than zero counts as success, and it redirects to view 3, where the
        // item now appears as handled. A zero or negative result keeps the current view and shows
        // a failure alert instead.
        if (df.ChangeBox(recordID, userID, '1') > 0)
        {
            Response.Redirect("NiGaoAreadySend.aspx?SelID=3");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('操作失败！');</script>");
        }
    }
}
