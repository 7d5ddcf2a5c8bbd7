/*
 * Edits existing RSS feeds for the user's unit. A LinkButton in the feed grid loads one feed's ID,
 * URL and category into the form, and the update buttons save the chosen category for that ID.
 * Page_Load fills the category list on first load, and Page_LoadComplete rebinds the grid at four
 * rows a page after every request. TextBox2 carries the selected feed ID from the select postback
 * to the update postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using EOffice.Common;
using EOffice.EOfficeBLL;



public partial class Rss_Rss_ManagementCategory : BasePage
{
    private Rss rb;
    private DataSet ds;
    private string Uints;
    protected void Page_Load(object sender, EventArgs e)
    {
        rb = new Rss();
        GetPartUserMes();
        Uints = Units;
        if (!IsPostBack)
        {
            databind();
            ddlClassName.DataSource = rb.GetAllTreeNode(Uints);
            ddlClassName.DataTextField = "ClassName";
            ddlClassName.DataValueField = "ChildID";
            ddlClassName.DataBind();
          
        }
    }
    public void databind()
    {
        // As on the management page, an empty result is bound as one blank row that becomes a
        // single spanning notice cell.
        ds = rb.SelectRss(Units);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int Columns = ds.Tables[0].Columns.Count;

            GridView1.DataSource = ds.Tables["mytable"];
            GridView1.DataBind();

            GridView1.Rows[0].Cells.Clear();
            GridView1.Rows[0].Cells.Add(new TableCell());
            GridView1.Rows[0].Cells[0].ColumnSpan = Columns;
            GridView1.Rows[0].Cells[0].Text = "当前没有任何RSS源";
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
        }
        else
        {
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }
        
    }

    /// <summary>
    /// Runs after the handlers, so updates from the same request show in the grid.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        databind();
    }
    /// <summary>
    /// Also resets Button1's caption; unlike Button1_Click1 it does not check that a feed was
    /// selected.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int ChildID = int.Parse(ddlClassName.SelectedValue.ToString());
        string ChildClass = rb.SelectClassName(ChildID);
        string id = TextBox2.Text.Trim();
        // UpdateRss gets the feed ID from TextBox2 with the new category name and ID; only a
        // positive count clears the form and reloads the list.
        if (rb.UpdateRss(id, ChildClass,ChildID) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新成功！')</script>");
            TextBox2.Text = "";
            Button1.Text = "添加Rss源";  
            TextBox1.Text = "";
            DataSet ds = rb.GetAllTreeNode(Units);
            ddlClassName.DataSource = ds;
            ddlClassName.DataTextField = "ClassName";
            ddlClassName.DataValueField = "ChildID";
            ddlClassName.DataBind();
        }
        else ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新失败！')</script>");
    }
    /// <summary>
    /// CommandArgument is the feed ID, kept in TextBox2 for the later update. Select_Rss fills
    /// ChildClass and URL on rb, and ChildClass is converted to an int and selected, so a value not
    /// in the list makes the SelectedValue setter throw.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
       string x = ((LinkButton)sender).CommandArgument.ToString();
       this.TextBox2.Text = x;

       rb.Select_Rss(x);
       int dvt =Convert.ToInt32(rb.ChildClass);
       ddlClassName.ClearSelection();
       ddlClassName.SelectedValue = dvt.ToString();
       
        TextBox1.Text = rb.URL;       
    }
    /// <summary>
    /// Clears the URL box and reloads the categories; TextBox2 keeps the selected ID.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        TextBox1.Text = "";
        DataSet ds = rb.GetAllTreeNode(Units);
        ddlClassName.DataSource = ds;
        ddlClassName.DataTextField = "ClassName";
        ddlClassName.DataValueField = "ChildID";
        ddlClassName.DataBind();
    }
    /// <summary>
    /// An empty TextBox1 means no feed was selected, since LinkButton1_Click is the handler that
    /// fills it.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        if (TextBox1.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一项后在更新！')</script>");
            TextBox1.Focus();
        }
        else 
        {
            int ChildID = int.Parse(ddlClassName.SelectedValue.ToString());
            string ChildClass = rb.SelectClassName(ChildID);
            string id = TextBox2.Text.Trim();
            if (rb.UpdateRss(id, ChildClass, ChildID) > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新成功！')</script>");
                TextBox2.Text = "";
                TextBox1.Text = "";
                DataSet ds = rb.GetAllTreeNode(Units);
                ddlClassName.DataSource = ds;
                ddlClassName.DataTextField = "ClassName";
                ddlClassName.DataValueField = "ChildID";
                ddlClassName.DataBind();
            }
            else ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新失败！')</script>");
        }    
    }
}
