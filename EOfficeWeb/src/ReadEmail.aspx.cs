/*
 * Shows one mail to its sender or receiver, marks it read when the receiver opens it, and lists
 * its attachments as download links. Page_Load loads the mail into em by ID on every request, and
 * the delete buttons reuse that object and the box code from the query string before returning to
 * the box listing.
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

public partial class Email_ReadEmail : EOffice.Web.BasePage
{
  
    protected int mailID;
    private string fromWhere;
    private string folderType;
    private EOffice.EOfficeBLL.Email em;
    private string realName;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing mailid gives 0, and fromWhere defaults to "No", which sends the return button
        // to the mail list.
        mailID = (Request.QueryString["mailid"] != null) ? int.Parse(Request.QueryString["mailid"]) : 0;
        fromWhere = (Request.QueryString["sel"] != null) ? Request.QueryString["sel"] : "No";
        folderType = Request.QueryString["folderType"];
        GetPartUserMes();
        realName = RealName;
        // Box codes "1" and "2" show both delete buttons, "3" only the permanent delete; other
        // values leave them as declared.
        switch (folderType)
        {
            case "1":
                btnDelete.Visible = true;
                btnDelComplete.Visible = true;
                break;
            case "2":
                btnDelete.Visible = true;
                btnDelComplete.Visible = true;
                break;
            case "3":
                btnDelete.Visible = false;
                btnDelComplete.Visible = true;
                break;
        }
        em = new EOffice.EOfficeBLL.Email();
        em.GetEmailDetails(mailID);
        // Only a viewer whose real name equals the stored sender or receiver continues;
        // Response.Redirect ends the response, so nothing below runs for anyone else.
        if (string.Compare(em.Sender, realName) != 0 && string.Compare(em.Receiver, realName) != 0)
        {
            Response.Redirect("Default.aspx");
        }
        lblSenderName.Text = Server.HtmlEncode(em.Sender);
        lblReceiverStr.Text = Server.HtmlEncode(em.ReceiverStr);
        lblSubject.Text = Server.HtmlEncode(em.Subject);
        lblSendDate.Text = Server.HtmlEncode(em.SendDate);
        // The body is fully HTML-encoded and then only the encoded <br/> tags are turned back into
        // markup, so stored line breaks render while any other tag shows as text.
        lblBody.Text = Server.HtmlEncode(em.Body).Replace("&lt;br/&gt;", "<br/>");
        GetPartUserMes();
        // Only the receiver's view sets the read flag; a sender opening their own mail leaves it
        // unchanged.
        if (string.Compare(em.Receiver, RealName) == 0)
        {
            em.UpdateReadFlag(mailID);
        }
        SqlDataReader reader = em.GetEmailAttachFile(mailID);
        try
        {
            int i = 0;
            while(reader.Read())
            {
                i++;
                // Links are numbered from 1 and sizes use integer division, so 2500 bytes shows as
                // 2KB and anything under 1024 bytes as 0KB; the path is URL-encoded and the name
                // HTML-encoded.
                lblAttachFile.Text = lblAttachFile.Text + "<a href='Download.aspx?destFileName=" + Server.UrlEncode((string)reader["FileVisualPath"])
                    +"'><font color='red'>" + i.ToString() + "、</font>" + Server.HtmlEncode((string)reader["FileName"]) + "(" + (((int)reader["FileSize"]) / 1024 ).ToString() + "KB)</a>&nbsp;&nbsp;";
            }
        }
        finally
        {               
            // Closing in finally releases the reader even when building a link throws.
            reader.Close();    
        }
    }
    /// <summary>
    /// Returns to the desktop when the page was opened with sel=desktop, otherwise to the list for
    /// the same box.
    /// </summary>
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        if (fromWhere == "desktop")
        {
            Response.Redirect("../Desktop.aspx");
        }
        else
        {
            Response.Redirect("Default.aspx?FolderType=" + folderType);
            Session.Remove("folderType");
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // The trailing comma matches the ID list format the listing page builds from checked
            // rows.
            em.DelEmail(mailID + ",", folderType );
            Response.Redirect("Default.aspx?FolderType=" + folderType);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "mailmsg", "<script>alert('删除邮件失败！');</script>");
        }
    }
    protected void btnDelComplete_Click(object sender, EventArgs e)
    {
        try
        {
            // Permanent deletion is keyed on the user's real name, as in the listing page's
            // Button1 handler.
            em.DelEmailComplete(mailID + ",", realName);
            Response.Redirect("Default.aspx?FolderType=" + folderType);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "mailmsg", "<script>alert('彻底删除邮件失败！');</script>");
        }
    }
}
