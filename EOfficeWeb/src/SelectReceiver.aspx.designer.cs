using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Resource_SelectReceiver
{
    protected DropDownList ddlUnits;
    protected DropDownList listAccount;
    protected Label lblReceiver;
    protected DropDownList listDept;
    protected HtmlForm Receiver;
}
