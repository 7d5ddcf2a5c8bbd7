/*
 * Shows the current user's work list and, when dc.IsHaveHolidayList reports true, a second grid of
 * leave requests. Page_Load reads the user details, creates the shared dc and gives the two pager
 * controls their data sources. Page_LoadComplete then binds each grid to its pager's current page,
 * so the sources must be set before it runs. Row commands read values from the work grid's keys or
 * the leave grid's first cell, then redirect to other pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
using EOffice.Common;
using EOffice.Components;

public partial class Document_MyWork : EOffice.Web.BasePage
{
    private int userID;
    private string units;
    private EOffice.EOfficeBLL.Document dc;
    /// <summary>
    /// Set on every load, postbacks included, because Page_LoadComplete reads it to decide whether
    /// to bind the leave grid.
    /// </summary>
    private bool ishaveholiday;

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = this.UserID;
        units = this.Units;
        dc = new EOffice.EOfficeBLL.Document();
        ishaveholiday = dc.IsHaveHolidayList(UserID, 0);
        if (!IsPostBack)
        {

            if (ishaveholiday)
            {
                GetHolidayDetailsBind();
                this.tbWA.Visible = true;
            }
            else
            {
                this.tbWA.Visible = false;
            }
        }
        // Set on every request, postbacks included, so the work grid has a source when
        // Page_LoadComplete binds it.
        PageNavigation1.DataSource = dc.GetMyDocumentFromOthers(userID, 0);
    }
    
    private void getDataBind()
    {
        PageNavigation1.DataSource = dc.GetMyDocumentFromOthers(userID, 0);
    }
    /// <summary>
    /// Both sides use the current culture's short date pattern, so midnight on 1 Jan 1900 returns 无
    /// and any other date returns its short form.
    /// </summary>
    protected string GetExprieStatus(string expriedate)
    {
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
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Set before binding so the command handlers can read these four fields from DataKeys by
        // row index.
        this.gvMyWork.DataKeyNames = new string[] { "Doc_ID", "StyleID", "Step", "WriterName" };
        this.gvMyWork.DataSource = this.PageNavigation1.GetPage();
        this.gvMyWork.DataBind();
        if (ishaveholiday)
        {
            this.dgWA.DataSource = this.PageNavigation2.GetPage();
            this.dgWA.DataBind();
        }
    }
    private void GetHolidayDetailsBind()
    {
        PageNavigation2.DataSource = dc.GetHolidayDetails(userID, '2');
    }
    /// <summary>
    /// Cell 0 of the clicked row must hold a numeric leave ID, or Convert.ToInt32 throws. Agree
    /// also passes units, while dissent passes only the ID. Both redirect to MyWork.aspx so the
    /// lists reload.
    /// </summary>
    protected void dgWA_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        if (e.CommandName == "agree")
        {
            dc.HolidayAgree(Convert.ToInt32(e.Item.Cells[0].Text), units);
            Response.Redirect("MyWork.aspx");

        }
        if (e.CommandName == "dissent")
        {
            dc.HolidayDissent(Convert.ToInt32(e.Item.Cells[0].Text));
            Response.Redirect("MyWork.aspx");
        }
    }
    protected void dgWA_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer rows have ItemIndex -1, so only data rows get the confirm prompt on
        // cell 7, which cancels the click if the user declines.
        if (e.Item.ItemIndex != -1)
        {
            e.Item.Cells[7].Attributes.Add("onclick", "return confirm('确定不同意此次请假吗？')");
        }
    }
    
    protected void lbBanLi_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument carries the row's index in gvMyWork, which selects that row's DataKeys.
        int index = Convert.ToInt32(e.CommandArgument);
        string documentID = Convert.ToString(gvMyWork.DataKeys[index]["Doc_ID"]);
        string styleID = Convert.ToString(gvMyWork.DataKeys[index]["StyleID"]);
        string step = Convert.ToString(gvMyWork.DataKeys[index]["Step"]);
        Response.Redirect("DocumentSingnature.aspx?DocID=" + documentID + "&StyleId=" + styleID + "&StepID=" + step + "");
    }
    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string documentID = Convert.ToString(gvMyWork.DataKeys[index]["Doc_ID"]);
        string styleID = Convert.ToString(gvMyWork.DataKeys[index]["StyleID"]);
        string writerName= Convert.ToString(gvMyWork.DataKeys[index]["WriterName"]);
        string step = Convert.ToString(gvMyWork.DataKeys[index]["Step"]);
        Response.Redirect("DocumentView.aspx?DocID=" + documentID + "&StyleID=" + styleID + "&StepID=" + step + "&WriterName=" + writerName + "&sel=1");
    }
    
}
