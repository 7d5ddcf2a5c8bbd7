/*
 * Builds a navigation tree of the unit's RSS classes, where each node opens Rss.aspx for its class
 * in the ResourceMain frame. On first load the root classes are read into dataTbl1; for each root,
 * its child classes are read into dataTbl2 and attached by a recursive walk. Both tables are
 * shared fields, so each root's children must be loaded right before its subtree is built. A
 * failed read is logged and the tree is built from whatever data remains.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Rss_Rssleft : EOffice.Web.BasePage
{
    protected DataTable dataTbl1;
    protected DataTable dataTbl2;
    protected DataView dvParent;
    protected DataView dvChild;
    protected string userName;
    protected string nickName;
    EOffice.EOfficeBLL.Rss zr;//rss表
    string units;

    protected void Page_Load(object sender, EventArgs e)
    {
        zr = new EOffice.EOfficeBLL.Rss();
        this.GetPartUserMes();                                     //调用方法得到用户信息
        units = this.Units;
        if (!IsPostBack)
        {
            this.InitRootNodeDataTable();
            this.InitTreeRootNode(TreeView1.Nodes);        
        }
    }

    private void InitRootNodeDataTable()
    {
        SqlDataReader dataRtmp = null;

        try
        {
            dataRtmp = zr.GetShowClass(units);
            dataTbl1 = DbTools.ConvertDataReaderToDataTable(dataRtmp);
            dataTbl1.TableName = "TreeView";
        }
        catch (Exception objerr)
        {
            Error oErrMessage = new Error();
            oErrMessage.Log(objerr.ToString());
        }
        finally
        {
            dataRtmp.Close();
        }
    }

    private void InitChildNodeDataTable(int classParentID)
    {
        SqlDataReader dataRtmp = null;

        try
        {
            dataRtmp = zr.GetChildClass(classParentID);
            dataTbl2 = DbTools.ConvertDataReaderToDataTable(dataRtmp);
            dataTbl2.TableName = "TreeView";
        }
        catch (Exception objerr)
        {
            Error oErrMessage = new Error();
            oErrMessage.Log(objerr.ToString());
        }
        finally
        {
            dataRtmp.Close();
        }
    }

    private void InitTreeRootNode(TreeNodeCollection TNC)
    {
        DataView dvRtmp = new DataView();
        // Iterates over a copy, so the view is separate from the shared dataTbl1 field that is
        // cleared after the loop.
        dvRtmp = dataTbl1.Copy().DefaultView;

        foreach (DataRowView drvtmp in dvRtmp)
        {
            string classId = drvtmp["ChildID"].ToString();
            string className = drvtmp["ClassName"].ToString();

            TreeNode tn = new TreeNode();
            tn.Value = classId;
            // The class name is HTML-encoded both in the tooltip and in the visible text, because
            // the node text is rendered as markup.
            tn.Text = "<span title=\"" + HttpUtility.HtmlEncode(className) + "\">" + HttpUtility.HtmlEncode(className) + "</span>";
            tn.Target = "ResourceMain";
            // Selecting a node expands it, while NavigateUrl sends the ResourceMain frame to that
            // class's page.
            tn.SelectAction = TreeNodeSelectAction.Expand;
            tn.NavigateUrl = "Rss.aspx?ChildID=" + classId;

            TNC.Add(tn);

            // Replaces dataTbl2 with this root's children before the recursive walk below reads
            // it.
            this.InitChildNodeDataTable(int.Parse(tn.Value.ToString()));
            this.InitTreeChildNode(tn.ChildNodes, tn.Value);

            tn.Collapse();
                   
        }
        // Both tables are released once the tree holds every node.
        dataTbl1 = null;
        dataTbl2 = null;
    }

    //递归调用函数，用于遍历树的子节点
    private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID)
    {
        DataView dvRtmp = new DataView();
        dvRtmp = dataTbl2.Copy().DefaultView;
        // int.Parse keeps the filter a plain numeric comparison; a non-numeric ChildID throws
        // here.
        dvRtmp.RowFilter = "ParentID = " + int.Parse(classParentID);

        foreach (DataRowView drvtmp in dvRtmp)
        {
            TreeNode tn = new TreeNode();
            string groupParent = drvtmp["ParentID"].ToString();
            string groupId = drvtmp["ChildID"].ToString();
            string groupName = drvtmp["ClassName"].ToString();

            tn.Value = groupId;
            tn.Text = "<span title=\"" + HttpUtility.HtmlEncode(groupName) + "\">" + HttpUtility.HtmlEncode(groupName) + "</span>";
            tn.Target = "ResourceMain";
            tn.SelectAction = TreeNodeSelectAction.Expand;
            tn.NavigateUrl = "Rss.aspx?ChildID="+groupId;
            TNC.Add(tn);

            // Deeper levels come from the same dataTbl2, so a grandchild appears only if its row
            // was returned with the root's children.
            this.InitTreeChildNode(tn.ChildNodes, tn.Value);
        }
    }
}
