/*
 * Shows who has not logged in for a unit and date range taken from the query string. It also shows
 * the two dates, HTML-encoded before display, and the row count of the first table returned.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice;
using EOffice.Web;

public partial class Msg_NoLogin : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {



        string units = Request.QueryString["units"];
        string begindate = Request.QueryString["begindate"];
        string enddate = Request.QueryString["enddate"];
        EOffice.EOfficeBLL.EOfficer eoffice = new EOffice.EOfficeBLL.EOfficer();
        DataSet ds = eoffice.GetNologin(units, begindate, enddate);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        lbBegin.Text = HttpUtility.HtmlEncode(begindate);
        lbEnd.Text = HttpUtility.HtmlEncode(enddate);
        lbCount.Text = ds.Tables[0].Rows.Count.ToString();
    }

}
