/*
 * Lists the current user's drafts in a paged grid. GetDraftList supplies them, filtered by real
 * name, units and flag '0'. The page offers ways to start, open, delete or send a draft. New Word
 * or Excel documents go to DocumentEdit.aspx with only a file type and user name, and the editor
 * then creates a record with a time-based id. Row commands read RecordID and Subject from the
 * grid's DataKeys by the row index in CommandArgument.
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

public partial class DocumentFlow_NiGao : EOffice.Web.BasePage
{
    private string realName;//登陆的用户名
    private int userID;
    private string userDept;
    private DocumentFlow df;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        realName = this.RealName;
        userID = this.UserID;
        userDept = this.Units;
        df = new DocumentFlow();
        this.PageNavigation1.DataSource = df.GetDraftList(this.realName, this.userDept, '0');
    }

    protected void btnWord_Click(object sender, EventArgs e)
    {
        // The user name becomes the new record's author in DocumentEdit.
        Response.Redirect("DocumentEdit.aspx?FileType=.doc&UserName=" + this.realName);
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentEdit.aspx?FileType=.xls&UserName=" + this.realName);
    }


    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        this.GridView1.DataKeyNames = new string[] { "RecordID", "Subject" };
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        df.DelDoc(recordID);
        // Redirects to this page so the list is rebuilt without the deleted draft.
        Response.Redirect("NiGao.aspx");
    }
    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        // Always passes ".doc", but DocumentEdit replaces the type with the stored FileType when
        // it finds the record. A saved spreadsheet therefore still opens with its own type.
        Response.Redirect("DocumentEdit.aspx?FileType=.doc&RecordID=" + recordID);
    }
    protected void lbReSend_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        string subject = Convert.ToString(this.GridView1.DataKeys[index]["Subject"]);
        // sendType "0" marks a send from drafts, whereas the circulation page uses "3".
        Response.Redirect("DocumentFlowSend.aspx?recordID=" + recordID + "&subject=" + Server.UrlEncode(subject) + "&sendType=" + Server.UrlEncode("0"));
    }
}
