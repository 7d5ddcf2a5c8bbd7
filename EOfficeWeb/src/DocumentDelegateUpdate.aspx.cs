/*
 * Edits one existing flow delegation, chosen by the DelegateID query string. On first load,
 * Page_Load fills the department, user and flow lists, then loads the record and overwrites the
 * selections with its flow, its delegate and its dates. A date of 1900-1-1 stands for "no date
 * range" and is shown by ticking cbDate. Changing department or user updates txtDelegate and
 * txtUserID, which btnUPdate_Click later reads. Each request builds a new page, so the helper
 * objects and query-string fields are set again in Page_Load before any event handler runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
public partial class Document_DocumentDelegateUpdate : EOffice.Web.BasePage
{
    private Dept d;
    private Document dc;
    private User u;
    private string units;
    private int userID;
    protected int flowID;
    private string delegateID;

    protected void Page_Load(object sender, EventArgs e)
    {
        d = new Dept();
        dc = new Document();
        u = new User();
        base.GetPartUserMes();
        units = this.Units;
        userID = this.UserID;
        // Read on every request, because btnUPdate_Click needs it on postback and fields are not
        // kept between requests.
        delegateID = Request.QueryString["DelegateID"];
        if (!IsPostBack)
        {
            // GetDeptData fills the delegate text boxes with the first listed user, so it must run
            // before the record's own delegate is written into them.
            GetDeptData(units);
            GetFlowName(units, userID);
            dc.GetDelegateMesByDelegateID(Convert.ToInt32(delegateID));
            string flowName = dc.GetFlowNameByFlowID(dc.FlowID);
            // The stored flow is matched by its display title, not by its AutoID value.
            ddlFlowName.SelectedIndex = ddlFlowName.Items.IndexOf(ddlFlowName.Items.FindByText(flowName));
            int delegateUserID = dc.DelegateUserID;
            txtUserID.Text = delegateUserID.ToString();
            txtDelegate.Text = u.GetRealNameByUserID(delegateUserID);
            string beginDateTime = dc.BeginDate.ToShortDateString();
            string endDateTime = dc.EndDate.ToShortDateString();
            // Both dates are compared as short-date strings. For example, a stored BeginDate of
            // 1900-01-01 matches the sentinel, so cbDate is ticked and neither date box is filled.
            if (beginDateTime == new DateTime(1900, 1, 1).ToShortDateString() || endDateTime == new DateTime(1900, 1, 1).ToShortDateString())
            {
                cbDate.Checked = true;
            }
            else
            {
                beginDate.Text = beginDateTime;
                endDate.Text = endDateTime;
            }
        }
    }
    /// <summary>
    /// 获得流程名称
    /// </summary>
    /// <param name="units"></param>
    /// <param name="userID"></param>
    private void GetFlowName(string units, int userID)
    {

        DataSet ds = dc.GetFlowNameByUserID(units, userID);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlFlowName.DataTextField = "Title";
            ddlFlowName.DataValueField = "AutoID";
            ddlFlowName.DataSource = ds;
            ddlFlowName.DataBind();
            // After DataBind the first row is selected, so flowID starts as the first flow's
            // AutoID.
            flowID = Convert.ToInt32(ddlFlowName.SelectedItem.Value);
        }
        else
        {
            // Placeholder with value "0" so the list is never empty and SelectedItem is never
            // null.
            ListItem item = new ListItem("无参与的流程", "0");
            ddlFlowName.Items.Add(item);
            ddlFlowName.SelectedIndex = 0;
            flowID = 0;
        }
    }
    /// <summary>
    /// 绑定部门到下拉列表框中
    /// </summary>
    /// <param name="dept"></param>
    private void GetDeptData(string dept)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(dept);
        ddlDept.DataBind();
        // ddlDept has no DataValueField, so its Text is the selected department name.
        GetReceiverData(units, ddlDept.Text);
    }

    /// <summary>
    /// 绑定人员到下拉列表中
    /// </summary>
    /// <param name="units"></param>
    /// <param name="dept"></param>
    private void GetReceiverData(string units, string dept)
    {
        DataSet ds = d.GetUserMes(units, dept);
        DataView dv = ds.Tables[0].DefaultView;
        // Hides the signed-in user. For example, userID 5 gives the filter "UserID <> 5".
        dv.RowFilter = "UserID <> " + this.userID;

        ddlUserName.DataTextField = "RealName";
        ddlUserName.DataValueField = "UserID";
        ddlUserName.DataSource = dv;
        ddlUserName.DataBind();

        // SelectedItem is null when the filtered department has no other users, so both boxes are
        // cleared instead.
        if (this.ddlUserName.SelectedItem != null)
        {
            txtDelegate.Text = this.ddlUserName.SelectedItem.Text;
            txtUserID.Text = this.ddlUserName.SelectedItem.Value;
        }
        else
        {
            txtDelegate.Text = "";
            txtUserID.Text = "";
        }

    }
    protected void ddlFlowName_SelectedIndexChanged(object sender, EventArgs e)
    {
        flowID = Convert.ToInt32(ddlFlowName.SelectedItem.Value);
    }
    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetReceiverData(units, ddlDept.Text);
    }
    protected void ddlUserName_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtDelegate.Text = ddlUserName.SelectedItem.Text;
        txtUserID.Text = ddlUserName.SelectedItem.Value;
    }
    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentDelegate.aspx");
    }
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUPdate_Click(object sender, EventArgs e)
    {
        string userID = txtUserID.Text;
        // delegateID comes from the query string.
        if (delegateID == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>alert('请选择一个委托人员');</script>");
        }
        else
        {
            string beginDateTime = beginDate.Text;
            string endDateTime = endDate.Text;
            if (cbDate.Checked)
            {
                // Writes the same 1900-1-1 sentinel that Page_Load checks for.
                beginDateTime = "1900-1-1";
                endDateTime = "1900-1-1";
            }
            else
            {
                DateTime beginCheck, endCheck;
                // The empty-string checks come first, and TryParse only sets beginCheck and
                // endCheck for the comparison below.
                if (beginDateTime == "" || endDateTime == "" || !DateTime.TryParse(beginDateTime, out beginCheck) || !DateTime.TryParse(endDateTime, out endCheck))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>alert('请填写有效期！');</script>");
                    return;
                }
                // Equal dates pass; only a start after the end is rejected.
                if (DateTime.Compare(beginCheck, endCheck) > 0)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>alert('开始时间不能大于结束时间！');</script>");
                    return;
                }
            }
            try
            {
                // Read from the list at click time because the flowID field is not kept across
                // postbacks.
                int flowID = Convert.ToInt32(ddlFlowName.SelectedItem.Value);

                // A zero return shows no message. A conversion failure, such as an empty
                // txtUserID, throws and is reported by the catch below.
                if (dc.UpdateFlowDelegate(Convert.ToInt32(delegateID), flowID, Convert.ToInt32(userID), Convert.ToDateTime(beginDateTime), Convert.ToDateTime(endDateTime)) > 0)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('委托修改成功！');</script>");
                }
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>alert('委托修改失败！');</script>");
            }
        }
    }
}
