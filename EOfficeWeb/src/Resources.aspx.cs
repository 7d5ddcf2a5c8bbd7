/*
 * Lists resources visible to the user, either all of them or one category chosen by ChildID, ten
 * per page. Page_Load picks the data set. When a condition query value is present, it filters the
 * set by title or summary into a new data set. Page_LoadComplete binds the current page after the
 * load and postback handlers have run.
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
using EOffice.EOfficeBLL;
using EOffice.Components;
using EOffice.AccountsBLL;
using System.Text.RegularExpressions;
using System.Text;

public partial class Resource_Resources : BasePage
{
  Resource zr;
  string units;
  int userID;
  int childid;
  DataSet ds;
  string condition;

    protected void Page_Load(object sender, EventArgs e)
    {
      
      GetPartUserMes();
      units=Units;
      userID=UserID;
      zr = new Resource();
      PageNavigation1.PageSize = 10;
      // A missing ChildID gives 0, which selects all categories.
      childid =(Request.QueryString["ChildID"] != null) ? Convert.ToInt32(Request.QueryString["ChildID"]) : 0;
      condition =(Request.QueryString["condition"] != null) ? Request.QueryString["condition"] : "";
      if (childid == 0)
      {
          ds = zr.GetResourceMes(units, userID);
          lbClass.Text = "全部类别";
      }
      else
      {
          ds = zr.GetResourceMesBySearch(units, userID, childid);
          lbClass.Text = zr.GetNodeCurrentType(childid);
      }

      if (!String.IsNullOrEmpty(condition))
      {
        DataView dv = ds.Tables[0].DefaultView;
        if (!IsPostBack)
        {
          tbCondition.Text = condition;
        }
        string filterValue = EscapeFilterValue(condition);
        // The escaped text sits inside a LIKE pattern. For example, 50% becomes 50[%] and is
        // matched literally, and it's becomes it''s.
        dv.RowFilter = "(Title LIKE '%" + filterValue + "%') OR (Summary LIKE '%" + filterValue + "%')";
        DataTable dt = dv.ToTable();
        DataSet ds1 = new DataSet();
        ds1.Tables.Add(dt);
        PageNavigation1.DataSource = ds1;
      }
      else
      {
        PageNavigation1.DataSource = ds;
      }
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        dlResource.DataSource = PageNavigation1.GetPage();
        dlResource.DataBind();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The category and URL-encoded search text go back in the query string, where Page_Load
        // reads them to filter.
        Response.Redirect("Resources.aspx?childid=" + childid.ToString() + "&condition=" + Server.UrlEncode(tbCondition.Text.Trim()));
    }
    protected string GetStr(string  str)
    {
        string res = "";
        if (!String.IsNullOrEmpty(condition))
        {
            // Regex.Escape makes the search text match literally. "$" is doubled because
            // replacement strings treat it as a group reference.
            res = Regex.Replace(str, Regex.Escape(condition), "<span class='STYLE'>" + HttpUtility.HtmlEncode(condition).Replace("$", "$$") + "</span>");
        }
        else
        {
            res = str;
        }
        return res;
    }

    //转义过滤表达式中的特殊字符
    private static string EscapeFilterValue(string value)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char ch in value)
        {
            // Brackets, asterisk and percent are wrapped in brackets so LIKE treats them
            // literally. A single quote is doubled so it stays inside the quoted string.
            if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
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
}
