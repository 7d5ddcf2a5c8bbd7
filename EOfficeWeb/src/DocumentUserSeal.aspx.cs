/*
 * Manages which users hold the seal chosen by the SealID query string. Every request reloads the
 * seal name and rebinds the grid of current holders. The department and user lists are bound only
 * on first load. Adding a user stores an encrypted initial password after a duplicate check, and
 * deleting removes the holder by the grid row's UserID key; both rebind the grid afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.Components;
using EOffice.AccountsBLL;
public partial class Document_DocumentUserSeal : EOffice.Web.BasePage
{
    private Document dc;
    private string units;
    private int userID;
    private int sealID;
    private User u;
    private Dept d;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        units = this.Units;
        userID = this.UserID;
        dc = new Document();
        u = new User();
        d = new Dept();
        // A missing SealID becomes 0.
        sealID = Request.QueryString["SealID"] == null ? 0 : Convert.ToInt32(Request.QueryString["SealID"]);
        Label1.Text = this.GetSealName(sealID);
        // The grid is rebound on every load, postbacks included, before event handlers run, so
        // DataKeys is filled when lbDel_Command reads it.
        gvDatabind();
        if (!IsPostBack)
        {
            ddlDept.DataSource = d.GetDept(this.units);
            ddlDept.DataTextField = "Dept";
            ddlDept.DataBind(); 
            ddlUserDataBind();
        }

    }
    /// <summary>
    /// 绑定签章用户
    /// </summary>
    private void ddlUserDataBind()
    {
        // Users are looked up by the selected department's text, because ddlDept has no value
        // field.
        ddlUser.DataSource = u.GetUserMesByUnitsDept(this.units, ddlDept.SelectedItem.Text);
        ddlUser.DataTextField = "RealName";
        ddlUser.DataValueField = "UserID";
        ddlUser.DataBind();
    }
    /// <summary>
    /// 签章用户列表绑定
    /// </summary>
    private void gvDatabind()
    {
        GridView1.DataKeyNames = new string[] { "UserID" };
        GridView1.DataSource = dc.GetUserSeal(sealID);
        GridView1.DataBind();
    }
    protected string GetUserName(string userID)
    {
        return u.GetRealNameByUserID(Convert.ToInt32(userID));
    }
    protected string GetSealName(int sealID)
    {
        // Loads the seal into dc's properties, so SealName can be read only after this call.
        dc.GetUnitsSealBySealIDRetVoid(sealID);
        return dc.SealName;
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the row index used to pick the UserID from DataKeys.
        int index = Convert.ToInt32(e.CommandArgument);
        int userID = Convert.ToInt32(GridView1.DataKeys[index]["UserID"]);
        if (dc.DelUserSeal(userID, sealID) > 0)
        {
            gvDatabind();
        }
    }
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebinds users for the department currently selected in ddlDept.
        ddlUserDataBind();
    }
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentSealSet.aspx");
    }
    protected void btnAppend_Click(object sender, EventArgs e)
    {
        int userID = Convert.ToInt32(ddlUser.SelectedItem.Value);
        if (!dc.IsHaveUserSeal(userID, sealID))
        {
            // Each new holder gets Utility.InitialPassword DES-encrypted with Utility.DesKey.
            string enPassword = Utility.EncryptDES(Utility.InitialPassword, Utility.DesKey);
            dc.AppendUserSeal(userID, sealID, enPassword);
            gvDatabind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('签章用户已经存在！');</script>");
        }
    }
}
