/*
 * Lists the documents delegated to the current user, page by page, and lets the user view or
 * handle one. Each request first updates expired delegations through the Document business object.
 * It then gives the pager a data source chosen by the dropdown. Page_LoadComplete runs after any
 * control event and binds the grid from the pager's current page, with data keys that the row
 * commands turn into redirect URLs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EOffice.EOfficeBLL;

public partial class Document_DocumentMyDelegate : EOffice.Web.BasePage
{
    private int userID;
    private string units;
    
    EOffice.EOfficeBLL.Document dc;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        units = Units;
       
        dc = new EOffice.EOfficeBLL.Document();
        // Called on every request before the list is queried, so the list is always fetched after
        // expired delegations have been updated.
        dc.UpdateExpireDelegate();
        if (!IsPostBack)
        {
            // The first load shows the same list as the dropdown's '未办理的委托' (undone delegations)
            // entry, with flags 0 and 1.
            PageNavigation1.DataSource = dc.GetMyDelegateMes(userID, Convert.ToByte(0), Convert.ToByte(1));
        }
        else
        {
            // The pager needs the chosen list's rows on its postbacks too.
            ddlDelegate_SelectedIndexChanged(sender, e);
        }
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    { 
        //绑定数据到GridView
        gvMyDelegate.DataKeyNames = new string[4] { "Doc_ID", "StyleID", "Step","WriterName" };
        // Binding happens here and not in Page_Load because the dropdown's change event fires
        // after Page_Load and may replace the data source.
        gvMyDelegate.DataSource = PageNavigation1.GetPage();
        gvMyDelegate.DataBind();
    }
    /// <summary>
    /// 根据FlowID获取流程名称
    /// </summary>
    /// <param name="flowID">流程编号</param>
    /// <returns>返回流程名称</returns>
    protected string GetFlowName(string flowID)
    {
        return dc.GetFlowNameByFlowID(Convert.ToInt32(flowID));
    }
    /// <summary>
    /// 根据流程编号和用户信息，获取委托给的人
    /// </summary>
    /// <param name="flowID"></param>
    /// <returns></returns>
    protected string GetDelegateUserName(string flowID)
    {
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();
        // The value dc.GetDelegateName returns for this flow and the current user is passed to
        // GetRealNameByUserID, which gives the displayed name.
        return u.GetRealNameByUserID(dc.GetDelegateName(Convert.ToInt32(flowID), userID));
    }
    /// <summary>
    /// 转化日期格式
    /// </summary>
    /// <param name="expriedate">截止日期</param>
    /// <returns>如果为空,则返回“无”，否则返回小于1900年1月1日，则返回"无"</returns>
    protected string GetExprieStatus(string expriedate)
    {
        // Reformats with the current culture's short date pattern, the same pattern
        // ToShortDateString uses below. A stored 1900-01-01 therefore compares equal and shows as
        // '无', and any other date comes back in short form without its time.
        expriedate = string.Format("{0:d}", Convert.ToDateTime(expriedate));
        if (string.Compare(new DateTime(1900, 1, 1).ToShortDateString(), expriedate) == 0)
        {
            return "无";
        }
        return expriedate;
    }
    protected void ddlDelegate_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The choice rests on the item's visible text: that entry uses flags (0, 1), and every
        // other entry uses (1, 0).
        if (ddlDelegate.SelectedItem.Text == "未办理的委托")
        {
            PageNavigation1.DataSource = dc.GetMyDelegateMes(userID, Convert.ToByte(0), Convert.ToByte(1));
        }
        else
        {
            PageNavigation1.DataSource = dc.GetMyDelegateMes(userID, Convert.ToByte(1), Convert.ToByte(0));
        }

    }
    /// <summary>
    /// 查看委托流程信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the grid row index, which selects that row's data keys.
        int index = Convert.ToInt32(e.CommandArgument);
        string docID = Convert.ToString(this.gvMyDelegate.DataKeys[index]["Doc_ID"]);
        string styleID = Convert.ToString(this.gvMyDelegate.DataKeys[index]["StyleID"]);
        string WriterName = Convert.ToString(this.gvMyDelegate.DataKeys[index]["WriterName"]);
        string stepID = Convert.ToString(this.gvMyDelegate.DataKeys[index]["Step"]);
        Response.Redirect("DocumentView.aspx?DocID=" + docID + "&StyleID=" + styleID + "&StepID=" + stepID + "&WriterName=" + WriterName
            + "&sel=1");
    }
    /// <summary>
    /// 办理委托流程信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbBanLi_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string docID = Convert.ToString(this.gvMyDelegate.DataKeys[index]["Doc_ID"]);
        string styleID = Convert.ToString(this.gvMyDelegate.DataKeys[index]["StyleID"]);
        string stepID = Convert.ToString(this.gvMyDelegate.DataKeys[index]["Step"]);
        // Passes three of the keys to the signing page, with FromWhere=delegate marking where the
        // request came from.
        Response.Redirect("DocumentSingnature.aspx?DocID=" + docID + "&StyleId=" + styleID + "&StepID=" + stepID +
            "&FromWhere=delegate");
    }
}
