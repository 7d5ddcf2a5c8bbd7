/*
 * Lets a user edit one of their own external mail accounts, chosen by the autoid query value.
 * Every request first loads the user's account list and redirects back to the list page unless
 * that id is in it. Only the first, non-postback request fills the form from the stored record.
 * Submitting checks the address, servers and ports, compares the entered current password with the
 * decrypted stored one, requires a matching new password, and saves everything with the new
 * password DES-encrypted. Each failure or success is reported through a startup alert script.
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
using EOffice.Web;

public partial class Email_ExtEmail_UpdateEmailList : BasePage
{
    /// <summary>
    /// Record id taken from the query string on every request; the save handler uses it to reload
    /// and update the record.
    /// </summary>
    int autoID;
    /// <summary>
    /// Business object created fresh in each Page_Load, so the save handler must reload the record
    /// before reading its values.
    /// </summary>
    Email em;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing autoid gives 0, while non-numeric text makes Convert.ToInt32 throw.
        autoID = Convert.ToInt32(Request.QueryString["autoid"]);
        em = new Email();
        GetPartUserMes();
        if (em.GetEmailExtListTableByUserID(UserID).Select("AutoID=" + autoID).Length == 0) Response.Redirect("EmailListExt.aspx");//只能修改自己的帐户
        if (!IsPostBack)
        {
            // Loads the record into em's properties, which the lines below copy into the form.
            em.GetEmailExtListByAutoID(autoID);
            txtEmailName.Text = em.EmailName;
            txtpop.Text = em.Popserver;
            txtsmtp.Text = em.SmtpServer;
            txtPopPort.Text = em.PopPort.ToString();
            txtSmtpPort.Text = em.SmtpPort.ToString();
            txtSender.Text = em.SenderName;
            txtPwd.Text = em.Password;

            // Login type "1" selects the user-name option, and any other value falls back to the
            // host-name option; the save handler writes "1" or "0" back.
            switch (em.LoginType)
            {
                case "1":
                    rbUserName.Checked = true;
                    break;
                default:
                    rbHostName.Checked = true;
                    break;

            }

            switch (em.IsDel)
            {
                case 1:
                    cbIsDel.Checked = true;
                    break;
                default:
                    cbIsDel.Checked = false;
                    break;
            }

        }


    }
    protected void btnsubmint_click(object sender, EventArgs e)
    {
        string strEmailName = txtEmailName.Text.Trim();
        string strpop = txtpop.Text.Trim();
        string strsmtp = txtsmtp.Text.Trim();
        string strPopPort = txtPopPort.Text.Trim();
        string strSmtpPort = txtSmtpPort.Text.Trim();
        string strSender = txtSender.Text.Trim();
        // An empty sender name falls back to the email address.
        if(string.IsNullOrEmpty(strSender)){
            strSender = strEmailName;
        }
        string loginType = "";
        if (rbUserName.Checked)
        {
            loginType = "1";

        }
        else
        {
            loginType = "0";
        }

        byte isdel;
        if (cbIsDel.Checked)
        {
            isdel = 1;
        }
        else
        {
            isdel = 0;
        }
        string password = txtPwd.Text.Trim();
        EOffice.Components.RegTools r = new EOffice.Components.RegTools();

        // Checks run in order and stop at the first failure, so only one alert shows per submit.
        if (!r.isEmail(strEmailName))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('不是有效的电子邮件！');</script>");
            return;
        }
        if (string.IsNullOrEmpty(strpop))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('接收邮件服务器不能为空！');</script>");
            return;
        }
        if (string.IsNullOrEmpty(strsmtp))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('发送邮件服务器不能为空！');</script>");
            return;
        }
        if (!r.isNum(strPopPort) || !r.isNum(strSmtpPort) )
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('不是有效的端口号！');</script>");
            return;
        }


        // Looks up the stored password by the saved email name, not by the one typed in the form,
        // and reads the first row's Password.
        em.GetEmailExtListByAutoID(autoID);
        DataSet ds = em.GetEmailListByEmailName (em.EmailName);
        string oldPassword = EOffice.Components.Utility.DecryptDES(ds.Tables[0].Rows[0]["Password"].ToString(), EOffice.Components.Utility.DesKey);
        // The current password field must match the decrypted stored value exactly, with case
        // counted.
        if (string.Compare(txtPwd.Text.Trim(), oldPassword) != 0)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('原密码错误！');</script>");
            return;
        }
        if (string.IsNullOrEmpty(txtNewPwd.Text.Trim()))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('新密码不能为空！');</script>");
            return;
        }

        if (string.Compare(txtNewPwd.Text.Trim(), txtCompareNewPwd.Text.Trim()) != 0)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('新密码不一致！');</script>");
            return;
        }
        // The new password is encrypted with the same key used to decrypt the stored one above.
        string newPassword = EOffice.Components.Utility.EncryptDES(txtNewPwd.Text.Trim(), EOffice.Components.Utility.DesKey);
        // The ports passed the isNum check earlier. A return greater than zero means the update
        // took effect and counts as success.
        if (em.UpdateEmailExtListByAutoID(autoID, strEmailName, strpop, strsmtp, loginType, newPassword, Convert.ToInt32(strPopPort), Convert.ToInt32(strSmtpPort), strSender, isdel) > 0)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('帐户更新成功！');</script>");
            txtEmailName.Text = "";
            txtpop.Text = "";
            txtsmtp.Text = "";
            txtPwd.Text = "";
            txtSender.Text = "";
            // Resets the login option to its default after the form is cleared.
            rbUserName.Checked = true;
        }


    }

    /// <summary>
    /// Returns to the account list without saving.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmailListExt.aspx");
    }
}
