/*
 * Lists a user's external mail one folder at a time. Selected mails can be deleted, fully deleted
 * or restored, and new mail can be pulled from the chosen mailbox's POP3 server into the database.
 * On each request, Page_Load reads the folder type, refreshes the four counts, sets images, grid
 * columns and buttons for that folder, and hands the folder's list to PageNavigation1. Click
 * handlers then run and may rebind, and Page_LoadComplete binds the current page into GridView1.
 * ReceiveEmail stores each message whose UID is not yet recorded and saves its attachments. A
 * mailbox with no stored password is sent to login.aspx instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using System.Data.SqlClient;

using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using jmail;
public partial class Email_ExtEmail_Default : EOffice.Web.BasePage
{
    /// <summary>
    /// Page_Load sets these image names per folder: the selected folder gets maillistbutton2.gif
    /// and the others maillistbutton1.gif.
    /// </summary>
    protected string img1;//收件箱图片
    protected string img2;//发件箱图片
    protected string img3;//废件箱图片
    //公共变量
    string folderType;//文件夹类型
    string units;
    string realname;
    string nickName;
    int userID;
    EOffice.EOfficeBLL.Email em;
    /// <summary>
    /// GetEmaiCount fills the four counts by calling GetEmailCount with "0" through "3", and
    /// Page_Load shows them in Literal1.
    /// </summary>
    int noreaded;//未读邮件量
    int readed;//已读邮件量
    int fajian;//发件量
    int feijian;//废件量

    /// <summary>
    /// Runs on every request, postbacks included, so counts and column settings are recomputed
    /// before any click handler runs. The mailbox list is bound only on first load, so the user's
    /// selection survives postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 初始化
        //获取文件夹类型
        folderType = Request.QueryString["FolderType"] != null ? Request.QueryString["FolderType"] : "1";
        //保存文件夹类型信息
        Session["folderType"] = folderType;
        //获取用户信息
        em = new EOffice.EOfficeBLL.Email();
        GetPartUserMes();
        units = Units;
        realname = RealName;
        nickName = HttpContext.Current.User.Identity.Name;
        userID = UserID;
        #endregion
        #region 获取邮件信息
        GetEmaiCount();
        #endregion
        #region  邮箱列表
        if (!IsPostBack)
        {
            ddlEmailListBd(userID);
        }
        #endregion
        #region 当前文件夹类型

        // Any value other than "2" or "3" gets the "1" layout. The default branch differs from "1"
        // only in leaving Literal1 unchanged.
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
                // The total is unread plus read, so 3 unread and 7 read shows 3 unread out of 10.
                int count = readed + noreaded;
                Literal1.Text = "未读<font color='red'>" + noreaded + "</font>封/共<font color='red'>" + count + "</font>封";
                break;
            case "2":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton2.gif";
                img3 = "maillistbutton1.gif";
                GridView1.Columns[1].Visible = false;
                GridView1.Columns[3].Visible = false;
                GridView1.Columns[4].Visible = true;
                Button2.Visible = false;
                btnDelete.Visible = true;
                Button1.Visible = true;
                Literal1.Text = "共<font color='red'>" + fajian + "</font>封";
                break;
            case "3":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton2.gif";
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[4].Visible = true;
                // Only folder "3" shows Button2, which restores the selected mails, and it hides
                // the ordinary delete button.
                Button2.Visible = true;
                btnDelete.Visible = false;
                Button1.Visible = true;
                Literal1.Text = "共<font color='red'>" + feijian + "</font>封";
                break;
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
        #region 绑定
        // Only sets the data source; the rows are bound later, in Page_LoadComplete.
        GvDataBind();
        #endregion
    }
    //获取邮件信息
    private void GetEmaiCount()
    {
        // These four separate queries run on every request, postbacks included.
        noreaded = em.GetEmailCount("0", userID);
        readed = em.GetEmailCount("1", userID);
        fajian = em.GetEmailCount("2", userID);
        feijian = em.GetEmailCount("3", userID);
    }
    //邮箱列表
    private void ddlEmailListBd(int userID)
    {
        DataTable dt = em.GetEmailExtListTableByUserID(userID);
        ddlEmailList.DataTextField = "EmailName";
        ddlEmailList.DataSource = dt;
        ddlEmailList.DataBind();
    }
    //分页
    void GvDataBind()
    {
        // Shows 16 rows per page. The list is filtered by the same folderType string that came in
        // the query.
        PageNavigation1.PageSize = 16;
        PageNavigation1.DataSource = em.GetEmailExtList(userID, folderType);
    }
    /// <summary>
    /// Runs after the click handlers, so a delete or restore that calls GvDataBind shows in the
    /// grid on the same response. MailID is set as the data key so the handlers can read each row's
    /// ID.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        GridView1.DataKeyNames = new string[] { "MailID" };
        GridView1.DataSource = PageNavigation1.GetPage();
        GridView1.DataBind();
    }
    /// <summary>
    /// 新建邮箱按钮
    /// </summary>
    protected void btnNewEmailList_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmailListExt.aspx");
    }


    /// <summary>
    /// 彻底删除按钮
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        // Collects the MailID of every checked row into a comma-separated string with a trailing
        // comma, so rows 12 and 15 give "12,15,". DataKeys[i] lines up with Rows[i] because both
        // come from the page currently bound.
        System.Text.StringBuilder ids = new System.Text.StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow row = GridView1.Rows[i];
            bool red = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (red)
            {
                ids.Append(GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string danweiMailIDs = ids.ToString();
        if (string.IsNullOrEmpty(danweiMailIDs))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
        }
        else
        {
            // The whole ID string goes to DelEmailExtComplete in one call. The grid is then
            // refreshed through GvDataBind and Page_LoadComplete.
            em.DelEmailExtComplete(danweiMailIDs);
            GvDataBind();
        }

    }
    /// <summary>
    /// 删除按钮
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        System.Text.StringBuilder ids = new System.Text.StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow row = GridView1.Rows[i];
            bool red = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (red)
            {
                ids.Append(GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string danweiMailIDs = ids.ToString();
        if (string.IsNullOrEmpty(danweiMailIDs))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
        }
        else
        {
            // Unlike the full delete, this call also passes folderType, so DelEmailExt gets both
            // the IDs and the current folder.
            em.DelEmailExt(danweiMailIDs, folderType);
            GvDataBind();
        }

    }

    protected void Button2_Click(object sender, EventArgs e)
    {

        // Uses its own Email instance rather than em. EmailExtComeBack takes the same
        // comma-separated ID string.
        EOffice.EOfficeBLL.Email email = new EOffice.EOfficeBLL.Email();
        System.Text.StringBuilder ids = new System.Text.StringBuilder();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow row = GridView1.Rows[i];
            bool red = ((CheckBox)row.FindControl("chkSelect")).Checked;
            if (red)
            {
                ids.Append(GridView1.DataKeys[i]["MailID"].ToString() + ",");
            }
        }
        string danweiMailIDs = ids.ToString();
        if (string.IsNullOrEmpty(danweiMailIDs))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有选择邮件！');</script>");
        }
        else
        {
            email.EmailExtComeBack(danweiMailIDs);
            GvDataBind();
        }
    }
    protected void btnNewMail_Click(object sender, EventArgs e)
    {

        // Empty text means no mailbox is bound for this user, so receiving is refused.
        if (ddlEmailList.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('先设置好邮箱才能收发邮件！');</script>");
        }
        else
        {
            string emailname = ddlEmailList.Text;
            ReceiveEmail(emailname);
            //收邮件
        }
    }
    #region 收取新邮件
    private void ReceiveEmail(string emailname)
    {
        DataSet emailDS = em.GetEmailListByEmailName(emailname);
        //获取收件服务器并设置登录方式
        string popserver = emailDS.Tables[0].Rows[0]["PoPServer"].ToString();
        // PopPort must convert to an integer and IsDel to a Boolean. A row that fails either
        // conversion throws here, before the try block.
        int popPort = Convert.ToInt32(emailDS.Tables[0].Rows[0]["PopPort"]);
        // The stored password is DES-encrypted, and an empty result means none is kept.
        string pwd = EOffice.Components.Utility.DecryptDES(emailDS.Tables[0].Rows[0]["Password"].ToString(), EOffice.Components.Utility.DesKey);
        bool isdel = Convert.ToBoolean(emailDS.Tables[0].Rows[0]["IsDel"].ToString());
        //判断密码是否为空
        if (string.IsNullOrEmpty(pwd))
        {
            // Login.aspx reads emailName from the query, asks for the password and runs the same
            // receive loop with the typed password.
            Response.Redirect("login.aspx?emailName=" + Server.UrlEncode(emailname));
        }
        else
        {
            Message msg = new Message();
            POP3 oPOP3 = new POP3();
            try
            {
                #region 收取邮件

                // Logs in with the full address as the user name, whereas Login.aspx applies the
                // LoginType rule first.
                oPOP3.Connect(emailname, pwd, popserver, popPort);
                //收件箱是否有邮件
                if (oPOP3.Count < 1)
                {
                    // An empty server mailbox shows an alert and returns before any UID lookup.
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有新邮件！');</script>");
                    return;
                }
                //用户是否已经转收过邮件
                string alluidstr = em.GetAllMailGuID(userID, emailname);
                // Stored UIDs come back as one comma-separated string, and Split turns it into the
                // array used for the duplicate check below.
                string[] alluid = System.Text.RegularExpressions.Regex.Split(alluidstr, ",");
                // Message numbers run from 1 to Count and are the indexes passed to GetMessageUID,
                // Messages and DeleteSingleMessage.
                for (int i = 1; i <= oPOP3.Count; i++)
                {
                    string mailguid = oPOP3.GetMessageUID(i);
                    // When no UIDs are stored at all, every message is inserted without comparing.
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
                        // MailTypeExt 0 marks received mail. MailGuIDExt keeps the server UID that
                        // later runs compare against.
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
                                    // Each attachment goes into its own random-numbered folder
                                    // under AttachFiles and the user name, the same layout the
                                    // compose page uses for sent copies.
                                    System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + attpath);
                                    string destFileName = "\\AttachFiles\\" + nickName + "\\" + attpath + "\\" + fileName;
                                    MyAtt.SaveToFile(HttpContext.Current.Server.MapPath(".") + destFileName);
                                    #endregion
                                    #region 将附件插入到邮件附件表
                                    // The stored path is relative to the page folder, which is how
                                    // the compose page expects FileVisualPath when it maps it to
                                    // disk.
                                    em.EmailExtAttInsert(mailid, fileName, destFileName, MyAtt.Size, msg.FromName);
                                    #endregion
                                }
                                catch (Exception E)
                                {
                                    // Rethrowing with only the message stops the whole receive
                                    // run. The outer catch shows that message, and mails already
                                    // inserted stay stored.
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
                        // sign counts exact, case-sensitive matches of this UID among the stored
                        // ones. With "a1,b2" stored, server UID a1 gives 1 and is skipped, while
                        // c3 gives 0 and is inserted.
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
                    // When the mailbox's IsDel is set, every message is deleted from the server
                    // after this pass, whether it was new or already stored.
                    if (isdel)
                    {
                        oPOP3.DeleteSingleMessage(i);
                    }
                }
                #endregion
                oPOP3.Disconnect();
                // Page_Load looks for a FolderType key. This query has none, so folderType falls
                // back to "1".
                Response.Redirect("Default.aspx?floderType=1");
            }
            catch (System.Net.Sockets.SocketException)
            {
                // A socket failure gets its own timeout alert. Any other exception shows its
                // message, encoded for a JavaScript string.
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('连接邮件服务器超时，请重新连接！');</script>");
            }
            catch (Exception ex)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('收取邮件失败：" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }
    }
    #endregion
}
