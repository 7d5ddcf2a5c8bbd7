/*
 * Creates a personal contact for the current user. On the first request, the group drop-down is
 * filled from the user's own contact types. Save copies each form field onto a Resource object,
 * adds the owner, the unit and zero share flags, then calls CreateContacter. On success it
 * redirects to the personal address list; on failure it shows an alert and keeps the form.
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
    public partial class Modules_Resource_NewContacter : EOffice.Web.BasePage
    {
        EOffice.EOfficeBLL.Resource r;
        int userid;
        string units;
        protected void Page_Load(object sender, EventArgs e)
        {
            r = new EOffice.EOfficeBLL.Resource ();
            GetPartUserMes();
            userid = base.UserID;
            units = base.Units;
            // The drop-down is bound only on the first request. Rebinding on a postback would
            // reset the user's choice before btnSave_Click reads ddltype.Text.
            if (!IsPostBack)
            {
                ddltype.DataTextField = "ContactType";
                ddltype.DataValueField = "ContactType";
                ddltype.DataSource = r.GetContactTypeByUserID(userid);
                ddltype.DataBind();
            }
        }
    //取消新建联系人
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("AddressListPersonal.aspx?id=0");
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string config = ddltype.Text;
            // The drop-down is empty when the user has no contact types yet. In that case no
            // contact is created and the user is asked to set up a group first.
            if (string.IsNullOrEmpty(config))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先设置分组类型！');</script>");
            }
            else
            {
                r.BelongsType = config;              //所属组类型
                r.Name = txtName.Text.Trim();  //姓名
                // Calling ToString on the selected ListItem gives its display text, and that text
                // is stored.
                r.Sex = ddlSex.Items[ddlSex.SelectedIndex].ToString();         //性别
                r.DepName = txtDepName.Text.Trim();  //单位名称
                r.Duty = txtDuty.Text.Trim();    //职务
                r.DepAddress = txtDepAddress.Text.Trim(); //单位地址
                r.DepZip = txtDepZip.Text.Trim();     //单位邮编
                r.DepPhone = txtDepPhone.Text.Trim();    //单位电话
                r.DepFax = txtDepFax.Text.Trim();      //单位传真
                r.FamilyAddress = txtFamilyAddress.Text.Trim(); //住宅地址
                r.FamilyZip = txtFamilyZip.Text.Trim();     //住宅邮编
                r.FamilyPhone = txtFamilyPhone.Text.Trim();     //住宅电话
                r.MobilePhone = txtMobilePhone.Text.Trim();       //手机号码
                r.Email = txtEmail.Text.Trim();           //E-mail
                r.Others = txtOthers.Text.Trim();         //其他
                r.CMemo = txtMemo.Text.Trim();           //备注
                r.UserID = userid;                 //所属用户
                r.BelongsDep = units;                //所属机构
                // A new contact always starts unshared: IsPublic and _IsRelease are both set to 0.
                r.IsPublic = 0;                     //是否共享
                r._IsRelease = 0;
                // Only a result greater than zero counts as success. Zero or less shows the error
                // alert and leaves the entered data on the page.
                if (r.CreateContacter() > 0)
                {
                    Response.Redirect("AddressListPersonal.aspx");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('创建联系人出错！');</script>");
                }
            }
        }
    }
}
