/*
 * Lets the user pick people's mobile numbers in three steps: a unit list, then a department list
 * for that unit, then the people in that department. In ListBox1 each person shows their real name
 * and has their mobile number as the value. Double-clicking runs the client function MoveItem to
 * move an entry between the two list boxes. Users who have the DisplayDep permission see every
 * unit; all others see only their own. Each rebind fills departments first and then people,
 * because ListBind reads the selected department.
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


public partial class Msg_MobileMsg_GetPhoneNumFromDw : BasePage
{
    private int userID;
    private Dept d;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = this.UserID;
        d = new Dept();
        User u = new User();

        ListBox1.Attributes.Add("ondblclick", "MoveItem('ListBox1','ListBox2');");
        ListBox2.Attributes.Add("ondblclick", "MoveItem('ListBox2','ListBox1');");
        if (!this.Page.IsPostBack)
        {
            // The permission counts as granted when the lookup returns the flag value itself.
            if (u.GetUserPermission(userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }
            else
            {
                string units = this.Units;
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue = units;
            }
            ddlbind();
            ListBind();
        }
    }
    /// <summary>
    /// A new unit changes which departments exist, so both lists are rebuilt in order.
    /// </summary>
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlbind();
        ListBind();

    }
    private void ddlbind()
    {

        string units = ddlUnits.Text;

        ddlDept.DataTextField = "Dept";
        ddlDept.DataValueField = "Dept";
        ddlDept.DataSource = d.GetDept(units);
        ddlDept.DataBind();


    }
    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        ListBind();
    }

    private void ListBind()
    {

        string units = ddlUnits.Text;
        string dept = ddlDept.Text;
        ListBox1.DataTextField = "RealName";
        ListBox1.DataValueField = "Mobile";
        ListBox1.DataSource = d.GetUserPhoneNum(units, dept);
        ListBox1.DataBind();
    }
}
