/// <summary>
/// Vote_SelectReceiver class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Vote_SelectReceiver {
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.DropDownList ddlUnits;
    protected global::System.Web.UI.WebControls.DropDownList listAccount;
    protected global::System.Web.UI.WebControls.Label lblReceiver;
    protected global::System.Web.UI.WebControls.DropDownList listDept;
    protected global::System.Web.UI.HtmlControls.HtmlForm Receiver;
}
