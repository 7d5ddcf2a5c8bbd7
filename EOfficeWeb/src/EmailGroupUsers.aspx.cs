/*
 * Edits the member list of the mail group given by the "groupId" query string. Users outside the
 * group's unit are sent back to the group list unless they are super managers. Picked user IDs
 * come in as a comma-separated form field, and only IDs not already in the group are added. The
 * member grid is rebound after each change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using System.Text.RegularExpressions;

public partial class Email_EmailGroupUsers : EOffice.Web.BasePage
{
    private int groupId;
    private EOffice.EOfficeBLL.Email em;
    protected string txtUserIDs = "";
    protected string txtUserNames = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        em = new EOffice.EOfficeBLL.Email();
        groupId = (Request.QueryString["groupId"]==null)? 0 : Convert.ToInt32(Request.QueryString["groupId"]);
        DataSet ds = em.GetEmailGroupByGroupID(groupId);
        GetPartUserMes();
        // A group in another unit is shown only to super managers, and anyone else is redirected.
        // This check needs GetPartUserMes to have filled Units first.
        if (!IsSuperManager() && ds.Tables[0].Rows[0]["Units"].ToString() != Units) Response.Redirect("EmailGroup.aspx");//只能设置本单位分组的人员
        
        if (!IsPostBack)
        {
            txtGroupName.Text = ds.Tables[0].Rows[0]["GroupName"].ToString();
        }
        // Binding on every request fills DataKeys before lbDel_Command looks up a UserID by row
        // index.
        GvUserMesDataBind();
    }

    private void GvUserMesDataBind()
    {
        gvUserMes.DataKeyNames = new string[] { "UserID" };
        gvUserMes.DataSource = em.GetEmailGroupUserMes(groupId);
        gvUserMes.DataBind();
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int userId = Convert.ToInt32(gvUserMes.DataKeys[index]["UserID"]);
        if(em.DelEmailGroupUser(groupId, userId))
        {
            GvUserMesDataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('删除失败!');</script>");
        }
    }
    protected void btnSubmint_Click1(object sender, EventArgs e)
    {
        // The field is expected to end each ID with a comma, for example "3,7,". Split then gives
        // "3", "7" and "", and the loop leaves out that last empty part.
        string strUserid = Request.Form["txtUserID"].ToString();
        string[] userIds = Regex.Split(strUserid, ",");
        // The leading comma lets the search for ",7," match the first ID as well. This works only
        // if the stored list ends each ID with a comma.
        string strUserIDs = "," + em.GetEmailGroupUserIDs(groupId);
       
        for (int i = 0; i < userIds.Length-1;i++ )
        {
            string userId = userIds[i].ToString();
            if (!strUserIDs.Contains("," + userId + ","))
            {
                em.SetEmailGroupUsers(Convert.ToInt32(groupId), Convert.ToInt32(userId));
            }
        }
       
        GvUserMesDataBind();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns to the group list without saving anything.
        Response.Redirect("EmailGroup.aspx");
    }
}
