/*
 * Fills ddlUnits on first load according to the user's permission. With the DisplayDep permission,
 * every distinct units value from GetDistinctUnits is listed, using it as both text and value.
 * Otherwise the list holds only the user's own Units, which is selected. Postbacks do not refill
 * the list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
using EOffice.Common;
using EOffice.Web;

public partial class Resource_SelectReceiver : EOffice.Web.BasePage, IRequiresSessionState
{
    int userID;

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)(object)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }



    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = UserID;
        Dept d = new Dept();
        User u = new User();

        if (!this.IsPostBack)
        {
            // The permission call is passed DisplayDep and its result is compared with that same
            // value, so only an exact match shows the full list of units.
            if (u.GetUserPermission(userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }
            else
            {

                string strUnits = this.Units;
                ddlUnits.Items.Add(strUnits);
                ddlUnits.SelectedValue = strUnits;

            }
        }
    }
}
