/*
 * Lists, adds and deletes unit–duty (position) pairs. Page_Load creates the Dept helper, reads the
 * caller's unit plus the sel and sunits query values, and points the PageNavigation1 pager at duty
 * data. Page_LoadComplete binds the pager's current page to dlDept after the click handlers have
 * run, so a handler that calls GetManagerMes shows fresh data in the same response. Super managers
 * can list all duties or filter by a chosen unit. Other users see and add duties only for their
 * own unit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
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

public partial class Users_NewDuty : BasePage
{
    
    /// <summary>
    /// Created anew in each Page_Load, before any handler uses it.
    /// </summary>
    private Dept d;
    //用户所属单位
    private string personalUnits=String.Empty;
    //查询从那边过来的
    private string sel = string.Empty;
    //要查询的单位
    private string requestUnits = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        d = new Dept();

        //取出用户对应的部门相应权限
        this.GetPartUserMes();
        personalUnits = this.Units;
        requestUnits = Request.QueryString["sunits"];
        // Any value other than "1", including the default "2" used when sel is missing, lists
        // every duty.
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "2";

        if (this.IsSuperManager())
        {
            Button1.Visible = true;
            // The dropdown is filled once; on postbacks view state keeps its items and selection.
            if (!IsPostBack)
            {
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataBind();
                if (!string.IsNullOrEmpty(requestUnits))
                {
                    // If requestUnits matches no item, IndexOf(null) returns -1 and the selection
                    // is cleared.
                    ddlUnits.SelectedIndex = ddlUnits.Items.IndexOf(ddlUnits.Items.FindByText(requestUnits));
                }
            }

            DataSet ds;
            if (sel == "1")
            {
                ds = d.GetDutyByUnits(requestUnits);
            }
            else
            {
                ds = d.GetDuty();
            }
            // Assigned on every request, so Page_LoadComplete always finds a pager source.
            PageNavigation1.DataSource = ds;
           
            tbSearch.Visible=true;
        }
        else
        {
            PageNavigation1.DataSource = d.GetDutyByUnits(personalUnits);
            
            txtName.Text = personalUnits;
            // Fixes the unit for non-super users to their own, so they can only add duties there.
            txtName.Attributes["ReadOnly"]="True";
            tbSearch.Visible=false;
            Button1.Visible = false;
        }
       
    }

 
    /**///<summary>
    /// 增加职位
    ///</summary>
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        //取出单位名称
        string units = txtName.Text.Trim();
        //取出单位职位
        string dept = txtDept.Text.Trim();

        //限定单位输入在50字符以内
        if (units.Length > 50 || units.Length == 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位字符必须大于零小于50(汉字25)！');</script>");
            return;
        }
        // An empty duty or one longer than 30 characters stops the add; the alert uses the shared
        // "msg" key.
        if (dept.Length > 30 || dept.Length == 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位字符必须大于零小于30(汉字15)！');</script>");
            return;
        }

        //新加入职位所在单位必须不存在
        if (d.GetSingleUnitsByDuty(units, dept) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位职务已经存在！');</script>");
            return;
        }

        // Unlike the department page, a successful add does not reload the unit dropdown. If the
        // insert reports zero rows, nothing is shown.
        if (d.InsertDutyMes(units, dept) > 0)
        {
            // Resets the pager source so Page_LoadComplete shows the new duty.
            GetManagerMes();

            txtDept.Text = "";

            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位职务添加成功！');</script>");
        }
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Fires after the click handlers, so it binds whatever source they left.
        dlDept.DataSource = PageNavigation1.GetPage();
        dlDept.DataBind();
    }
    
    /**///<summary>
    /// 根据不同的管理员类型绑定Duty表
    ///</summary>
    private void GetManagerMes()
    {
        //根据当前用户为管理员或单位管理员类型绑定Duty
        if (IsSuperManager())
        {
            if (sel == "1")
            {
                PageNavigation1.DataSource = d.GetDutyByUnits(requestUnits);
            }
            else
            {
                PageNavigation1.DataSource = d.GetDuty();
            }
            
        }
        else
        {
            PageNavigation1.DataSource = d.GetDutyByUnits(personalUnits);
        }        
    }

    /**///<summary>
    /// 删除职位
    ///</summary>
    protected void lbdel_Command(object sender, CommandEventArgs e)
    {
        //取出判别号
        int autoID = Convert.ToInt32(e.CommandArgument);
        //判断该职位是否存在人员
        int userDeptAmount = d.GetuserMesByDutyAutoID(autoID);
        // A duty still held by any user cannot be deleted; the alert reports how many users hold
        // it.
        if (userDeptAmount > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('有 "+userDeptAmount+" 位用户属于此职位，必须先删除用户才能删除此单位职位！');</script>");
            return;
        }
        else if (d.DelDutyByDutyID(autoID) > 0)
        {
            //更新职位列表
            GetManagerMes();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('删除发生错误！');</script>");
    
        }
    }
    //点击查询
   
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        string sunits = ddlUnits.Text.ToString();
        // Transfers server-side with sel=1 so that the Page_Load receiving the request filters by
        // the URL-encoded unit name.
        Server.Transfer("NewDuty.aspx?sel=1" +"&sunits="+Server.UrlEncode(sunits));
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Puts the dropdown's unit into the unit box, which the add handler reads.
        txtName.Text =ddlUnits.Text;
    }
   
}
