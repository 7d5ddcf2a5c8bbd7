/// <summary>
/// Document_DocumentSignatureSet class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Document_DocumentSignatureSet {
    protected global::System.Web.UI.WebControls.DropDownList ddlUnits;
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    protected global::System.Web.UI.WebControls.Button btnSerach;
    protected global::System.Web.UI.WebControls.GridView gvUserMes;
    protected global::Controls_PageNavigation PageNavigation1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
