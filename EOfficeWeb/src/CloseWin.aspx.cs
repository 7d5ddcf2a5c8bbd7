/*
 * Ends the current session when the user leaves. It records a leave entry with the client IP,
 * signs the forms ticket out, then replies with script that either closes the window or opens the
 * login page before closing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.Components;
using EOffice.Web;

public partial class CloseWin : BasePage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        int userID = UserID;
        string realName = RealName;
        string units = Units;
        EOfficer el = new EOfficer();
        // GetPartUserMes must run first so UserID, RealName and Units hold the signed-in user. The
        // delete call runs only when the insert reports at least one row.
        if (el.InsertLog(userID, realName, units, "离开", Utility.GetClientIP(this.Page).ToString())>0)//记录离开事件
        {
            el.DelLogByUserID(userID);
        }
        FormsAuthentication.SignOut();//清空身份票证
        Request.Cookies.Clear();
        if (Request.QueryString["Action"] == "1")//关闭当前子页面
        {
            Response.Write("<script>window.opener ='history.go(-1)';window.close();</script>");
        }
        else//重新登陆
        {
            Response.Write("<script>window.open('login.aspx','_blank','')</script>");
            Response.Write("<script>window.opener ='history.go(-1)';window.close(-1);</script>");
        }
        
    }
}
