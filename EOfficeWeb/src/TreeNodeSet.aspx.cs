/*
 * Assigns module classes, shown as a checkbox tree, to a role. Page_Load reads the role ID, role
 * name and mode from the query string and decides whether the current user is a super manager. On
 * first load it binds the role grid: all default roles for a super manager, otherwise only the
 * roles of the user's own unit. It then builds the tree from root and child class tables held in
 * shared fields. Choosing a role, or saving, transfers back to this page with Type=1, so the tree
 * is rebuilt with checks that reflect the role's stored classes. Saving deletes all of the role's
 * classes and inserts one class for each checked node.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using System.Data.SqlClient;
using EOffice.Common;

public partial class Roles_TreeNodeSet : EOffice.Web.BasePage
{
    /// <summary>
    /// Root class rows. Set by InitRootNodeDataTable and cleared after each tree build.
    /// </summary>
    private DataTable dataTbl1;
    /// <summary>
    /// Child class rows for the root currently being expanded. Reloaded for each root node.
    /// </summary>
    private DataTable dataTbl2;
    private string GetRoleName;
    private int GetRoleID;
    private int iRoleID;
    private string Type;

    private string nickname;
    private string ismanage;
    private string sunits;
    Role r;
    EOffice.EOfficeBLL.EOfficer er;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing "GetRoleID" gives 0, and a missing "Type" gives "0", the mode with no checks
        // set from stored data.
        GetRoleID = (Request.QueryString["GetRoleID"] != null) ? int.Parse(Request.QueryString["GetRoleID"]) : 0;
        GetRoleName = (Request.QueryString["GetRoleName"] != null) ? Request.QueryString["GetRoleName"] : "";
        Type = (Request.QueryString["Type"] != null) ? Request.QueryString["Type"] : "0";

        // Called before Units is read, since sunits comes from the user details it loads.
        base.GetPartUserMes();
        sunits = Units;

        r = new Role();
        er = new EOffice.EOfficeBLL.EOfficer();
        nickname = HttpContext.Current.User.Identity.Name;
        if (IsSuperManager())
        {
            // The flag is kept as the string "1" or "0" and decides both which roles are listed
            // and whether CanManageRole skips its check.
            ismanage = "1";
        }
        else
        {
            ismanage = "0";
        }

        if (GetRoleName != "")
        {
            // The role name comes from the query string and is HTML-encoded before display. The
            // "no role selected" text set below is what the save buttons test for.
            lblRoleName.Text = HttpUtility.HtmlEncode(GetRoleName);
            txtRoleID.Text = Convert.ToString(GetRoleID);
        }
        else
        {
            lblRoleName.Text = "没有选择角色";
        }

        if (!IsPostBack)
        {
            #region 下拉绑定
            // The unit drop-down holds only the current user's unit.
            ddlUnits.Items.Add(sunits);
            ddlUnits.Text = sunits;
            #endregion

            #region 绑定角色列表
            DataSet ds = new DataSet();
            if (ismanage.CompareTo("1") == 0)
            {
                ds = r.GetDefaultRole();
            }
            else
            {
                ds = r.GetUnitsRole(sunits);
            }
            this.gvRole.DataSource = ds;
            // DataKeyNames lets gvRole_RowCommand read each row's RoleID through DataKeys.
            this.gvRole.DataKeyNames = new string[] { "RoleID" };
            gvRole.DataBind();
            #endregion
        }



        // Type "0" clears and rebuilds the tree on every request, with no checks set from stored
        // data. Other types build the tree once on first load with stored checks, and the tree
        // then keeps its state across postbacks.
        if (Type == "0")
        {
            TreeView1.Nodes.Clear();
            InitRootNodeDataTable();
            InitTreeRootNode(TreeView1.Nodes, 0);
        }
        else
        {
            if (!IsPostBack)
            {
                InitRootNodeDataTable();
                InitTreeRootNode(TreeView1.Nodes, 1);
            }
        }
    }

    /// <summary>
    /// 获取根节点数据
    /// </summary>
    private void InitRootNodeDataTable()
    {
        // The shared root table must be filled before InitTreeRootNode runs, because that method
        // reads dataTbl1 and sets it to null afterwards.
        dataTbl1 = er.GetRoleShowClass();
        dataTbl1.TableName = "TreeView";
    }
    /// <summary>
    /// 还取设定ID的子节点数据
    /// </summary>
    /// <param name="classParentID"></param>
    private void InitChildNodeDataTable(int classParentID)
    {
        SqlDataReader dr = er.GetRoleChildClass(classParentID);
        dataTbl2 = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
        dataTbl2.TableName = "TreeView";
    }
    /// <summary>
    /// 添加树形根级节点
    /// </summary>
    /// <param name="TNC"></param>
    /// <param name="Type"></param>
    private void InitTreeRootNode(TreeNodeCollection TNC, byte Type)
    {
        DataView myDataView = new DataView();
        // The loop runs over a view of a copy of the root table, so nothing done to the shared
        // table during the loop affects this iteration.
        myDataView = dataTbl1.Copy().DefaultView;
        foreach (DataRowView drv in myDataView)
        {
            TreeNode tn1 = new TreeNode();
            tn1.Value = drv["ClassID"].ToString();
            // The class name appears both as the span's mouse-over title and as the visible text.
            tn1.Text = "<span onmousemove=javascript:title='" + drv["ClassName"] + "'>" + drv["ClassName"].ToString() + "</span>";
            //如果要进行设置角色权限的话，就进行CheckBox初始化
            if (Type == 1)
            {
                int ClassID = Convert.ToInt32(tn1.Value);
                // In mode 1 a node starts checked when GetRoleClass returns a positive count for
                // this class, its parent class and the page's role.
                if (er.GetRoleClass(ClassID, er.GetClassParentID(ClassID), GetRoleID) > 0)
                {
                    tn1.Checked = true;
                }
            }
            tn1.SelectAction = TreeNodeSelectAction.Expand;

            TNC.Add(tn1);
            // Loads the children for this root into dataTbl2 before recursing. Every deeper level
            // is filtered from this same table.
            InitChildNodeDataTable(int.Parse(tn1.Value.ToString()));
            InitTreeChildNode(tn1.ChildNodes, tn1.Value, Type);
        }
        // Clears both tables, so a later build must call InitRootNodeDataTable again.
        dataTbl1 = null;
        dataTbl2 = null;
    }
    /// <summary>
    /// 添加树形节点的叶级节点
    /// </summary>
    /// <param name="TNC"></param>
    /// <param name="classParentID"></param>
    /// <param name="Type"></param>
    private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID, byte Type)
    {
        DataView myDataView = new DataView();
        myDataView = dataTbl2.Copy().DefaultView;
        // Each level keeps only the rows whose ClassParentID matches the parent node. For example,
        // parent 5 takes rows with ClassParentID 5, and a child 12 then takes rows with 12. A
        // deeper class appears only if it is in the table loaded for its root.
        myDataView.RowFilter = "ClassParentID = " + classParentID + "";
        foreach (DataRowView drv in myDataView)
        {
            TreeNode tn1 = new TreeNode();
            tn1.Value = drv["ClassID"].ToString();
            tn1.Text = "<span onmousemove=javascript:title='" + drv["ClassName"] + "'>" + drv["ClassName"].ToString() + "</span>";
            //如果要进行设置角色权限的话，就进行CheckBox初始化
            if (Type == 1)
            {
                int ClassID = Convert.ToInt32(tn1.Value);
                if (er.GetRoleClass(ClassID, er.GetClassParentID(ClassID), GetRoleID) > 0)
                {
                    tn1.Checked = true;
                }
            }
            tn1.SelectAction = TreeNodeSelectAction.Expand;
            TNC.Add(tn1);
            // Recursion stops at a node whose ID matches no ClassParentID in dataTbl2.
            InitTreeChildNode(tn1.ChildNodes, tn1.Value, Type);
        }
    }
    /// <summary>
    /// 根据模块类别，显示不同的图片名称，用以区分系统数据
    /// </summary>
    /// <param name="ClassType"></param>
    /// <returns></returns>
    private string GetIcon(string ClassType)
    {
        // Maps a class type code to an icon path, for example "4" gives
        // "../../../DataImages/staff.gif". Any code not listed, including codes above "17", gets
        // red_ball.gif.
        string IconImage = "../../../DataImages/";
        switch (ClassType)
        {
            case "0":
                IconImage += "flag.gif"; //流程管理
                break;
            case "1":
                IconImage += "myDoc.gif"; //公文管理
                break;
            case "2":
                IconImage += "mail.gif"; //电子邮件
                break;
            case "3":
                IconImage += "page.gif"; //信息发布
                break;
            case "4":
                IconImage += "staff.gif"; //人力资源
                break;
            case "5":
                IconImage += "help_page.gif"; //办公帮助
                break;
            case "6":
                IconImage += "MyTask.gif";//工作任务
                break;
            case "7":
                IconImage += "mail.gif";
                break;
            case "8":
                IconImage += "myDoc.gif";
                break;
            case "9":
                IconImage += "DocFlow.gif";
                break;
            case "10":
                IconImage += "ClientManage.gif";
                break;
            case "11":
                IconImage += "myLinkman.gif";
                break;
            case "12":
                IconImage += "position.gif"; //岗位管理
                break;
            case "13":
                IconImage += "roleManage.gif"; //授权管理
                break;
            case "14":
                IconImage += "kaoqin.gif"; //考勤管理
                break;
            case "15":
                IconImage += "workadmin.gif"; //人事管理
                break;
            case "16":
                IconImage += "message.gif"; //消息管理
                break;
            case "17":
                IconImage += "usbkey.gif"; //UsbKey管理
                break;
            default:
                IconImage += "red_ball.gif"; //默认，其他
                break;
        }
        return IconImage;
    }
    private bool CanManageRole(int roleID)
    {
        // A super manager may change any role. Other users may change a role only if its RoleID
        // appears in their unit's role list.
        if (ismanage == "1") return true;
        DataSet ds = r.GetUnitsRole(sunits);
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            if (Convert.ToInt32(row["RoleID"]) == roleID) return true;
        }
        return false;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (lblRoleName.Text == "没有选择角色")
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请选择一个角色名称！');</script>");
        }
        else
        {
            // The role ID comes from the text box filled in Page_Load. A role the user may not
            // manage returns without changing anything and without an alert.
            iRoleID = System.Convert.ToInt32(txtRoleID.Text);
            if (!CanManageRole(iRoleID)) return;
            // All of the role's existing classes are deleted before the checked nodes are
            // inserted, so the stored set ends up equal to the checked set.
            er.DelRoleClass(iRoleID);
            this.GetCheckBoxChecked(TreeView1.Nodes);
            // Transfers back with Type=1 so the tree is rebuilt with checks that reflect the
            // classes just saved.
            Server.Transfer("TreeNodeSet.aspx?GetRoleID=" + this.txtRoleID.Text + "&GetRoleName=" + GetRoleName + "&Type=1");
        }
    }
    /// <summary>
    /// 赋予角色权限时，获取树形菜单中已选中的CheckBox
    /// </summary>
    /// <param name="treeNode"></param>
    private void GetCheckBoxChecked(TreeNodeCollection treeNode)
    {
        // Every node is visited. A checked node is inserted with its parent class ID, and the walk
        // continues into the children whether or not the node is checked.
        foreach (TreeNode node in treeNode)
        {
            if (node.ChildNodes.Count >= 0)
            {
                if (node.Checked == true)
                {
                    int ClassID = Convert.ToInt32(node.Value); //获得当前节点的ID
                    er.InsertRoleClass(ClassID, er.GetClassParentID(ClassID), iRoleID);
                    GetCheckBoxChecked(node.ChildNodes);
                }
                else
                {
                    GetCheckBoxChecked(node.ChildNodes);
                }
            }
        }
    }
    protected void gvRole_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "SetRole")
        {
            // CommandArgument holds the row index. It selects both the RoleID data key and the
            // role name in the first cell.
            int index = Convert.ToInt32(e.CommandArgument);
            iRoleID = System.Convert.ToInt32(gvRole.DataKeys[index].Values["RoleID"]);
            string roleName = gvRole.Rows[index].Cells[0].Text;
            // Transfers with Type=1, so the tree is built with the selected role's stored checks.
            Server.Transfer("TreeNodeSet.aspx?GetRoleID=" + iRoleID.ToString() + "&GetRoleName=" + roleName + "&Type=1");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (lblRoleName.Text == "没有选择角色")
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请选择一个角色名称！');</script>");
        }
        else
        {
            // Performs the same save as Button1_Click: permission check, delete, reinsert the
            // checked nodes, then transfer back with Type=1.
            iRoleID = System.Convert.ToInt32(txtRoleID.Text);
            if (!CanManageRole(iRoleID)) return;
            er.DelRoleClass(iRoleID);
            this.GetCheckBoxChecked(TreeView1.Nodes);            
            Server.Transfer("TreeNodeSet.aspx?GetRoleID=" + this.txtRoleID.Text + "&GetRoleName=" + GetRoleName + "&Type=1");        }
    }
}
