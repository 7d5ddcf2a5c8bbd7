/*
 * Composes, sends and records outgoing mail for a user's external mailbox, and can prefill a reply
 * or a forward from a stored mail. Attachments are kept in a list held in Session["upattlist"].
 * Page_Load seeds that list on first load, ReplySet or ForwardSet fill the form, btnUpload_Click
 * and btnDelAttFile_Click change the list, and BindAttList copies it into listUp in the same
 * order. btnSendMail_Click sends through the SMTP server stored for the chosen mailbox, then saves
 * the mail and copies each attachment into the user's AttachFiles folder. Every handler that reads
 * Session["upattlist"] depends on Page_Load having stored a list there on an earlier request.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using jmail;
using Brettle.Web.NeatUpload;
using System.IO;
using System.Web.Profile;
using EOffice;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Common;
using EOffice.AccountsBLL;

public partial class Email_ExtEmail_Compose : EOffice.Web.BasePage
{

    int userID;
    Email em;
    string nickName;
    string realName;
    public int mailID;
    /// <summary>
    /// This field starts empty on every request. Only the list stored into Session on first load
    /// survives postbacks, so the handlers read Session rather than this field.
    /// </summary>
    protected System.Collections.ArrayList upattlist = new ArrayList();
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected new System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        this.GetPartUserMes();
        userID = this.UserID;
        realName = this.RealName;
        nickName = this.Context.User.Identity.Name;
        // A missing mailID gives 0, and a non-numeric value makes Convert.ToInt32 throw.
        mailID = Request.QueryString["mailID"] == null ? 0 : Convert.ToInt32(Request.QueryString["mailID"].ToString());
        em = new EOffice.EOfficeBLL.Email();
        if (!IsPostBack)
        {
            ddlEmailListBd(userID);
            // The list is stored before ForwardSet runs, so attachments that ForwardSet adds to
            // upattlist go into this same session list, and BindAttList, which reads Session,
            // shows them.
            Session["upattlist"] = upattlist;
            //绑定引用的邮件字段
            if (Request.QueryString["Action"] != null)
            {
                // Request.QueryString keys match without regard to case, so "Action" and "action"
                // name the same parameter: 1 prefills a reply and 2 a forward.
                if (Request.QueryString["action"] == "1") ReplySet();
                if (Request.QueryString["action"] == "2") ForwardSet();
            }
        }

    }

    private void ReplySet()
    {
        em.GetEmailExtDetails(mailID);
        // Anyone who does not own the mail is sent back to Default.aspx, which ends this response
        // before the form is filled.
        if (em.UserIDExt != userID) Response.Redirect("Default.aspx");
        // Prefixing "<br/>" before the replace turns every line into a quoted line: "hi<br/>bye"
        // becomes "\r\n>hi\r\n>bye".
        string strBody = "<br/>" + em.BodyExt;
        strBody = strBody.Replace("<br/>", "\r\n>");
        this.txtSubject.Text = "回:" + em.SubjectExt;
        this.txtSendTo.Text = em.FromWhereExt;
        this.txtBody.Text = em.SenderExt + "你好!\n\n";
        this.txtBody.Text += "=======" + em.SenderExt + "你在来信中写道:=======\n\n";
        this.txtBody.Text += strBody;
    }

    private void ForwardSet()
    {
        em.GetEmailExtDetails(mailID);
        if (em.UserIDExt != userID) Response.Redirect("Default.aspx");
        string strBody = "<br/>" + em.BodyExt;
        strBody = strBody.Replace("<br/>", "\r\n>");
        this.txtSubject.Text = "转:" + em.SubjectExt;
        this.txtBody.Text = "你好!\n\n";
        this.txtBody.Text += "=======下面是转发邮件=======\n";
        this.txtBody.Text += "原邮件发件人姓名:" + em.SenderExt + "\n";
        this.txtBody.Text += strBody;
        // Copies the stored attachment rows into the session list so the forward resends the same
        // files. Their FileVisualPath still points at the files stored for the original mail.
        using (SqlDataReader dr = em.GetEmailExtAttachFile(mailID))
        {
            while (dr.Read())
            {
                MailAttachFile attfile = new MailAttachFile();
                attfile.FileSize = (int)dr["FileSize"];
                attfile.FileName = (string)dr["FileName"];
                attfile.FileAuthor = (string)dr["FileAuthor"];
                attfile.FileVisualPath = (string)dr["FileVisualPath"];
                upattlist.Add(attfile);
            }
            BindAttList();
        }
    }
    protected void btnSendMail_Click(object sender, EventArgs e)
    {

        string sendTo = this.txtSendTo.Text.Trim();
        string subject = this.txtSubject.Text;
        string body = this.txtBody.Text;
        string fromWhere = this.ddlEmailList.Text;
        RegTools rembl = new RegTools();
        // Only one recipient is accepted, and the whole trimmed text must pass isEmail.
        if (!rembl.isEmail(sendTo))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('电子邮件格式不对！')</script>");
            return;
        }

        //取变量值
        DataSet ds = em.GetEmailListByEmailName(fromWhere);
        // Reads the first row of the settings for the chosen mailbox. The SMTP password is stored
        // DES-encrypted and is decrypted with the shared key.
        string strLoginType = ds.Tables[0].Rows[0]["LoginType"].ToString();
        string strSmtpServer = ds.Tables[0].Rows[0]["SmtpServer"].ToString();
        string strPassWord = EOffice.Components.Utility.DecryptDES(ds.Tables[0].Rows[0]["Password"].ToString(), EOffice.Components.Utility.DesKey);
        string strSender = ds.Tables[0].Rows[0]["Sender"].ToString();

        User usr = new User();
        string strName = usr.GetRealNameByUserID(userID);//取得ID代表的真实姓名
        string strUserName = "";
        switch (strLoginType)
        {
            case "1":
                strUserName = fromWhere.Substring(0, fromWhere.IndexOf("@"));
                break;
            default:
                strUserName = fromWhere;
                break;
        }

        //组装Email
        MessageClass jmail = new MessageClass();
        jmail.Charset = "GB2312";
        jmail.Encoding = "BASE64";
        jmail.ISOEncodeHeaders = false;
        jmail.Priority = Convert.ToByte(1);

        jmail.From = fromWhere;
        jmail.FromName = strSender;
        jmail.Subject = subject;
        jmail.MailServerUserName = strUserName;
        jmail.MailServerPassWord = strPassWord;
        jmail.Body = body;
        jmail.AddRecipient(sendTo, "", "");
        ArrayList at = new ArrayList();
        //获得附件
        ArrayList rlist = (ArrayList)Session["upattlist"];

        foreach (MailAttachFile list in rlist)
        {
            // Attachment paths are relative to the page folder, so the disk path is the mapped
            // page directory plus FileVisualPath.
            string sourceFile = Server.MapPath(".") + "\\" + list.FileVisualPath;
            jmail.AddAttachment(sourceFile, true, null);
        }
        try
        {

            // Only a true result stores the mail. A false return shows no message and leaves the
            // form and the attachments as they are.
            if (jmail.Send(strSmtpServer, false))//同步发送
            {
                //写附件

                em.UserIDExt = userID;
                // MailTypeExt 1 marks this stored copy as sent mail, while the receive loops on
                // the other pages write 0.
                em.MailTypeExt = 1;
                em.ReceiverExt = sendTo;
                em.SubjectExt = subject;
                em.SenderExt = strSender;
                em.FromWhereExt = fromWhere;
                em.BodyExt = body;
                em.MailSizeExt = EOffice.Components.StringTools.StringTrueLength(body);
                em.SendDateExt = DateTime.Now;
                //插入Email并去取ID
                int newAppID = em.EmailExtInsert();
                foreach (MailAttachFile fsrc in rlist)
                {
                    Random rd = new Random();
                    int rnd = rd.Next(100000000);
                    string strRnd = rnd.ToString();
                    // Each attachment gets its own folder, named by a random number from 0 to
                    // 99,999,999, under the user's AttachFiles folder, so two files with the same
                    // name do not collide.
                    string strFloderNew = Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + strRnd;
                    Directory.CreateDirectory(strFloderNew);//创建随机目录
                    string sourceFile = Server.MapPath(".") + "\\" + fsrc.FileVisualPath;
                    string destFile = Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + strRnd + "\\" + fsrc.FileName;

                    File.Copy(sourceFile, destFile, true);
                    // The list item is changed in place before it is recorded, so the attachment
                    // row stores the path of the new copy, not the temporary one.
                    fsrc.FileVisualPath = "\\AttachFiles\\" + nickName + "\\" + strRnd + "\\" + fsrc.FileName;
                    em.AttExtSend(newAppID, fsrc);
                }
                //解决邮件刷新问题

                this.txtSendTo.Text = "";
                this.txtSubject.Text = "";
                this.txtBody.Text = "";
                this.listUp.Items.Clear();
                // Clearing the session list empties the attachments for the next message composed
                // in this session.
                rlist.Clear();
                this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件发送成功！');</script>");


            }

        }
        catch
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('发送失败，请检查邮件服务器的设置！');</script>");
            return;
        }
        finally
        {
            jmail = null;
        }
    }
    private void ddlEmailListBd(int userID)
    {
        DataTable dt = em.GetEmailExtListTableByUserID(userID);
        this.ddlEmailList.DataTextField = "EmailName";
        this.ddlEmailList.DataSource = dt;
        this.ddlEmailList.DataBind();
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {

        Random rd = new Random();
        int rnd = rd.Next(100000000);
        string strRnd = rnd.ToString();
        ArrayList rlist = (ArrayList)Session["upattlist"];
        string strFileName = "";
        string strSize;
        try
        {
            //创建和邮件发件人同名的目录
            if (!Directory.Exists(Server.MapPath(".") + "\\AttachFiles\\tmp"))
                Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp");
            // Each upload goes into its own folder under AttachFiles\tmp, named by the random
            // number followed by the user name. It stays there until sending copies it.
            Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + strRnd + nickName);
            int fileSize = Convert.ToInt32(FileAttach.ContentLength);
            if (fileSize > 0)
            {
                // Sizes are in bytes: 9,999,999 passes and 10,000,000 or more is refused. A size
                // of 0, meaning an empty or missing file, asks the user to choose a file.
                if (fileSize < 10000000)
                {
                    strFileName = Path.GetFileName(FileAttach.FileName);
                    MailAttachFile att = new MailAttachFile();
                    att.FileSize = fileSize;
                    att.FileName = strFileName;
                    att.FileAuthor = realName;
                    att.FileVisualPath = "\\AttachFiles\\tmp\\" + strRnd + nickName + "\\" + strFileName;
                    // MoveTo with Overwrite replaces any file of the same name in that folder.
                    FileAttach.MoveTo(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + strRnd + nickName + "\\" + strFileName, MoveToOptions.Overwrite);
                    rlist.Add(att);
                }
                else
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('附件不能大于10M！');</script>");
                    return;
                }
            }
            else
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
                return;
            }
            Session["upattlist"] = rlist;
            BindAttList();
        }
        catch (System.Exception x)
        {
            // Any failure is only logged, and the user sees no alert.
            Error err = new Error();
            err.Log(x.ToString());
        }
    }
    private void BindAttList()
    {
        listUp.Items.Clear();
        // Item values are 1-based positions, and items are added in list order, which
        // btnDelAttFile_Click relies on.
        int i = 0;
        ArrayList rlist = (ArrayList)Session["upattlist"];
        foreach (MailAttachFile att in rlist)
        {
            i++;
            listUp.Items.Add(new ListItem(att.FileName.ToString(), i.ToString()));
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Default.aspx?FolderType=1");
    }
    protected void btnDelAttFile_Click(object sender, EventArgs e)
    {

        ArrayList rlist = (ArrayList)Session["upattlist"];
        // Walks backwards so that RemoveAt on a higher index does not shift the ones still to be
        // checked. listUp index i and rlist index i name the same attachment because BindAttList
        // fills listUp in list order.
        for (int i = listUp.Items.Count - 1; i >= 0; i--)
        {
            if (listUp.Items[i].Selected == true)
            {
                listUp.Items.RemoveAt(i);
                rlist.RemoveAt(i);
            }
        }
        Session["upattlist"] = rlist;
    }
}
