/*
 * Lists the user's unit's stored RSS detail pages in a paged grid and deletes them, either one at
 * a time or by checkbox selection. A single delete also removes the saved file from the page's
 * Files folder. Page_Load prepares the Rss object and the unit, and databind fills GridView1
 * through PageNavigation1 at 18 rows a page. Page_LoadComplete rebinds after the event handlers
 * unless checkAll ran, so the checked boxes it sets are not wiped by a fresh bind.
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
using EOffice.Common;
using EOffice.EOfficeBLL;

public partial class Rss_Rss_Details : BasePage
{
    /// <summary>
    /// Business object rebuilt in every Page_Load; the event handlers that run later in the request
    /// use this instance.
    /// </summary>
    private Rss rb;
    private DataSet ds;
    private string Uints;
    protected void Page_Load(object sender, EventArgs e)
    {
        // GetPartUserMes fills Units, so it has to run before any query that passes Units.
        rb = new Rss();
        GetPartUserMes();
        Uints = Units;
        if (!IsPostBack)
        {
            rb = new Rss();
            GetPartUserMes();
            Uints = Units;
            databind();
        }
        else
        {
            // On postback the pager gets its source again without binding the grid, so paging
            // events have data; the grid itself is bound in Page_LoadComplete.
            PageNavigation1.PageSize = 18;
            PageNavigation1.DataSource = rb.SelectRss_Details(Units);
        }
    }
    /// <summary>
    /// Cuts str_title to str_lenth characters and appends "..." only when it is longer, e.g.
    /// ("Daily report", 5) gives "Daily...", while a 5-character title comes back unchanged.
    /// </summary>
    public string GetShortTitle(string str_title, int str_lenth)
    {
        if (str_title.Length > str_lenth)
        {
            return str_title.Substring(0, str_lenth) + "...";
        }
        else
        {
            return str_title;
        }
    }
    /// <summary>
    /// An empty "mytable" would render no rows, so one blank row is bound and its cells are
    /// replaced by a single cell spanning all columns that carries the notice text; otherwise only
    /// the pager's current page is bound.
    /// </summary>
    public void databind()
    {
        ds = rb.SelectRss_Details(Units);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int Columns = ds.Tables[0].Columns.Count;

            GridView1.DataSource = ds.Tables["mytable"];
            GridView1.DataBind();

            GridView1.Rows[0].Cells.Clear();
            GridView1.Rows[0].Cells.Add(new TableCell());
            GridView1.Rows[0].Cells[0].ColumnSpan = Columns;
            GridView1.Rows[0].Cells[0].Text = "当前没有任何页面";
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");
            PageNavigation1.PageSize = 18;
            PageNavigation1.DataSource = ds;
        }
        else
        {
            PageNavigation1.PageSize = 18;
            PageNavigation1.DataSource = ds;
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }        
    }


    /// <summary>
    /// checkAllPosted is false unless checkAll fired in this request; skipping the rebind then
    /// keeps the checked states checkAll just set.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        if (!checkAllPosted)
        {
            databind();
        }
    }
    /// <summary>
    /// CommandArgument holds the record key. SelectRssDetails loads the record first so RssName,
    /// the stored file name, is read before the row is gone, and the file is deleted only when the
    /// row delete reports at least one row.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        string a = ((LinkButton)sender).CommandArgument.ToString();
        rb.SelectRssDetails(a);
        string b = rb.RssName;
        if (rb.DeleteRss_Details(a) > 0)
        {           
            string file = HttpContext.Current.Server.MapPath(".") + "\\Files\\" + b;
            System.IO.File.Delete(file);
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功！')</script>");
        }
        databind();
    }    
  
    /// <summary>
    /// Column index 2 is left-aligned for data rows only; header and footer rows keep their
    /// alignment.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Cells[2].HorizontalAlign = HorizontalAlign.Left;
        }
    }
    private bool checkAllPosted;
    /// <summary>
    /// Only a sender whose Text is "全选" copies its checked state onto every row's "check" box.
    /// </summary>
    protected void checkAll(object sender, EventArgs e) {
        checkAllPosted = true;
        CheckBox cbAll = (CheckBox)sender;
        if (cbAll.Text == "全选") {
            foreach (GridViewRow gvr in GridView1.Rows) {
                //得到控件  
                CheckBox cb = (CheckBox)gvr.FindControl("check");
                cb.Checked = cbAll.Checked;
            }
        }
    }
    /// <summary>
    /// Builds a parenthesised comma list from the DataKeys of checked rows and drops the trailing
    /// comma, e.g. keys 3 and 7 give "(3,7)". Any exception from the delete shows the failure alert
    /// instead of the count.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e) {
        string sql = "(";
        for (int i = 0; i < GridView1.Rows.Count; i++) {
           
            CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("check");
            if (cb.Checked) {
                sql = sql + Convert.ToInt32(GridView1.DataKeys[i].Value) + ",";
            }
        }
        sql = sql.Substring(0, sql.Length - 1) + ")";
        try {
          int numberdel =  rb.DeleteRssDetails(sql);
          Response.Write("<script>alert('共删除" + numberdel + "条数据');</script>");
          databind();
        }
        catch (Exception) {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除失败！')</script>");
        }
    }
}
