/*
 * Lists online users sixteen per page and lets the viewer open a message to one of them. A super
 * manager gets GetOnlineUserMes with no argument; others get the overload given their own user ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class OnlineUsers : EOffice.Web.BasePage
{
    int senderid;
    EOfficer er;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        senderid = UserID;
        er = new EOfficer();
        this.PageNavigation1.PageSize = 16;
        if (base.IsSuperManager() == true)
        {
            this.PageNavigation1.DataSource = er.GetOnlineUserMes();
        }
        else
        {
            this.PageNavigation1.DataSource = er.GetOnlineUserMes(senderid);
        }
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // UserID is kept as the data key so lbSend can read the chosen user by row index.
        this.GridView1.DataKeyNames = new string[] { "UserID" };
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
    }
    protected void lbSend_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        string rID = System.Convert.ToString(this.GridView1.DataKeys[index]["UserID"]);
        // Sender and receiver IDs go to Msg/msgSend.aspx in the query string with sel=1.
        Response.Redirect("Msg/msgSend.aspx?sel=1&Senderid=" + senderid + "&receiverid=" + rID);
    }
}
