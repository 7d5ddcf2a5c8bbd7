/*
 * Binds the listAccount list to each distinct unit from Dept on every load, postbacks included,
 * with the unit name serving as both display text and value.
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

public partial class Vote_SelectDepartment : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Dept dept = new Dept();
        this.listAccount.DataTextField = "Units";
        this.listAccount.DataValueField = "Units";
        this.listAccount.DataSource = dept.GetDistinctUnits();
        this.listAccount.DataBind();
    }
}
