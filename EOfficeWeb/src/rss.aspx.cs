/*
 * Shows the unit's RSS resource records, either all of them or one category's chosen by the
 * ChildID query value, filtered by a title search and paged 18 at a time. Page_Load picks the data
 * set and sets the pager source, and Page_LoadComplete binds the current page to dlResource. The
 * search button redirects with the term in the query string so the filter is applied again on
 * load. GetStr marks the search term in displayed text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using System.Text.RegularExpressions;
using EOffice.Common;
using EOffice.EOfficeBLL;

public partial class Rss_Rss : BasePage
{
    private EOffice.EOfficeBLL.Rss zr;
    private string units;
    private int userID;
    private int childid;
    private DataSet ds;
    private string condition;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        units = Units;       
        userID = UserID;
        zr = new EOffice.EOfficeBLL.Rss();
        
        PageNavigation1.PageSize = 18;       
        // A missing ChildID gives 0, which selects every category; Convert.ToInt32 throws on
        // non-numeric text.
        childid = Request.QueryString["ChildID"] != null ? Convert.ToInt32(Request.QueryString["ChildID"]) : 0;
        condition = Request.QueryString["condition"] != null ? Request.QueryString["condition"] : "";
        if (childid == 0)
        {
            ds = zr.GetResourceMes(units); 
            lbClass.Text = "全部类别";
        }
        else 
        {
            ds = zr.GetResourceMesBySearch(units,childid);
            lbClass.Text = zr.GetNodeCurrentType(childid);
        }
        if (!string.IsNullOrEmpty(condition))
        {
            DataView dv1 = ds.Tables[0].DefaultView;
            if (!IsPostBack)
            {
                tbCondition.Text = condition;
            }
            // The filtered rows are copied into a new DataSet because the pager is given a DataSet
            // as its source.
            dv1.RowFilter = "(Title LIKE '%" + EscapeLikeValue(condition) + "%') ";

            DataTable dtr1 = dv1.ToTable(); //使用了DataView的ToTable方法，把DataView转成DataTable 
            DataSet dss = new DataSet();
            dss.Tables.Add(dtr1);
            PageNavigation1.DataSource = dss;

        }
        else
        {
            PageNavigation1.DataSource = ds;
        }
        
    }
    /// <summary>
    /// Makes user text literal inside a DataView LIKE pattern: *, %, [ and ] are wrapped in
    /// brackets and a single quote is doubled, so "50%'s" becomes "50[%]''s".
    /// </summary>
    private static string EscapeLikeValue(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char ch in value)
        {
            if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
            {
                sb.Append('[').Append(ch).Append(']');
            }
            else if (ch == '\'')
            {
                sb.Append("''");
            }
            else
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        dlResource.DataSource = PageNavigation1.GetPage();
        dlResource.DataBind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Sent as "childid"; query keys are case-insensitive, so Page_Load reads it back as
        // ChildID.
        Response.Redirect("Rss.aspx?childid=" + childid.ToString() + "&condition=" + Server.UrlEncode(tbCondition.Text.Trim()));
    }
    protected string GetStr(string str)
    {
        string convertStr = "";
        
        if (!string.IsNullOrEmpty(condition))
        {
             // Regex.Escape makes the term match literally, and doubling $ stops it being read as
             // a substitution; matching is case-sensitive, so a search for "net" leaves "NET"
             // unmarked.
             convertStr = Regex.Replace(str, Regex.Escape(condition), "<span class='STYLE'>" + condition.Replace("$", "$$") + "</span>");    
        }
        else
        {
            convertStr = str;
        }
        return convertStr;
    }
}
