/*
 * Lets a user add numbered steps to the document flow named by the AutoID query value. The value
 * defaults to 0 when it is absent. On first load the page shows the flow's units, type and title.
 * It also proposes the next step number as the flow's current highest step plus one. After each
 * successful save it advances that number and clears the inputs, so several steps can be entered
 * in a row.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;

public partial class Document_DocumentFlowStepSet : EOffice.Web.BasePage,System.Web.SessionState.IRequiresSessionState
{
    private int autoid;//公文流程流水号
    private Document dc;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Convert.ToInt32 throws on a non-numeric AutoID.
        autoid = Request.QueryString["AutoID"] == null ? 0: Convert.ToInt32(Request.QueryString["AutoID"]);
        dc = new Document();
        if (!IsPostBack)
        {
            dc.GetFlowDescription(autoid);
            lbTitle.Text = dc.Units + " → " + dc.SType + " → " + dc.Title;//显示流程类别
            // For example, if the highest saved step is 3, the box shows 4.
            txtStep.Text = (dc.GetFlowMaxStep(autoid) + 1).ToString();//显示下一步骤		
        }

    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentFlowStepBrowse.aspx?AutoID=" + autoid);
    }
    protected void btnFlowStepSet_Click(object sender, EventArgs e)
    {
        // int.Parse throws if the step box does not hold a whole number.
        int lst_TrustFlowStep = int.Parse(txtStep.Text);
        String lst_TrustFlowStepName = txtStepName.Text;
        String lst_TrustUserID = txtUserID.Text;
        Byte lst_TrustType = 0;
        if (dc.AddDocomentFlowSetp(autoid, lst_TrustFlowStepName, lst_TrustFlowStep, lst_TrustUserID, lst_TrustType) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('流程步骤添加成功！');</script>");
            // The next proposal is built from the number just saved, not re-read from the
            // database, so saving step 7 proposes 8.
            txtStep.Text = Convert.ToString(lst_TrustFlowStep + 1);
            txtStepName.Text="";
            txtUserID.Text = "";
            txtUserName.Text = "";
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
