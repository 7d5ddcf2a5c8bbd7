/*
 * Lets the signed-in user hand their workflow approvals to a colleague and manage those handovers.
 * Page_Load reads units and userID from the session and fills the department, colleague and flow
 * lists on first load. It also calls dc.UpdateExpireDelegate, and on every request it rebinds
 * gvMyDelegate with the user's own delegations so the row commands can read DelegateID from its
 * DataKeys. Choosing a colleague copies the name and ID into txtDelegate and txtUserID, which
 * btnSave_Click reads to insert one delegation per flow. The row commands delete, re-status or
 * edit an entry, then redirect back here so the grid reloads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Web;

/// <summary>
/// Implements IRequiresSessionState so that GetPartUserMes can read the user's data from the
/// session on each request.
/// </summary>
public class Document_DocumentDelegate : BasePage ,System.Web.SessionState.IRequiresSessionState
{
    private EOffice.AccountsBLL.@Dept d;
    private EOffice.EOfficeBLL.@Document dc;

    private string units;
    private int userID;
    protected int flowID;

    protected DropDownList ddlFlowName;
    protected CheckBox cbFlow;
    protected DropDownList ddlDept;
    protected DropDownList ddlUserName;
    protected TextBox txtDelegate;
    protected TextBox txtUserID;
    protected WebControlLibrary.InputCalendar beginDate;
    protected WebControlLibrary.InputCalendar endDate;
    protected CheckBox cbDate;
    protected Button btnSave;
    protected Button btnCancel;
    protected HtmlTable Table7;
    protected DropDownList DropDownList1;
    protected GridView gvMyDelegate;
    protected GridView gvDelegate;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        d = new EOffice.AccountsBLL.@Dept();
        dc = new EOffice.EOfficeBLL.Document();

        //read the units and userID from session
        GetPartUserMes();
        units = Units;
        userID = UserID;
        // Lists are bound only on first load; on postback they keep their items and selection from
        // view state, so the handlers see what the user picked.
        if (!IsPostBack)
        {
            GetDeptData(units);
            GetFlowName(units, userID);

            // Called before the grid below is bound, so the grid reads the data after this update.
            dc.UpdateExpireDelegate();

            //默认显示我的委托状态
            gvMyDelegate.Visible = true;
            gvDelegate.Visible = false;
        }

        //显示我委托别人的信息
        gvMyDelegate.DataKeyNames = new string[] { "DelegateID" };
        gvMyDelegate.DataSource = dc.GetDelegateMesByUserID(userID);
        gvMyDelegate.DataBind();
    }

    /// <summary>
    /// 绑定委托的流程
    /// </summary>
    private void GetFlowName(string units, int userID)
    {
        // Binds the user's flows with AutoID as the value and Title as the text. With no rows, a
        // single placeholder item with value "0" is added instead, and btnSave_Click detects that
        // case by its text, so both literals must stay identical.
        DataSet ds = dc.GetFlowNameByUserID(units, userID);
        if (ds.Tables[0].Rows.Count <= 0)
        {
            System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("无参与的流程", "0");
            this.ddlFlowName.Items.Add(li);
            this.ddlFlowName.SelectedIndex = 0;
            this.flowID = 0;
            return;
        }
        this.ddlFlowName.DataTextField = "Title";
        this.ddlFlowName.DataValueField = "AutoID";
        this.ddlFlowName.DataSource = ds;
        this.ddlFlowName.DataBind();
        // After DataBind the first row is selected, so flowID starts as that row's AutoID.
        this.flowID = System.Convert.ToInt32(ddlFlowName.SelectedItem.Value);
    }


    /// <summary>
    /// 绑定部门
    /// </summary>
    /// <param name="dept">单位名称</param>
    private void GetDeptData(string dept)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(dept);
        ddlDept.DataBind();

        // Uses the units field rather than the parameter. After binding, ddlDept.Text is the first
        // department, and with only DataTextField set each item's value equals its text.
        GetReceiverData(units, ddlDept.Text);
    }

    /// <summary>
    /// 绑定接收人员
    /// </summary>
    private void GetReceiverData(string units, string dept)
    {
        DataSet ds = d.GetUserMes(units, dept);
        DataView dv = ds.Tables[0].DefaultView;
        // Leaves the current user out of the candidates, so they are never offered as their own
        // delegate; example: users 3, 7 and 9, viewed by user 7, leaves 3 and 9.
        dv.RowFilter = "UserID <> " + userID;
        // The filtered copy is used only to count rows; the filtered view itself is what gets
        // bound.
        DataTable da = dv.ToTable();
        if (da.Rows.Count > 0)
        {
            this.ddlUserName.Items.Clear();
            this.ddlUserName.DataTextField = "RealName";
            this.ddlUserName.DataValueField = "UserID";
            this.ddlUserName.DataSource = dv;
            this.ddlUserName.DataBind();

            // Seeds both text boxes with the preselected first colleague, because btnSave_Click
            // reads the ID from txtUserID, not from the dropdown.
            txtDelegate.Text = this.ddlUserName.SelectedItem.Text;
            txtUserID.Text = this.ddlUserName.SelectedItem.Value;
        }
        else
        {
            this.ddlUserName.Items.Clear();
            System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("无人员可选择", "0");
            this.ddlUserName.Items.Add(li);
            // An empty txtUserID makes btnSave_Click refuse to save when nobody else is in the
            // department.
            txtDelegate.Text = "";
            txtUserID.Text = "";
        }

    }

    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetReceiverData(units, this.ddlDept.Text);
    }

    protected void ddlUserName_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Keeps the text boxes in step with the dropdown; without this, saving would use the
        // colleague seeded when the list was last bound.
        txtDelegate.Text = this.ddlUserName.SelectedItem.Text;
        txtUserID.Text = this.ddlUserName.SelectedItem.Value;
    }
    /// <summary>
    /// 委托人员
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Must match the placeholder text added in GetFlowName exactly, because the check is by
        // text and not by the "0" value.
        if (this.ddlFlowName.SelectedItem.Text == "无参与的流程")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>"
                + "alert('没有能委托的流程');</script>");
            return;
        }
        //委托的人员
        string ownerID = txtUserID.Text;
        if (ownerID == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>"
                + "alert('请选择一个委托人员');</script>");
            return;
        }
        string beginDareStr = this.beginDate.Text;
        string endDateStr = this.endDate.Text;

        // A checked cbDate stores both dates as 1900-1-1, which GetDateStyle shows as long-term
        // and lbset_Command exempts from the expiry check.
        if (this.cbDate.Checked)
        {
            beginDareStr = "1900-1-1";
            endDateStr = "1900-1-1";
        }
        else
        {
            DateTime beginCheck, endCheck;
            // Both dates must be non-empty and parse. The parsed values serve only the ordering
            // check, and the strings are converted again on insert.
            if ((beginDareStr == "") || (endDateStr == "") || !DateTime.TryParse(beginDareStr, out beginCheck) || !DateTime.TryParse(endDateStr, out endCheck))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>"
                    + "alert('请填写有效期！');</script>");
                return;
            }
            else if (System.DateTime.Compare(beginCheck, endCheck) > 0)
            {
                // Equal begin and end dates pass, so a one-day delegation is allowed.
                ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>"
                    + "alert('开始时间不能大于结束时间！');</script>");
                return;
            }
        }
        try
        {
            int ownerid = System.Convert.ToInt32(ownerID);
            // With cbFlow checked, every item in ddlFlowName goes to the same colleague for the
            // same period. Flows that already have a delegation are skipped silently, whereas the
            // single-flow branch reports the duplicate.
            if (cbFlow.Checked == true)
            {
                foreach (System.Web.UI.WebControls.ListItem li in ddlFlowName.Items)
                {
                    int flowid = System.Convert.ToInt32(li.Value);
                    if (dc.IsHaveFlowID(flowid,userID,0) == false)
                    {
                        dc.InsertFlowDelegate(flowid, this.userID, ownerid, System.Convert.ToDateTime(beginDareStr),
                          System.Convert.ToDateTime(endDateStr), "正常");
                    }
                }
            }
            else
            {
                //被委托的流程ID
                int flowid = System.Convert.ToInt32(this.ddlFlowName.SelectedItem.Value);
                //被委托人有没有已经委托该流程，如果没有就执行添加
                if (dc.IsHaveFlowID(flowid, userID,0) == false)
                {
                    dc.InsertFlowDelegate(flowid, this.userID, ownerid, System.Convert.ToDateTime(beginDareStr),
                      System.Convert.ToDateTime(endDateStr), "正常");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>"
                        + "alert('委托类型已经存在！');</script>");
                    return;

                }
            }

            // Reloads the page with a fresh request, so the grid shows the new entry and a refresh
            // does not resubmit the form.
            Response.Redirect("DocumentDelegate.aspx");
        }
        catch
        {
            // Any exception raised in the try block ends in this one generic failure alert.
            ClientScript.RegisterStartupScript(this.GetType(), "msng", "<script>"
                 + "alert('委托添加失败！');</script>");
        }
    }

    /// <summary>
    /// 委托状态时间类型处理等
    /// </summary>
    protected string GetStatusStyle(string status)
    {
        // Only the exact normal-status literal renders green; any other value, including an empty
        // string, renders as the red label.
        string returnStr = "";
        if (status == "正常")
        {
            returnStr = "<font color='green'>正常</font>";
        }
        else
        {
            returnStr = "<font color='red'>失效</font>";
        }
        return returnStr;
    }

    /// <summary>
    /// 解析长期的样式
    /// </summary>
    protected string GetDateStyle(string str)
    {
        // Normalises the value to the server culture's short date before comparing, so a 1900-1-1
        // value with any time part still matches the long-term marker; any other date is shown as
        // its short date string.
        str = System.Convert.ToDateTime(str).ToShortDateString();
        string returnStr = "";
        if (str.Trim() == new DateTime(1900, 1, 1).ToShortDateString())
        {
            returnStr = "<font color='#cccc99'>长期</font>";
        }
        else
        {
            returnStr = str;
        }
        return returnStr;
    }

    /// <summary>
    /// 解析用户姓名
    /// </summary>
    protected string GetUserName(string userID)
    {
        EOffice.AccountsBLL.User user = new EOffice.AccountsBLL.User();
        // Creates a new User object for each call and converts the string ID before the lookup.
        return user.GetRealNameByUserID(System.Convert.ToInt32(userID));
    }

    /// <summary>
    /// 解析流程名称
    /// </summary>
    protected string GetFlowName(string flowID)
    {
        // Converts the string ID to an int and returns the flow name that dc.GetFlowNameByFlowID
        // gives for it.
        return dc.GetFlowNameByFlowID(System.Convert.ToInt32(flowID));
    }

    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the grid row index, which picks the DelegateID from the DataKeys
        // bound in Page_Load.
        int index = System.Convert.ToInt32(e.CommandArgument);
        int delegateID = System.Convert.ToInt32(gvMyDelegate.DataKeys[index]["DelegateID"]);
        // Redirects only when at least one row was deleted; zero affected rows shows an error
        // alert and leaves the grid unchanged.
        if (dc.DelDelegateFlowName(delegateID) > 0)
        {
            Response.Redirect("DocumentDelegate.aspx");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>"
                + "alert('删除出错！');</script>");
        }
    }

    protected void ddlFlowName_SelectedIndexChanged(object sender, EventArgs e)
    {
        // flowID is set here and in GetFlowName, while btnSave_Click reads the selected item
        // directly.
        this.flowID = System.Convert.ToInt32(this.ddlFlowName.SelectedItem.Value);
    }

    protected void lbset_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int id = System.Convert.ToInt32(gvMyDelegate.DataKeys[index]["DelegateID"]);
        // Loads this delegation so that dc.EndDate holds its end date, which the next line reads,
        // so these two calls must stay in order.
        dc.GetDelegateMesByDelegateID(id);
        DateTime EndDateStr = dc.EndDate;

        //先判断是不是已经超期，如果超期即不能改变任何状态
        if (EndDateStr.ToShortDateString() != new DateTime(1900, 1, 1).ToShortDateString())
        {
            // Adding one day keeps an entry changeable through its whole last day: with end date
            // D, changes are blocked only once the current time passes the start of D+1. Long-term
            // 1900-1-1 entries skip this check.
            if (DateTime.Compare(EndDateStr.AddDays(1), DateTime.Now) < 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>"
                    + "alert('已经超期，不能进行状态设置！');</script>");
                return;
            }
        }
        // Applies SetDelegateStatusByDelegateID to this entry, then reloads so the grid shows the
        // new status.
        dc.SetDelegateStatusByDelegateID(id);
        Response.Redirect("DocumentDelegate.aspx");
    }

    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int id = System.Convert.ToInt32(gvMyDelegate.DataKeys[index]["DelegateID"]);
        // Editing happens on DocumentDelegateUpdate.aspx, which receives the ID in the DelegateID
        // query string.
        Response.Redirect("DocumentDelegateUpdate.aspx?DelegateID=" + id);
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Compares the visible item text, so this literal must match the dropdown item exactly;
        // any other choice shows the delegations other users gave this user.
        if (DropDownList1.SelectedItem.Text == "我的委托状态")
        {
            gvMyDelegate.Visible = true;
            gvDelegate.Visible = false;
        }
        else
        {
            gvMyDelegate.Visible = false;
            gvDelegate.Visible = true;
            // Bound only when this view is chosen, unlike gvMyDelegate, which Page_Load binds on
            // every request.
            gvDelegate.DataSource = dc.GetDelegateMesByDelegateUserID(this.userID,0);
            gvDelegate.DataBind();
        }
    }
}
