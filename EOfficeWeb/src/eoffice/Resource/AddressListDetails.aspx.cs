/*
 * Shows one address-book contact read-only. Page_Load reads the AutoID query value, loads that
 * contact through the Resource business object, checks whether the current user may see it, and
 * copies its fields into text boxes. When the check fails, btnCancel_Click redirects back to the
 * personal or common list, chosen by the Sel query value, and the redirect ends the request before
 * any field is filled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using EOffice.AccountsBLL;
namespace eoffice.Resource
{
    public partial class Modules_Resource_AddressListDetails : EOffice.Web.BasePage
    {
        EOffice.EOfficeBLL.Resource r;
        int autoid;  //唯一记录编号
        protected void Page_Load(object sender, EventArgs e)
        {
            r = new EOffice.EOfficeBLL.Resource();
            // A missing AutoID converts to 0 rather than throwing.
            autoid = Convert.ToInt32(Request.QueryString["AutoID"]);   //取得记录编号
            r.GetContacterMes(autoid);  //取值
            GetPartUserMes();
            //只能查看自己的、本单位公共的、共享的联系人，管理者另可查看本单位的全部联系人
            if (r.UserID != UserID && r._IsRelease != 1 && !(r.BelongsDep == Units && (r.IsPublic == 1
                || new User().GetUserPermission(UserID, (int)EOffice.Common.Enums.AddressList.AllowManage) == (int)EOffice.Common.Enums.AddressList.AllowManage)))
                btnCancel_Click(sender, e);
            // Reached only when the access check passed, since the redirect stops the page.
            txtName.Text = r.Name;
            txtSex.Text = r.Sex;
            txtDuty.Text = r.Duty;
            txtDepName.Text = r.DepName;
            txtDepAddress.Text = r.DepAddress;
            txtDepZip.Text = r.DepZip;
            txtDepPhone.Text = r.DepPhone;
            txtDepFax.Text = r.DepFax;
            txtFamilyAddress.Text = r.FamilyAddress;
            txtFamilyPhone.Text = r.FamilyPhone;
            txtFamilyZip.Text = r.FamilyZip;
            txtEmail.Text = r.Email;
            txtMemo.Text = r.CMemo;
            txtOthers.Text = r.Others;
            txtMobilePhone.Text = r.MobilePhone;
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Any Sel other than "0", including none, goes to the common list.
            if (Request.QueryString["Sel"] == "0")  //如果序列查询为0 代表是个人
            {
                Response.Redirect("AddressListPersonal.aspx");
            }
            else   //代表公共
            {
                Response.Redirect("AddressListComm.aspx");
            }
        }
    }
}
