/*
 * Fills the unit drop-down used to pick mail receivers. Users holding the DisplayDep permission
 * get every distinct unit; others get only their own unit, preselected.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.AccountsBLL;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.Common;

public partial class Email_SelectReceiver : BasePage
{
    private int userID;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        Dept dp = new Dept();
        User us = new User();
        // The list is filled only on first load; later postbacks keep the items from view state.
        if (!Page.IsPostBack)
        {
            if (us.GetUserPermission(userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = dp.GetDistinctUnits();
                ddlUnits.DataBind();
            }
            else
            {
                // Units is set by the GetPartUserMes call above.
                string units = Units;
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue = units;
            }
        }
    }
}
