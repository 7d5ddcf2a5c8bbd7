/*
 * Lets a user insert a new step into a document flow. On first load it reads the step named by the
 * AutoID query value, then that step's flow, shows the flow's units, type and title as a heading
 * and proposes the next step number. The button handler fills a Document from the form fields,
 * inserts the step and redirects to the flow's browse page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Common;
using EOffice.Web;
using EOffice.EOfficeBLL;

public partial class Document_DocumentFlowStepInsert : BasePage
{ 
    private int autoid;
    Document dc;
    private int descriptionID;

    protected void Page_Load(object sender, EventArgs e)
    {
        // 在此处放置用户代码以初始化页面
        autoid = Request.QueryString["AutoID"] == null ? 0 : System.Convert.ToInt32( Request.QueryString["AutoID"]);
        
        // Created on every request, postbacks included, so the click handler works on a fresh
        // object filled only from the form fields.
        dc = new Document();

        if (!IsPostBack)
        {
            // The step record supplies DescriptionID, which then selects the flow whose Units,
            // SType and Title GetFlowDescription loads into dc.
            dc.GetDocumentFlowStepMes(autoid);
            descriptionID = dc.DescriptionID;
            string description = dc.Description;
            int step = dc.Step;
            string receiverIDs = dc.ReceiverIDs;
            byte isEnd=dc.IsEnd;

            dc.GetFlowDescription(descriptionID);

            lbTitle.Text = dc.Units + " → " + dc.SType + " → " + dc.Title;
            // Proposes the step after the one read, e.g. step 3 shows 4.
            txtStep.Text = System.Convert.ToString(step+1);
            // The flow id is kept in a text box because the field is only set on first load, and
            // the postback handlers read it back from here.
            txtDescriptionId.Text = descriptionID.ToString();

        }
    }

    protected void btnFlowStepSet_Click(object sender, EventArgs e)
    {
        dc.Description = txtStepName.Text.Trim();
        dc.ReceiverIDs = txtUserID.Text;
        int step = System.Convert.ToInt32(txtStep.Text);
        dc.Step = step;
        int tempDescriptionID=System.Convert.ToInt32(txtDescriptionId.Text);
        dc.DescriptionID = tempDescriptionID;
        int FlowlastStep = dc.GetFlowMaxStep(tempDescriptionID);
        byte isEnd= 0;

        if (FlowlastStep+1 !=step && isEnd==1)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('只能把最后一个步骤设为终止步骤');</script>");
        }
        else
        {
            if (dc.InsertDocumentFlowStep() > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('插入步骤成功！');</script>");
                // Returns to the browse page of the same flow, keyed by the flow id.
                Response.Redirect("DocumentFlowStepBrowse.aspx?AutoID=" + tempDescriptionID);
            }
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentFlowStepBrowse.aspx?AutoID=" + System.Convert.ToInt32(txtDescriptionId.Text));
    }
}
