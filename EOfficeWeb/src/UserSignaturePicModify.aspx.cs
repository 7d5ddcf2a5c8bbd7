/*
 * Lets the signed-in user change the password that protects their signature picture. Page_Load
 * looks up the user's signature record and keeps its id, where zero means no signature is set and
 * a message is shown. The submit handler reloads the record and compares the DES-decrypted stored
 * password with the old-password box. It then checks the new and confirm boxes and writes the new
 * password, DES-encrypted, under the record id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.Components;
using EOffice.Web;
using System.Web.SessionState;
using EOffice.AccountsBLL;

public partial class Users_UserSignaturePicModify : BasePage
{
    private User u;
    private Document dc;

    private int userSetID;
    private int userID;

    protected void Page_Load(object sender, EventArgs e)
    {
        u = new User();
        dc = new Document();
        //取出用户对应的部门相应权限
        this.GetPartUserMes();
        userID = this.UserID;
        // GetSignaturePic fills UserSetID and UserSetPwd on dc instead of returning them; a
        // UserSetID of 0 means no signature record was found.
        dc.GetSignaturePic(userID);
        userSetID = dc.UserSetID;

        // userSetID is kept in a field so the submit handler, running after this load, can check
        // it.
        if (userSetID == 0)
        {
            lbMes.Text = "您的签名还没有设置，不能更新密码！";
            lbMes.Visible = true;
        }
        else
        {
            lbMes.Visible = false;
        }
    }

    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        //判断是否进行签名设置
        if (userSetID > 0)
        {
            //取出数据库中的密码
            dc.GetSignaturePic(userID);
            // Unlike the new-password checks, the old-password input is compared untrimmed, so any
            // leading or trailing spaces must match exactly.
            string userSetPwd = Utility.DecryptDES(dc.UserSetPwd, Utility.DesKey);
            //判断用户输入的密码是否和数据库中一致
            if (txtOldPwd.Text == userSetPwd)
            {
                //判断签名密码是否为空
                if (txtNewPwd.Text.Trim() == "")
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('新密码不能为空！');</script>");
                }
                else if (txtNewPwd.Text.Trim() != txtCompPwd.Text.Trim())//判断新密码和确认密码是否一致
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('新密码两次输入不一致！');</script>");
                }
                else
                {
                    //对用户的新的签名密码进行加密操作
                    string newSetPwd = Utility.EncryptDES(txtNewPwd.Text.Trim(), Utility.DesKey);
                    //更新密码
                    if (dc.UpdateSignaturePicPwd(userSetID, newSetPwd) > 0)
                    {
                        // An update count above zero means success; otherwise no message is
                        // registered.
                        ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('密码更新成功！');</script>");
                    }
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('原密码不正确！');</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('您的签名还没有设置，不能更新密码！');</script>");
        }
    }
}
