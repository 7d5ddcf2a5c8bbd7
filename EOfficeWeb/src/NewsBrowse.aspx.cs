/*
 * Lists announcements or news items for the current user's units, one page at a time. Page_Load
 * fills the user data from BasePage, picks the category from the Sel query value and hands the
 * business-layer result to the PageNavigation1 paging control. Page_LoadComplete then asks that
 * control for the current page and binds it to the data list, so the data source must be set in
 * Page_Load before LoadComplete fires. RetStr turns an importance value into a red label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI;
using EOffice.Web;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;

public partial class News_NewsBrowse : BasePage
{
    protected Label lblTitle;
    protected DataList dlNews;
    protected Controls_PageNavigation PageNavigation1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    int userID;
    
    string nickName;
    string units;
    EOffice.EOfficeBLL.News n;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        
        nickName = HttpContext.Current.User.Identity.Name;
        units = Units;
        n = new EOffice.EOfficeBLL.News();
        // Only the exact value "0" selects announcements; a missing or any other Sel value falls
        // through to news.
        if (Request.QueryString["Sel"] == "0")
        {
            bulletinbind("公告", units);
            lblTitle.Text = "系统公告";
        }
        else
        {
            newsbind("新闻", units);
            lblTitle.Text = "系统新闻";
        }
    }
    private void bulletinbind(string Sel, string sType)
    {
        // The units string arrives in the parameter named sType and is passed on as the second
        // argument.
        PageNavigation1.DataSource = n.GetAllNewsMes(Sel, sType);
    }
    private void newsbind(string Sel, string sType)
    {
        PageNavigation1.DataSource = n.GetAllNewsMes(Sel, sType);
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        dlNews.DataSource = PageNavigation1.GetPage();
        dlNews.DataBind();
    }
    /// <summary>
    /// Returns red-font HTML only for the literal 重要 and an empty string for anything else; a null
    /// argument also reaches the default branch.
    /// </summary>
    protected string RetStr(string str)
    {
        string returnValue = "";
        switch (str)
        {
            case "重要":
                returnValue = "<font color='red'>重要</font>";
                break;
            default:
                returnValue = "";
                break;
        }
        return returnValue;
    }

}
