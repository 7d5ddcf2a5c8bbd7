/*
 * Lists the current user's own web addresses, 16 per page, and lets each one be shared, unshared
 * or deleted. Page_Load sets the pager's data on every request. The command handlers run after it
 * and may replace that data. Page_LoadComplete binds whatever data was set last, so a sharing
 * change shows up in the same response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace eoffice.Resource 
{
    public partial class Resource_MoreWebAddress : EOffice.Web.BasePage
    {
        EOffice.EOfficeBLL.Resource r;
        int userid;
        protected void Page_Load(object sender, EventArgs e)
        {
            r = new EOffice.EOfficeBLL.Resource();
            GetPartUserMes();
            userid = UserID;
            PageNavigation1.PageSize = 16;
            PageNavigation1.DataSource = r.GetWebAddress(userid, "all", "2");

        }
        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            dl.DataSource = PageNavigation1.GetPage();
            dl.DataBind();
        }
        protected string GetStr(string str)   //设置共享状态
        {
            if (string.Compare(str, "True") == 0) return "<font color='#ff0000'>是<font>";
            else
                return "否";
        }
        protected void rbshare_Command(object sender, CommandEventArgs e)   //设置共享状态
        {
            int autoid = Convert.ToInt32(e.CommandArgument.ToString());   //取得网址编号
            // The two share states swap: a released address is set to 0, and any other is set to
            // 1.
            if (r.IsRelease(autoid))   //如果共享装为1
                r.ShareWebAddress(autoid, 0);  //共享状态设置为0
            else
                r.ShareWebAddress(autoid, 1);  //共享状态设置为1
            // The list is read again because the data loaded in Page_Load was fetched before the
            // share state changed.
            PageNavigation1.DataSource = r.GetWebAddress(userid, "all", "2");
        }
        protected void lbdel_Command(object sender, CommandEventArgs e)  //删除网址
        {
            if (r.DelWebAddress(Convert.ToInt32(e.CommandArgument.ToString())) > 0)
            {
                // Server.Transfer runs the page again from the start, so the list is fetched
                // without the deleted row. If the delete fails, the list stays as Page_Load loaded
                // it.
                Server.Transfer("MoreWebAddress.aspx");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除网络地址出错!');</script>");
            }
        }
    }
}
