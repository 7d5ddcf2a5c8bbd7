/*
 * Loads one flow step, chosen by the AutoID query value, and shows its number, name and receivers
 * under the units, type and title of its flow. On button click it saves the edited name and
 * receivers back. Instance fields are rebuilt on every request, so the flow id is kept in
 * txtDescriptionId, and the postback handlers read it from there.
 */
using System;
using System.Web.SessionState;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;

public partial class Document_DocumentFlowStepEdit : EOffice.Web.BasePage, IRequiresSessionState
{
    private int autoid;

    private EOffice.EOfficeBLL.Document dc;

    private int descriptionID;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the update handler also has the id. A
        // missing AutoID becomes 0.
        autoid = Request.QueryString["AutoID"] == null ? 0 : Convert.ToInt32(Request.QueryString["AutoID"]);

        dc = new EOffice.EOfficeBLL.Document();

        if (!IsPostBack)
        {
            dc.GetDocumentFlowStepMes(autoid);

            descriptionID = dc.DescriptionID;

            string stepName = dc.Description;

            int tep = dc.Step;

            string step = tep.ToString();

            string userIDs = dc.ReceiverIDs;

            byte isEnd = dc.IsEnd;

            // This reloads dc with the parent flow's data, so the step values have to be copied
            // out before this call.
            dc.GetFlowDescription(descriptionID);
            lbTitle.Text = dc.Units + " → " + dc.SType + " → " + dc.Title;

            txtStep.Text = step;
            txtStepName.Text = stepName;
            txtUserID.Text = userIDs;
            txtUserName.Text = retStr(userIDs);

            txtDescriptionId.Text = descriptionID.ToString();
        }


    }

    protected string retStr(string userIDs)
    {
        User u = new User();
        string userName = "";
        string[] str = System.Text.RegularExpressions.Regex.Split(userIDs, ",");
        // The loop stops before the last element because it expects a trailing comma. For example,
        // "3,5," splits into ["3","5",""] and yields the two names, each followed by a comma.
        for (int i = 0; i < str.Length - 1; i++)
        {
            int uID = Convert.ToInt32(str[i]);
            userName = userName + u.GetRealNameByUserID(uID) + ",";

        }
        return userName;
    }

    protected void btnFlowStepSet_Click(object sender, EventArgs e)
    {
        string stepName = txtStepName.Text.Trim();

        string userIDs = txtUserID.Text;

        int step=Convert.ToInt32(txtStep.Text);

        byte isEnd = 0;

        // The flow id comes from the textbox because descriptionID is only set on the first load.
        int maxStep=dc.GetFlowMaxStep(Convert.ToInt32(txtDescriptionId.Text));

        if (maxStep != step&&isEnd==1)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('只能把最后一个步骤设为终止步骤');</script>");
        }
        else
        {
            if (dc.UpdateDocumentFlowStep(stepName, userIDs,  isEnd, autoid) > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('步骤更新成功');</script>");

                txtStepName.Text = "";
                txtUserID.Text = "";
                txtUserName.Text = "";
            }
            else
            {
            }
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns to the step list of the same flow.
        Response.Redirect("DocumentFlowStepBrowse.aspx?AutoID="+Convert.ToInt32(txtDescriptionId.Text));

    }
}
