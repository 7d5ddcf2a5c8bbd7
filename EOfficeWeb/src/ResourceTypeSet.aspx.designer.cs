using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Resource_ResourceTypeSet
{
    protected TextBox txtParent;
    protected TextBox txtParentID;
    protected TextBox txtChild;
    protected TextBox txtModify;
    protected Button btnSubmint;
    protected Button btnModify;
    protected HtmlTable Table2;
    protected GridView GridView1;
    protected TreeView TreeView1;
    protected HtmlTableCell Td2;
    protected Button btnDelete;
    protected HtmlTableCell Td3;
    protected HtmlTable Table3;
    protected HtmlForm form1;
}
