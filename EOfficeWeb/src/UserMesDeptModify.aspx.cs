/*
 * Lists, adds and deletes unit–department pairs. Page_Load creates the Dept helper, reads the
 * caller's unit and the query string, and points the PageNavigation1 pager at a DataSet.
 * Page_LoadComplete then binds the pager's current page to dlDept. Because click handlers run
 * between those two events, any handler that resets the pager source through GetManagerMes shows
 * its change in the same response. Super managers can list every unit or a chosen one and use the
 * unit dropdown; other users are held to their own unit.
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

public partial class Users_NewDept : BasePage
{
       
    /// <summary>
    /// Recreated on every request in Page_Load, which runs before the click and command handlers
    /// that use it.
    /// </summary>
    private Dept d;
    //用户所属单位
    private string personalUnits=String.Empty;
    /// <summary>
    /// "1" means filter by the unit passed in the query string; any other value, including the
    /// default "2" used when the parameter is absent, lists all units.
    /// </summary>
    private string sel = string.Empty;
    /// <summary>
    /// Null when the sunits parameter is absent.
    /// </summary>
    private string requestUnits = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        d = new Dept();

        //取出用户对应的部门相应权限
        this.GetPartUserMes();
        // Both the non-super branch and GetManagerMes filter by this value.
        personalUnits = this.Units;
        requestUnits = Request.QueryString["sunits"];
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString()  : "2";
        
        if (this.IsSuperManager())
        {
            Button1.Visible = true;
            // Bound only on the first request so view state keeps the user's dropdown choice
            // across postbacks.
            if (!IsPostBack)
            {
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataBind();
                if (!string.IsNullOrEmpty(requestUnits))
                {
                    // FindByText gives null when no item matches, so IndexOf returns -1 and
                    // nothing is selected.
                    ddlUnits.SelectedIndex = ddlUnits.Items.IndexOf(ddlUnits.Items.FindByText(requestUnits));
                }
            }

            // Set on every request, postbacks included, so the pager always has a source when
            // LoadComplete asks for a page.
            DataSet ds;
            if (sel == "1")
            {
                ds = d.GetDept(requestUnits);
            }
            else
            {
                ds = d.GetUnits();
            }
            PageNavigation1.DataSource = ds;

            tbSearch.Visible=true;
        }
        else
        {
            PageNavigation1.DataSource = d.GetDept(personalUnits);

            txtName.Text = personalUnits;
            // Non-super users may only add departments to their own unit, so the unit box is
            // prefilled and marked read-only.
            txtName.Attributes["ReadOnly"] = "True";

            tbSearch.Visible=false;
            Button1.Visible = false;
        }       
        
    }
 
    /**///<summary>
    /// 增加部门
    ///</summary>
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        //取出单位名称
        string units = txtName.Text.Trim();
        //取出单位部门
        string dept = txtDept.Text.Trim();
        
        //限定单位部门输入在50字符以内
        if (units.Length > 50 || units.Length==0)
        {
            // All alerts share the "msg" key, so each request registers at most one alert.
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位字符必须大于零小于50(汉字25)！');</script>");
            return;
        }
        if (dept.Length > 30 || dept.Length == 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('部门字符必须大于零小于30(汉字15)！');</script>");
            return;
        }

        //新加入部门所在单位必须不存在
        if (d.GetSingleUnits(units, dept) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位部门已经存在！');</script>");
            return;
        }

        // A zero result shows no alert and leaves the form as it is.
        if (d.InsertDeptMes(units, dept) > 0)
        {
            //更新管理员显示界面
            GetManagerMes();
            txtDept.Text = "";
            //更新单位的显示
            if (IsSuperManager())
            {

                // Reloads the dropdown so a unit created by this insert can be chosen right away.
                ddlUnits.Items.Clear();
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataBind();
            }

            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('单位部门添加成功！');</script>");
        }
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Runs after the event handlers, so it binds whichever source they last set.
        dlDept.DataSource = PageNavigation1.GetPage();
        dlDept.DataBind();
    }

    /**///<summary>
    /// 删除部门
    ///</summary>
    protected void lbdel_Command(object sender, CommandEventArgs e)
    {
        //取出判别号
        int autoID = Convert.ToInt32(e.CommandArgument);
        //判断该部门是否存在人员
        int userDeptAmount = d.GetUserMesByDeptAutoID(autoID);
        // Deletion is refused while any user still belongs to this department; the count appears
        // in the alert.
        if (userDeptAmount > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('有 "+userDeptAmount+" 位用户属于此部门，必须先删除用户才能删除此单位部门！');</script>");
            return;
        }
        else
        {
            if (d.DelDeptMes(autoID) > 0)
            {
                // After a delete, both the list and the dropdown are refreshed, since the unit may
                // have lost its last department.
                GetManagerMes();

                if (IsSuperManager())
                {

                    ddlUnits.Items.Clear();
                    ddlUnits.DataSource = d.GetDistinctUnits();
                    ddlUnits.DataTextField = "Units";
                    ddlUnits.DataBind();
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(),"msg","<script>alert('删除发生错误！');</script>");
            }
        }
    }
    
    /**///<summary>
    /// 根据不同的管理员类型绑定Dept表
    ///</summary>
    private void GetManagerMes()
    {
        //根据当前用户为管理员或单位管理员类型绑定Dept
        if (IsSuperManager())
        {
            // Repeats the same choice Page_Load made, so a refresh keeps the current filter.
            if (sel == "1")
            {
                PageNavigation1.DataSource = d.GetDept(requestUnits);
            }
            else
            {
                PageNavigation1.DataSource = d.GetUnits();
            }
        }
        else
        {
            PageNavigation1.DataSource = d.GetDept(personalUnits);
        }
        
    }
    //点击查询
    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        string sunits = ddlUnits.Text.ToString();
              
        // Server.Transfer hands the request over on the server, leaving the browser URL unchanged.
        // The unit name is URL-encoded so that characters such as & or Chinese text arrive intact
        // as sunits.
        Server.Transfer("NewDept.aspx?sel=1"+"&sunits="+Server.UrlEncode(sunits));
        
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Copies the chosen unit into the unit box so that the next add uses it.
        txtName.Text = ddlUnits.Text;
    }
}
