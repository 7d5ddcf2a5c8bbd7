/*
 * Edits the profile of the user named by the userid query value, resets that user's password, and
 * can grant unit-manager or super-manager rights. Every request recreates the helper objects,
 * reads userid and shows the manager buttons only to a super manager. The text boxes and the three
 * lists are filled only on the first request. The unit list drives the department and duty lists
 * through GetDdlMes, both at first load and when the unit changes. All button handlers act on the
 * userid that Page_Load sets, so Page_Load must run first in each request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.AccountsBLL;
using EOffice.Components;
using EOffice.Web;

/**///<summary>
/// 用户权限管理系统
///</summary>

public partial class Users_UserMesCommModify :BasePage
{

    
    /// <summary>
    /// Read from the query string on every request; Convert.ToInt32 turns a missing value into 0,
    /// and then every handler acts on id 0.
    /// </summary>
    private int userid;
    private Dept d;

    private User newUser;
    
    private string personalUnits = string.Empty;    //用户所属单位
    /// <summary>
    /// These three fields hold the stored unit, department and duty only during the first request;
    /// on postbacks they stay empty because a new page object serves each request.
    /// </summary>
    private string sunits = string.Empty;//单位
    private string sdept = string.Empty;//部门
    private string sduty = string.Empty;//职位

    protected void Page_Load(object sender, EventArgs e)
    {
     
        // Recreated on every request because page fields do not survive a postback, and the button
        // handlers call methods on these instances.
        d = new Dept();
        newUser = new User();

        //取出用户对应的部门相应权限
        this.GetPartUserMes();
        //当前用户所属单位
        personalUnits = this.Units;
        //用户登陆ID
        userid = Convert.ToInt32(Request.QueryString["userid"]);

        //判断当前用户是否为超级管理员
        if (this.IsSuperManager())
        {
            // Only a super manager gets the buttons that grant manager rights; a hidden control is
            // not rendered, so its button cannot be clicked.
            btnSuper.Visible = true;
            btnDept.Visible = true;
        }
        else
        {
            btnSuper.Visible = false;
            btnDept.Visible = false;
        }
        
        //当第一次登录
        if (!this.IsPostBack)
        {
            //取出指定用户的所有信息
            newUser.GetAllUserMes(userid);
            txtNickName.Text = newUser.NickName;               
            txtRealName.Text = newUser.RealName;
            // FindByText returns null when no item has that text, so an unknown stored value gives
            // index -1 and no item is selected.
            DropDownList1.SelectedIndex = DropDownList1.Items.IndexOf(DropDownList1.Items.FindByText(newUser.Sex));                   
            InputCalendar1.Text = newUser.Birthday;            
            txtEmail.Text = newUser.Email;
            txtPhone.Text = newUser.Phone;
            txtMobilePhone.Text = newUser.MobilePhone;
            
            // Kept in fields so the second first-request block can preselect them after the lists
            // are bound.
            sunits = newUser.Units;
            sdept = newUser.Dept;
            sduty = newUser.Duty;
        }       
               
        // The lists are bound after the user data is read, because GetDdlMes filters departments
        // and duties by the unit that must already be selected.
        if (!this.IsPostBack)
        {
            //绑定ddlUnits
            if (this.IsSuperManager())
            {
                ddlUnits.DataTextField = "Units";
                // A super manager chooses among all distinct units; anyone else gets a one-item
                // list with their own unit, so they cannot move the user to another unit.
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();          
                // Setting Text selects the item whose value matches; with no DataValueField set,
                // each item's value is the unit name.
                ddlUnits.Text = sunits;
            }
            else
            {
                ddlUnits.Items.Add(personalUnits);
                ddlUnits.Text = personalUnits;
            }
            // Binds the department and duty lists for whichever unit is now selected, then
            // preselects the user's stored ones.
            this.GetDdlMes();
            ddlDept.Text = sdept;
            ddlDuty.Text = sduty;
        }
    }

    /**///<summary>
    /// 绑定ddldept,ddlDuty
    ///</summary>
    private void GetDdlMes()
    {
        //绑定ddldept
        ddlDept.DataTextField = "Dept";
        // Both lists are filtered by ddlUnits.Text, so ddlUnits must be bound and selected first;
        // rebinding drops any earlier department or duty choice.
        ddlDept.DataSource = d.GetDept(ddlUnits.Text);
        ddlDept.DataBind();        
                
        //绑定职务
        ddlDuty.DataTextField = "Duty";
        ddlDuty.DataSource = d.GetDutyByUnits(ddlUnits.Text);
        ddlDuty.DataBind();
    }
    
    /**///<summary>
    /// 单位改变时，改变部门和职位信息
    ///</summary>
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        //绑定部门和职位
        GetDdlMes();   
    }

    /**///<summary>
    /// 初始化用户的密码为设置中的初始密码
    ///</summary>
    protected void btnSetPwd_Click(object sender, EventArgs e)
    {
        //形成密码二进制
        string newPwd = EOffice.Components.Utility.InitialPassword;
        // The initial password is stored encrypted as bytes; InitPwd returning more than zero
        // counts as success.
        byte[] pwd = Utility.EncryptPassword(newPwd);
        if (newUser.InitPwd(userid, pwd) > 0)
        {
            // Every alert in this page uses the key "msg", so only one of them is registered per
            // response.
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('密码已更新为" + newPwd + "!');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('密码更新错误!');</script>");
        }
    }

    /**///<summary>
    /// 修改部分用户信息
    ///</summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        //取出属性
        string units = ddlUnits.Text;
        // The values come from the posted selections, not from the stored user, so whatever is
        // selected is what gets saved.
        string dept = ddlDept.Text;
        string duty = ddlDuty.Text;
        string sex=DropDownList1.Text;
        string birthday = InputCalendar1.Text;
                
        //所属部门不能为空
        if (String.IsNullOrEmpty(ddlDept.Text))
        {
            // A unit with no departments leaves the list empty, so Text is empty and the save
            // stops here; the duty check below works the same way.
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('部门必须先设定！');</script>");
            return;
        }
        
        //所属职位不能为空
        if (String.IsNullOrEmpty(ddlDuty.Text))
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('职务必须先设定！');</script>");
            return;
        }
        
        //修改所选用户的部门信息
        if(newUser.UpdateUserMesByUserID(userid,units,dept,duty,sex,birthday) > 0)
        {
            // On success the redirect reloads the page as a first request, so the controls are
            // refilled from the saved values.
            Response.Redirect("UserMesCommModify.aspx?userid="+userid);
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('用户信息更新错误!');</script>");
        }
    }

    /**///<summary>
    /// 返回用户管理
    ///</summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("UsersManage.aspx");
    }

    /**///<summary>
    /// 设置当前用户为对应单位管理员权限
    ///</summary>
    protected void btnDept_Click(object sender, EventArgs e)
    {
        //设置单位管理员密码
        byte[] DeptPWD  = Utility.EncryptPassword("DEPT_MANAGER_PASSWORD_PLACEHOLDER");
        //设置单位管理员私有密码
        byte[] DeptPrivatePWD = Utility.EncryptPassword("000000");
        //取出单位
        string units = ddlUnits.Text;
        // The rights are tied to the unit now selected in ddlUnits, which can differ from the
        // stored unit if the unit was changed without saving.
        if (newUser.SetDeptManager(userid, units, DeptPWD, DeptPrivatePWD) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位管理员设置成功!');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位管理员设置失败!');</script>");
        }
 
    }

    /**///<summary>
    /// 设置当前用户为超级管理员权限
    ///</summary>
    protected void btnSuper_Click(object sender, EventArgs e)
    {
        //设置超级管理员密码
        byte[] SuperPWD  = Utility.EncryptPassword("SUPER_MANAGER_PASSWORD_PLACEHOLDER");
        //设置超级管理员私有密码
        byte[] SuperPrivatePWD = Utility.EncryptPassword("000000");
        if (newUser.SetSuperManager(userid, SuperPWD, SuperPrivatePWD) > 0)
        {
            // Sign-out ends the current forms-authentication session before the redirect;
            // Response.Redirect ends the response by default.
            FormsAuthentication.SignOut(); 
            //设置超级管理员成功，需要重新登陆。
            Response.Redirect("../Default.aspx");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('超级管理员设置失败!');</script>");
        }
 
    }
}
