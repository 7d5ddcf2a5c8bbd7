/*
 * Shows one external email to its owner. The message is loaded by the mailid query value, and any
 * user whose UserID differs from the message's owner is redirected. Otherwise the fields are
 * shown, HTML-encoded where labels render them, the message is marked read and attachment download
 * links are listed. The return button goes back to the folder kept in session.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using EOffice;
using EOffice.Common;
using EOffice.Components;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;

public partial class Email_ExtEmail_ReadMail : EOffice.Web.BasePage
{
    protected int mailID;
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing mailid gives 0, and a non-numeric value makes int.Parse throw.
        mailID = Request.QueryString["mailid"] != null ? int.Parse(Request.QueryString["mailid"]) : 0;
        EOffice.EOfficeBLL.Email em = new EOffice.EOfficeBLL.Email();

        em.GetEmailExtDetails(mailID);
        GetPartUserMes();
        // The owner check comes before display and the read update, so another user's message is
        // neither shown nor marked read.
        if (em.UserIDExt != UserID) Response.Redirect("Default.aspx");
        lblSenderName.Text = Server.HtmlEncode(em.SenderExt);
        lblReceiverStr.Text = Server.HtmlEncode(em.ReceiverExt);
        lbSender.Text = Server.HtmlEncode(em.FromWhereExt);
        lblSubject.Text = Server.HtmlEncode(em.SubjectExt);
        lblSendDate.Text = em.SendDateExt.ToString();
        TextBox1.Text = em.BodyExt;
        em.UpdateEmailExtReadFlag(mailID);


        using (SqlDataReader dr = em.GetEmailExtAttachFile(mailID))
        {
            int i = 0;
            while (dr.Read())
            {
                i++;
                // The size is divided as integers, so 3000 bytes shows as 2KB and anything under
                // 1024 bytes shows 0KB.
                lblAttachFile.Text = lblAttachFile.Text + "<a href='Download.aspx?destFileName=" + Server.UrlEncode((string)dr["FileVisualPath"]) + "'><font color='red'>" + i.ToString() + "、</font>" + Server.HtmlEncode((string)dr["FileName"]) + "(" + ((int)dr["FileSize"] / 1024).ToString() + "KB)</a>&nbsp;&nbsp;";
            }
        }
    }
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        string folderType = (string)Session["folderType"];
        // Once the key is removed, a second click redirects with an empty FolderType.
        Session.Remove("folderType");
        Response.Redirect("Default.aspx?FolderType="+folderType);
    }
}
