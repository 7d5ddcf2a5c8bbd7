/*
 * Changes the password for a message-service serial number. The serial number and new password are
 * read from text boxes, trimmed, and passed to VBSDK UpdatePassword, and an alert shows whether it
 * worked.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VBSDK;
using EOffice.Web;

public partial class Msg_MobileMsg_PwdChange : BasePage
{
    VBSDK.ASPCom aspCom;
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }


    protected void btnPwdChange_Click(object sender, EventArgs e)
    {
        // The component is created only here, because no other handler on this page uses it.
        aspCom = new VBSDK.ASPCom();
        string strRegisterNo = Snh.Text.Trim();
        string strPwd = txtNewPwd.Text.Trim();

        if (aspCom.UpdatePassword(strRegisterNo, strPwd) == true)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户密码更改成功！');</script>");


        }

        else {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户密码更改失败！');</script>");
        }
    }
}
