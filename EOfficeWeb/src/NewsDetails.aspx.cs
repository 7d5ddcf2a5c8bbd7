/*
 * Shows one article with its attachments and comments, and accepts new comments. Page_Load runs on
 * every request, postbacks included. It parses the article id, bumps the read count, copies the
 * article fields into protected strings for the markup, builds one table row per attachment and
 * binds the comment list. btnSubmit_Click relies on the n and articleId values set there. It
 * stores the comment, then rebinds the list so the new entry appears.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Web.UI;
using EOffice.Web;
using EOffice.Common;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Components;



public partial class News_NewsDetails : BasePage
{
    protected string title;
    protected string content;
    protected string inDate;
    protected string readedNum;

    EOffice.EOfficeBLL.News n;
    
    int articleId;
    protected Microsoft.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.Table tabAttFile;
    protected System.Web.UI.WebControls.DataList DataList1;
    protected Microsoft.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.TextBox txtContent;
    protected System.Web.UI.WebControls.Button btnSubmit;
    protected System.Web.UI.HtmlControls.HtmlTable tabreplay;
    protected Microsoft.Web.UI.UpdatePanel UpdatePanel2;
    protected System.Web.UI.HtmlControls.HtmlTable tabComment;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        n = new EOffice.EOfficeBLL.News();
        // A missing articleid yields 0; a non-numeric value makes Convert.ToInt32 throw a
        // FormatException.
        articleId = (Request.QueryString["articleid"] != null) ? Convert.ToInt32(Request.QueryString["articleid"]) : 0;

        // The count update runs before GetNewsDetails fills n's properties, and it runs again on
        // each comment postback because Page_Load is not limited to the first request.
        n.UpdateNewsReadNum(articleId);
        n.GetNewsDetails(articleId);
        title = n.Title;
        content = n.Content;
        inDate = n.InDate;
        readedNum = n.ReadedNum;
        // The comment table shows only when IsComment is exactly 1; any other byte hides it.
        if (n.IsComment == (byte)1)
        {
            this.tabComment.Visible = true;
        }
        else
        {
            this.tabComment.Visible = false;
        }
       
         
        
        
        SqlDataReader reader = n.GetNewsAttachFile(articleId);
        try
        {
            int num = 0;
            // Rows are rebuilt on every request because table rows added in code are not kept in
            // view state.
            while (reader.Read())
            {
                num++;
                TableRow tr = new TableRow();
                TableCell td = new TableCell();
                // Size is shown by integer division: 1500 bytes gives 1KB, and anything under 1024
                // bytes shows 0KB. num numbers the links from 1.
                td.Text = "附件:&nbsp;<a href='Download.aspx?destFileName=" + Server.UrlEncode((string)reader["FileVisualPath"]) + "'><font color='red'>" + num + "、</font>" + Server.HtmlEncode((string)reader["FileName"]) + "(" + ((int)reader["FileSize"] / 1024) + "KB)</a>&nbsp;&nbsp;";

                td.HorizontalAlign = HorizontalAlign.Left;
                tr.Cells.Add(td);
                tabAttFile.Rows.Add(tr);
            }
        }
        finally
        {
            // Closing in finally releases the reader even when a column cast throws.
            reader.Close();
        }
        this.DataList1.DataSource = n.GetArticleComment(articleId);
        this.DataList1.DataBind();
       
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // GetPartUserMes fills RealName, which is recorded as the comment author.
        GetPartUserMes();
        
        string strContent=StringTools.HtmlEnc(this.txtContent.Text.Trim());
        // A positive return counts as success; zero or less shows the failure alert. Both alerts
        // use the same script key, so only one is registered per request.
        if (n.SetArticleComment(articleId, RealName, strContent) > 0)
        {
            this.txtContent.Text = "";
            this.DataList1.DataSource = n.GetArticleComment(articleId);
            this.DataList1.DataBind();
            Page.ClientScript.RegisterStartupScript(this.GetType(), "SetArticleComment", "<script>alert('提交数据成功！');</script>");
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "SetArticleComment", "<script>alert('提交数据失败');</script>");
        }
    }
}
