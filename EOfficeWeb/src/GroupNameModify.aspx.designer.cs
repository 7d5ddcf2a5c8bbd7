using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Modules_Resource_GroupNameModify
{
    protected TextBox txtGroupName;
    protected Button btnSave;
    protected HtmlForm form1;
}
