/// <summary>
/// Document_DocumentView class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Document_DocumentView {
    protected global::System.Web.UI.WebControls.Table ht;
    protected global::System.Web.UI.WebControls.Label lbPrivateSeal;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.WebControls.Label lbPublic;
    protected global::System.Web.UI.WebControls.Image Image2;
    protected global::System.Web.UI.HtmlControls.HtmlTable tbSignature;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblStep;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblMemo;
    protected global::System.Web.UI.HtmlControls.HtmlTable tabfinished;
    protected global::System.Web.UI.WebControls.Table tbView;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
