/*
 * Shows the current user's personal contacts, paged through PageNavigation1 and bound to the list
 * in Page_LoadComplete. Page_Load always loads the full list first. The delete and search handlers
 * then replace the data source, and because binding waits for LoadComplete, their result is what
 * appears.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice;

    public partial class Modules_Resource_AddressListPersonal : EOffice.Web.BasePage
    {
        private Resource g;
        private int userid;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            g = new Resource();
            GetPartUserMes();
            userid = UserID;
            PageNavigation1.DataSource = g.GetContactMesByUserID(userid);
        }

        protected void btnGroup_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("GroupManage.aspx");
        }

        protected void btnNew_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("NewContacter.aspx");
        }

        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            dl.DataSource = PageNavigation1.GetPage();
            dl.DataBind();
        }

        protected void lbDetails_Command(object sender, CommandEventArgs e)
        {
            Response.Redirect("AddressListDetails.aspx?Sel=0&autoid=" + e.CommandArgument.ToString());
        }

        protected void lbEdit_Command(object sender, CommandEventArgs e)
        {
            Response.Redirect("AddressListEdit.aspx?autoid=" + e.CommandArgument.ToString());
        }

        protected void lbDel_Command(object sender, CommandEventArgs e)
        {
            // A result above zero counts as a deletion and the list is reloaded; zero or less
            // leaves the list as it is and shows an alert.
            if (g.DelContactMesByUserID(Convert.ToInt32(e.CommandArgument.ToString())) > 0)
            {
                PageNavigation1.DataSource = g.GetContactMesByUserID(userid);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除联系人出错！');</script>");
            }
        }

        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            // Replaces the full list from Page_Load for this request only; the next postback
            // starts from the full list again.
            PageNavigation1.DataSource = g.GetContactMesBySearch(userid, txtName.Text.Trim(), txtDep.Text.Trim());
        }
    }
