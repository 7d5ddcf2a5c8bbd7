/*
 * Lets a user rename one of their own contact groups. Each request reads the group's AutoID from
 * the query string and redirects to the group list unless that ID is among the current user's
 * groups; saving writes the trimmed name back.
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
using System.Web.Profile;
using System.Web.SessionState;
using EOffice.Web;

public partial class Modules_Resource_GroupNameModify : BasePage, IRequiresSessionState
{

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)(object)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    private int id;
    Resource g;
    protected void Page_Load(object sender, EventArgs e)
    {
        g = new Resource();
        // A missing id makes ToString throw, and non-numeric text makes Convert.ToInt32 throw.
        id = Convert.ToInt32(Request.QueryString["id"].ToString());
        GetPartUserMes();
        if (g.GetContactTypeByUserID(UserID).Tables[0].Select("AutoID=" + id).Length == 0) Response.Redirect("GroupManage.aspx");//只能修改自己的分组
        if (!IsPostBack)
        {
            // Filled only on the first load so a postback keeps the user's edited text for
            // btnSave_Click.
            txtGroupName.Text = g.GetContactTypeByAutoID(id).ToString();
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string groupName = txtGroupName.Text.Trim();
        // When no row is updated there is no redirect, so the page stays with the entered name.
        if (g.UpdateContactTypeByAutoID(id, groupName) > 0)
        {
            Response.Redirect("GroupManage.aspx");
        }
    }
}
