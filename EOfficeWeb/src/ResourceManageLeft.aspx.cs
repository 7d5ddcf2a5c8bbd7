/*
 * Builds a category tree for the user's unit on first load, with each node linking into the
 * ResourceManageMain frame. Root rows are read once into dataTbl1. For each root, that root's
 * children are read into dataTbl2, which is then walked recursively by ParentID to add nested
 * nodes. Both tables are shared fields, so the child loader must run right before each root's
 * subtree is built. Both are set to null when the tree is done.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.Components;
using EOffice.Common;
public partial class Resource_ResourceManageLeft : BasePage
{
  protected DataTable dataTbl1;
  protected DataTable dataTbl2;
  protected DataView dvParent;
  protected DataView dvChild;

  protected string userName;
  protected string nickName;

  Resource zr;
  string units;

    protected void Page_Load(object sender, EventArgs e)
    {
      zr = new Resource();
      GetPartUserMes();
      units=Units;
      // Building only on the first request relies on the TreeView restoring its nodes on
      // postbacks.
      if (!IsPostBack)
      {
        InitRootNodeDataTable();                       //创建所有父节点数据表
        InitTreeRootNode(TreeView1.Nodes);           //创建TreeView父节点
      }
    }
    private void InitRootNodeDataTable()
    {
      SqlDataReader sr = null;

      try
      {
        sr = zr.GetShowClass(units);
        dataTbl1 = DbTools.ConvertDataReaderToDataTable(sr); dataTbl1.TableName = "TreeView";
      }
      catch (Exception ex)
      {
        Error err = new Error();
        err.Log(ex.ToString());
      }
      finally
      {
        sr.Close();
      }
    }

    private void InitChildNodeDataTable(int classParentID)
    {
      SqlDataReader sr = null;

      try
      {
        sr = zr.GetChildClass(classParentID);
        dataTbl2 = DbTools.ConvertDataReaderToDataTable(sr); dataTbl2.TableName = "TreeView";

      }
      catch (Exception ex)
      {
        Error err = new Error();
        err.Log(ex.ToString());
      }
      finally
      {
        sr.Close();
      }
    }


    //父节点
    private void InitTreeRootNode(TreeNodeCollection TNC)
    {

      DataView dv = new DataView();
      dv = dataTbl1.Copy().DefaultView;
      foreach (DataRowView dr in dv)
      {
        //取得一行父节点数据
        string classid = dr["ChildID"].ToString();
        string classname = dr["ClassName"].ToString();
        TreeNode tn = new TreeNode();
        tn.Value = classid;
        // The name is JavaScript-escaped and then attribute-encoded for the hover title. It is
        // HTML-encoded for the visible text, because Text is rendered as markup.
        tn.Text = "<span onmousemove=\"javascript:title='" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(classname)) + "'\">"+ HttpUtility.HtmlEncode(classname.ToString())+"</span>";
        tn.Target = "ResourceManageMain";
        tn.SelectAction = TreeNodeSelectAction.Expand;
        tn.NavigateUrl = "ResourceManageMain.aspx?ChildID=" + classid;

        TNC.Add(tn);
        //创建所有的子节点
        InitChildNodeDataTable(int.Parse(tn.Value.ToString()));
        InitTreeChildNode(tn.ChildNodes, tn.Value);
        tn.Collapse();
      }

      dataTbl1 = null;
      dataTbl2 = null;
    }

    private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID)
    {

      DataView dv = new DataView();
      dv = dataTbl2.Copy().DefaultView;

      //设置查询条件
      dv.RowFilter = "ParentID = " + int.Parse(classParentID);
      foreach (DataRowView dr in dv)
      {
        TreeNode tn = new TreeNode();
        //取得一行子节点数据
        string pid = dr["ParentID"].ToString();  //主节点字段
        string classid = dr["ChildID"].ToString();
        string classname = dr["ClassName"].ToString(); //显示的字段
        // 设置TreeNode属性
        tn.Value = classid;
        tn.Text = "<span onmousemove=\"javascript:title='" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(classname)) + "'\">" + HttpUtility.HtmlEncode(classname.ToString()) + "</span>";
        tn.Target = "ResourceManageMain";
        tn.SelectAction = TreeNodeSelectAction.Expand;
        tn.NavigateUrl = "ResourceManageMain.aspx?ChildID=" + classid;

        TNC.Add(tn);
        // Recursing with each child's ID finds grandchildren in the same dataTbl2, so deeper
        // levels show only if GetChildClass returned them for this root.
        InitTreeChildNode(tn.ChildNodes, tn.Value);
        
      }
    }
}
