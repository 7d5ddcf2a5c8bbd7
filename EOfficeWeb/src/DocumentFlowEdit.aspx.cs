/*
 * Loads one document flow, picked by the AutoID query value, into an edit form and saves it back.
 * On first load the units list is filled first: a super manager gets all units, and anyone else
 * gets only their own unit. GetFlowDescription then fills the shared Document object dc, and its
 * Title, Units, SType and UserIDs go into the controls. Changing the unit reloads that unit's flow
 * types, and the update button writes the form back through the same dc.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using System.Text.RegularExpressions;
public partial class Document_DocumentFlowEdit : EOffice.Web.BasePage
{
    private Dept d;
    private Document dc;
    private User u;
    private string personalUnits;
    private int autoid;
    protected void Page_Load(object sender, EventArgs e)
    {
        d = new Dept();
        u = new User();
        dc = new Document();
        base.GetPartUserMes();
        personalUnits = this.Units;
        // A missing AutoID becomes 0. Any other value must parse as an integer, or Convert.ToInt32
        // throws.
        autoid = Request.QueryString["AutoID"] == null ? 0 : Convert.ToInt32(Request.QueryString["AutoID"]);
        if (!IsPostBack)
        {
            if (base.IsSuperManager())
            {
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }
            else
            {
                ddlUnits.Items.Add(personalUnits);
                ddlUnits.Text = personalUnits;
            }
        }
        if (!IsPostBack)
        {
            dc.GetFlowDescription(autoid);
            txtFlowName.Text = dc.Title;
            // The unit has to be selected before GetFlowType runs, because that method reads
            // ddlUnits.Text to decide which flow types to load.
            ddlUnits.SelectedIndex = ddlUnits.Items.IndexOf(ddlUnits.Items.FindByText(dc.Units));
            GetFlowType();
            ddlType.SelectedIndex = ddlType.Items.IndexOf(ddlType.Items.FindByText(dc.SType));
            string userids = dc.UserIDs;
            txtUserID.Text = userids;
            string[] userid = Regex.Split(userids, ",");
            string usernames = "";
            // The loop stops one short of the array, so the stored ID list is expected to end with
            // a comma. For example, "3,7," splits into "3", "7" and "", and names are looked up
            // for 3 and 7 only.
            for (int i = 0; i < userid.Length - 1; i++)
            {
                usernames = usernames + u.GetRealNameByUserID(Convert.ToInt32(userid[i])) + ",";
            }
            txtUserName.Text = usernames;
        }

    }
    private void GetFlowType()
    {
        ddlType.DataTextField = "FlowType";
        ddlType.DataSource = dc.GetDocumentFlowTypeSet(ddlUnits.Text);
        ddlType.DataBind();
    }
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetFlowType();
    }
    protected void btnFlowUpdate_Click(object sender, EventArgs e)
    {
        dc.Title = txtFlowName.Text.Trim();
        dc.Units = ddlUnits.Text;
        dc.SType = ddlType.Text;
        dc.UserIDs = txtUserID.Text;
        // Only a positive result from the update shows the success alert and clears the form.
        // Otherwise the entered values stay.
        if (dc.UpdateFloeDescription(autoid) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('流程修改成功');</script>");
            ddlUnits.SelectedIndex = 0;
            ddlType.SelectedIndex = 0;
            txtUserID.Text = "";
            txtUserName.Text = "";
            txtFlowName.Text = "";
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentFlowDescription.aspx");
    }
}
