/*
 * Sends an in-site message from the signed-in user to the receiver given by the receiverid query
 * parameter, whose name is shown in TextBox1. The return button goes back to either the online
 * users page or the sent list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Components;
using EOffice.Web;

public partial class MsgSend : BasePage
{
    private string receiver;
    private int senderid;
    private int receiverid;

    #region 绑定接收人
    protected void Page_Load(object sender, EventArgs e)
    {
        User u = new User();
        GetPartUserMes();
        senderid = UserID;//当前登录人
        // A missing parameter gives ID 0, which is still looked up. The IDs are plain fields, so
        // they are reloaded on every postback.
        receiverid = Convert.ToInt32(Request.QueryString["receiverid"]);//接收人
        receiver = u.GetRealNameByUserID(receiverid);
        TextBox1.Text = receiver;
    }
    #endregion

    #region 返回按钮
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        // Only sel=1 goes back to the online users page; any other value, or none, goes to the
        // sent folder.
        if (Request.QueryString["sel"] == "1")
        {
            Response.Redirect("../OnlineUsers.aspx");//在线人员页面
        }
        else
        {
            Response.Redirect("MsgList.aspx?FolderType=3");//已发送页面
        }
    }
    #endregion

    #region 发送按钮 
    protected void btnSend_Click(object sender, EventArgs e)
    {
        string content = txtContent.Text;//获取内容
        if (string.IsNullOrEmpty(content))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('短信内容不能为空！');</script>");
            return;
        }
        EOfficer em = new EOfficer();
        // Content is HTML-encoded before storage, and the box is cleared only after a successful
        // insert.
        content = StringTools.HtmlEnc(content);
        if (em.InsertMsg(receiverid, senderid, content, "站内短信") > 0)//插入短信
        {
            txtContent.Text = "";
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('短信发送成功！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('短信发送失败！');</script>");

        }
    }
    #endregion
}
