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
            // Convert.ToInt32 returns 0 when AutoID is missing and throws FormatException on
            // non-numeric text.
            autoid = Convert.ToInt32(Request.QueryString["AutoID"]);   //取得记录编号
            // This must run before the assignments below, which read the properties it fills.
            r.GetContacterMes(autoid);  //取值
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
            // Any Sel value other than "0", including a missing one, goes to the common list.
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
