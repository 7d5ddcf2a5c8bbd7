/*
 * Lets a user type the password for an external mailbox and then pulls its new mail from POP3 into
 * the database using that password. Page_Load runs on every request. It fills emailname, logintype
 * and the server fields from a mailbox record picked by autoid, or from the emailName query that
 * Default.aspx sends when no password is stored. btnsubmint_click relies on those fields being set
 * in the same request; it builds the login name and calls ReceiveEmail. That loop stores each
 * message whose UID is not yet recorded and saves its attachments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using jmail;

public partial class Email_ExtEmail_Login : EOffice.Web.BasePage
{
    /// <summary>
    /// Page_Load rebuilds these fields on each request, postbacks included. Between requests,
    /// nothing about the mailbox is kept except the query string.
    /// </summary>
    string logintype;
    string emailname;
    string popserver;
    int popPort;
    string email;
    string nickName;
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 初始化
        // A missing autoid gives 0, and a non-numeric one makes Convert.ToInt32 throw.
        int id = Request.QueryString["autoid"] == null ? 0 : Convert.ToInt32(Request.QueryString["autoid"]);
        email = Request.QueryString["emailName"] == null ? "" : Request.QueryString["emailName"].ToString();
        EOffice.EOfficeBLL.Email em = new EOffice.EOfficeBLL.Email();
        nickName = HttpContext.Current.User.Identity.Name;
        //从管理列表跳转过来
        if (id != 0)
        {
            em.GetEmailExtListByAutoID(id);
            emailname = em.EmailName;
            lbEmailName.Text = em.EmailName;
            logintype = em.LoginType;
            popserver = em.Popserver;
            popPort = em.PopPort;
        }
        //从默认页接收出错跳转过来
        if (!string.IsNullOrEmpty(email))
        {
            // When both autoid and emailName are present, this branch runs second and its values
            // win.
            DataSet ds = em.GetEmailListByEmailName(email);
            lbEmailName.Text = email;
            emailname = email;
            logintype = ds.Tables[0].Rows[0]["LoginType"].ToString();
            popserver = ds.Tables[0].Rows[0]["PopServer"].ToString();
            popPort = Convert.ToInt32(ds.Tables[0].Rows[0]["PopPort"]);
        }
        #endregion
    }
    /// <summary>
    /// 确认按钮
    /// </summary>
    protected void btnsubmint_click(object sender, EventArgs e)
    {
        string password = txtPwd.Text.Trim();
        string receivername = "";

        if (string.IsNullOrEmpty(password))//邮箱密码为空判断
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('密码不能为空!');</script>");
        }
        else
        {
            switch (logintype)
            {
                case "1": receivername = emailname.Substring(0, emailname.IndexOf("@"));//邮箱类型判断
                    break;
                default: receivername = emailname;
                    break;
            }
            //收邮件
            try
            {
                // Any exception that escapes ReceiveEmail shows a login-failure alert, though most
                // are already caught inside it.
                ReceiveEmail(receivername, password);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('登陆邮箱失败！');</script>");
            }
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Returns to where the user came from: the mailbox list when opened by autoid, or
        // Default.aspx when sent here for a missing password.
        if (string.IsNullOrEmpty(email))
        {
            Response.Redirect("EmailListExt.aspx");
        }
        else
        {
            Response.Redirect("Default.aspx?emailName=" + Server.UrlEncode(email));
        }
    }
    #region 收取新邮件
    private void ReceiveEmail(string loginName, string pwd)
    {
        #region 获取用户信息
        // Loads the current user so that UserID is available when mails are stored.
        GetPartUserMes();
        int userID = UserID;
        EOffice.EOfficeBLL.Email em = new EOffice.EOfficeBLL.Email();
        //获取收件服务器并设置登录方式
        DataSet emailDS = em.GetEmailListByEmailName(emailname);
        // Server and port are read again from the mailbox row, hiding the fields Page_Load set.
        // The row is chosen by emailname, not loginName.
        string popserver = emailDS.Tables[0].Rows[0]["PoPServer"].ToString();
        int popPort = Convert.ToInt32(emailDS.Tables[0].Rows[0]["PopPort"]);
        bool isdel = Convert.ToBoolean(emailDS.Tables[0].Rows[0]["IsDel"].ToString());
        #endregion
        Message msg = new Message();
        POP3 oPOP3 = new POP3();
        try
        {
            #region 收取邮件

            // Connects with the typed password and the login name built from LoginType. This page
            // does not store the password.
            oPOP3.Connect(loginName, pwd, popserver, popPort);
            //收件箱是否有邮件
            if (oPOP3.Count < 1)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有新邮件！');</script>");
                return;
            }
            //用户是否已经转收过邮件
            string alluidstr = em.GetAllMailGuID(userID, emailname);
            // The duplicate check works as on Default.aspx: each server UID is compared exactly
            // against the stored list, and only unmatched ones are inserted. With "a1,b2" stored
            // and server UIDs a1 and c3, only c3 is inserted.
            string[] alluid = System.Text.RegularExpressions.Regex.Split(alluidstr, ",");
            for (int i = 1; i <= oPOP3.Count; i++)
            {
                string mailguid = oPOP3.GetMessageUID(i);
                // When no UIDs are stored, every message is inserted.
                if (alluidstr == "")
                {
                    #region 如果本地没有邮件直接插入
                    //设置msg中的默认编码
                    msg.Charset = "GB2312";
                    msg.Encoding = "Base64";
                    msg.ISOEncodeHeaders = false;
                    msg = oPOP3.Messages[i];
                    //得到邮件的附件
                    Attachments atts = msg.Attachments;
                    //邮件信息入库
                    em.UserIDExt = userID;
                    // 0 marks received mail, and the UID in MailGuIDExt is what later runs compare
                    // against.
                    em.MailTypeExt = 0;
                    em.ReceiverExt = emailname;
                    em.SubjectExt = msg.Subject;
                    em.SenderExt = msg.FromName;
                    em.FromWhereExt = msg.From;
                    em.BodyExt = msg.Body;
                    em.MailSizeExt = msg.Size;
                    em.SendDateExt = msg.Date;
                    em.MailGuIDExt = mailguid;
                    int mailid = em.EmailExtInsert();
                    //邮件附件入库
                    if (atts.Count >= 1)
                    {
                        for (int tmpi = 0; tmpi < atts.Count; tmpi++)
                        {
                            Attachment MyAtt = atts[tmpi];
                            string fileName = System.IO.Path.GetFileName(MyAtt.Name);//附件名
                            try
                            {
                                #region 将附件保存在服务器
                                Random rd = new Random();
                                int num = rd.Next(100000000);
                                string attpath = num.ToString();
                                // Each attachment gets a folder named by a random number up to
                                // 99,999,999 under AttachFiles and the user name, so files with
                                // the same name stay apart.
                                System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + attpath);
                                string destFileName = "\\AttachFiles\\" + nickName + "\\" + attpath + "\\" + fileName;
                                MyAtt.SaveToFile(HttpContext.Current.Server.MapPath(".") + destFileName);
                                #endregion
                                #region 将附件插入到邮件附件表
                                em.EmailExtAttInsert(mailid, fileName, destFileName, MyAtt.Size, msg.FromName);
                                #endregion
                            }
                            catch (Exception E)
                            {
                                // The rethrow stops the whole run. The outer catch shows the
                                // message, and mails inserted before the failure remain stored.
                                throw new Exception(E.Message);
                            }
                        }
                    }
                    #endregion

                }
                else
                {
                    #region 如果本地邮件已存在将昵本地有的为收到的进行收邮件入库
                    int sign = 0;
                    for (int k = 0; k <= alluid.Length - 1; k++)
                    {
                        if (string.Compare(mailguid, alluid[k].ToString()) == 0)
                        {
                            sign = sign + 1;
                        }
                    }
                    if (sign == 0)
                    {
                        #region 如果没有重复邮件则插入
                        //设置msg中的默认编码
                        msg.Charset = "GB2312";
                        msg.Encoding = "Base64";
                        msg.ISOEncodeHeaders = false;
                        msg = oPOP3.Messages[i];
                        //得到邮件的附件
                        Attachments atts = msg.Attachments;
                        //邮件信息入库
                        em.UserIDExt = userID;
                        em.MailTypeExt = 0;
                        em.ReceiverExt = emailname;
                        em.SubjectExt = msg.Subject;
                        em.SenderExt = msg.FromName;
                        em.FromWhereExt = msg.From;
                        em.BodyExt = msg.Body;
                        em.MailSizeExt = msg.Size;
                        em.SendDateExt = msg.Date;
                        em.MailGuIDExt = mailguid;
                        int mailid = em.EmailExtInsert();
                        //邮件附件入库
                        if (atts.Count >= 1)
                        {
                            for (int tmpi = 0; tmpi < atts.Count; tmpi++)
                            {
                                Attachment MyAtt = atts[tmpi];
                                string fileName = System.IO.Path.GetFileName(MyAtt.Name);//附件名
                                try
                                {
                                    #region 将附件保存在服务器
                                    Random rd = new Random();
                                    int num = rd.Next(100000000);
                                    string attpath = num.ToString();
                                    System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + attpath);
                                    string destFileName = "\\AttachFiles\\" + nickName + "\\" + attpath + "\\" + fileName;
                                    MyAtt.SaveToFile(HttpContext.Current.Server.MapPath(".") + destFileName);
                                    #endregion
                                    #region 将附件插入到邮件附件表
                                    em.EmailExtAttInsert(mailid, fileName, destFileName, MyAtt.Size, msg.FromName);
                                    #endregion
                                }
                                catch (Exception E)
                                {
                                    throw new Exception(E.Message);
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                // With IsDel set, each message is removed from the server after its pass, whether
                // or not it was stored earlier.
                if (isdel)
                {
                    oPOP3.DeleteSingleMessage(i);
                }
            }
            #endregion
            oPOP3.Disconnect();
            // Default.aspx reads FolderType, which this query does not carry, so it opens on its
            // default folder "1".
            Response.Redirect("Default.aspx?floderType=1");
        }
        catch (System.Net.Sockets.SocketException)
        {
            // Socket failures get a timeout alert. Other errors show their message, encoded for a
            // JavaScript string.
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('连接邮件服务器超时，请重新连接！');</script>");
        }
        catch (Exception ex)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('收取邮件失败：" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    #endregion
}
