/*
 * Lists the signed-in user's in-site messages and lets them mark one as read or delete it. Each
 * action rebinds the list when the data call reports a changed row and shows an alert otherwise.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Web;

public partial class MsgDetails : BasePage
{
    private User u;
    private EOfficer er;
    private int userID;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        u = new User();
        er = new EOfficer();
        DataSet ds = er.GetMsg(userID);
        userID = UserID;
        // The list is bound on every request, so it is current before any command handler runs and
        // is bound again after a handler changes a row.
        DlBind(userID);
    }

    #region 绑定数据方法
    private void DlBind(int userID)
    {
        DataList1.DataSource = er.GetMsg(userID);
        DataList1.DataBind();
    }
    /// <summary>
    /// Resolves a user ID to its real name through the User instance created in Page_Load, so it
    /// works only after Page_Load has run.
    /// </summary>
    protected string ReturnRealName(int userID)
    {
        return u.GetRealNameByUserID(userID);
    }
    #endregion

    #region 已阅读
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        // The command argument carries the message ID; a non-numeric value throws.
        int mID =Convert.ToInt32(e.CommandArgument);
        if (er.ModifyMsg(mID) > 0)
        {
            DlBind(userID);
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('操作发生错误！');</script>");
        }
    }
    #endregion

    #region 删除
    protected void LinkButton3_Command(object sender, CommandEventArgs e)
    {
        int mID =Convert.ToInt32(e.CommandArgument);
        if (er.DelMsg(mID, "1") > 0)
        {
            DlBind(userID);
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除发生错误！');</script>");
        }
    }
    #endregion
}
