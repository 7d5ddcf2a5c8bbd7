/*
 * Lists the steps of one document flow, picked by the AutoID query value, in a GridView, and sends
 * row commands to the edit or insert pages or deletes a step in place. Page_Load reads the id and
 * the sel flag, creates the Document business object held in dc, and binds the grid on every
 * request. The command handlers rely on dc and on GridView1.DataKeys being prepared there. User id
 * lists in the steps are shown as real names through retStr.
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
using System.Text.RegularExpressions;

public class Document_DocumentFlowStepBrowse : BasePage ,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Flow description id from the query string, 0 when absent; the redirect buttons reuse it.
    /// </summary>
    private int autoid;
    private EOffice.EOfficeBLL.@Document dc;
    /// <summary>
    /// True when the flow has no steps and false after a successful bind; only DvDataBind sets it.
    /// </summary>
    protected bool isvisible;

    protected string isVisible;

    protected Label lbTitle;
    protected GridView GridView1;
    protected Button btnFlowStepSet;
    protected Button btnCancel;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {


        autoid = (Request.QueryString["AutoID"] == null) ? 0 : System.Convert.ToInt32(Request.QueryString["AutoID"]);
        string sel = Request.QueryString["sel"];

        // When sel equals "1" the page is read-only: both buttons and grid columns 3 to 5 are
        // hidden.
        if (sel == "1")
        {
            btnCancel.Visible = false;
            btnFlowStepSet.Visible = false;

            GridView1.Columns[3].Visible = false;
            GridView1.Columns[4].Visible = false;
            GridView1.Columns[5].Visible = false;
            this.isVisible = "type";
        }
        else
        {
            this.isVisible = "hidden";
        }

        dc = new EOffice.EOfficeBLL.@Document();
        // The heading is filled only on the first request, because on postbacks the Label keeps
        // its text through view state.
        if (!IsPostBack)
        {
            dc.GetFlowDescription(autoid);
            lbTitle.Text = dc.Units + " → " + dc.SType + " → " + dc.Title;
        }
        //绑定DataGrid
        DvDataBind();  

    }

    /// <summary>
    /// 绑定DataGrid
    /// </summary>
    private void DvDataBind()
    {
        DataSet ds = dc.GetFlowStep(autoid);
        if (ds.Tables[0].Rows.Count > 0)
        {
            GridView1.DataKeyNames = new string[] { "AutoID" };
            GridView1.DataSource = ds;
            GridView1.DataBind();
            isvisible = false;
        }
        else
        {
            isvisible = true;
        }
    }

    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the row index, which is mapped to the step's AutoID through the
        // DataKeys set in DvDataBind.
        int index = System.Convert.ToInt32(e.CommandArgument);
        int id = System.Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
        Response.Redirect("DocumentFlowStepEdit.aspx?AutoID=" + id);
    }

    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int id = System.Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
        // The grid is rebound only when the delete reports at least one affected row.
        if (dc.DelDocumentFlowStep(id) > 0)
        {
            DvDataBind();
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentFlowDescription.aspx?AutoID=" + autoid);
    }

    protected void btnFlowStepSet_Click(object sender, EventArgs e)
    {
        Response.Redirect("DocumentFlowStepSet.aspx?AutoID=" + autoid);
    }

    protected string retStr(string str)
    {
        return ReturnStr(str);
    }

    protected string ReturnStr(string userIDs)
    {
        EOffice.AccountsBLL.User user = new EOffice.AccountsBLL.User();
        string returnStr = "";
        string[] str=Regex.Split(userIDs, ",");
        // The last split element is skipped, so a list ending in a comma, such as "3,7,", gives
        // the names for 3 and 7, each followed by a comma.
        for (int i = 0; i < str.Length - 1; i++)
        {
            int id = System.Convert.ToInt32(str[i]);
            returnStr += user.GetRealNameByUserID(id) + ",";
        }

        return returnStr;
    }

    protected void lbInsert_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int id = System.Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
        dc.GetDocumentFlowStepMes(id);
        int mmid = dc.DescriptionID;
        int step = dc.Step;
        byte isEnd = dc.IsEnd;
        int flownum = dc.GetFlowMaxStep(mmid);
        // An insert is refused only when the clicked step is the flow's highest step and is marked
        // as ending the flow. For example, with a highest step of 4, step 4 with IsEnd 1 shows the
        // alert, while step 3 goes on to the insert page.
        if (flownum == step && isEnd == 1)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('最后一步终止流程，不能添加');</script>");
            return;
        }

        Response.Redirect("DocumentFlowStepInsert.aspx?AutoID=" + id);
    }
}
