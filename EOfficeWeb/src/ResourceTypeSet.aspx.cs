/*
 * Manages a tree of resource classes for the user's units. Page_Load reads an optional classID
 * from the query string and looks up its name. On first load it fills the edit boxes and builds
 * TreeView1: root rows are loaded into dataTbl1, and for each root its child rows are loaded into
 * dataTbl2. GridView1 is rebound from GetAllTreeNode on every request. The save, rename and
 * tree-delete handlers call Resource methods and finish by redirecting back to this page, so the
 * tree and grid are rebuilt from fresh data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;
using System.Data.SqlClient;


using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Resource_ResourceTypeSet : EOffice.Web.BasePage, IRequiresSessionState
{
    string className = "";
    Resource zr;
    string units;
    /// <summary>
    /// Shared scratch tables. dataTbl1 holds the root rows while InitTreeRootNode runs; dataTbl2 is
    /// replaced with each root's children before that root's branch is built. Both are set to null
    /// when the tree is done.
    /// </summary>
    protected DataTable dataTbl1, dataTbl2;
    protected DataView dvParent, dvChild;
    private string childID;

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)(object)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        zr = new Resource();//类折叠树
        base.GetPartUserMes();
        units = this.Units;
        // classID comes from the tree links and from lbEdit_Command's redirect. lbEdit_Command's
        // "ClassID" also matches, because query-string keys are looked up case-insensitively.
        childID = Request.QueryString["classID"] != null ? Request.QueryString["classID"] : "";
        if (!string.IsNullOrEmpty(childID))
        {
            className = zr.GetClassName(Int32.Parse(childID));
        }
        // The text boxes are filled only on first load, so a postback keeps what the user typed.
        if (!IsPostBack)
        {
            txtParent.Text = className;
            txtModify.Text = className;
            txtParentID.Text = childID;
            InitRootNodeDataTable();
            InitTreeRootNode(TreeView1.Nodes);
        }
        GvBind();
    }

    private void GvBind()
    {
        GridView1.DataSource = zr.GetAllTreeNode(units);
        GridView1.DataKeyNames = new string[] { "ChildID" };
        GridView1.DataBind();
    }
    /// <summary>
    /// 子父类别保存
    /// </summary>
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        string parentName = txtParent.Text.Trim();
        string childName = txtChild.Text.Trim();
        string parentID = txtParentID.Text.Trim();

        // A child name selects the child path. The parent must already exist by name, a parent ID
        // must be present in txtParentID, and the child name must be new under that parent; only
        // then is ResourceMesInsert called with the parent ID. Without a child name, the parent
        // name itself is inserted as a root with parent "0", unless that name already exists.
        if (string.IsNullOrEmpty(parentName))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('父类别不能为空！');</script>");
        }
        else
        {
            if (!string.IsNullOrEmpty(parentName) && !string.IsNullOrEmpty(childName))
            {
                if (zr.IsHaveParentClassName(parentName, units) == 0)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先设置父类别！');</script>");
                }
                else
                {
                    if (string.IsNullOrEmpty(parentID))
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先选择父类再保存子类别！');</script>");
                    }
                    else
                    {
                        if (zr.IsHaveClassName(childName, units, parentID) > 0)
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('子类别重复！');</script>");
                        }
                        else
                        {
                            if (zr.ResourceMesInsert(childName, parentID, units) > 0)
                            {
                                txtParent.Text = "";
                                txtParentID.Text = "";
                                txtChild.Text = "";
                                // The redirect reloads the page as a first load, so the tree and
                                // grid are rebuilt and include the new class.
                                Response.Redirect("ResourceTypeSet.aspx");
                            }
                            else
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别保存失败！');</script>");
                            }
                        }
                    }
                }
            }
            else
            {
                if (zr.IsHaveParentClassName(parentName, units) == 0)
                {
                    if (zr.ResourceMesInsert(parentName, "0", units) > 0)
                    {
                        txtParent.Text = "";
                        txtParentID.Text = "";
                        txtChild.Text = "";
                        Response.Redirect("ResourceTypeSet.aspx");
                    }
                    else
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别保存失败！');</script>");
                    }
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('父类别重复！');</script>");
                }
            }
        }
    }
    /// <summary>
    /// 类别名称修改
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Renames the class whose ID is in txtParentID, which Page_Load fills from classID. When
        // the ID is empty but a name was typed, nothing is updated and no alert is shown.
        string classID = txtParentID.Text.Trim();
        string nameModify = txtModify.Text.Trim();

        if (string.IsNullOrEmpty(nameModify))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个类别！');</script>");
        }
        else
        {
            if (!string.IsNullOrEmpty(classID))
            {
                if (zr.UpdataClass(nameModify, Convert.ToInt32(classID)) > 0)
                {
                    Response.Redirect("ResourceTypeSet.aspx");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别更新失败！');</script>");
                }
            }
        }

    }

    private void InitRootNodeDataTable()
    {
        SqlDataReader sqlDataReader = null;
        try
        {
            sqlDataReader = zr.GetShowClass(units);
            dataTbl1 = DbTools.ConvertDataReaderToDataTable(sqlDataReader);
            dataTbl1.TableName = "TreeView";
        }
        catch (Exception error)
        {
            Error appError = new Error();
            appError.Log(error.ToString());
        }
        finally
        {
            sqlDataReader.Close();
        }
    }

    private void InitChildNodeDataTable(int classParentID)
    {
        SqlDataReader sqlDataReader = null;
        try
        {
            // Loads the children of one root. InitTreeChildNode then filters this same table
            // recursively, so only rows returned by this call can appear under that root.
            sqlDataReader = zr.GetChildClass(classParentID);
            dataTbl2 = DbTools.ConvertDataReaderToDataTable(sqlDataReader);
            dataTbl2.TableName = "TreeView";
        }
        catch (Exception error)
        {
            Error appError = new Error();
            appError.Log(error.ToString());
        }
        finally
        {
            sqlDataReader.Close();
        }
    }

    private void InitTreeRootNode(TreeNodeCollection TNC)
    {
        DataView dataView = new DataView();
        dataView = dataTbl1.Copy().DefaultView;
        foreach (DataRowView dr in dataView)//循环每一个存在于Tree上的项目
        {
            string value = dr["ChildID"].ToString();
            string childdClassName = dr["ClassName"].ToString();
            // The node text is an HTML-encoded span that also carries the name as its tooltip. The
            // link reloads this page with the class selected.
            TreeNode node = new TreeNode
            {
                Value = value,
                Text = "<span title=\"" + HttpUtility.HtmlAttributeEncode(childdClassName) + "\">" + HttpUtility.HtmlEncode(childdClassName) + "</span>",
                NavigateUrl = "ResourceTypeSet.aspx?className=" + Server.UrlEncode(childdClassName) + "&classID=" + value,
            };
            TNC.Add(node);

            // dataTbl2 must be reloaded for this root before its branch is built, because
            // InitTreeChildNode reads only that table.
            InitChildNodeDataTable(int.Parse(node.Value.ToString()));
            InitTreeChildNode(node.ChildNodes, node.Value);
            node.Collapse();//父项目初始化为收起。
        }
        dataTbl1 = null;
        dataTbl2 = null;
    }

    private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID)
    {
        DataView dataView = new DataView();
        dataView = dataTbl2.Copy().DefaultView;
        // Keeps only rows whose ParentID equals the given node value, then recurses for each
        // match. Example: under root 4, rows (ParentID 4, ChildID 9) and (9, 12) give 4 → 9 → 12.
        // Parsing the value keeps the filter a numeric comparison.
        dataView.RowFilter = "ParentID = " + int.Parse(classParentID);
        foreach (DataRowView dr in dataView)
        {
            TreeNode node = new TreeNode();
            string parentID = dr["ParentID"].ToString();
            string value = dr["ChildID"].ToString();
            string childdClassName = dr["ClassName"].ToString();

            node.Value = value;
            node.Text = "<span title=\"" + HttpUtility.HtmlAttributeEncode(childdClassName) + "\">" + HttpUtility.HtmlEncode(childdClassName) + "</span>";
            // Child links target a frame or window named main; root links set no target.
            node.Target = "main";
            node.NavigateUrl = "ResourceTypeSet.aspx?className=" + Server.UrlEncode(childdClassName) + "&classID=" + value;
            TNC.Add(node);

            InitTreeChildNode(node.ChildNodes, node.Value);
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletes every checked node anywhere in the tree, then redirects so the tree is rebuilt
        // from the classes that remain.
        DelChecked(TreeView1.Nodes);
        Response.Redirect("ResourceTypeSet.aspx");
    }
    /// <summary>
    /// 删除选中的类别
    /// </summary>
    private void DelChecked(TreeNodeCollection treeNode)
    {
        foreach (TreeNode tn in treeNode)
        {
            if (tn.ChildNodes.Count < 0)
            {
                continue;
            }
            // A checked node is deleted and its children are still visited, so checked descendants
            // are deleted too. An unchecked node is only descended into.
            if (tn.Checked)
            {
                int iChildID = int.Parse(tn.Value);
                zr.DelTreeNodes(iChildID);
                DelChecked(tn.ChildNodes);
            }
            else
            {
                DelChecked(tn.ChildNodes);
            }
        }
    }



    /// <summary>
    /// 类别删除
    /// </summary>
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument carries the grid row index, which DataKeys (set in GvBind) maps to
        // ChildID. Deletion is refused while GetResourceMesByChildID returns any rows, and the
        // alert shows how many.
        int rowID = Convert.ToInt32(e.CommandArgument);
        int classChildID = Convert.ToInt32(GridView1.DataKeys[rowID]["ChildID"]);

        DataSet ds = zr.GetResourceMesByChildID(classChildID);
        int selectRowCount=ds.Tables[0].Rows.Count;
        if (selectRowCount > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('此类别下有" + selectRowCount.ToString() + "条记录,不能删除类别');</script>");
        }
        else
        {
            if (zr.DelTreeNodes(classChildID) > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功');</script>");
                // Rebinding shows the removal in the grid within this response; the tree is
                // rebuilt only on the next first load.
                GvBind();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除失败');</script>");
            }
        }
    }
    /// <summary>
    /// 修改类别
    /// </summary>
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int rowID = Convert.ToInt32(e.CommandArgument);
        int classChildID = Convert.ToInt32(GridView1.DataKeys[rowID]["ChildID"]);
        // Redirects with ClassID, so Page_Load fills txtModify and txtParentID for renaming this
        // class.
        Response.Redirect("ResourceTypeSet.aspx?ClassID=" + classChildID);
    }
}
