/*
 * Maintains the two-level RSS category tree for the user's unit. Top-level classes are stored with
 * parent "0", and child classes sit under a chosen parent; classes can be added, renamed and
 * deleted. A class is selected through the classID query value, whose name fills the parent,
 * rename and parent-ID boxes on first load, and the submit and modify handlers read those boxes
 * back. Each successful change redirects to the bare page, so the next load starts with empty
 * boxes. GridView1 is rebound from GetAllTreeNode on every load, and its ChildID keys drive edit
 * and delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeBLL;
using System.Data.SqlClient;

public partial class Rss_RssTypeSet : BasePage
{   
    EOffice.EOfficeBLL.Rss rss;
    /// <summary>
    /// Root classes for the tree: filled by InitRootNodeDataTable, read by InitTreeRootNode and set
    /// to null when it finishes.
    /// </summary>
    protected DataTable dataTbl1;
    /// <summary>
    /// Children of the root being expanded; InitTreeRootNode replaces it for each root in turn.
    /// </summary>
    protected DataTable dataTbl2;
    protected DataView dvParent;
    protected DataView dvChild;
    private string units;
    private string childID;
    /// <summary>
    /// Stays empty when no classID is passed.
    /// </summary>
    private string className = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        rss = new EOffice.EOfficeBLL.Rss();
        GetPartUserMes();

        units = Units;
        // A missing classID gives "" and skips the lookup; a non-numeric value makes int.Parse
        // throw.
        childID = Request.QueryString["classID"] != null ? Request.QueryString["classID"] : "";
        if (!string.IsNullOrEmpty(childID))
        {
            className = rss.GetClassName(int.Parse(childID));
        }
        // Filling the boxes only on the first load keeps the user's typing on postback.
        if (!IsPostBack)
        {
            txtParent.Text = className;
            txtModify.Text = className;
            txtParentID.Text = childID;
        }
        // Bound on postbacks too, so DataKeys exist when lbDel_Command and lbEdit_Command run.
        GvBind();   
    }

    private void GvBind()
    {      
        GridView1.DataSource = rss.GetAllTreeNode(units);
        GridView1.DataKeyNames = new string[] { "ChildID" };
        GridView1.DataBind();
    }
    /// <summary>
    /// The parent box alone adds a top-level class if no class of that name exists in the unit.
    /// Parent plus child adds the child under the ID in txtParentID, but only if the parent name
    /// exists, an ID was chosen and that parent has no child of the same name.
    /// </summary>
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        string className = txtParent.Text.Trim();
        string childName = txtChild.Text.Trim();
        string parentID = txtParentID.Text.Trim();

        if (string.IsNullOrEmpty(className))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('父类别不能为空！');</script>");
            return;
        }        
        if (!string.IsNullOrEmpty(className) && !string.IsNullOrEmpty(childName))
        {
            int isParentHave = rss.IsHaveParentClassName(className, units);
            if (isParentHave == 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先设置父类别！');</script>");
                return;
            }
            if (string.IsNullOrEmpty(parentID))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先选择父类再保存子类别！');</script>");
                return;
            }
            int isChildRepeat = rss.IsHaveClassName(childName, units,parentID);
            if (isChildRepeat > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('子类别重复！');</script>");
                return;
            }
            // Here the selected ID is stored as the parent; the branch below passes "0" to mark a
            // top-level class.
            int isInsert = rss.RssMesInsert(childName, parentID, units);
            if (isInsert > 0)
            {
                txtParent.Text = "";
                txtParentID.Text = "";
                txtChild.Text = "";
                // The redirect reloads the page without classID, so all three boxes come back
                // empty.
                Response.Redirect("RssTypeSet.aspx");
            }
            else 
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别保存失败！');</script>");
                return;
            }
        }
        if (!string.IsNullOrEmpty(className) && string.IsNullOrEmpty(childName))
        {
            int isParentHave = rss.IsHaveParentClassName(className, units);
            if (isParentHave == 0)
            {
                int isInsert = rss.RssMesInsert(className, "0", units);
                if (isInsert > 0)
                {
                    txtParent.Text = "";
                    txtParentID.Text = "";
                    txtChild.Text = "";
                    Response.Redirect("RssTypeSet.aspx");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别保存失败！');</script>");
                    return;
                }
            }
            else 
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('父类别重复！');</script>");
                return;
            }
        }          
    }
    /// <summary>
    /// Renames the class whose ID is in txtParentID; with no ID the method returns without a
    /// message.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        string ChildID = txtParentID.Text.Trim();
        string ClassName = txtModify.Text.Trim();
        if (string.IsNullOrEmpty(ClassName))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个类别！');</script>");
            return;
        }
        if (!string.IsNullOrEmpty(ChildID))
        {
            int resuluw = rss.UpdataClass(ClassName,Convert.ToInt32(ChildID));
            if (resuluw > 0)
            {
                Response.Redirect("RssTypeSet.aspx");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别更新失败！');</script>");
                return;
            }
        }        
    }
    /// <summary>
    /// Reads the unit's root classes into dataTbl1; an exception is logged through Error and not
    /// rethrown, leaving dataTbl1 as it was.
    /// </summary>
    private void InitRootNodeDataTable()
    {
        SqlDataReader Dr1 = null;
        try
        {
            Dr1 = rss.GetShowClass(units);
            dataTbl1 = DbTools.ConvertDataReaderToDataTable(Dr1);
            dataTbl1.TableName = "TreeView";
        }
        catch (Exception ex)
        {
            Error err = new Error();
            err.Log(ex.ToString());
        }
        finally
        {
            Dr1.Close();
        }
    }

    /// <summary>
    /// Same pattern as InitRootNodeDataTable, loading the children of one parent into dataTbl2.
    /// </summary>
    private void InitChildNodeDataTable(int classParentID)
    {
        SqlDataReader Dr1 = null;
        try
        {
            Dr1 = rss.GetChildClass(classParentID);
            dataTbl2 = DbTools.ConvertDataReaderToDataTable(Dr1);
            dataTbl2.TableName = "TreeView";
        }
        catch (Exception ex)
        {
            Error err = new Error();
            err.Log(ex.ToString());
        }
        finally
        {
            Dr1.Close();
        }
    }

    /// <summary>
    /// For each root row it adds a node linking back to this page with the class name and ID, loads
    /// that root's children, hangs them below it and collapses the node. Names are HTML-encoded in
    /// the text and tooltip and URL-encoded in the link; dataTbl1 must already be loaded.
    /// </summary>
    private void InitTreeRootNode(TreeNodeCollection TNC)
    {
        DataView dvc = new DataView();
        dvc = dataTbl1.Copy().DefaultView;
        foreach (DataRowView dr in dvc)
        {
            string childID = dr["ChildID"].ToString();
            string className = dr["ClassName"].ToString();
            TreeNode child = new TreeNode();
            child.Value = childID;
            child.Text = "<span title=\"" + HttpUtility.HtmlEncode(className) + "\">" + HttpUtility.HtmlEncode(className) + "</span>";
            child.NavigateUrl = "RssTypeSet.aspx?className=" + Server.UrlEncode(className) + "&classID=" + childID;
            TNC.Add(child);
            InitChildNodeDataTable(int.Parse(child.Value.ToString()));
            InitTreeChildNode(child.ChildNodes, child.Value);
            child.Collapse();
        }
        // Both tables are released after the build, so building again needs a fresh load.
        dataTbl1 = null;
        dataTbl2 = null;
    }

    /// <summary>
    /// Filters dataTbl2 to rows whose ParentID equals the given ID and recurses on each match with
    /// its own ID; deeper levels appear only if GetChildClass returned those rows in the same
    /// table.
    /// </summary>
    private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID)
    {

        DataView dvc = new DataView();
        dvc = dataTbl2.Copy().DefaultView;
        // int.Parse makes the filter compare numbers, e.g. "ParentID = 12".
        dvc.RowFilter = "ParentID = " + int.Parse(classParentID);
        foreach (DataRowView dr in dvc)
        {
            TreeNode child = new TreeNode();
            string parentID = dr["ParentID"].ToString();
            string childID = dr["ChildID"].ToString();
            string className = dr["ClassName"].ToString();
            child.Value = childID;
            child.Text = "<span title=\"" + HttpUtility.HtmlEncode(className) + "\">" + HttpUtility.HtmlEncode(className) + "</span>";
            // Child nodes open in the frame named "main"; root nodes set no target.
            child.Target = "main";
            child.NavigateUrl = "RssTypeSet.aspx?className=" + Server.UrlEncode(className) + "&classID=" + childID;
            TNC.Add(child);
            InitTreeChildNode(child.ChildNodes, child.Value);
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
       
    }
    /// <summary>
    /// CommandArgument is the row index into GridView1.DataKeys. A class still holding resource
    /// records is refused and the count is shown, e.g. 3 records give a message with 3.
    /// </summary>
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int id = Convert.ToInt32(GridView1.DataKeys[index]["ChildID"]);

        DataSet ds = rss.GetResourceMesByChildID(id);
        int countAll = ds.Tables[0].Rows.Count;


        if (countAll > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('此类别下有" + countAll.ToString() + "条记录,不能删除类别');</script>");
            return;
        }        
        if (rss.DelTreeNodes(id) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除失败');</script>");
            return;
        }
        // Page_Load bound the grid before this handler ran, so it is bound again to drop the
        // deleted row.
        GvBind();
    }
    /// <summary>
    /// ASP.NET query keys are case-insensitive, so Page_Load reads this ClassID as classID and
    /// fills the boxes for editing.
    /// </summary>
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        int id = Convert.ToInt32(GridView1.DataKeys[index]["ChildID"]);
        Response.Redirect("RssTypeSet.aspx?ClassID=" + id);
    }
   
}
