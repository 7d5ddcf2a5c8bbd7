/*
 * Lets the signed-in user write internal mail, optionally prefilled from the query string as a
 * reply, a forward or a message to a chosen receiver. Uploaded files are stored under AttachFiles
 * and recorded as the user's temporary attachment rows, which are rebound after each change and
 * passed on when the mail is sent. Sending goes through SendMail, which sets mailSent. Only after
 * that do the send buttons add in-site notices and phone texts for each receiver ID. Receiver
 * names and IDs travel as comma-terminated lists such as "5,7,".
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.AccountsBLL;
using System.Text.RegularExpressions;
using System.Text;
using Brettle.Web.NeatUpload;
using System.IO;
using System.Net.Mail;
using System.Threading;
using EOffice.Web;
using VBSDK;

public partial class Email_Compose : BasePage
{
    protected string realName;//真实姓名
    private string nickName;//登录名
    private int userID;//当前登录人ID
    public int mailID;
    public String action;
    private Email em;
    private EOfficer er;
    /// <summary>
    /// Comma-terminated name and ID lists for the receiver fields. They are filled from the source
    /// mail, from the query string, or from the posted txtSendTo and txtSendToUnits values after an
    /// upload.
    /// </summary>
    public String SendToUnits = "";
    public String SendToRealName = "";
    private String units;
    /// <summary>
    /// Stays false unless SendMail reaches the end of its try block, so callers skip notices after
    /// a failed or rejected send.
    /// </summary>
    private bool mailSent;
    protected ArrayList upattlist = new ArrayList();

    #region 页面加载事件
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        realName = RealName;
        userID = UserID;
        units = Units;
        nickName = Context.User.Identity.Name;
        em = new Email();
        er = new EOfficer();
        mailID = Request.QueryString["mailID"] == null ? 0 : Convert.ToInt32(Request.QueryString["mailID"].ToString());
        // Prefilling happens only on first load, so postbacks keep what the user typed.
        if (!IsPostBack)
        {
            if (Request.QueryString["Action"] != null)
            {
                if (Request.QueryString["action"] == "1")//回复邮件设置
                    ReplySet();
                if (Request.QueryString["action"] == "2")//转发邮件设置
                    ForwardSet();
                if (Request.QueryString["action"] == "3")//接收人设置
                    ReceiverSet();
            }
        }
        // Each permission check compares the returned value with the flag itself. The send-to-all
        // button and the phone alert box are shown only when the user holds that flag.
        User u = new User();
        if (u.GetUserPermission(userID, (int)Enums.MailToOthers.DisplaySendAll) == (int)Enums.MailToOthers.DisplaySendAll)
        {
            btnAll.Visible = true;
        }
        else
        {
            btnAll.Visible = false;
        }
        if (u.GetUserPermission(userID, (int)Enums.MailToOthers.AllowAlertByMobilePhone) == (int)Enums.MailToOthers.AllowAlertByMobilePhone)
        {
            cbMobile.Visible = true;
            lbMobile.Visible = true;
        }
        else
        {
            cbMobile.Visible = false;
            lbMobile.Visible = false;
        }
        // Runs on every request. Handlers that change attachment rows bind again afterwards.
        bindAttFile();
    }
    #endregion

    #region 绑定附件方法
    //绑定附件
    private void bindAttFile()
    {

        dlAttFiles.DataSource = er.GetTmpAttFilesMes(userID);
        dlAttFiles.DataBind();
    }
    #endregion

    #region 回复邮件设置
    //设置回复发件人
    private void ReplySet()
    {
        //获取该邮件内容
        em.GetEmailDetails(mailID);
        // The leading "<br/>" makes the first line quoted too: a body "Hi<br/>Bye" becomes
        // "\r\n>Hi\r\n>Bye", with one ">" per original line for the plain text box.
        string linkText = "<br/>" + em.Body;
        linkText = linkText.Replace("<br/>", "\r\n>");
        txtSubject.Text = "回:" + em.Subject;
        // The original sender becomes the single receiver, in the same comma-terminated form as
        // the other lists.
        SendToRealName = em.Sender + ",";
        SendToUnits = em.SenderID + ",";
        txtBody.Text = SendToRealName + "你好!\n\n=======" + em.Sender + "你在来信中写道:=======\n\n";
        txtBody.Text += linkText;
    }
    #endregion

    #region 转发邮件设置
    //设置转发邮件
    private void ForwardSet()
    {
        //获取该邮件内容
        em.GetEmailDetails(mailID);
        string linkText = "<br/>" + em.Body;
        linkText = linkText.Replace("<br/>", "\r\n>");
        txtSubject.Text = "转:" + em.Subject;
        txtBody.Text = "你好!\n\n";
        txtBody.Text += "=======下面是转发邮件=======\n";
        txtBody.Text += "原邮件发件人姓名:" + em.Sender + "\n";
        txtBody.Text += linkText;
        // Copies each attachment of the source mail into the user's temporary attachment rows,
        // pointing at the same stored path. The reader is closed even if a row fails to convert.
        SqlDataReader dr = em.GetEmailAttachFile(mailID);
        try
        {
            while (dr.Read())
            {
                int fileSize = (int)dr["FileSize"];
                string fileName = (string)dr["FileName"];
                string fileAuthor = (string)dr["FileAuthor"];
                string fileVisualPath = (string)dr["FileVisualPath"];
                er.InsertTmpAttFilesMes(userID, fileName, fileSize, fileVisualPath, fileAuthor);
            }
        }
        finally
        {
            dr.Close();
        }

    }
    #endregion

    private void ReceiverSet()
    {
        SendToRealName = Request.QueryString["RealName"] == null ? "" : Request.QueryString["RealName"].ToString() + ",";
        SendToUnits = Request.QueryString["Units"] == null ? "" : Request.QueryString["Units"].ToString() + ",";
    }
    #region 发送邮件
    //发送邮件
    protected void btnSendMail_Click(object sender, EventArgs e)
    {
        string receiverStr = Request.Form["txtSendTo"].ToString();// 收件人真实姓名
        string receiverIDs = Request.Form["txtSendToUnits"].ToString();// 收件人ID
        SendMail(receiverStr, receiverIDs, 0);
        if (!mailSent)
            return;
        if (cbAlert.Checked)
        {
            SendMes(receiverIDs);
        }
        if (cbMobile.Checked)
        {
            SendMobileMes(receiverIDs);
        }
    }
    #endregion

    #region 上传附件
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        Random objRandom = new Random();
        // The folder name is a random number from 0 to 99,999,999, giving each upload its own
        // subfolder under AttachFiles\<login name>. Two files with the same name therefore land in
        // separate folders unless the number repeats.
        int serialNum = objRandom.Next(100000000);
        string uniqueFlag;
        uniqueFlag = serialNum.ToString();

        try
        {
            if (!System.IO.Directory.Exists(Server.MapPath(".") + "\\AttachFiles"))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles");
            }
            System.IO.Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + uniqueFlag);
            int fileSize = 0;
            string visitUrl = null;
            string uploadPerson = null;
            // A zero length means no file was chosen. The user gets an alert and nothing is
            // recorded.
            long attachSize = FileAttach.ContentLength;
            if (attachSize > 0)
            {
                string fileName = Path.GetFileName(FileAttach.FileName);//附件文件名
                fileSize = Convert.ToInt32(attachSize);
                visitUrl = "\\AttachFiles\\" + nickName + "\\" + uniqueFlag + "\\" + fileName;
                uploadPerson = realName;
                try
                {
                    FileAttach.MoveTo(Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + uniqueFlag + "\\" + fileName, MoveToOptions.Overwrite);
                    Thread.Sleep(2000);
                }
                finally
                {
                    // This runs in the finally block, so the temporary row is written whether or
                    // not the move throws.
                    er.InsertTmpAttFilesMes(userID, fileName, fileSize, visitUrl, realName);
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
                return;
            }
            bindAttFile();
            // Puts the posted receiver lists back into the fields so the upload postback does not
            // clear them.
            SendToRealName = Request.Form["txtSendTo"].ToString();
            SendToUnits = Request.Form["txtSendToUnits"].ToString();

        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, and the user sees no alert.
            Error ertemp = new Error();
            ertemp.Log(ex.ToString());
        }
    }
    #endregion
    #region 返回默认页按钮事件
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Default.aspx?folderType=1");
    }
    #endregion

    #region 发送全部按钮事件
    protected void btnAll_Click(object sender, EventArgs e)
    {
        User u = new User();
        SqlDataReader dr = u.GetAllRealNameByUnits(units);
        StringBuilder sb1 = new StringBuilder();
        StringBuilder sb2 = new StringBuilder();
        try
        {
            while (dr.Read())
            {
                // The sender is left out of their own unit's list.
                if ((int)dr["UserID"] == userID)
                    continue;
                sb1.Append((string)dr["RealName"] + ",");
                sb2.Append(Convert.ToString(dr["UserID"]) + ",");
            }
        }
        finally
        {
            dr.Close();
        }
        string receiverStr = sb1.ToString();
        string receiverIDs = sb2.ToString();
        // Nothing is sent when the unit has no other members.
        if (!String.IsNullOrEmpty(receiverStr))
        {
            SendMail(receiverStr, receiverIDs, 1);
            if (!mailSent)
                return;
            if (cbAlert.Checked)
            {
                SendMes(receiverIDs);
            }
            if (cbMobile.Checked)
            {
                SendMobileMes(receiverIDs);
            }
        }
    }
    #endregion

    #region 发送邮件方法
    /// <summary>
    /// 发送邮件
    /// </summary>
    /// <param name="receiverStr">收件人姓名</param>
    /// <param name="receiverIDs">收件人Id,隔开</param>
    /// <param name="sel">0为部分发送，1为全部发送</param>
    private void SendMail(string receiverStr, string receiverIDs, byte sel)
    {
        ArrayList list = new ArrayList();

        // Only the hand-picked send checks for an empty receiver field. Send-to-all has already
        // checked its own list.
        if (sel == 0)
        {
            if (String.IsNullOrEmpty(Request.Form["txtSendTo"].ToString()))
            {
                ClientScript.RegisterStartupScript(this.GetType(), ",msg", "<script>alert('请选择接收人员!');</script>");
                return;
            }
        }
        try
        {
            int importance = int.Parse(listImportance.SelectedItem.Value);
            string sender = realName;
            // An empty subject or body is replaced with a fixed placeholder. Line breaks become
            // "<br/>", the reverse of the quoting in ReplySet.
            string subject = (txtSubject.Text == "") ? "无主题" : txtSubject.Text;
            string body = (txtBody.Text == "") ? "无内容" : txtBody.Text.Replace("\r\n", "<br/>");
            // AttFileSend receives the list returned by MailSend together with the user ID. Both
            // calls must succeed before mailSent is set.
            list = em.MailSend(receiverStr, importance, sender, userID, receiverIDs, subject, body);
            em.AttFileSend(list, userID);
            Thread.Sleep(2000);
            // The success script closes the window when the page has no frames; otherwise it loads
            // Default.aspx in the same frame.
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script language=javascript>alert('邮件发送成功!');if(parent.frames.length==0) window.close();else self.location=('Default.aspx');</script>");
            mailSent = true;
        }
        catch (Exception ex)
        {
            // Any exception is logged and shown as a failure alert, and mailSent stays false.
            Error ertemp = new Error();
            ertemp.Log(ex.ToString());
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('邮件发送失败!');</script>");
        }
    }
    #endregion

    #region 发送站内短信
    private void SendMes(string receiverIDs)
    {
        // The trailing comma leaves an empty last element, which the loop bound skips: "5,7,"
        // splits into "5", "7", "" and produces two notices.
        string[] s = Regex.Split(receiverIDs, ",");
        string subject = (txtSubject.Text == "") ? "无主题" : txtSubject.Text;
        EOfficer el = new EOfficer();
        for (int i = 0; i < s.Length - 1; i++)
        {
            int receiver = Convert.ToInt32(s[i]);
            el.InsertMsg(receiver, userID, realName + ":" + subject, "新邮件");
        }
    }
    #endregion

    #region 发送手机短信
    private void SendMobileMes(string receiverIDs)
    {
        Sms sm = new Sms();
        User u = new User();
        ASPCom Agent = new ASPCom();
        string RegisterCode = sm.GetRegisterCode();
        // The contact list is looked up from the same ID list, and its trailing commas are trimmed
        // before it goes to SendSMS.
        string ContactType = u.GetUserContactType(receiverIDs);
        if (ContactType.Length > 0)
        {
            ContactType = ContactType.TrimEnd(',');
        }
        string subject = (txtSubject.Text == "") ? "无主题" : txtSubject.Text;
        // Long subjects are cut to 40 characters plus "...", so a 50-character subject becomes its
        // first 40 characters followed by the dots.
        if (subject.Length > 40)
        {
            subject = subject.Substring(0, 40) + "...";
        }
        string content = "新邮件：发送人," + realName + "。标题：" + subject;
        if (Agent.SendSMS(RegisterCode, ContactType, content))//发送短信
        {
            sm.insertSms(userID, realName, units, ContactType, content);//记录发送日志
        }
    }
    #endregion

    #region 删除上传附件
    protected void ImageButton1_Command(object sender, CommandEventArgs e)
    {
        // The command argument is the temporary attachment row ID. The list is rebound only when a
        // row was deleted.
        int id = Convert.ToInt32(e.CommandArgument);
        if (er.DelTmpAttFiles(id) > 0)
        {
            bindAttFile();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除附件失败！');</script>");
        }
    }
    #endregion

    #region 获取文件大小方法
    /// <summary>
    /// Divides the byte count by 1000 and rounds to two places: "2048" becomes 2.05, shown as
    /// "(2.05K)" in red. A non-numeric input throws.
    /// </summary>
    protected string RetStr(string inByte)
    {
        //输入参数为以字节为单位
        double KBSize = Math.Round(Convert.ToDouble(inByte) / 1000, 2);    //转换单位KB
        return ("(<font color='red'>" + KBSize.ToString() + "</font>K)");
    }
    #endregion
}
