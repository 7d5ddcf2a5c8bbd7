/*
 * Manages the common contacts of the current user's unit. It lists them with paging, opens
 * details, toggles sharing, deletes contacts and searches by name and department. Page_Load loads
 * the full list on every request. The command and search handlers run after it and replace the
 * pager's data. Page_LoadComplete binds whichever data was set last, so changes show up in the
 * same response.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using EOffice.AccountsBLL;

namespace qyoa.Resource
{
    public partial class Resource_AddressListCommManage : EOffice.Web.BasePage
    {
         private EOffice.EOfficeBLL.Resource r;
         private string units;
        protected void Page_Load(object sender, EventArgs e)
        {
            r=new EOffice.EOfficeBLL.Resource();
            base.GetPartUserMes();
            units = base.Units;  //调用基页的方法获取公共信息
            PageNavigation1.DataSource = r.GetCommContactMesByManage(units);//获取所有联系人信息
        }
        protected void lbDetails_Command(object sender, CommandEventArgs e)
        {
            // Sel=1 is passed to the details page together with the contact's id.
            Response.Redirect("AddressListDetails.aspx?Sel=1&autoid=" + e.CommandArgument.ToString());
        }
        protected void lbShare_Command(object sender, CommandEventArgs e)
        {
            int autoid = Convert.ToInt32(e.CommandArgument.ToString());
            // The share state swaps: a released contact is set to 0, and any other is set to 1.
            if (r.IsContacterRelease(autoid)) //如果联系人共享状态为1
                r.ShareContacter(autoid, 0);   //设置共享状态为0
            else
                r.ShareContacter(autoid, 1);    //设置共享状态为1
            PageNavigation1.DataSource = r.GetCommContactMesByManage(units);
        }
        protected void lbDel_Command(object sender, CommandEventArgs e)
        {
            // A result greater than zero reloads the list without the deleted contact. Any other
            // result shows an alert and leaves the list loaded in Page_Load.
            if (r.DelContactMesByUserID(Convert.ToInt32(e.CommandArgument.ToString())) > 0)
                PageNavigation1.DataSource = r.GetCommContactMesByManage(units);
            else
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除联系人出错！');</script>");
        }

        protected string GetStr(string str)   //设置共享状态
        {
            // The comparison is case-sensitive, so only the exact text "True" is shown as shared.
            if (string.Compare(str, "True") == 0) return "<font color='#ff0000'>是<font>";
            else
                return "否";
        }

        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            dl.DataSource = PageNavigation1.GetPage();
            dl.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)   //按条件查询
        {
            // Page_Load sets the full list again on every later request, so this search result
            // lasts only for the current response.
            PageNavigation1.DataSource = r.GetCommContactMesBySearch(units, txtName.Text.Trim(), txtDep.Text.Trim());
        }
    }
}
