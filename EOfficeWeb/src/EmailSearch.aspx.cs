/*
 * Lists the current user's mail in one box, filtered by sender, receiver, title and a date range,
 * and lets the user delete, restore or permanently delete checked rows. Search criteria travel
 * only in the query string: the search button redirects back to this page with them, and Page_Load
 * reads them into fields on every request. Page_Load queries the business layer into
 * PageNavigation1, then event handlers run and may re-query after changing data, and
 * Page_LoadComplete binds the current page of results to GridView1. Every action handler sends the
 * checked rows as a comma-terminated list of MailID keys.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;

public partial class Email_EmailSearch : EOffice.Web.BasePage
{
    private int userID;
    /// <summary>
    /// Created anew in every Page_Load, so each click handler uses the instance built for the
    /// current request.
    /// </summary>
    private EOffice.EOfficeBLL.Email em;
    private string realname;
    protected string mailBox;

    /// <summary>
    /// Filter values exactly as received from the query string, null when a parameter is absent,
    /// and passed to the search unchanged.
    /// </summary>
    private string sender2;
    private string receiver;
    private string title;
    private string beginDate;
    private string endDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        realname = RealName;
        em = new EOffice.EOfficeBLL.Email();
        mailBox = (Request.QueryString["mailBox"] == null) ? "1" : Request.QueryString["mailBox"];
        sender2 = Request.QueryString["sender"];
        receiver = Request.QueryString["receiver"];
        title = Request.QueryString["title"];
        beginDate = Request.QueryString["beginDate"];
        endDate = Request.QueryString["endDate"];

        string selectBox = "";

        // Each box shows a different mix of GridView1 columns 3 and 4 and of the action buttons:
        // Button2, which restores mail through EmailComeBack, appears only in trash ("3"), where
        // btnDelete is hidden. Values other than "1", "2" or "3" leave selectBox empty and the
        // controls as declared in markup.
        switch (mailBox)
        {
            case "1":
                selectBox = "收件箱";
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[4].Visible = false;
                Button2.Visible = false;
                btnDelete.Visible = true;
                Button1.Visible = true;
                break;
            case "2":
                selectBox = "发件箱";
                GridView1.Columns[3].Visible = false;
                GridView1.Columns[4].Visible = true;
                Button2.Visible = false;
                btnDelete.Visible = true;
                Button1.Visible = true;
                break;
            case "3":
                selectBox = "废件箱";
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[4].Visible = true;
                Button2.Visible = true;
                btnDelete.Visible = false;
                Button1.Visible = true;
                break;
        }
        
        // Filling the inputs only on the first request keeps text the user typed across postbacks,
        // while the grid is re-queried on every request.
        if(!IsPostBack)
        {
            // The box is matched by display text, so selectBox must equal the item text exactly;
            // with no match FindByText returns null, IndexOf gives -1 and the selection is
            // cleared.
            ddlBox.SelectedIndex = ddlBox.Items.IndexOf(ddlBox.Items.FindByText(selectBox));
            this.txtSend.Text = sender2;
            this.txtReceiver.Text = receiver;
            this.txtTitle.Text = title;
            this.txtBeginDate.Text = beginDate;
            this.txtEndDate.Text = endDate;
        }
        // Runs on postbacks too, before any click handler, so handlers start from results for the
        // current query-string criteria.
        GvDataBind();
    }

    private void GvDataBind()
    {
        // Results are paged 16 rows at a time; GridView1 receives only the page returned by
        // GetPage in Page_LoadComplete.
        PageNavigation1.PageSize = 16;
        PageNavigation1.DataSource = em.GetEmailMesBySearch(userID, mailBox, sender2, receiver, title, beginDate, endDate);
    }

    /// <summary>
    /// LoadComplete fires after postback event handlers, so mail deleted or restored by a handler
    /// that called GvDataBind is already absent from the data bound here.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Setting DataKeyNames before binding makes DataKeys[i] hold each row's MailID for the
        // handlers on the next postback.
        GridView1.DataKeyNames = new string[] { "MailID" };
        GridView1.DataSource = PageNavigation1.GetPage();
        GridView1.DataBind();
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Values come from the controls rather than the fields because the user may have edited
        // them since the page was rendered.
        string mailBox = ddlBox.SelectedItem.Value;
        string senderText = this.txtSend.Text.Trim();
        string receiver = this.txtReceiver.Text.Trim();
        string title = this.txtTitle.Text.Trim();
        string beginDate = this.txtBeginDate.Text;
        string endDate = this.txtEndDate.Text;
        // The order check runs only when both dates are filled; a single date is passed on
        // unchecked.
        if (!string.IsNullOrEmpty(beginDate) && !string.IsNullOrEmpty(endDate))
        {
            if (Convert.ToDateTime(beginDate) > Convert.ToDateTime(endDate))
            {
               ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
               return;
            }
        }
        // Redirecting puts the criteria in the URL so Page_Load, paging and later postbacks all
        // reuse them; each value is URL-encoded so an & or = typed in a title cannot split the
        // parameters.
        Response.Redirect("EmailSearch.aspx?mailBox=" + Server.UrlEncode(mailBox) + "&sender=" + Server.UrlEncode(senderText) + "&receiver=" + Server.UrlEncode(receiver) + "&title=" + Server.UrlEncode(title) + "&beginDate=" + Server.UrlEncode(beginDate) + "&endDate=" + Server.UrlEncode(endDate));
    }

    /// <summary>
    /// Maps a priority code to display text: "1" gives 重要, "2" gives 特别重要 in red markup, and any
    /// other value, null included, gives 一般.
    /// </summary>
    protected string RetStr(string str)
    {
        switch (str)
        {
            case "1":
                return "重要";
            case "2":
                return "<font color ='red'>特别重要</font>";
        }
        return "一般";
    }
    /// <summary>
    /// Rows and DataKeys here are those restored for the page the user saw, because rebinding
    /// happens later in Page_LoadComplete, so row index i matches DataKeys index i. With MailIDs 12
    /// and 15 checked the list becomes "12,15,".
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow gr = GridView1.Rows[i];
            bool isSelect = ((CheckBox)gr.FindControl("chkSelect")).Checked;
            if (isSelect)
            {
                sb.Append(this.GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string ids = sb.ToString();
        if (string.IsNullOrEmpty(ids))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
        }
        else
        {
            // The box code goes along with the IDs; GvDataBind then re-queries so the grid bound
            // in Page_LoadComplete reflects the change.
            em.DelEmail(ids, mailBox);
            GvDataBind();
        }

    }
    /// <summary>
    /// Same selection scan as btnDelete_Click, but the IDs go to EmailComeBack with the user's real
    /// name.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow gr = GridView1.Rows[i];
            bool isSelect = ((CheckBox)gr.FindControl("chkSelect")).Checked;
            if (isSelect)
            {
                sb.Append(this.GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string ids = sb.ToString();
        if (string.IsNullOrEmpty(ids))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
        }
        else
        {
            em.EmailComeBack(ids, realname);
            GvDataBind();
        }
    }
    /// <summary>
    /// Same selection scan again, sending the IDs to DelEmailComplete with the user's real name;
    /// this button is visible in all three boxes.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow gr = GridView1.Rows[i];
            bool isSelect = ((CheckBox)gr.FindControl("chkSelect")).Checked;
            if (isSelect)
            {
                sb.Append(this.GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string ids = sb.ToString();
        if (string.IsNullOrEmpty(ids))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
        }
        else
        {
            em.DelEmailComplete(ids, realname);
            GvDataBind();
        }
    }
}
