/*
 * Fills a list with each distinct unit name from Dept, on every request including postbacks, with
 * the name serving as both text and value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EOffice.AccountsBLL;

public partial class News_SelectDepartment : EOffice.Web.BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Dept d = new Dept();
        listAccount.DataTextField = "Units";
        listAccount.DataValueField = "Units";
        listAccount.DataSource = d.GetDistinctUnits();
        listAccount.DataBind();
    }
}
