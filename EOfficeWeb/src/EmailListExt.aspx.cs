/*
 * Lists the current user's external email entries in a grid, loaded through the Email business
 * object by user ID. The user can add, edit, delete or log in to an entry; every action except
 * delete redirects to another page, passing the entry's autoid where there is one. Page_Load sets
 * userID and the shared em instance on every request, so the command handlers, which run after it,
 * can use them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using EOffice;
using EOffice.EOfficeBLL;

public partial class Email_ExtEmail_EmailListExt : EOffice.Web.BasePage
{
    Email em;
    int userID;
    /// <summary>
    /// Runs on postbacks too, so the grid is rebound before any handler runs, and em and userID are
    /// ready for lbDel_Command.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.GetPartUserMes();
        userID = this.UserID;
        em = new EOffice.EOfficeBLL.Email();
        GetEmailList(userID);

    }
    protected void GetEmailList(int userID)
    {
        gvEmailList.DataSource = em.GetEmailExtListTableByUserID(userID);
        gvEmailList.DataBind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("NewEmailList.aspx");
    }
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {

        string autoID = Convert.ToString(e.CommandArgument);

        Response.Redirect("UpdateEmailList.aspx?autoid=" + autoID);
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int AutoID = Convert.ToInt32(e.CommandArgument);

        // A result above zero counts as success, and only then is the grid rebound so the removed
        // row disappears.
        if (em.DelEmailExtListByAutoID(AutoID) > 0)
        {
            GetEmailList(userID);
        }
    }
    protected void lbLogin_Command(object sender, CommandEventArgs e)
    {
        int AutoID = Convert.ToInt32(e.CommandArgument);
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Default.aspx");
    }
    protected void lbLogin_Command1(object sender, CommandEventArgs e)
    {
        string AutoID = Convert.ToString(e.CommandArgument);
        Response.Redirect("Login.aspx?autoid=" + AutoID);
    }
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected new System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
