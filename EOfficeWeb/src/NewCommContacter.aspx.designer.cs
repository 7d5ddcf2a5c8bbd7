using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Resource_NewCommContacter
{
    protected TextBox txtName;
    protected DropDownList ddlSex;
    protected TextBox txtDuty;
    protected TextBox txtDepName;
    protected TextBox txtDepAddress;
    protected TextBox txtDepZip;
    protected TextBox txtDepPhone;
    protected TextBox txtDepFax;
    protected TextBox txtFamilyAddress;
    protected TextBox txtFamilyZip;
    protected TextBox txtFamilyPhone;
    protected TextBox txtMobilePhone;
    protected TextBox txtEmail;
    protected TextBox txtOthers;
    protected TextBox txtMemo;
    protected Button btnSave;
    protected Button btnCancel;
    protected HtmlForm form1;
}
