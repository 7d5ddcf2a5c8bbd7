/*
 * Builds the resource-class navigation tree for the left frame. On the first request Page_Load
 * loads the top-level classes for the user's Units and adds a node for each. It then loads that
 * node's child classes and adds them recursively by ParentID. Every node links to Resources.aspx
 * with its ChildID, in the ResourceMain frame. dataTbl1 and dataTbl2 are shared between the
 * helpers: dataTbl2 is reloaded for each root node before its children are added, and both are
 * cleared once the tree is complete.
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
using EOffice;
using EOffice.Common;
using System.Data.SqlClient;

    public partial class Resource_Resourceleft : EOffice.Web.BasePage
    {      
        protected DataTable dataTbl1;//一级菜单
        protected DataTable dataTbl2;//二级菜单
        protected DataView dvParent;
        protected DataView dvChild;       
        protected string userName;
        protected string nickName;
        private Resource zr;
        private string units;

        protected void Page_Load(object sender, System.EventArgs e)
        {                          
            zr = new Resource();
            GetPartUserMes();
            units = Units;
            if (!IsPostBack)
            {
                InitRootNodeDataTable();
                InitTreeRootNode(TreeView1.Nodes);             
            }
        }
        //创建一级菜单的DataTable
        private void InitRootNodeDataTable()
        {
            // The reader is converted to a DataTable so it can be closed in finally while the rows
            // stay usable. Exceptions are logged instead of being rethrown.
            SqlDataReader dr = null;
            try
            {
                dr = zr.GetShowClass(units);
                dataTbl1=EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
                dataTbl1.TableName = "TreeView";
                

            }
            catch (Exception ex)
            {
                Error er = new Error();
                er.Log(ex.ToString());
            }
            finally
            {
                dr.Close();

            }
        }

        //创建孩子节点的DataTable
        private void InitChildNodeDataTable(int classParentID)
        {
            SqlDataReader dr = null;
            try
            {
                dr = zr.GetChildClass(classParentID);
                dataTbl2 = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
                dataTbl2.TableName = "TreeView";
            }
            catch (Exception ex)
            {
                Error er = new Error();
                er.Log(ex.ToString());
            }
            finally
            {
                dr.Close();
            }

        }


        //为顶级节点创建树节点
        private void InitTreeRootNode(TreeNodeCollection TNC)
        {
            DataView dv = new DataView(); ;
            // A copy is enumerated, so the shared table is never touched through the view.
            dv = dataTbl1.Copy().DefaultView;

            foreach (DataRowView dataRowView in dv)
            {
                string dataKeyValue = dataRowView["ChildID"].ToString();
                string classname = dataRowView["ClassName"].ToString();
                TreeNode mtnRoot = new TreeNode();
                mtnRoot.Value = dataKeyValue;
                // The class name is HTML-encoded for the node text and attribute-encoded for the
                // title tooltip, because the node text is rendered as markup.
                mtnRoot.Text = "<span title=\"" + HttpUtility.HtmlAttributeEncode(classname) + "\">" + HttpUtility.HtmlEncode(classname) + "</span>";

                mtnRoot.Target = "ResourceMain";//目标窗口为Right
                mtnRoot.SelectAction = TreeNodeSelectAction.Expand;//当点击文本时展开节点                                                    
                mtnRoot.NavigateUrl = "Resources.aspx?ChildID=" + dataKeyValue;//点击节点的文本时弹出的页面                    
                TNC.Add(mtnRoot);
 
                // dataTbl2 must be reloaded for this root before InitTreeChildNode runs, because
                // that method reads only dataTbl2. Each root therefore costs one GetChildClass
                // query.
                InitChildNodeDataTable(int.Parse(mtnRoot.Value.ToString()));
                InitTreeChildNode(mtnRoot.ChildNodes, mtnRoot.Value);
                // Each root starts collapsed, however many children were added under it.
                mtnRoot.Collapse();
            }         

            // Both tables are cleared once the tree is built; the TreeView keeps its own nodes.
            dataTbl1 = null;
            dataTbl2 = null;              
        }
              


 

        //为子节点创建树节点，利用递归遍历
        private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID)
        {
            DataView dv = new DataView();            
            dv = dataTbl2.Copy().DefaultView;            
            // ParentID is parsed to an int so the filter expression is numeric; a non-numeric
            // value throws here.
            dv.RowFilter = "ParentID = " + int.Parse(classParentID);//遍历符合此表达式的行
            foreach (DataRowView dataRowView in dv)
            {                
                TreeNode mtnChild = new TreeNode();
                string str = dataRowView["ParentID"].ToString();

                string dataKeyValue = dataRowView["ChildID"].ToString();
                string classname = dataRowView["ClassName"].ToString();


                mtnChild.Value = dataKeyValue;
                mtnChild.Text = "<span title=\"" + HttpUtility.HtmlAttributeEncode(classname) + "\">" + HttpUtility.HtmlEncode(classname) + "</span>";

                
                
                mtnChild.Target = "ResourceMain";//目标窗口为Right
                mtnChild.SelectAction = TreeNodeSelectAction.Expand;//当点击文本时展开节点                
                mtnChild.NavigateUrl = "Resources.aspx?ChildID=" + dataKeyValue;                   
             
                TNC.Add(mtnChild);
                // Recursion finds deeper levels only among the rows already in dataTbl2, and it
                // stops when no row has this node as its ParentID. Example: with rows (ParentID 5,
                // ChildID 7) and (7, 9) loaded for root 5, node 7 goes under 5 and node 9 goes
                // under 7.
                InitTreeChildNode(mtnChild.ChildNodes, mtnChild.Value);                
            }          
        }
 
       
    }
