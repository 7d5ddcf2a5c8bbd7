using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Resource_PersonalWeb
{
    protected TextBox txtWeb;
    protected TextBox txtName;
    protected DropDownList ddlType;
    protected Button btnAppend;
    protected Button btnSearch;
    protected DataList DataList1;
    protected DataList DataList2;
    protected DataList DataList3;
    protected DataList DataList4;
    protected HtmlForm form1;
}
