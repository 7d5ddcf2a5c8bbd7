/*
 * Shows, in gvUserMes, the users linked to the current user through GetUserWatchUsers. The grid is
 * rebound on every request, postbacks included.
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

public partial class Document_DocumentWatchUsers : EOffice.Web.BasePage
{
    private int userID;
    private Document dc;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = this.UserID;
        dc = new Document();
        DataSet ds = dc.GetUserWatchUsers(userID);
        // When there are no rows, the grid is left unbound and tabMes is shown instead.
        if (ds.Tables[0].Rows.Count > 0)
        {
            tabMes.Visible = false;
            gvUserMes.DataSource = ds;
            gvUserMes.DataBind();
        }
        else
        {
            tabMes.Visible = true;
        }
    }
}
