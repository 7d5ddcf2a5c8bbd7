/*
 * Fills the unit list for choosing a message receiver, only on the first load, because later
 * requests keep the items in view state. Users who have the DisplayDep permission get every unit
 * from GetDistinctUnits. Everyone else gets only their own unit, already selected.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Web;
using EOffice.Common;


public partial class Msg_SelectReceiver : BasePage
{
    int userID;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = this.UserID;

        Dept dp = new Dept();
        User u = new User();
        if (!this.Page.IsPostBack)
        {
            // The permission counts as granted only when the lookup returns exactly the flag
            // value.
            if (u.GetUserPermission(userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = dp.GetDistinctUnits();
                ddlUnits.DataBind();
            }
            else
            {
                string units = this.Units;
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue = units;
            }

        }

    }
}
