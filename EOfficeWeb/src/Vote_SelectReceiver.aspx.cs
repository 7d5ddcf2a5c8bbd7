/*
 * Shows the signed-in user's details; on first load the unit list gets a single entry holding the
 * user's own unit, and that entry is selected.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Web;
using EOffice.AccountsBLL;


public partial class Vote_SelectReceiver : BasePage
{
    private int userID;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Loads the current user's details, which fills UserID and Units for the lines below.
        GetPartUserMes();

        userID = UserID;
        Dept dept = new Dept();
        User user = new User();
        if (!Page.IsPostBack)
        {

            string strUnits = Units;
            ddlUnits.Items.Add(strUnits);
            ddlUnits.SelectedValue = strUnits;



        }
    }
}
