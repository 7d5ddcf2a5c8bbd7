/*
 * Lists, filters, deletes and exports user accounts. Page_Load reads the caller's unit and
 * super-manager status and fills the unit and department lists on first load. It then picks a
 * DataSet by the query string: sel=1 means a unit/department search, and any other value means the
 * full list. The chosen DataSet goes to PageNavigation1, and Page_LoadComplete binds the current
 * page of it to dlDept. Search and delete redirect back with sel, sunits and sdept so the filter
 * survives, and export repeats the same choice with the export queries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Web;
using EOffice.AccountsBLL;
using EOffice.Components;

public partial class Users_UsersManage : EOffice.Web.BasePage
{
    /// <summary>
    /// The fields below are set in Page_Load, which runs before any click handler on a postback, so
    /// the handlers can read them.
    /// </summary>
    private string personalUnits;
    private Dept d;
    private DataSet ds;
    private User u;
    private bool ismsuperanager;
    private string sel;
    private string sunits;
    private string sdept;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        personalUnits = Units;

        ismsuperanager = IsSuperManager();

        d = new Dept();
        u = new User();

        // A missing sel falls back to "2", and every value except "1" shows the unfiltered
        // listing.
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "2";



        // Super managers can pick any distinct unit; other users get a single entry holding their
        // own unit.
        if (ismsuperanager)
        {

            if (!IsPostBack)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }

        }
        else
        {


            if (!IsPostBack)
            {
                ddlUnits.Items.Add(personalUnits);
                ddlUnits.Text = personalUnits;
            }


        }

        if (!IsPostBack)
        {
            string selunits;
            // On the normal listing the departments follow the selected unit, while on a search
            // they follow the unit carried in sunits.
            if (string.Compare(sel, "1") != 0)
            {
                selunits = ddlUnits.Text;
            }
            else
            {
                selunits = Request.QueryString["sunits"];
            }


            GetDdlMes(selunits);
        }


        if (string.Compare(sel, "1") != 0)
        {
            if (ismsuperanager)
            {
                ds = u.GetUsersMes();

            }
            else
            {
                // A non-super-manager's full listing is their own unit with the all-staff
                // department, matching the default department entry.
                ds = u.GetUserMesByUnitsDept(personalUnits, "全部人员");
            }

        }
        else
        {

            // Only super managers may search another unit; for everyone else the sunits value is
            // ignored and their own unit is used.
            string unitsOne = ismsuperanager ? Request.QueryString["sunits"] : personalUnits;
            string deptOne = Request.QueryString["sdept"];


            if (!IsPostBack)
            {
                // FindByText gives null when no item matches, and IndexOf then returns -1.
                ddlUnits.SelectedIndex = ddlUnits.Items.IndexOf(ddlUnits.Items.FindByText(unitsOne));
                ddlDept.SelectedIndex = ddlDept.Items.IndexOf(ddlDept.Items.FindByText(deptOne));
            }

            GetSearchMes(unitsOne, deptOne);



        }

        // Set on every request, postbacks included, because Page_LoadComplete pages through this
        // source.
        PageNavigation1.DataSource = ds;

    }

    private void GetDdlMes(string selunits)
    {

        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(selunits);
        ddlDept.DataBind();
        // The all-staff entry is added after binding, so it comes last, and it is made the default
        // selection.
        ddlDept.Items.Add("全部人员");
        ddlDept.Text = "全部人员";



    }

    protected void btnNewUser_Click(object sender, EventArgs e)
    {

        Response.Redirect("NewUser.aspx");

    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {


        // Runs after Page_Load and any postback handler, so it pages through whichever DataSet
        // they last assigned.
        dlDept.DataSource = PageNavigation1.GetPage();
        dlDept.DataBind();
    }
    protected string ReturnStr(string str)
    {
        // "1" gives red text and any other value, null included, falls to the default; e.g. "0"
        // gives "正常".
        switch (str)
        {
            case "1":
                return "<font color='#ff0000'>" + "离职" + "</font>";

            
            default:
                return "正常";
        }


    }


    protected string ReturnSex(string sex)
    {

        switch (sex)
        {
            case "女":
                return "<font color='#ff0000'>" + "女" + "</font>";

            default:
                return "男";
        }


    }

    protected void lbdel_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {

        int id = Convert.ToInt32(e.CommandArgument);

        string NickName = u.GetNickNameByUserID(id);

        byte[] password = Utility.EncryptPassword("SUPER_MANAGER_PASSWORD_PLACEHOLDER");

        // A positive count means the target account matches the super-manager check, and deletion
        // stops.
        if (u.IsSuperManager(NickName, password) > 0)
        {

            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('不能删除超级管理员！');" + "</script>");

            return;
        }

        // Compares the target's nickname with the signed-in identity name so a user cannot delete
        // their own account.
        if (string.Compare(NickName, this.Context.User.Identity.Name) == 0)
        {

            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('不能删除用户自己！');" + "</script>");

            return;
        }


        if (u.DelUser(id) > 0)
        {
            string sunitsOne = Request.QueryString["sunits"];
            string sdeptOne = Request.QueryString["sdept"];
            string selOne = Request.QueryString["sel"];

            // Redirecting with the current sel, sunits and sdept reloads the page with the same
            // filter in place.
            Response.Redirect("UsersManage.aspx?sel=" + selOne + "&sunits=" + Server.UrlEncode(sunitsOne) + "&sdept=" + Server.UrlEncode(sdeptOne));

        }

    }



    private void GetUserMes()
    {


        if (sel == "1")
        {
            GetSearchMes(sunits, sdept);
        }
        else
        {



            if (ismsuperanager)
            {
                ds = u.GetUsersMes();

            }
            else
            {
                ds = u.GetUsersMes(personalUnits);
            }

        }
        PageNavigation1.DataSource = ds;

    }
    protected void btnSerch_Click(object sender, EventArgs e)
    {
        // Reads the posted values by control name; e.g. unit A and department B redirect to
        // UsersManage.aspx?sel=1&sunits=A&sdept=B.
        string unitsOne = Request.Form["ddlUnits"].ToString();
        string deptOne = Request.Form["ddlDept"].ToString();

        Response.Redirect("UsersManage.aspx?sel=1&sunits=" + Server.UrlEncode(unitsOne) + "&sdept=" + Server.UrlEncode(deptOne));

    }

    private void GetSearchMes(string units, string dept)
    {

        ds = u.GetUserMesByUnitsDept(units, dept);



    }

    /// <summary>
    /// 生成DataSet数据的文件
    /// </summary>
    /// <param name="ds">要输出的DataSet数据集</param>
    /// <param name="typeid">输出文件类型标识（1为excel文件，2为xml文件） </param>
    /// <param name="FileName">输出文件的文件名</param>
    public void CreateExcel(DataSet ds, string typeid, string FileName)
    {
        // The local Response hides the page property and points at the same page response.
        HttpResponse Response = this.Page.Response;
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string sWriteString = "";
        string sDataString = "";
        int i = 0;
        DataTable dt = ds.Tables[0];
        // An empty filter selects every row of the first table.
        DataRow[] dr = dt.Select("");


        if (typeid == "1")                   //Excel文件输出
        {
            Response.ContentType = "application/ms-excel";
            // Writes all captions but the last with tab separators, then closes the header with a
            // newline; e.g. columns Name and Dept give "Name\tDept\n".
            for (i = 0; i < dt.Columns.Count - 1; i++)
            {
                sWriteString += dt.Columns[i].Caption.ToString() + "\t";
            }
            sWriteString += dt.Columns[i].Caption.ToString() + "\n";
            Response.Write(sWriteString);
            foreach (DataRow row in dr)
            {
                for (i = 0; i < dt.Columns.Count - 1; i++)
                {
                    if (row[i].ToString().Equals(null))
                    {
                        sDataString += "\t";
                    }
                    else
                    {
                        // Line breaks inside a value are removed so that one row stays on one
                        // output line.
                        sDataString += row[i].ToString().Replace("\r\n", "") + "\t";
                    }
                }
                // After the loop i indexes the last column, which ends the row with a newline
                // instead of a tab.
                sDataString += row[i].ToString() + "\n";
                Response.Write(sDataString);
                sDataString = "";
            }
        }
        else if (typeid == "2")               //Xml文件输出
        {
            Response.Write(ds.GetXml());
        }

        // Ends the response so no page markup follows the file contents.
        Response.End();


    }
    

    protected void btnExport_Click(object sender, EventArgs e)
    {
        
            if (sel == "1")
            {


                // Repeats Page_Load's unit rule so the export matches the rows on screen.
                string sunitsOne = ismsuperanager ? Request.QueryString["sunits"] : personalUnits;
                string sdeptOne = Request.QueryString["sdept"];
                ds = u.GetUserMesByUnitsDeptImportExcel(sunitsOne, sdeptOne);

            }
            else
            {

                if (ismsuperanager)
                {
                    ds = u.GetUsersMesImportExcel();
                }
                else
                {
                    ds = u.GetUsersMesImportExcel(personalUnits);
                }

            }


            CreateExcel(ds, "1", "UseMes.xls");
        

    }
}
