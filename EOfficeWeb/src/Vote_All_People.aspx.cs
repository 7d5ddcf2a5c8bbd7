/*
 * Lists the people who voted for the item given by the ItemID request value, four per page, and
 * links each vote to its result page. databind runs at load and again at load completion, so the
 * pager's state after postback events is reflected.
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
using EOffice.EOfficeBLL;
using EOffice.Components;

public partial class Vote_All_People : BasePage
{
    Vote vb;
    public string ItemID;
    protected void Page_Load(object sender, EventArgs e)
    {
        vb = new Vote();
        ItemID = Request["ItemID"].ToString();

        databind();
    }

    public void databind()
    {
        DataSet dss = vb.SelectItemPeople(ItemID);
        // With no rows, a blank row is added so the grid renders one row. Its cells are then
        // replaced by a single centred cell spanning every column, showing a no-votes message.
        if (dss.Tables["mytable"].Rows.Count == 0)
        {
            dss.Tables["mytable"].Rows.Add(dss.Tables[0].NewRow());
            // The column count comes from the dataset table, so the message cell spans as many
            // columns as the data has.
            int length = dss.Tables[0].Columns.Count;
            GridView1.DataSource = dss.Tables["mytable"];
            GridView1.DataBind();
            GridView1.Rows[0].Cells.Clear();
            GridView1.Rows[0].Cells.Add(new TableCell());
            GridView1.Rows[0].Cells[0].ColumnSpan = length;
            GridView1.Rows[0].Cells[0].Text = "当前没有任何投票";
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = dss;

        }
        else
        {

            // PageNavigation1 pages the voters four at a time, and GetPage supplies the current
            // page to GridView1.
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = dss;
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        databind();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // The clicked LinkButton's CommandArgument is passed as Vote_ID to Result.aspx.
        Response.Redirect("Result.aspx?Vote_ID=" + ((LinkButton)sender).CommandArgument.ToString());
    }
}
