/// <summary>
/// Document_DocumentViewControlSet class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Document_DocumentViewControlSet {
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.Button btnSubmint;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.HtmlControls.HtmlTable Table2;
    protected global::System.Web.UI.WebControls.GridView gvUserMes;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
