using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Resource_ResourceRelease
{
    protected DropDownList ddlClassName;
    protected TextBox tbTitle;
    protected TextBox txtSummary;
    protected CheckBox cbAll;
    protected SoldeBex.TALVADOR txtContent;
    protected Brettle.Web.NeatUpload.ProgressBar pbProgressBar;
    protected Brettle.Web.NeatUpload.InputFile FileAttach;
    protected Button btnUploadAttFile;
    protected ListBox listUp;
    protected Button btnSend;
    protected Button btnAttFileDel;
    protected HtmlForm mCompose;
}
