/*
 * Lists the current user's web addresses in one category, 16 per page. Page_Load maps the id query
 * value to a category name and gives the pager its data. Page_LoadComplete runs after Page_Load
 * and binds the pager's current page to DataList1.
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
    public partial class Resource_More : EOffice.Web.BasePage
    {
        private string stype;
        private EOffice.EOfficeBLL.Resource r;
        private string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            r = new EOffice.EOfficeBLL.Resource();
            GetPartUserMes();
            id = Request.QueryString["id"];
            // Only the ids "1" to "4" set stype. Any other id, or a missing one, leaves stype
            // null, and that null is passed on to GetWebAddress.
            switch (id)
            {
                case "1":
                    stype = "工作";
                    break;
                case "2":
                    stype = "学习";
                    break;
                case "3":
                    stype = "娱乐";
                    break;
                case "4":
                    stype = "其他";
                    break;
            }
            PageNavigation1.PageSize = 16;
            PageNavigation1.DataSource = r.GetWebAddress(UserID, stype, "1");
        }

        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            DataList1.DataSource = PageNavigation1.GetPage();
            DataList1.DataBind();
        }
        protected string GetStr(string str)   //设置共享状态
        {
            // string.Compare here is case-sensitive, so only the exact text "True" gets the red
            // mark. "true" or any other value returns 否.
            if (string.Compare(str, "True") == 0) return "<font color='#ff0000'>是<font>";
            else
                return "否";
        }
    }
}
