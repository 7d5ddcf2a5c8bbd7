/*
 * Lists shared web addresses, 16 per page, either as search results or as a default list. The
 * search button transfers back to this page with id=0 plus the name and category. Page_Load then
 * queries by those two values. Any other id, or none, which defaults to "1", loads the list for
 * the current user with mode "3".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
namespace eoffice.Resource
{
    public partial class Resource_ShareWeb : EOffice.Web.BasePage
    {
        EOffice.EOfficeBLL.Resource r;
        string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            r = new EOffice.EOfficeBLL.Resource();
            GetPartUserMes();
            id = Request.QueryString["id"] != null ? Request.QueryString["id"].ToString() : "1";
            PageNavigation1.PageSize = 16;
            if (id == "0")  //如果网址搜索id为0
            {
                // With id "0", the web name and category come straight from the query string.
                PageNavigation1.DataSource = r.GetWebAddress(Request.QueryString["webname"], Request.QueryString["stype"]);
            }
            else
            {
                PageNavigation1.DataSource = r.GetWebAddress(UserID, "all", "3"); //如果网址搜索id不为0
            }
        }
        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            dl.DataSource = PageNavigation1.GetPage();
            dl.DataBind();
        }
        /// <summary>
        /// Looks up the real name for the user id of a row. Each call creates a new User object and
        /// makes one lookup.
        /// </summary>
        protected string GetStr(int userid)
        {
            EOffice.AccountsBLL.User u=new EOffice.AccountsBLL.User ();
            return u.GetRealNameByUserID(userid);
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string asname = txtName.Text.Trim();
            string sortname = ddlType.Items[ddlType.SelectedIndex].ToString();
            // The name and category are URL-encoded so that spaces or & characters do not split
            // the query string.
            Server.Transfer("ShareWeb.aspx?id=0&webname=" + Server.UrlEncode(asname) + "&stype=" + Server.UrlEncode(sortname));
        }
    }
}
