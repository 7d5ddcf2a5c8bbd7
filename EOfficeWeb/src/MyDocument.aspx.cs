/*
 * Lists the signed-in user's documents in a paged grid, optionally filtered by search criteria.
 * Page_Load picks the data source on every request: with sel=1 in the query it searches using
 * criteria read from the query string, otherwise it loads all of the user's documents, and hands
 * the set to PageNavigation1. Page_LoadComplete then binds the grid to the current page of that
 * set. The search button checks the dates and transfers back to this page with the criteria in the
 * query, and the view link transfers to DocumentView with the row's keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Document_MyDocument : BasePage
{
    private int userID;
    private string realName;
    Document dc;
    DataSet ds;
    private string sel;
    private string units;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = this.UserID;
        realName = this.RealName;
        
        units = this.Units;
        dc = new Document();

        if (!IsPostBack)
        {
            // The type list is bound only on first load so the user's choice survives postbacks;
            // GetSearchMes relies on these items to reselect the searched type.
            ddlType.DataSource = dc.GetStyleName(units);
            ddlType.DataTextField = "Style_Name";
            ddlType.DataBind();
        }
        // Any value other than "1", or none at all, shows the unfiltered list.
        sel = Request.QueryString["sel"]!=null? Request.QueryString["sel"].ToString():"0";

        if (sel=="1")
        {
            ds = GetSearchMes();
        }
        else
        {
            ds = dc.GetMyDocument(userID);
        }
        // The data is reloaded on every request so the pager always has a source when it pages.
        PageNavigation1.DataSource = ds;
    }

    private DataSet GetSearchMes()
    {
        int queryUserID = System.Convert.ToInt32(Request.QueryString["userid"]);
        string title = Request.QueryString["title"];

        string status = Request.QueryString["status"];
        string beginDate = Request.QueryString["begindate"];
        string endDate = Request.QueryString["enddate"];

        string stype = Request.QueryString["stype"];

        // On first display the criteria from the query are copied back into the search controls so
        // they show what was searched.
        if (!IsPostBack)
        {
            txtTitle.Text = title;
            ddlStatus.Text = status;
            this.beginDate.Text = beginDate;
            this.endDate.Text = endDate;
            // If no item has that text, FindByText returns null, IndexOf gives -1 and the
            // selection is cleared.
            ddlType.SelectedIndex = ddlType.Items.IndexOf(ddlType.Items.FindByText(stype));          
        }


        return dc.GetMyDocumentBySearch(userID, title, status, beginDate, endDate, stype);
    }


    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Keys are declared before binding so lbView_Command can read Doc_ID and StyleID by row
        // index.
        gvMyDocument.DataKeyNames = new string[] {"Doc_ID","StyleID"};
        // Runs after control events, so the grid shows whatever page the navigator settled on
        // during this request.
        gvMyDocument.DataSource = PageNavigation1.GetPage();
        gvMyDocument.DataBind();
    }


    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        // The command argument is taken as the row index into the current page's DataKeys.
        int index = System.Convert.ToInt32(e.CommandArgument);
        string tempDocID = System.Convert.ToString(gvMyDocument.DataKeys[index]["Doc_ID"]);
        string tempStyleID = System.Convert.ToString(gvMyDocument.DataKeys[index]["StyleID"]);

        Server.Transfer("DocumentView.aspx?DocID=" + tempDocID + "&StyleID=" 
            + tempStyleID + "&WriterName=" + realName);
    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        string title = txtTitle.Text.Trim();
        string status = ddlStatus.Text;
        string beginDate = this.beginDate.Text;
        string endDate = this.endDate.Text;
        string stype = ddlType.Text;

        // Dates are compared only when both are filled; Convert.ToDateTime throws on text it
        // cannot parse.
        if (string.Compare(beginDate, "") != 0 && string.Compare(endDate, "") != 0)
        {
            if (System.Convert.ToDateTime(beginDate) > System.Convert.ToDateTime(endDate))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
                return;
            }
        }

        // Every criterion is URL-encoded, and sel=1 sends Page_Load down the search path.
        Server.Transfer("MyDocument.aspx?sel=1&userid=" + userID.ToString() + "&title=" + Server.UrlEncode(title)
            + "&status=" + Server.UrlEncode(status) + "&begindate=" + Server.UrlEncode(beginDate)
            + "&enddate=" + Server.UrlEncode(endDate)
            + "&stype=" + Server.UrlEncode(stype));
    }
}
