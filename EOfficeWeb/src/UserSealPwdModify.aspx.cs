/*
 * Lets the signed-in user change the password of one of their seals. Every request lists the
 * user's seals in a grid. Clicking a row's command reloads the page with that seal's id in the
 * query string, and Page_Load then shows that seal's name. The submit handler compares the old
 * password with the stored one after DES decryption, checks the new and confirm boxes, and stores
 * the new password encrypted with the same key. It reads sealID and sealCount, which Page_Load
 * sets earlier in the same request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.Common;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL; 
using EOffice.Components;
using EOffice.Web;
using System.Web.SessionState;

public partial class Users_UserSealPwdModify : BasePage
{
    private int userID;
    private Document dc;
    private int sealID;
    /// <summary>
    /// The number of the user's seals from this request's load; zero blocks the password change in
    /// the submit handler.
    /// </summary>
    private int sealCount;
    private DataTable dt;

    protected void Page_Load(object sender, EventArgs e)
    {
        //取出用户对应的部门相应权限
        this.GetPartUserMes();
        userID = this.UserID;

        dc = new Document();
        // A missing SealID gives 0, which skips the name lookup and leaves the submit handler
        // working with seal id 0.
        sealID = Request.QueryString["SealID"] == null ? 0 : Convert.ToInt32(Request.QueryString["SealID"]);
        //取出签章名称，处理单个签章
        if (sealID > 0)
        {
            dc.GetUnitsSealBySealIDRetVoid(sealID);
            // GetUnitsSealBySealIDRetVoid fills SealName on dc rather than returning a value, so
            // the name is read right after the call.
            lbSealName.Text = dc.SealName;
            lbMes.Visible = false;
        }

        //绑定签章列表，处理多个签章
        dt = DbTools.ConvertDataReaderToDataTable(dc.GetUserSealByUserID(userID));
        sealCount = dt.Rows.Count;
        if (sealCount > 0)
        {
            // DataKeyNames lets lbUpdate_Command read a clicked row's SealID by its row index.
            GridView1.DataKeyNames = new string[] { "SealID" };
            GridView1.DataSource = dt;
            GridView1.DataBind();
            lbMes.Visible = false;
        }
        else
        {
            lbMes.Text = "您的签章还没有设置，不能更新密码！";
            lbMes.Visible = true;
            GridView1.Visible = false;
        }
    }

    //根据签署ID获取签章名称 
    protected string GetSealNameBySealID(string sealID)
    {
        // Shares dc with the page, so each call overwrites SealName with the last seal looked up.
        dc.GetUnitsSealBySealIDRetVoid(Convert.ToInt32(sealID));
        return dc.SealName;
    }

    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        //判断是否进行签名设置
        if (sealCount > 0)
        {
            //取出数据库中的密码
            dc.GetUserSealRetVoid(sealID, userID);
            // The stored password is decrypted with the shared DES key and compared as plain text
            // with the trimmed old-password input.
            string userSealPwd = Utility.DecryptDES(dc.UserSealPwd, Utility.DesKey);
            //判断用户输入的密码是否和数据库中一致
            if (txtOldPwd.Text.Trim() == userSealPwd)
            {
                //判断签章密码是否为空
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
                    //对用户的新的签章密码进行加密操作
                    string newUserSealPwd = Utility.EncryptDES(txtNewPwd.Text.Trim(), Utility.DesKey);
                    //更新密码
                    if (dc.UpdateUserSealPwd(userID, sealID, newUserSealPwd))
                    {
                        // When UpdateUserSealPwd returns false, no message is registered and the
                        // page just reloads.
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
            ClientScript.RegisterStartupScript(this.GetType(), "alert", "<script>alert('您的签章还没有设置，不能更新密码！');</script>");
        }
    }

    protected void lbUpdate_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument carries the row index, so 2 for the third row selects DataKeys[2] and
        // that row's SealID.
        int index = Convert.ToInt32(e.CommandArgument);
        string strSealID = Convert.ToString(GridView1.DataKeys[index]["SealID"]);
        Response.Redirect("UserSealPwdModify.aspx?SealID=" + strSealID);
    }
}
