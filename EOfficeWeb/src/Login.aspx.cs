/*
 * Shows the login page and checks a login. On each load the page asks EOfficer for a picture keyed
 * to today's month and day and uses the default gif when none comes back. The login button takes
 * the session's check code and removes it, so each code works only once. It then compares that
 * code with the typed text and validates the name and password through User. A positive result
 * loads the user's row, logs the login with the client IP, marks the user online and hands the
 * name to forms authentication.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;

public partial class Loginw : System.Web.UI.Page
{
    protected string loginPicUrl = "images/pageImages/login.gif";
    private User u;
    private EOfficer er;

    #region 页面加载事件
    protected void Page_Load(object sender, EventArgs e)
    {
        u = new User();
        er = new EOfficer();
        // The year is fixed at 1900, so only month and day vary: March 5 gives "1900-3-5".
        string today = "1900-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString();
        DateTime dt;
        // If parsing fails, the default picture stays.
        if (!DateTime.TryParse(today, out dt))
        {
            return;
        }
        DataSet ds = er.GetLoginPicByDate(dt);
        // An empty table also leaves the default gif in place.
        if (ds.Tables[0].Rows.Count > 0)
        {
            loginPicUrl = "images/LoginPic/" + ds.Tables[0].Rows[0]["PicName"].ToString();
        }
    }
    #endregion

    #region 登陆按钮
    //登陆按钮
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (Session["CheckCode"] == null)//判断浏览器cookie是否禁用（会话随cookie保持）
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('您的浏览器设置已被禁用 Cookies，您必须设置浏览器允许使用 Cookies 选项后才能使用本系统。');</script>");
            return;
        }
        string checkCode = Session["CheckCode"].ToString();
        Session.Remove("CheckCode");//验证码只用一次
        // The third argument makes the comparison case-insensitive, so "aB3d" matches "Ab3D".
        if (string.Compare(checkCode, txtCheckCode.Text, true) != 0)//判断是否输入验证码
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请输入正确的验证码！');</script>");
            return;
        }

        string name = StringTools.InputText(txtName.Text.Trim(), 30);//获取用户名
        string pwd = StringTools.InputText(txtPassword.Text.Trim(), 20);//获取密码

        //判断用户是否存在
        int result = u.ValidateLogin(name, pwd);
        if (result > 0)
        {
            er = new EOfficer();
            DataSet ds = u.GetUserMesByNickName(name);
            // Reads the first row by column position, so the query must return UserID, real name
            // and units in that order.
            int UserID = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            string RealName = Convert.ToString(ds.Tables[0].Rows[0][1]);
            string Units = Convert.ToString(ds.Tables[0].Rows[0][2]);

            string ac = Utility.GetClientIP(this.Page).ToString();
            er.InsertLog(UserID, RealName, Units, "登陆", ac);//记录登陆日志


            er.ModifyOnlineUsers(UserID);//记录在线人员                
            // Passing false issues a session-only auth cookie, then redirects to the return URL or
            // the default page.
            FormsAuthentication.RedirectFromLoginPage(name, false);
        }
        else
        {
            // -100 gets its own alert; any other non-positive result gets the generic
            // name-or-password message.
            if (result == -100)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请安装加密狗！');</script>");
                return;
            }
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户名或者密码错误！');</script>");
        }
    }
    #endregion
}
