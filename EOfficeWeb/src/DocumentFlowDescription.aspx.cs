/*
 * Manages document flows and flow categories for a unit on a three-tab page. Page_Load fetches the
 * user's details, fills the unit and category drop-downs, and points two pager controls at the
 * flow list and the category list of the user's unit. Click and command handlers run after
 * Page_Load and may reset those pager sources. Page_LoadComplete then binds the grid and the
 * category list from the pagers' current page, so a handler's change shows up in the same
 * response. The edit and step commands go to other pages, passing the flow's AutoID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class Document_DocumentFlowDescription : EOffice.Web.BasePage
{
    private EOffice.AccountsBLL.Role r;
    private EOffice.AccountsBLL.Dept d;
    private EOffice.EOfficeBLL.Document dc;
    private string personalUnits;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The business-layer objects are built anew on every request, so each handler below can
        // use them.
        r = new EOffice.AccountsBLL.Role();
        d = new EOffice.AccountsBLL.Dept();
        dc = new EOffice.EOfficeBLL.Document();
        GetPartUserMes();
        // Units is read only after GetPartUserMes has filled the user's details; the unit it
        // yields scopes the flow and category lists.
        personalUnits=this.Units;
        if (!IsPostBack)
        {
            // A super manager may pick any unit from the distinct unit list. Other users get a
            // single item holding their own unit, so GetFlowType loads only that unit's
            // categories.
            if (IsSuperManager())
            {
                ddlRoleUnits.DataSource = d.GetDistinctUnits();
                ddlRoleUnits.DataBind();

                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();

                GetFlowType();
            }
            else
            {
                ddlRoleUnits.Items.Add(personalUnits);
                ddlRoleUnits.Text = personalUnits;

                ddlUnits.Items.Add(personalUnits);
                ddlUnits.Text = personalUnits;

                GetFlowType();
            }
        }
        //类别设置显示页面选中
        if (Request.QueryString["ViewSel"]=="1")
        {
            // ViewSel=1 opens the category tab; btnAppendRole_Click redirects here with it so the
            // user lands back on that tab.
            MultiView1.ActiveViewIndex = 1;
            Cell1.Attributes["class"] = "TopBorder";
            Cell2.Attributes["class"] = "SelectedTopBorder";
            Cell3.Attributes["class"] = "TopBorder";
        }

        //绑定流程
        if (!IsPostBack)
        {
            // The grid is bound here only on first load; Page_LoadComplete rebinds it on every
            // request from the pager's current page.
            GridView1.DataSource = dc.GetFlowDescription(personalUnits);
            GridView1.DataBind();
        }
        // The pager sources are reset on each request so paging works on postbacks. Handlers that
        // change data reassign them before Page_LoadComplete reads them.
        PageNavigation2.DataSource = dc.GetFlowDescription(personalUnits);
        //绑定流程类别
        PageNavigation1.DataSource = dc.GetDocumentFlowTypeSet(personalUnits);

    }
    //获取所有的流程类别
    private void GetFlowType()
    {
        // Categories follow the unit currently shown in ddlUnits, so this must run after that list
        // is filled; ddlUnits_SelectedIndexChanged calls it again when the unit changes.
        ddlType.DataTextField="FlowType";
        ddlType.DataSource=dc.GetDocumentFlowTypeSet(ddlUnits.Text);
        ddlType.DataBind();

    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
       
        // DataKeyNames is set before binding so that DataKeys[index]["AutoID"] in the row commands
        // can find each flow's ID.
        GridView1.DataKeyNames = new String[] { "AutoID" };
        GridView1.DataSource = PageNavigation2.GetPage();
        GridView1.DataBind();

        dlType.DataSource = PageNavigation1.GetPage();
        dlType.DataBind();
    }
    protected void LBView1_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 0;
        Cell1.Attributes["class"] = "SelectedTopBorder";
        Cell2.Attributes["class"] = "TopBorder";
        Cell3.Attributes["class"] = "TopBorder";
    }
    protected void LBView2_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 1;
        Cell1.Attributes["class"] = "TopBorder";
        Cell2.Attributes["class"] = "SelectedTopBorder";
        Cell3.Attributes["class"] = "TopBorder";
    }
    protected void LBView3_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;
        Cell1.Attributes["class"] = "TopBorder";
        Cell2.Attributes["class"] = "TopBorder";
        Cell3.Attributes["class"] = "SelectedTopBorder";
    }
    //添加流程类别
    protected void btnAppendRole_Click(object sender, EventArgs e)
    {
        string bType = txtType.Text.Trim();
        // This overload checks whether the trimmed name already exists in the user's unit; a
        // duplicate only shows an alert and adds nothing.
        if (dc.GetDocumentFlowTypeSet(bType,personalUnits))                //类别重复
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别重复！');</script>");
        }
        else
        {
            if (dc.DocumentFlowTypeSet(bType,personalUnits) > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别添加成功');</script>");
                txtType.Text = "";
                PageNavigation1.DataSource = dc.GetDocumentFlowTypeSet(personalUnits);
            }
             // The redirect reloads the page with ViewSel=1, so the category tab stays active
             // after the add.
             Response.Redirect("DocumentFlowDescription.aspx?ViewSel=1");
        }
       
    }


    //删除流程类别
    protected void lbAppendXk_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument carries the category's AutoID directly, unlike the flow commands, which
        // pass a grid row index.
        int autoID = Convert.ToInt32(e.CommandArgument);
        if (dc.DelDocumentFlowTypeSet(autoID) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别删除成功');</script>");
            PageNavigation1.DataSource = dc.GetDocumentFlowTypeSet(personalUnits);
        }

    }
   
    //添加流程
    protected void btnFlowAdd_Click(object sender, EventArgs e)
    {
        // The flow is stored under the unit and category picked in the drop-downs, with the
        // creator taken from txtUserID.
        string flowDes = txtFlowName.Text.Trim();
        string unit=ddlUnits.Text;
        string creatorID=txtUserID.Text;
        string flowName=txtFlowName.Text.Trim();
        string flowType=ddlType.Text;
        if ( dc.AddFlowDescription(flowDes, 0,creatorID,unit,flowType)>0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('流程添加成功');</script>");
            txtFlowName.Text = "";
            txtUserName.Text = "";

        }

    }
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetFlowType();
    }
   

    //控制流程的步骤
    protected void lbStep_Click(Object sender, EventArgs e)
    {
        
    }

    //删除流程
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        // The row index maps to the flow's AutoID through the grid's DataKeys, which
        // Page_LoadComplete set up.
        int cellID = Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
        //判断流程中是否已有公文
        int docNum = dc.IsDocumentHaveFlow(cellID);
        // A flow used by any document cannot be deleted; with 3 such documents the alert reports
        // 3.
        if (docNum > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('已有" + docNum.ToString() + "个文档使用此流程，不能删除！');</script>");
        }
        else
        {
            // After a delete, resetting the pager source lets Page_LoadComplete show the list
            // without the removed flow.
            if (dc.DelFlowDescripiton(cellID) > 0)
            {

                //重新绑定流程
                PageNavigation2.DataSource = dc.GetFlowDescription(personalUnits);
            }

        }
    }
    //修改流程
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int cellID = Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
        Response.Redirect("DocumentFlowEdit.aspx?AutoID=" + cellID);
    }
    //控制流程步骤
    protected void lbStep_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int cellID = Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
        Response.Redirect("DocumentFlowStepBrowse.aspx?AutoID=" + cellID);
    }
}
