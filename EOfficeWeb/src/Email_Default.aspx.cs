/*
 * Shows one mail folder of the signed-in user, chosen by FolderType, with folder-specific tab
 * images, columns, buttons and counts. Page_Load sets the paging control's source, and
 * Page_LoadComplete binds the grid from its current page. Handlers that change mail therefore only
 * need to refresh that source. The three action buttons collect the MailIDs of checked rows as a
 * comma-terminated list and pass it to the matching Email method.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Web;

public partial class Email_Default : BasePage
{
    protected string img1;
    protected string img2;
    protected string img3;
    protected string folderType;
    private string units;
    private string realname;
    private int userID;
    private Email em;

    #region 页面加载事件
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing FolderType opens folder "1".
        folderType = Request.QueryString["FolderType"] != null ? Request.QueryString["FolderType"] : "1";
        em = new Email();
        GetPartUserMes();
        units = Units;
        realname = RealName;
        userID = UserID;
        #region 设置各个页面视图
        // The gif with suffix 2 marks the selected tab. View "3" is the only one without a delete
        // button and with the Button2 retrieve action, and it shows no count.
        switch (folderType)
        {
            case "1":
                img1 = "maillistbutton2.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton1.gif";
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[4].Visible = false;
                Button2.Visible = false;
                btnDelete.Visible = true;
                Button1.Visible = true;
                // The second argument splits the folder into two counts. The 0 count is shown as
                // unread and the sum as the total, so 3 unread and 5 others display as "未读3封/共8封".
                int count1 = em.GetEmailCount(userID, 1, "1");
                int count2 = em.GetEmailCount(userID, 0, "1");
                int countall = count1 + count2;
                Literal1.Text = "未读<font color='red'>" + count2 + "</font>封/共<font color='red'>" + countall + "</font>封";
                break;
            case "2":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton2.gif";
                img3 = "maillistbutton1.gif";
                GridView1.Columns[3].Visible = false;
                GridView1.Columns[4].Visible = true;
                Button2.Visible = false;
                btnDelete.Visible = true;
                Button1.Visible = true;
                int count21 = em.GetEmailCount(userID, 1, "2");
                int count22 = em.GetEmailCount(userID, 0, "2");
                int countall2 = count21 + count22;
                Literal1.Text = "未读<font color='red'>" + count22 + "</font>封/共<font color='red'>" + countall2 + "</font>封";
                break;
            case "3":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton2.gif";
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[4].Visible = true;
                Button2.Visible = true;
                btnDelete.Visible = false;
                Button1.Visible = true;
                break;
            // Any other value gets the folder 1 layout but no count, and the list is still loaded
            // with that value.
            default:
                img1 = "maillistbutton2.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton1.gif";
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[4].Visible = false;
                Button2.Visible = false;
                btnDelete.Visible = true;
                Button1.Visible = true;
                break;
        }
        #endregion
        GvDataBind();
    }
    #endregion

    #region 绑定GridView
    private void GvDataBind()
    {
        PageNavigation1.PageSize = 16;
        PageNavigation1.DataSource = em.GetEmailList(userID, folderType);
    }
    /// <summary>
    /// LoadComplete runs after postback event handlers, so the grid shows data refreshed by a
    /// delete, retrieve or permanent delete in the same request. DataKeyNames is set before binding
    /// so that DataKeys holds each row's MailID for the next postback.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        GridView1.DataKeyNames = new[] { "MailID" };
        GridView1.DataSource = PageNavigation1.GetPage();
        GridView1.DataBind();
    }
    #endregion

    #region 删除邮件操作
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        StringBuilder mIDs = new StringBuilder();
        // Row index i matches DataKeys[i] because both come from the same binding.
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow row = GridView1.Rows[i];
            bool isChecked = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (isChecked)
            {
                mIDs.Append(GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string idstr = mIDs.ToString();
        // If nothing is checked, the user gets an alert and no call is made.
        if (String.IsNullOrEmpty(idstr))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
            return;
        }
        else
        {
            // The folder value is passed along, so the same handler serves every folder view.
            em.DelEmail(idstr, folderType);
            GvDataBind();
        }
    }
    #endregion 

    #region 取回邮件操作
    protected void Button2_Click(object sender, EventArgs e)
    {
        StringBuilder mIDs = new StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow row = GridView1.Rows[i];
            bool isChecked = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (isChecked)
            {
                mIDs.Append(GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string idstr = mIDs.ToString();
        if (String.IsNullOrEmpty(idstr))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
            return;
        }
        else
        {
            // Retrieval passes the user's real name rather than the user ID.
            em.EmailComeBack(idstr, realname);
            GvDataBind();
        }
    }
    #endregion

    #region 彻底删除操作
    protected void Button1_Click1(object sender, EventArgs e)
    {
        StringBuilder mIDs = new StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow row = GridView1.Rows[i];
            bool isChecked = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (isChecked)
            {
                mIDs.Append(GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string idstr = mIDs.ToString();
        if (String.IsNullOrEmpty(idstr))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
            return;
        }
        else
        {
            // Permanent delete is also keyed by real name and is offered in every folder.
            em.DelEmailComplete(idstr, realname);
            GvDataBind();
        }
    }
    #endregion

    #region 紧急程度判断方法
    /// <summary>
    /// Maps an importance code to a label: "1" is important, "2" is very important in red, and
    /// anything else, including null, is normal.
    /// </summary>
    protected string RetStr(string str)
    {
        string rts;
        switch (str)
        {
            case "1":
                rts = "重要";
                break;
            case "2":
                rts = "<font color ='red'>特别重要</font>";
                break;
            default:
                rts = "一般";
                break;
        }
        return rts;
    }
    #endregion

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmailSearch.aspx");
    }
}
