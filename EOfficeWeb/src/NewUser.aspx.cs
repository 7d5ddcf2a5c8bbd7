/*
 * Creates a user account from a form. On first load it fills the units drop-down, listing every
 * distinct unit for a super manager and only the current value of Units for anyone else, then
 * fills the department and duty lists for the selected units. Changing the units refills those two
 * lists. Submitting runs the checks in order and stops at the first failure with a browser alert;
 * if all pass, it fills a User and inserts it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.Components;
using EOffice.Web;

public partial class Users_NewUser : EOffice.Web.BasePage
{

    /// <summary>
    /// Created again on every request so the list-binding helper and the handlers can query it.
    /// </summary>
    private Dept d;
    private User newUser;
    private string units;
    protected void Page_Load(object sender, EventArgs e)
    {

        d = new Dept();

        GetPartUserMes();
        // Read on every request and used only to seed the units list for users who are not super
        // managers.
        units = Units;




        // The lists are bound only on the first request; on a postback they keep their items and
        // selection, and binding again would replace them before the event handlers read them.
        if (!IsPostBack)
        {
            if (base.IsSuperManager())
            {
                ddlUnits.DataTextField = "Units";

                ddlUnits.DataSource = d.GetDistinctUnits();

                ddlUnits.DataBind();
            }
            else
            {
 
                ddlUnits.Items.Add(units);
                ddlUnits.Text = units;
            }

            // Must come after the units list is set, because both lists are filtered by the
            // selected units text.
            GetDdlMes();
        }



    }

    private void GetDdlMes()
    {

        ddlDept.DataTextField = "Dept";

        ddlDept.DataSource = d.GetDept(ddlUnits.Text);

        ddlDept.DataBind();


        ddlDuty.DataTextField = "Duty";

        ddlDuty.DataSource = d.GetDutyByUnits(ddlUnits.Text);

        ddlDuty.DataBind();
    }

    /// <summary>
    /// Refills departments and duties so they match the newly chosen units.
    /// </summary>
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {

        GetDdlMes();


    }
    protected void btnsubmint_click(object sender, EventArgs e)
    {

        // An empty department or duty selection stops the submit before any lookup or insert.
        if (string.IsNullOrEmpty(ddlDept.Text))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('部门必须先设定！');" + "</script>");

            return;
        }

        if (string.IsNullOrEmpty(ddlDuty.Text))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('职务必须先设定！');" + "</script>");

            return;
        }

        newUser = new User();




        string usernameOne = StringTools.InputText(txtusername.Text, 30);
        string realnameOne = StringTools.InputText(txtrealname.Text, 20);




        // These checks test the value returned by InputText, against the same limits of 30 and 20
        // that were passed to it.
        if (usernameOne.Length > 30)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('登陆ID不能大于30个字符！');" + "</script>");

            return;
        }

        if (realnameOne.Length > 20)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('真实姓名不能大于20个字符(10个汉字)！');" + "</script>");

            return;

        }


        // Units and department come from the posted form values, and the same values feed both the
        // duplicate check and the stored record.
        string unitsTwo = Request.Form["ddlUnits"].ToString();
        string deptTwo = Request.Form["ddlDept"].ToString();
        // Both duplicate checks treat any count above zero as a conflict.
        if (newUser.IsNickName(usernameOne) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('昵称重复，请重新设定！');" + "</script>");

            return;
        }


        if (newUser.IsUser(realnameOne, unitsTwo, deptTwo) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('同一单位同一部门的人员真实姓名不能重复！');" + "</script>");

            return;
        }


        string emailOne = txtemail.Text.Trim();

        // Email is optional, so only a non-empty trimmed value is format-checked.
        if (!string.IsNullOrEmpty(emailOne))
        {
            RegTools rt = new RegTools();

            if (!rt.isEmail(emailOne))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('EMAIL格式不正确！');" + "</script>");

                return;
            }
        }



        newUser.NickName = usernameOne;
        // A new account gets the encrypted initial password, and Distinction gets a fixed value
        // encrypted the same way.
        newUser.Password = EOffice.Components.Utility.EncryptPassword(EOffice.Components.Utility.InitialPassword);
        newUser.RealName = realnameOne;
        newUser.Email = StringTools.InputText(emailOne, 255);
        newUser.Sex = ddlsex.Items[ddlsex.SelectedIndex].Value;
        newUser.Birthday = StringTools.InputText(InputCalendar1.Text, 10);
        newUser.Phone = StringTools.InputText(txtphone.Text, 50);
        newUser.MobilePhone = StringTools.InputText(txtmobile.Text, 50);
        newUser.Units = unitsTwo;
        newUser.Dept = deptTwo;
        newUser.Duty = Request.Form["ddlDuty"].ToString();
        newUser.Distinction = EOffice.Components.Utility.EncryptPassword("000000");

        // A result above zero counts as success; only then are the text inputs cleared, while the
        // drop-downs keep their choices for the next entry.
        if (newUser.InsertUserMes() > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('用户注册成功！');" + "</script>");

            txtusername.Text = "";
            txtrealname.Text = "";

            txtemail.Text = "";
            InputCalendar1.Text = "";
            txtphone.Text = "";
            txtmobile.Text = "";


        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('用户注册失败！');" + "</script>");

        }



    }
    /// <summary>
    /// Leaves the form without saving anything.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {


        Response.Redirect("UsersManage.aspx");
    }
}
