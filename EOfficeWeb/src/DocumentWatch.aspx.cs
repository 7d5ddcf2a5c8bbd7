/*
 * Lists the documents the current user watches, either unfinished or finished, in a paged grid,
 * and opens a chosen one for viewing. Page_Load gives the pager a data source on each request: the
 * unfinished set on first load, and the dropdown's choice on postback. Page_LoadComplete runs
 * after postback events and binds the grid to the pager's current page. The grid's data keys carry
 * the document, style, step and writer values that lbView_Command puts into the view page's query
 * string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Common;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;

public partial class Document_DocumentWatch : EOffice.Web.BasePage
{
    private int userID;
    private string units;

    EOffice.EOfficeBLL.Document dc;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        this.userID = UserID;
        this.units = Units;
        dc = new EOffice.EOfficeBLL.Document();

        if (!IsPostBack)
        {
            this.PageNavigation1.DataSource = dc.GetMyDelegateWatchMes(userID, units, 0);
        }
        else
        {
            // The pager needs the chosen list's rows on its postbacks too.
            ddlWatch_SelectedIndexChanged(sender, e);
        }
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        gvWatch.DataKeyNames = new string[] { "Doc_ID", "StyleID", "Step", "WriterName" };
        gvWatch.DataSource = this.PageNavigation1.GetPage();
        gvWatch.DataBind();
    }

    protected string GetExprieStatus(string expriedate)
    {
        // The date is formatted with the current culture's short date pattern, the same one
        // ToShortDateString uses, so the 1900-01-01 value that SendDocument stores for "no
        // deadline" compares equal and shows the none label.
        expriedate = string.Format("{0:d}", Convert.ToDateTime(expriedate));
        if (string.Compare(new DateTime(1900, 1, 1).ToShortDateString(), expriedate) == 0)
        {
            return "无";
        }
        else
        {
            return expriedate;
        }
    }

    protected string GetFlowName(string flowID)
    {
        return dc.GetFlowNameByFlowID(System.Convert.ToInt32(flowID));

    }

    protected void ddlWatch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Any item whose text is not the unfinished-work label falls to flag 1.
        if (this.ddlWatch.SelectedItem.Text == "未结束的工作")
        {
            this.PageNavigation1.DataSource = dc.GetMyDelegateWatchMes(userID, units, 0);
        }
        else
        {
            this.PageNavigation1.DataSource = dc.GetMyDelegateWatchMes(userID, units, 1);
        }
    }
    protected void lbView_Command(object sender, CommandEventArgs e)
    {

        // CommandArgument must be a row index on the page being shown, and the key names read here
        // must match those set in Page_LoadComplete.
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        string docID = Convert.ToString(this.gvWatch.DataKeys[rowIndex]["Doc_ID"]);
        string styleID = Convert.ToString(this.gvWatch.DataKeys[rowIndex]["StyleID"]);
        string docAuthorRealName = Convert.ToString(this.gvWatch.DataKeys[rowIndex]["WriterName"]);
        string StepID = Convert.ToString(this.gvWatch.DataKeys[rowIndex]["Step"]);

        Response.Redirect("DocumentView.aspx?DocID=" + docID + "&StyleID=" + styleID + "&StepID=" + StepID + "&WriterName=" + docAuthorRealName + "&sel=watch");
    }
}
