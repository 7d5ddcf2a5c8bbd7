/*
 * Lists the shared contacts for the user's Units, either all of them or a name and department
 * search, and pages them through PageNavigation1. Page_Load picks the data source from the "sel"
 * query value. Click handlers may then replace that source, and Page_LoadComplete binds the
 * current page only after they have run. The New and Manage buttons appear only for users who hold
 * the matching address-list permission.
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
using EOffice;
using EOffice.AccountsBLL;
using EOffice.Common;

    public partial class Modules_Resource_AddressListComm : EOffice.Web.BasePage
    {
        private Resource g;
        private User u;
        private string units;
        private int userid;
        private DataSet ds;
        private string sel;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            g = new Resource();         
            u = new User();
            GetPartUserMes();
            userid = UserID;
            units = Units;
            // A missing "sel" becomes "0", so any value other than "1" lists every shared contact
            // for the user's units.
            sel = (Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "0");
            switch (sel)
            {
                case "1":
                    ds = GetSearchMes();
                    break;
                default:
                    ds = g.GetCommContactMes(units);
                    break;
            }
            PageNavigation1.DataSource = ds;

            // The button shows only when the returned value equals the AllowRelease flag itself;
            // any other return, including zero, hides it.
            if ((u.GetUserPermission(userid, (int)Enums.AddressList.AllowRelease)) != (int)Enums.AddressList.AllowRelease)
            {
                btnNew.Visible = false;
            }
            else
            {
                btnNew.Visible = true;
            }

            if ((u.GetUserPermission(userid, (int)Enums.AddressList.AllowManage)) != (int)Enums.AddressList.AllowManage)
            {
                btnManage.Visible = false;
            }
            else
            {
                btnManage.Visible = true;
            }
        }

        private DataSet GetSearchMes()
        {
            // The search scope comes from the user's own Units field; the "units" value that
            // btnSearch_Click puts in the query string is not read.
            string uts = units;
            string sname = Request.QueryString["sname"];
            string sdept = Request.QueryString["sdept"];
            return g.GetCommContactMesBySearch(uts, sname, sdept);
        }

        protected void btnNew_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("NewCommcontacter.aspx");
        }

        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            string name = txtName.Text.Trim();
            string dep = txtDep.Text.Trim();
            // Server.Transfer runs this page again with sel=1, so Page_Load takes the search
            // branch and reads sname and sdept. The values are URL-encoded so that spaces, "&" or
            // Chinese text survive the query string.
            Server.Transfer("AddressListComm.aspx?sel=1" + "&units=" + Server.UrlEncode(units) + "&sname=" + Server.UrlEncode(name) + "&sdept=" + Server.UrlEncode(dep));

        }

        protected void lbDetails_Command(object sender, CommandEventArgs e)
        {
            Response.Redirect("AddressListDetails.aspx?Sel=1&autoid=" + e.CommandArgument.ToString());
        }

        protected void lbShare_Command(object sender, CommandEventArgs e)
        {
            int autoid = Convert.ToInt32(e.CommandArgument.ToString());
            // Flips the release state: a released contact is set to 0, and any other contact is
            // set to 1.
            if (g.IsContacterRelease(autoid))
                g.ShareContacter(autoid, 0);
            else
                g.ShareContacter(autoid, 1);
            // Reloads the full list, not the search results, so toggling a share during a search
            // drops the filter.
            PageNavigation1.DataSource = g.GetCommContactMes(units);
        }

        protected void lbDel_Command(object sender, CommandEventArgs e)
        {

        }

        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            dl.DataSource = PageNavigation1.GetPage();
            dl.DataBind();
        }

        protected string GetStr(string str)
        {
            // The match is case-sensitive: "True" yields the red 是, while "true", an empty string
            // or null all yield 否.
            if (string.Compare(str, "True") == 0)
                return "<font color='#ff0000'>是<font>";
            else
                return "否";
        }

        protected void btnManage_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("AddressListCommManage.aspx");
        }

        protected void lbDetails_Command1(object sender, CommandEventArgs e)
        {
            string autoid = e.CommandArgument.ToString();
            // Only the user who owns the contact goes to the edit page; everyone else gets the
            // same details view as lbDetails_Command.
            if (g.GetUserIDByAutoID(Convert.ToInt32(autoid)) == userid)
            {
                Response.Redirect("AddressListEdit.aspx?sel=1&autoid=" + autoid);
            }
            else
            {
                Response.Redirect("AddressListDetails.aspx?Sel=1&autoid=" + autoid);
            }
        }
    }
