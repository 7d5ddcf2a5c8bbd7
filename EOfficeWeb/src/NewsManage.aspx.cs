/*
 * Lists the news items the current user may manage, with delete and edit commands. Page_Load fills
 * the user data and calls MesDataBind on every request. MesDataBind queries by units, user name,
 * the selected type and a yes/no flag from IsDeptManager, and gives the result to the paging
 * control. Page_LoadComplete fires after the postback event handlers, so a rebind done by a delete
 * or a type change is what the data list shows.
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
public partial class News_NewsManage : BasePage
{
    protected DropDownList ddlType;
    protected DataList dlNews;
    protected Controls_PageNavigation PageNavigation1;
    
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    string nickname;
    string units;
    EOffice.EOfficeBLL.News n;
   
    /// <summary>
    /// 页面加载事件
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        nickname = HttpContext.Current.User.Identity.Name;
        units = Units;
        n = new EOffice.EOfficeBLL.News();
        MesDataBind();
       
    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    private void MesDataBind()
    {
        // DropDownList.Text returns the selected item's value, which becomes the type filter.
        string stype = ddlType.Text;
       
        // IsDeptManager, from BasePage, chooses the "yes" or "no" flag passed last; the other
        // arguments are the same in both branches.
        if (IsDeptManager())
        {
            this.PageNavigation1.DataSource = n.GetManageNewsMes(units, nickname, stype, "yes");
            this.PageNavigation1.DataBind();
        }
        else
        {
            PageNavigation1.DataSource = n.GetManageNewsMes(units, nickname, stype, "no");
            this.PageNavigation1.DataBind();
        }
    }
    protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Page_Load has already bound once with the newly selected type; this call queries again
        // with the same value.
        MesDataBind();
    }

    /// <summary>
    /// 实现分页功能
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        dlNews.DataSource = PageNavigation1.GetPage();
        dlNews.DataBind();
    }
    /// <summary>
    /// 删除消息
    /// </summary>
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // The command argument must hold the numeric article id; non-numeric text throws here.
        int articleID = Convert.ToInt32(e.CommandArgument);

        // A positive result means a row was removed, so the list is queried again. Otherwise an
        // alert is shown and the list stays as Page_Load bound it.
        if (n.DelNews(articleID) > 0)
        {
            this.MesDataBind();
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除出错！');</script>");
        }
    }
    /// <summary>
    /// 编辑消息
    /// </summary>
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int articleID = Convert.ToInt32(e.CommandArgument);
        // sel=2 puts Release.aspx into edit mode, where the id is read back as ArticleID; ASP.NET
        // query keys ignore case, so articleid matches.
        Response.Redirect("Release.aspx?sel=2" + "&articleid=" + articleID);
    }
    /// <summary>
    /// Same mapping as the browse page: red-font HTML for 重要, an empty string for any other value.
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
