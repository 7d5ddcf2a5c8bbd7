/*
 * Lists the records that DocumentFlow.GetReceiveFile returns for the current user in a paged grid.
 * For a chosen row it either opens the record in a new browser window or shows the FpAdvice1
 * control in Panel1. Page_Load hides Panel1 on every request. Command handlers run after Page_Load
 * and before Page_LoadComplete, so a handler that shows the panel keeps it shown for that
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;

public partial class DocumentFlow_DocumentAreadySend : EOffice.Web.BasePage
{
    private int userID;   //用户id
    private DocumentFlow df;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Panel1.Visible = false;
        GetPartUserMes();
        userID = this.UserID;
        df = new DocumentFlow();
        this.PageNavigation1.DataSource=df.GetReceiveFile(userID,'1','2');
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        
        this.GridView1.DataKeyNames = new string[] { "RecordID", "Subject" };
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
    }
    protected void lbContent_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        // CommandArgument must be a row index on the grid page being shown. DataKeys holds only
        // the RecordID and Subject keys that Page_LoadComplete sets.
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        this.ClientScript.RegisterStartupScript(this.GetType(), "browse", "<script>window.open('DocumentBrowse.aspx?RecordID=" + recordID + "','_blank')</script>");
    }
    protected void lbFp_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        this.FpAdvice1.RecordID = recordID;
        this.Panel1.Visible = true;
    }
}
