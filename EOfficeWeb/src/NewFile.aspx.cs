/*
 * Lists the document templates of the user's unit, paged through PageNavigation1, so one can be
 * chosen to start a draft. Bangding sets the unfiltered template list on every load. The
 * style-type dropdown narrows the list to one type, and lbAll restores the full list.
 * Page_LoadComplete then binds whichever source was set last, and choosing a row redirects to
 * DraftDocument.aspx with its Style_ID.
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
using EOffice.Components;

public partial class Document_NewFile : EOffice.Web.BasePage
{
    private int userID;
    private string units;
    private Document dc;

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = this.UserID;
        units = this.Units;
        dc = new Document();

        Bangding();

        if (!IsPostBack)
        {
            ddlStyleType.DataTextField = "StyleType";
            ddlStyleType.DataValueField = "StyleTypeID";
            DataSet ds = dc.GetStyleType(units);
            if (ds.Tables[0].Rows.Count == 0)//无模板类别时
            {
                ddlStyleType.Items.Add("-无模板类别-");
                // When the unit has no style types, a single placeholder item is added, and its
                // value is its own text rather than a StyleTypeID.
                ddlStyleType.Items.FindByText("-无模板类别-").Value = "-无模板类别-";
            }
            else//有模板类别时
            {
                ddlStyleType.DataSource = ds;
                ddlStyleType.DataBind();
            }
        }

    }
    private void Bangding()
    {
        System.Data.SqlClient.SqlDataReader reader = dc.GetStyle(0, units, "0");
        DataTable dt = EOffice.Components.DbTools.ConvertDataReaderToDataTable(reader);
        DataSet ds = new DataSet();
        ds.Tables.Add(dt);

        PageNavigation1.DataSource = ds;
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        gvStyleList.DataKeyNames = new string[1] { "Style_ID" };
        gvStyleList.DataSource = PageNavigation1.GetPage();
        gvStyleList.DataBind();
    }

    protected void lbNewFile_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string StyleID = Convert.ToString(gvStyleList.DataKeys[index]["Style_ID"]);
        Response.Redirect("DraftDocument.aspx?StyleID=" + StyleID);
    }
    protected void ddlStyleType_SelectedIndexChanged(object sender, EventArgs e)
    {
        int StypeID = Convert.ToInt32(ddlStyleType.SelectedItem.Value);
        System.Data.SqlClient.SqlDataReader reader = dc.GetStyle(0, units, "1");
        DataTable dt = EOffice.Components.DbTools.ConvertDataReaderToDataTable(reader);
        DataView dv = dt.DefaultView;
        // Filters the loaded table in memory. For example, selecting type ID 3 gives the filter
        // "StyleTypeID=3", and ToTable copies just those rows into the new DataSet.
        dv.RowFilter = "StyleTypeID=" + StypeID;
        DataSet ds = new DataSet();
        ds.Tables.Add(dv.ToTable());
        PageNavigation1.DataSource = ds;
    }
    protected void lbAll_Click(object sender, EventArgs e)
    {
        Bangding();
    }
}
