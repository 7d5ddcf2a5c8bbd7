/*
 * Code-behind for the vote list page, which fills three paged grids: GridView1 from SelectAllVote1
 * for the current user, GridView2 from SelectVoteOver, and GridView3 from SelectAllVote2.
 * Page_Load first passes today's date to UpdateExpired, so the lists are read after that update,
 * and then fetches the ID list from vb.strVID that the GridView1 and GridView3 queries receive.
 * All three grids are bound in Page_Load and bound again in Page_LoadComplete. The link buttons
 * send the user to ResultOver.aspx with the vote ID of their row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebControlLibrary;
using EOffice.EOfficeBLL;
using EOffice.Web;

/// <summary>
/// 投票列表页面的后台文件
/// </summary>
public partial class Vote_All_Vote : BasePage 
{
    private EOffice.EOfficeBLL.Vote vb;
    private string date;
    private DateTime dateNow;
    private string userid;
    private string strVID;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userid = UserID.ToString();
        date = DateTime.Now.ToShortDateString(); //得到当前时间  

        // dateNow is midnight of today, from the short date string round trip, and goes to
        // UpdateExpired and to the list queries.
        dateNow = DateTime.Parse(date);
        vb = new EOffice.EOfficeBLL.Vote();
        vb.UpdateExpired(dateNow);//当日期小于当前日期时自动变为过期投票
        strVID = vb.strVID(userid);   //得到没有投过票的正在进行的投票ID
        // A null result becomes "0", so the queries always get a non-empty value; otherwise the
        // last character of the returned string is cut off.
        if (strVID == null)
        {
            strVID = "0";
        }
        else
            strVID = strVID.Substring(0, strVID.Length - 1);
        databind1();//每一页显示，处理投票对象指向不是自己的投票
        databind2();//每一页显示只显示过期投票，处理投票对象指向不是自己的投票
        databind3();//每一页显示包括没投过的，已投过的
    }
    /// <summary>
    /// 当投票对象指向不是自己的投票时，把是自己的投票调用出来
    /// </summary>
    /// 
    public void databind1()
    {
        DataSet ds = vb.SelectAllVote1(dateNow, strVID, userid);
        // Placeholder path: with no rows, one blank row is added so the grid renders a row, and
        // its cells are then replaced by a single cell spanning every column with the message;
        // this relies on Tables["mytable"] and Tables[0] being the same table.
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int cellcount = ds.Tables[0].Columns.Count;
            GridView1.DataSource = ds.Tables["mytable"];
            GridView1.DataBind();
            GridView1.Rows[0].Cells.Clear();    // 清除默认生成的单元格
            GridView1.Rows[0].Cells.Add(new TableCell());   // 添加新的单元格
            GridView1.Rows[0].Cells[0].ColumnSpan = cellcount;  // 设置该单元格横跨的列数
            GridView1.Rows[0].Cells[0].Text = "当前没有任何投票";   // 设置该单元格的Text属性
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");    // 居中显示
            // The pager still receives the data set with a page size of 4, while the grid stays
            // bound to the placeholder table.
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;

        }
        else
        {
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;

            // Only the current page from the pager, at most 4 rows, is bound to the grid.
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }
    }
    /// <summary>
    /// 包括没投过的，已投过的
    /// </summary>
    public void databind3()
    {
        // Same steps as databind1, using SelectAllVote2 with the date and strVID but no user ID.
        DataSet ds = vb.SelectAllVote2(dateNow, strVID);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int cellcount = ds.Tables[0].Columns.Count;
            GridView3.DataSource = ds.Tables["mytable"];
            GridView3.DataBind();
            GridView3.Rows[0].Cells.Clear();    // 清除默认生成的单元格
            GridView3.Rows[0].Cells.Add(new TableCell());   // 添加新的单元格
            GridView3.Rows[0].Cells[0].ColumnSpan = cellcount;  // 设置该单元格横跨的列数
            GridView3.Rows[0].Cells[0].Text = "当前没有任何投票";   // 设置该单元格的Text属性
            GridView3.Rows[0].Cells[0].Style.Add("text-align", "center");    // 居中显示
            PageNavigation3.PageSize = 4;
            PageNavigation3.DataSource = ds;

        }
        else
        {
            PageNavigation3.PageSize = 4;
            PageNavigation3.DataSource = ds;

            GridView3.DataSource = PageNavigation3.GetPage();
            GridView3.DataBind();
        }
    }

    /// <summary>
    /// 每一页显示只显示过期投票，处理投票对象指向不是自己的投票
    /// </summary>
    /// 
    public void databind2()
    {
        // SelectVoteOver takes only the date, and its result is bound the same way as in
        // databind1.
        DataSet ds = vb.SelectVoteOver(dateNow);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int cellcount = ds.Tables[0].Columns.Count;
            GridView2.DataSource = ds.Tables["mytable"];
            GridView2.DataBind();
            GridView2.Rows[0].Cells.Clear();    // 清除默认生成的单元格
            GridView2.Rows[0].Cells.Add(new TableCell());   // 添加新的单元格
            GridView2.Rows[0].Cells[0].ColumnSpan = cellcount;  // 设置该单元格横跨的列数
            GridView2.Rows[0].Cells[0].Text = "当前没有任何投票";   // 设置该单元格的Text属性
            GridView2.Rows[0].Cells[0].Style.Add("text-align", "center");    // 居中显示
            PageNavigation2.PageSize = 4;
            PageNavigation2.DataSource = ds;

        }
        else
        {
            PageNavigation2.PageSize = 4;
            PageNavigation2.DataSource = ds;

            GridView2.DataSource = PageNavigation2.GetPage();
            GridView2.DataBind();
        }
    }
    /// <summary>
    /// Binds all three grids again after the postback event handlers have run, so they show the
    /// data as it stands after those events.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        databind1();
        databind2();
        databind3();
    }

    /// <summary>
    /// 投票按钮页面过期的
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // The CommandArgument of the clicked button holds the vote ID; LinkButton2_Click redirects
        // in exactly the same way.
        Response.Redirect("ResultOver.aspx?Vote_ID=" + ((LinkButton)sender).CommandArgument.ToString());
    }
    /// <summary>
    /// 投票按钮页面没有过期的已经投过了
    /// </summary>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        Response.Redirect("ResultOver.aspx?Vote_ID=" + ((LinkButton)sender).CommandArgument.ToString());
    }
   
}
