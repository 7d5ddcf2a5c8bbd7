/*
 * Manages mail groups for one unit: lists the groups of the unit chosen in the drop-down, adds new
 * ones, and deletes groups. A "groupId" query string switches the page into rename mode for that
 * group. Page_Load fills the unit list and the grid, and reads the group id, before any button or
 * grid command handler runs, so those handlers rely on the fields it sets. The grid's row commands
 * pass a row index, which is turned into a GroupID through DataKeys. Adding members to a group
 * happens on EmailGroupUsers.aspx.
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

public partial class Email_EmailGroup : EOffice.Web.BasePage
{
    private int userID;
    private EOffice.EOfficeBLL.Email em;
    private EOffice.AccountsBLL.Dept d;
    private int groupid;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Loads the current user's details from the base page before UserID, Units and
        // IsSuperManager are read below.
        GetPartUserMes();
        userID = UserID;
        em = new EOffice.EOfficeBLL.Email();
        d = new EOffice.AccountsBLL.Dept();
        bool isSuperManager = IsSuperManager();
        if (isSuperManager)
        {
            // Binding only on first load keeps the super manager's chosen unit across postbacks,
            // because the list is restored from view state instead of being rebound.
            if (!IsPostBack)
            {
                this.ddlUnitsName.DataTextField = "Units";
                this.ddlUnitsName.DataValueField = "Units";
                this.ddlUnitsName.DataSource = d.GetDistinctUnits();
                this.ddlUnitsName.DataBind();
            }
        }
        else
        {
            // A user who is not a super manager sees only their own unit, selected, so every grid
            // query below is limited to it.
            string units = this.Units;
            this.ddlUnitsName.Items.Add(units);
            this.ddlUnitsName.SelectedValue = units;
        }
        // Rebinding on every request keeps the grid and its DataKeys in step with the selected
        // unit before a row command reads them by index.
        gvDataBind();
        // A missing groupId gives 0, which means add mode. For example, "?groupId=5" gives 5,
        // which turns on rename mode for group 5.
        groupid = (Request.QueryString["groupId"] == null) ? 0 : Convert.ToInt32(Request.QueryString["groupId"]);
        if (groupid > 0)
        {
            this.btnAppend.Visible = false;
            this.btnModify.Visible = true;
            DataSet ds = em.GetEmailGroupByGroupID(groupid);
            if (!isSuperManager && ds.Tables[0].Rows[0]["Units"].ToString() != this.Units) Response.Redirect("EmailGroup.aspx");//只能修改本单位的分组
            // The stored name is filled in only on first load, so a name the user typed is still
            // there when btnModify_Click reads it.
            if (!IsPostBack)
            {
                txtGroupName.Text = ds.Tables[0].Rows[0]["GroupName"].ToString();
            }
            
        }
        else
        {
            this.btnAppend.Visible = true;
            this.btnModify.Visible = false;
        }
    }

    private void gvDataBind()
    {
        gvGroup.DataKeyNames = new string[] { "GroupID" };
        gvGroup.DataSource = em.GetEmailGroupByUnits(ddlUnitsName.Text);
        gvGroup.DataBind();
    }
    protected void btnAppend_Click(object sender, EventArgs e)
    {
        string unitsName = this.ddlUnitsName.Text;
        string groupName=txtGroupName.Text.Trim();
        // Group names must be unique within a unit, so the name is checked against the selected
        // unit before it is inserted.
        if (em.IsHaveEmailGroupName(unitsName, groupName))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('已经存在分组名称！');</script>");
        }
        else
        {
            if(em.SetEmailGroup(groupName,unitsName))
            {
                txtGroupName.Text = "";
                gvDataBind();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件分组添加失败！');</script>");
            }
        }
    }
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the grid row index, which maps to that row's GroupID through the
        // DataKeyNames set in gvDataBind.
        int index = Convert.ToInt32(e.CommandArgument);
        string groupId = Convert.ToString(gvGroup.DataKeys[index]["GroupID"]);
        Response.Redirect("EmailGroup.aspx?groupId="+groupId);
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int groupId = Convert.ToInt32(gvGroup.DataKeys[index]["GroupID"]);
        if (em.DelEmailGroup(groupId))
        {
            gvDataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件分组删除失败！');</script>");
        }
    }
    protected void lbAppend_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string groupId = Convert.ToString(gvGroup.DataKeys[index]["GroupID"]);
        Response.Redirect("EmailGroupUsers.aspx?groupId=" + groupId);
    }
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // groupid comes from the query string via Page_Load. The URL keeps it after the rename, so
        // the page stays in rename mode.
        if(em.UpdateEmailGroupName(groupid,this.txtGroupName.Text.Trim()))
        {
            gvDataBind();
            txtGroupName.Text = "";
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件分组更新失败！');</script>");
        }
    }
}
