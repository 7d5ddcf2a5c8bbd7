/*
 * Lets a signed-in user register an external mail account with its address, incoming and outgoing
 * servers and ports, login type, password and sender name. Page_Load fills the user fields from
 * the base page and creates the Email business object on every request, and the submit handler
 * relies on both. Input is checked in a fixed order, and the first failing check shows one alert
 * without saving anything. When all checks pass, AddEmailExtList stores the account and its return
 * value picks the message shown.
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

public partial class Email_ExtEmail_NewEmailList : EOffice.Web.BasePage
{
    /// <summary>
    /// Rebuilt in Page_Load on each request, since the page object does not survive between
    /// postbacks.
    /// </summary>
    EOffice.EOfficeBLL.Email em;
    int userID;
    string realName;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Called before UserID and RealName are read, because the next two lines take them from
        // the base page.
        GetPartUserMes();
        userID = UserID;
        realName = RealName;
        em = new EOffice.EOfficeBLL.Email();
    }
    protected void btnsubmint_click(object sender, EventArgs e)
    {
        string emailname = txtEmailName.Text.Trim();
        string pop = txtpop.Text.Trim();
        string smtp = txtsmtp.Text.Trim();
        string popPort = txtPopPort.Text.Trim();
        string smtpPort = txtSmtpPort.Text.Trim();
        string senderName = txtSender.Text.Trim();

        byte isdel;
        if (cbIsDel.Checked)
        {
            isdel = 1;
        }
        else
        {
            isdel = 0;
        }
        // A blank sender name falls back to the user's real name captured in Page_Load.
        if (string.IsNullOrEmpty(senderName))
        {
            senderName = realName;
        }
        string pwd = txtPwd.Text.Trim();
        string logintype = "";
        // "1" when the user-name option is checked, "0" for any other choice.
        if (rbUserName.Checked)
        {
            logintype = "1";
        }
        else
        {
            logintype = "0";

        }
        string password = txtPwd.Text.Trim();
        RegTools rt = new RegTools();
        if (!rt.isEmail(emailname))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('不是有效的电子邮件！');</script>");
        }
        else if (string.IsNullOrEmpty(pop))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('接收邮件服务器不能为空！');</script>");
        }
        else if (string.IsNullOrEmpty(smtp))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('发送邮件服务器不能为空！');</script>");
        }
        else if (string.IsNullOrEmpty(pwd))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件密码不能为空！');</script>");
        }
        else if (string.Compare(txtPwd.Text.Trim(), txtComparePwd.Text.Trim()) != 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件密码不一致！');</script>");
        }
        else if (!rt.isNum(popPort) || !rt.isNum(smtpPort))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('不是有效的端口号！');</script>");
        }
        else
        {
            // Ports are converted only after isNum has accepted both strings, and a positive
            // result means the account was saved.
            int i = em.AddEmailExtList(userID, emailname, pop, smtp, logintype, password, Convert.ToInt32(popPort), Convert.ToInt32(smtpPort), senderName, isdel);
            if (i > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('添加帐户成功！');</script>");
                // Clears the form for another entry, while the port boxes and the confirmation box
                // keep their text.
                txtEmailName.Text = "";
                txtpop.Text = "";
                txtsmtp.Text = "";
                txtPwd.Text = "";
                txtSender.Text = "";
                rbUserName.Checked = true;
            }
            else
            {
                // -100 marks an address already on the list, and zero or any other negative value
                // is reported as a general failure.
                if (i == -100)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮箱重复！');</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('添加帐户失败！');</script>");
                }
            }
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmailListExt.aspx");
    }
    protected void TextBox1_TextChanged(object sender, EventArgs e)
    {

    }
}
