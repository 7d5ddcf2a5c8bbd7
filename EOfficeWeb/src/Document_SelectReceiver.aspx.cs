/*
 * On the first load, fills the unit dropdown with the current user's own unit and selects it,
 * after GetPartUserMes has supplied UserID and Units.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using EOffice.AccountsBLL;

public partial class Document_SelectReceiver : EOffice.Web.BasePage
{
    private int userID;
    protected void Page_Load(object sender, EventArgs e)
    {
       
        this.GetPartUserMes();
        userID = this.UserID;

        Dept d = new Dept();
        User u = new User();
        if (!this.Page.IsPostBack)
        {
           
            string personalUnits = Units;
          
            ddlUnits.Items.Add(personalUnits);
            ddlUnits.SelectedValue = personalUnits;
        }


    }
   
}
