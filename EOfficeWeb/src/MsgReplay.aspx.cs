/*
 * Lets the user reply to a received in-site message and then return to a message page. Page_Load
 * runs on every request, including the send postback, and looks up the recipient from the autoID
 * query value. Sending HTML-encodes the text and inserts a new message from the current user. Only
 * after a successful insert is ModifyMsg called on the original entry. The sel query value decides
 * which page the return button opens.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Web;

public class MsgReplay : BasePage
{
    protected TextBox TextBox1;
    protected TextBox txtContent;
    protected Button btnSend;
    protected Button btnReturn;
    protected HtmlForm form1;
    int senderid;
    int receiverid;
    int autoID;
    User u;
    EOfficer er;
    string sel;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        senderid = UserID;
        u = new User();
        er = new EOfficer();
        // A missing autoID becomes 0 under Convert.ToInt32, while non-numeric text throws.
        autoID = Convert.ToInt32(Request.QueryString["autoID"]);
        // Recomputed on every request, so btnSend_Click always works with the recipient of the
        // current autoID.
        receiverid = er.GetReceiverID(autoID);
        TextBox1.Text = u.GetRealNameByUserID(receiverid);
        // Defaults to "2" when absent; only "1" sends the return button to MsgList.aspx.
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"] : "2";
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        string message = txtContent.Text;
        if (string.IsNullOrEmpty(message))
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('短信内容不能为空！');</script>");
        }
        else
        {
            // The text is encoded before it is stored.
            message = StringTools.HtmlEnc(message);
            // A result greater than zero counts as success; zero or less shows the failure alert
            // and leaves the original message unchanged.
            if (er.InsertMsg(receiverid, senderid, message, "站内短信") > 0)
            {
                er.ModifyMsg(autoID);
                txtContent.Text = "";
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('短信发送成功！');</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('短信发送失败！');</script>");
            }
        }
    }
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        if (sel == "1")
        {
            Response.Redirect("Msg/MsgList.aspx");
        }
        else
        {
            Response.Redirect("MsgDetails.aspx");
        }
    }
}
