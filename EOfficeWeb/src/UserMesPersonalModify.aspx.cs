/*
 * Lets the signed-in user view and edit their own profile. Page_Load takes the user ID from the
 * base page and, on the first request only, fills the form from User.GetAllUserMes.
 * btnModify_Click checks the old password through ValidateLogin and checks the email format when
 * one is given. It then calls one of two UpdateUserMesByUserID overloads, depending on whether a
 * new password was entered.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.AccountsBLL;
using EOffice.Components;
using EOffice.Web;

/**///<summary>
/// 用户权限管理系统
///</summary>

public partial class Users_UserMesPersonalModify : BasePage
{
    protected System.Web.UI.WebControls.Label lblTitle;
    private User newUser;
    /// <summary>
    /// Set from the base page after GetPartUserMes on every request; both the initial load and the
    /// update key on it.
    /// </summary>
    private int userid;

    protected void Page_Load(object sender, EventArgs e)
    {
        //取出用户对应的部门相应权限
        this.GetPartUserMes();        
        userid = this.UserID; 
        
        // Created anew on each request. On postbacks GetAllUserMes is not called, so its
        // properties stay unloaded and the click handler uses only its methods.
        newUser = new User();
        // Filling the fields only on the first request keeps the user's edits, carried in view
        // state, from being overwritten on postback.
        if (!this.IsPostBack)
        {
            newUser.GetAllUserMes(userid);
            txtNickName.Text = newUser.NickName;
            txtRealName.Text = newUser.RealName;
            txtSex.Text = newUser.Sex;
            InputCalendar1.Text = newUser.Birthday;
            txtEmail.Text = newUser.Email;
            txtPhone.Text = newUser.Phone;
            txtMobilePhone.Text = newUser.MobilePhone;
            txtUnits.Text = newUser.Units;
            txtDept.Text = newUser.Dept;
            txtDuty.Text = newUser.Duty;
        }
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        //取出私有密码
        string PrivatePWD = this.txtPassword.Text.Trim();
        string NewPassword = this.txtNewPassword.Text.Trim();
        string CheckPassword = this.txtCheckPassword.Text.Trim();
        // Not trimmed, unlike the other inputs, so it is passed to ValidateLogin exactly as shown
        // in the box.
        string NickName = txtNickName.Text;
        string Phone = txtPhone.Text.Trim();
        string MobilePhone = txtMobilePhone.Text.Trim();
        string Birthday = this.InputCalendar1.Text;
        //首先进行私有密码的判断
        if (newUser.ValidateLogin(NickName, PrivatePWD) == 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('原密码错误！');</script>");
        }
        else
        {
            //取出用户mail
            string userEmail = this.txtEmail.Text.Trim();
            //判断输入的Email是否为空
            if (!String.IsNullOrEmpty(userEmail))
            {
                RegTools t = new RegTools();
                if (!t.isEmail(userEmail))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('EMAIL格式不正确！');</script>");
                    return;
                }
            }

            //如果登录密码不为空
            if (!String.IsNullOrEmpty(NewPassword))
            {

                // The new password and its confirmation must compare equal after trimming;
                // otherwise the "passwords differ" alert is shown and nothing is saved.
                if (string.Compare(NewPassword, CheckPassword) == 0)
                {
                    // The database gets the byte array returned by Utility.EncryptPassword rather
                    // than the typed text.
                    byte[] NewPWD = Utility.EncryptPassword(NewPassword);
                    if (newUser.UpdateUserMesByUserID(userid, NewPWD, userEmail, Phone, MobilePhone) > 0)
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户更新信息成功！');</script>");
                    }
                    else
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户更新信息错误！');</script>");
                    }
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('新密码不一致！');</script>");
                }
            }
            else
            {
                // With no new password, this overload keeps the stored password and takes the
                // birthday first and the user ID last.
                if (newUser.UpdateUserMesByUserID(Birthday, userEmail, Phone, MobilePhone, userid) > 0)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户更新信息成功！');</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('用户更新信息错误！');</script>");
                }
            }
        }
    }
}
