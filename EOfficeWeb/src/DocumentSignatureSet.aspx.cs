/*
 * Lists users in a paged grid, marks whether each has a signature record, and deletes a row's
 * signature on request. Page_Load picks the users from the sel query value. Any value other than
 * "1" shows every user to a super manager and the caller's own unit to anyone else. A value of "1"
 * filters by the sunits and sdept query values, so the search button only redirects to carry them.
 * Page_LoadComplete binds the grid from PageNavigation1, and GetSingnaturePic reuses the Document
 * that Page_Load created.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;

public partial class Document_DocumentSignatureSet : EOffice.Web.BasePage
{
    private string personalUnits;
    private Dept d;
    private DataSet ds;
    private User u;
    private string sel;
    protected string userid;
    private Document dc;
    private string sunits;
    private string sdept;
    private bool ismsuperanager;

    public Document_DocumentSignatureSet()
    {
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        this.GetPartUserMes();
       // permission record
      personalUnits = this.Units;
     
        ismsuperanager=this.IsSuperManager();
        //permission record

        d = new Dept();
        u = new User();
        dc=new Document();
        if (!this.IsPostBack)
        {
            // The unit list holds only the caller's own unit, and it is added on the first load
            // only.
            ddlUnits.Items.Add(this.personalUnits);
            ddlUnits.Text = this.personalUnits;

        }

        // A missing sel counts as "2", so any request without sel=1 takes the unfiltered branch.
        sel = Request.QueryString["sel"] != null?Request.QueryString["sel"].ToString():"2";
        if (!this.IsPostBack)
        {
            string units;
            // With sel=1 the department list is built from the sunits query value instead of the
            // unit dropdown, so the departments match the unit that was searched.
            if (string.Compare(sel, "1") != 0)
            {
                units = this.ddlUnits.Text;

            }
            else
            {
                units = Request.QueryString["sunits"];
                
            }
           
            GetDdlMes(units);

        }
        if (string.Compare(sel, "1") != 0)
        {

            if (this.ismsuperanager)
            {
                 ds = u.GetUsersMes();
                
            }
            else
            {
                ds = u.GetUserMesByUnitsDept(personalUnits,"全部人员");
            }
             
        }
        else
        {
            // Only a super manager may filter by another unit. For anyone else the query's sunits
            // is replaced by their own unit.
            string units = this.ismsuperanager ? Request.QueryString["sunits"] : personalUnits;
            string dept = Request.QueryString["sdept"];
            if (!this.IsPostBack)
            {
                // IndexOf returns -1 when FindByText finds no item, and that leaves the list with
                // no selected item.
                this.ddlUnits.SelectedIndex = this.ddlUnits.Items.IndexOf(ddlUnits.Items.FindByText(units));
                this.ddlDept.SelectedIndex = this.ddlDept.Items.IndexOf(ddlDept.Items.FindByText(dept));
            }
            GetSearchMes(units, dept);

        }

        // Only the data source is set here. The page is fetched and bound in Page_LoadComplete.
        this.PageNavigation1.PageSize = 8;
        this.PageNavigation1.DataSource = ds;
      

    }

    private void GetDdlMes(string selunits)
    {
        this.ddlDept.DataTextField = "Dept";
        this.ddlDept.DataSource = d.GetDept(selunits);
        this.ddlDept.DataBind();

        

        // The all-staff entry is added after the bound departments and then selected, so it is the
        // default filter.
        this.ddlDept.Items.Add("全部人员");
        this.ddlDept.Text = "全部人员";
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // ASP.NET raises LoadComplete after postback events such as lbDel_Command, so the grid is
        // bound after any deletion made in the same request.
        this.gvUserMes.DataSource = this.PageNavigation1.GetPage();
        this.gvUserMes.DataKeyNames = new String[] { "UserID" };
        this.gvUserMes.DataBind();
    }

    private void GetSearchMes(string units, string dept)
    {
        ds = u.GetUserMesByUnitsDept(units, dept);
    }
   
    //判断是否存在签名
    protected string GetSingnaturePic(string userID)
    {
       
        dc.GetSignaturePic(Convert.ToInt32(userID));
        string returntitle = "";
        // GetSignaturePic leaves SingnatureUserID on dc, and a positive value counts as a set
        // signature.
        if (dc.SingnatureUserID > 0)
            returntitle = "<font color='green'>已设置</font>";
        else
            returntitle = "<font color='red'>未设置</font>";

        return returntitle;

    }

    protected void btnSerach_Click(object sender, EventArgs e)
    {
        // The values are read from the posted form by control name and passed on URL-encoded.
        String units = Request.Form["ddlUnits"].ToString();
        String dept = Request.Form["ddlDept"].ToString();
        Response.Redirect("DocumentSignatureSet.aspx?sel=1&sunits=" + Server.UrlEncode(units) + "&sdept=" + Server.UrlEncode(dept));

       
    }
   
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument is a row index within the current grid page. It is used to look up that
        // row's UserID data key.
        int rowId = Convert.ToInt32(e.CommandArgument);
        int userId = Convert.ToInt32(gvUserMes.DataKeys[rowId]["UserID"]);
     
        try
        {
            dc.GetSignaturePic(userId);
            int UserSetID = dc.UserSetID;
            // The lookup sets UserSetID on dc, and it is positive only when a signature record
            // exists. That id is what DelSignaturePic takes.
            if (UserSetID > 0)
            {
                dc.DelSignaturePic(UserSetID);
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名删除成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名不存在！')</script>");
            }

        }
        catch (Exception ex)
        {
            // Any exception is logged and swallowed, and no message is shown to the user.
            Error er = new Error();
            er.Log(ex.ToString());
        }

    }
   
}
