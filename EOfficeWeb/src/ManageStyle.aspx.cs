/*
 * Lists the document templates of the current user's units in a paged grid, with delete, edit and
 * share actions on each row and a filter by template type. Page_Load sets button and column
 * visibility from the user's permissions and gives PageNavigation1 the full list. The filter and
 * show-all handlers run after Load and may replace that source. Page_LoadComplete then binds the
 * grid from PageNavigation1.GetPage(). The command handlers treat CommandArgument as a row index
 * and read Style_ID, Units and FlowIDAttach from the grid's data keys.
 */
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.UI.WebControls;

using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Components;
using EOffice.Common;

public partial class Document_ManageStyle : EOffice.Web.BasePage, IRequiresSessionState
{
    private int userID;
    private string units;

    private User u;
    private EOffice.EOfficeBLL.Document dc;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = this.UserID;
        units = this.Units;
        u = new User();
        dc = new EOffice.EOfficeBLL.Document();
        // The new-style button stays visible only when the permission check returns the SetStytle
        // value itself.
        if (u.GetUserPermission(userID, (int)Enums.DisplayUnits.SetStytle) != (int)Enums.DisplayUnits.SetStytle)
        {
            cmdNewStyle.Visible = false;
            cmdNewStyle.Enabled = false;
        }
        // Column 4 follows the SetStytleDel permission and column 5 follows SetStytleModify, while
        // columns 6 and 7 are always hidden.
        if (u.GetUserPermission(userID, (int)Enums.DisplayUnits.SetStytleDel) != (int)Enums.DisplayUnits.SetStytleDel)
        {
            gvStyleList.Columns[4].Visible = false;
        }
        else
        {
            gvStyleList.Columns[4].Visible = true;
        }
        if (u.GetUserPermission(userID, (int)Enums.DisplayUnits.SetStytleModify) != (int)Enums.DisplayUnits.SetStytleModify)
        {
            gvStyleList.Columns[5].Visible = false;
        }
        else
        {
            gvStyleList.Columns[5].Visible = true;
        }
        gvStyleList.Columns[6].Visible = false;
        gvStyleList.Columns[7].Visible = false;
        // This runs on every request, so the grid has an unfiltered source unless a later event
        // handler replaces it.
        Bangding();
       if (!IsPostBack)
        {
            ddlStyleType.DataTextField = "StyleType";
            ddlStyleType.DataValueField = "StyleTypeID";
            DataSet ds = dc.GetStyleType(units);
            // When the units have no types, a single placeholder item is added whose value equals
            // its text.
            if (ds.Tables[0].Rows.Count == 0)
            {
                ddlStyleType.Items.Add("-无模板类别-");
                ddlStyleType.Items.FindByText("-无模板类别-").Value = "-无模板类别-";
            }
            else
            {
                ddlStyleType.DataSource = ds;
                ddlStyleType.DataBind();
            }

        }
    }

    protected string GetFlowName(string flowID)
    {
        // flowID must be numeric text, because it is converted to an int before the lookup.
        return dc.GetFlowNameByFlowID(System.Convert.ToInt32(flowID));
    }

    private void Bangding()
    {
        //将显示的数据与数据控件绑定
            System.Data.SqlClient.SqlDataReader dr=dc.GetStyle(0, units, "1");
            // The reader is copied into a DataTable and wrapped in a DataSet, the form that
            // PageNavigation1 takes as its source.
            System.Data.DataTable t = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(t);
            PageNavigation1.DataSource = ds;
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Binding happens here, after all control events, so the grid reflects whichever source
        // the filter or show-all handler last set.
        gvStyleList.DataKeyNames = new string[] { "Style_ID", "Units","FlowIDAttach" };
        gvStyleList.DataSource = PageNavigation1.GetPage();
        gvStyleList.DataBind();
    }

    //删除
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int styleid = Convert.ToInt32(gvStyleList.DataKeys[index]["Style_ID"]);
        string units = gvStyleList.DataKeys[index]["Units"].ToString();
        string template="";
        string filevisualPath="";

        //得到操作表中的文件信息
        System.Data.SqlClient.SqlDataReader dr = dc.GetStyle(styleid, units, "1");
        try
        {
            if (dr.Read())
            {
                template = (string)dr["Template"];
                filevisualPath = (string)dr["FileVisualPath"];
            }
        }
        finally
        {
            if (dr != null)
                dr.Close();
        }

        // An empty Template means no row was read, so no folder is removed.
        if (template != "")
        {
            // Removing the template name from its visual path leaves its folder, which is appended
            // to this page's physical directory. That folder is deleted with all its contents, but
            // only when the combined path is longer than 40 characters.
            string resturl = Server.MapPath(".") +filevisualPath.Replace(template,"") ;
            if (resturl.Length > 40)
            {
                System.IO.Directory.Delete(resturl, true);
            }
        }
        

        //修改数据表中的状态
        if (dc.DeleteStyle(styleid) > 0)
        {
            Response.Redirect("ManageStyle.aspx");
        }


    }

    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string styleID = Convert.ToString(gvStyleList.DataKeys[index]["Style_ID"]);
        string flowIDAttach = Convert.ToString(gvStyleList.DataKeys[index]["FlowIDAttach"]);
        // The edit page receives both the style id and its attached flow id.
        Response.Redirect("EditStyle.aspx?styleID=" + styleID+"&flowID="+flowIDAttach);
    }
    
    protected void cmdNewStyle_Click(object sender, EventArgs e)
    {
        // Style id 0 opens the edit page for a new template.
        Response.Redirect("EditStyle.aspx?styleID=0");
    }

    protected void lbShare_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int styleID = Convert.ToInt32(gvStyleList.DataKeys[index]["Style_ID"]);
        // A positive result from SetStyleShare reloads the list so the new share state shows.
        if (dc.SetStyleShare(styleID)> 0)
        {
            Response.Redirect("ManageStyle.aspx"); 
        }


    }

    protected string RetStr(string str)
    {
        // Maps "1" to a red 是 (yes), and every other value, null included, to 否 (no).
        string tempStr = "否";
        switch (str)
        {
            case "0":
                tempStr = "否";
                break;

            case "1":
                tempStr = "<font color='red'>是</font>";
                break;
            default:
                tempStr = "否";
                break;
        }
        return tempStr;

    }
    protected void ddlStyleType_SelectedIndexChanged(object sender, EventArgs e)
    {
        int styleTypeID=Convert.ToInt32(ddlStyleType.SelectedItem.Value);
        // Reloads the full list and filters it in memory by type id. The result replaces the
        // source that Page_Load set, and Page_LoadComplete then binds it.
        System.Data.SqlClient.SqlDataReader dr = dc.GetStyle(0, units, "1");
        System.Data.DataTable t = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
        System.Data.DataView dv = t.DefaultView;
        dv.RowFilter = "StyleTypeID=" + styleTypeID;
        System.Data.DataSet ds = new System.Data.DataSet();
        ds.Tables.Add(dv.ToTable());
        PageNavigation1.DataSource = ds;

    }
    protected void lbAll_Click(object sender, EventArgs e)
    {
        // Restores the unfiltered source.
        Bangding();

    }

    protected void gvStyleList_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
