/*
 * Sends a text message through the VBSDK component and shows the remaining message balance.
 * Page_Load runs on every request, before the click handler, so it gets the serial number from
 * Sms.GetRegisterCode and stores the balance in str. btnSend_Click then uses str to decide whether
 * to send. Only a send that succeeds is stored with insertSms, and after it the balance shown is
 * read again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using VBSDK;
using EOffice.Web;


public partial class Msg_MobileMsg_Default : BasePage
{
    int userID;
    string realName,units;
    Dept d;
    VBSDK.ASPCom aspCom;
    string  str;
    string RegisterNo;
    EOffice.EOfficeBLL.Sms s;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = this.UserID;
        realName = this.RealName;
        units = this.Units;
        d = new Dept();
        User u = new User();
        aspCom = new VBSDK.ASPCom();
        s = new Sms();
        RegisterNo = s.GetRegisterCode();
        // The alerts below treat "-1" as no credit left and "" as a failed connection. Any other
        // text is shown as the count.
        str = aspCom.QueryBalance(RegisterNo);   
        Literal1.Text = "剩余短信：&nbsp;<font color = 'red'>"+str + "</font>&nbsp;条";
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        string  content = Request.Form["content"];
        string tele = Request.Form["Text1"];
        // Numbers arrive separated by commas, so any trailing commas are removed before sending.
        tele = tele.TrimEnd(',');
        if (str == "-1")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('费用用完，不能发送短消息，请充值!');</script>");

        }
        else if (str == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('连接短信服务器失败!');</script>");
        }
        else if (aspCom.SendSMS(RegisterNo, tele, content) == true)
        {
            s.insertSms(userID, realName, units, tele, content);
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('短信发送成功!');</script>");
            // The new balance goes into a local variable, so the field still holds the value read
            // in Page_Load.
            string str = aspCom.QueryBalance(RegisterNo);
            Literal1.Text = "剩余短信：&nbsp;<font color = 'red'>" + str + "</font>&nbsp;条";
            
        }
        else {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('短信发送失败!');</script>");
        }
      
    }

}
