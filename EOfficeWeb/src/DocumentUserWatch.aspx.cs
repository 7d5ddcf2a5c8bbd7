/*
 * Lists documents that belong to users the current user monitors, paged through PageNavigation1
 * and shown in gvWatch. Page_Load fills the monitored-user list once and then chooses dsControl.
 * With sel=1 in the query it loads one chosen user's documents in the finished or unfinished
 * state; otherwise it merges the finished documents of every monitored user. Page_LoadComplete
 * binds the current page after the events have run. The search button and row links move on by
 * redirect, so each filter arrives as query values on a new request.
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
using EOffice.AccountsBLL;
using EOffice.Components;

public partial class Document_DocumentUserWatch : EOffice.Web.BasePage
{
    /// <summary>
    /// Stays null when nothing matches, for example when no monitored user has finished documents.
    /// </summary>
    private DataSet dsControl = null;
    private int userID;
    private Document dc;
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = this.UserID;
        dc = new Document();
        if (!IsPostBack)
        {
            DataSet ds = dc.GetControlUserMes(userID);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlUserName.DataTextField = "RealName";
                ddlUserName.DataValueField = "UserID";
                ddlUserName.DataSource = ds;
                ddlUserName.DataBind();
                // tabMes appears only when the current user monitors nobody. In that case the
                // placeholder item stands in for a user, and btnSearch_Click checks for it.
                tabMes.Visible = false;
            }
            else
            {
                ddlUserName.Items.Add("没有监控人员");
                ddlUserName.Text = "没有监控人员";
                tabMes.Visible = true;
                
            }
        }
        if (Request.QueryString["sel"] == "1")
        {
            ddlUserName.SelectedIndex = ddlUserName.Items.IndexOf(ddlUserName.Items.FindByText(Request.QueryString["userName"]));
            ddlWatch.SelectedIndex = ddlWatch.Items.IndexOf(ddlWatch.Items.FindByText(Request.QueryString["isFinish"]));
            int selectUserID = Convert.ToInt32(ddlUserName.SelectedItem.Value);
            // An isFinish text equal to "已结束的工作" selects state 1; any other text, including a
            // missing one, selects state 0.
            if (Request.QueryString["isFinish"] == "已结束的工作")
            {
                dsControl = dc.GetMyDocumentFromOthers(selectUserID, (byte)1);
            }
            else
            {
                dsControl = dc.GetMyDocumentFromOthers(selectUserID, (byte)0);
            }
        }
        else
        {
            string[] userids = System.Text.RegularExpressions.Regex.Split(dc.GetControlUserIDsByUserID(userID), ",");
            int t = 0;
            // As on the flow edit page, the ID list is read up to its last element only, so "4,9,"
            // yields users 4 and 9.
            for (int i = 0; i < userids.Length - 1; i++)
            {
                int controlUserID = Convert.ToInt32(userids[i]);
                DataSet ds = dc.GetMyDocumentFromOthers(controlUserID, (byte)1);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // t records whether a first non-empty result has been taken. The first such
                    // result becomes dsControl as it is, and each later one is merged into it with
                    // DbTools.CombineDataSet.
                    if (t == 0)
                    {
                        dsControl = ds;
                        t++;
                    }
                    else
                    {
                        dsControl = DbTools.CombineDataSet(dsControl, ds);
                    }
                }
            }
        }
        PageNavigation1.DataSource = dsControl;

    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // These key names must match the fields read by lbView_Command, where CommandArgument is
        // used as a row index into these keys.
        gvWatch.DataKeyNames = new string[] { "Doc_ID", "StyleID", "Step", "WriterName" };
        gvWatch.DataSource = PageNavigation1.GetPage();
        gvWatch.DataBind();
    }
    /// <summary>
    /// 查看详细信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string docID = Convert.ToString(gvWatch.DataKeys[index]["Doc_ID"]);
        string styleID = Convert.ToString(gvWatch.DataKeys[index]["StyleID"]);
        string userName = Convert.ToString(gvWatch.DataKeys[index]["WriterName"]);
        string stepID = Convert.ToString(gvWatch.DataKeys[index]["Step"]);

        Response.Redirect("DocumentView.aspx?DocID=" + docID + "&StyleID=" + styleID + "&StepID=" + stepID + "&WriterName=" + userName + "&sel=watch");
    }
    /// <summary>
    /// 时间转换
    /// </summary>
    /// <param name="expriedate"></param>
    /// <returns></returns>
    protected string GetExprieStatus(string expriedate)
    {
        // Formats the date as the current culture's short date. A date of 1 January 1900 is
        // treated as having no expiry and is shown as "无".
        expriedate = string.Format("{0:d}", Convert.ToDateTime(expriedate));
        if (string.Compare(new DateTime(1900, 1, 1).ToShortDateString(), expriedate) == 0)
        {
            return "无";
        }
        else
        {
            return expriedate;
        }
    }
    /// <summary>
    /// 获取流程名称
    /// </summary>
    /// <param name="flowID"></param>
    /// <returns></returns>
    protected string GetFlowName(string flowID)
    {
        return dc.GetFlowNameByFlowID(Convert.ToInt32(flowID));
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (ddlUserName.Text == "没有监控人员")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个监控人员！');</script>");
        }
        else
        {
            // Reads the posted dropdown values by control name rather than through the controls.
            // It then redirects with sel=1 so that Page_Load performs the filtered load.
            string searchUserID = Request.Form["ddlUserName"].ToString();
            User u = new User();

            string searchUserName = u.GetRealNameByUserID(Convert.ToInt32(searchUserID));
            string searchMes = Request.Form["ddlWatch"].ToString();
            Response.Redirect("DocumentUserWatch.aspx?sel=1&isFinish=" + searchMes + "&userIDControl=" + searchUserID 
                        + "&userName=" + searchUserName);
        }
    }
}
