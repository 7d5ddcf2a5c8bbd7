/*
 * Builds the left navigation TreeView for the signed-in user on the first request.
 * InitRootNodeDataTable fills the shared dataTbl1 with root rows from GetShowClass before
 * InitTreeRootNode walks it. For each root, InitChildNodeDataTable replaces the shared dataTbl2
 * with rows from GetChildClass. InitTreeChildNode then filters that one table by ClassParentID
 * recursively to attach every deeper level. Both queries receive the login name and a manager
 * flag, so the menu depends on who is signed in. GetIcon turns each row's ImageType code into an
 * icon path.
 */
using System;
using EOffice.EOfficeBLL;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.Components;
using EOffice.Web;

public class Left : BasePage
{
    /// <summary>
    /// dataTbl1 holds the root rows and dataTbl2 holds the rows under the root currently being
    /// built; both are set to null once the tree is complete.
    /// </summary>
    protected DataTable dataTbl1, dataTbl2;
    protected DataView dvParent, dvChild;
    protected string userName, nickName;
    EOfficer em = null;
    /// <summary>
    /// "1" for super or department managers, otherwise "0"; passed as a string to both menu
    /// queries.
    /// </summary>
    private string isManager;
    protected System.Web.UI.WebControls.Image Image1;
    protected Label Label1;
    protected TreeView TreeView1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        em = new EOfficer();
        GetPartUserMes();
        userName = RealName;
        // The authenticated identity name, not the display name held in userName; the menu queries
        // receive this value.
        nickName = Context.User.Identity.Name;
        if (IsSuperManager() || IsDeptManager())
            isManager = "1";
        else
            isManager = "0";
        // The tree and the label are built only on the first request, so postbacks keep the nodes
        // the TreeView already holds.
        if (!IsPostBack)
        {
            InitRootNodeDataTable();
            InitTreeRootNode(TreeView1.Nodes);
            // Heading links to Desktop.aspx in the frame named main and shows the user's real
            // name.
            Label1.Text = "<a href='Desktop.aspx' target='main'><font color=#ffffff>桌面:</a>(" + userName + ")</font>";
        }
    }

    //初始化根节点
    private void InitRootNodeDataTable()
    {
        // The reader is copied into a DataTable so that the rows can be copied and filtered after
        // the reader is closed.
        SqlDataReader dr = null;
        try
        {
            dr = em.GetShowClass(nickName, isManager);
            dataTbl1 = DbTools.ConvertDataReaderToDataTable(dr);
            dataTbl1.TableName = "TreeView";
        }
        catch (Exception e)
        {
            //日志
            EOffice.Common.Error error = new EOffice.Common.Error();
            error.Log(e.ToString());
        }
        finally
        {
            // The reader is closed whether or not the conversion succeeded.
            dr.Close();
        }
    }

    //根据指定的根节点初始化子节点
    private void InitChildNodeDataTable(int classParentID)
    {
        // Called once per root; each call replaces dataTbl2 for the next root.
        SqlDataReader dr = null;
        try
        {
            // InitTreeChildNode reads only this table at every depth, so rows for all levels below
            // the root must come back from this one query.
            dr = em.GetChildClass(classParentID, nickName, isManager);
            dataTbl2 = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
            dataTbl2.TableName = "TreeView";
        }
        catch (Exception e)
        {
            //日志
            EOffice.Common.Error error = new EOffice.Common.Error();
            error.Log(e.ToString());
        }
        finally
        {
            dr.Close();
        }

    }

    //初始化根目录
    private void InitTreeRootNode(TreeNodeCollection TNC)
    {
        DataView dt = new DataView();
        // The loop walks a default view over a copy of the root rows, in the order the query
        // returned them.
        dt = dataTbl1.Copy().DefaultView;
        foreach (DataRowView drv in dt)
        {
            string classID = drv["ClassID"].ToString();
            TreeNode tn = new TreeNode();
            tn.Value = classID;
            // The name sits inside a span whose mousemove handler sets the title, so hovering
            // shows the full name as a tooltip.
            tn.Text = "<span onmousemove=javascript:title='" + drv["ClassName"] + "'>" + drv["ClassName"].ToString() + "</span>";
            tn.ImageUrl = GetIcon(drv["ImageType"].ToString());
            tn.Target = "Main";
            // Clicking a root expands it rather than posting back.
            tn.SelectAction = TreeNodeSelectAction.Expand;
            TNC.Add(tn);
            // dataTbl2 must be loaded for this root before InitTreeChildNode reads it.
            InitChildNodeDataTable(int.Parse(tn.Value.ToString()));
            InitTreeChildNode(tn.ChildNodes, tn.Value);
            // Roots with these IDs start collapsed; every other root keeps whatever expansion the
            // TreeView's settings give it.
            if (classID == "401" || classID == "301" || classID == "201" || classID == "431" || classID == "501" || classID == "601")
            {
                tn.Collapse();
            }

        }
        // Releases both tables once every root and its descendants have been added.
        dataTbl1 = null;//清空数据
        dataTbl2 = null;
    }

    //初始化第二级目录 
    private void InitTreeChildNode(TreeNodeCollection TNC, string classParentID)
    {
        DataView dt = new DataView();
        dt = dataTbl2.Copy().DefaultView;
        // int.Parse puts a bare number into the filter; for example, parent "12" gives
        // "ClassParentID = 12", which keeps only the direct children of node 12.
        dt.RowFilter = "ClassParentID = " + int.Parse(classParentID);
        foreach (DataRowView drv in dt)
        {
            TreeNode tn = new TreeNode();
            string imageType = drv["ImageType"].ToString();
            string classParent = drv["ClassParentID"].ToString();
            string actionID = drv["ActionID"].ToString();
            string classID = drv["ClassID"].ToString();
            string className = drv["ClassName"].ToString();
            tn.Value = classID;
            tn.Text = "<span onmousemove=javascript:title='" + className + "'>" + className + "</span>";

            // An ActionID of "No" leaves the node without a link; otherwise, for example, ActionID
            // "5" and ClassID "120" give Switch.aspx?Action=5&ClassID=120.
            if (actionID != "No")
                tn.NavigateUrl = "Switch.aspx?Action=" + actionID + "&ClassID=" + classID;

            tn.ImageUrl = GetIcon(imageType);
            tn.Target = "main";
            // Child nodes also expand on selection; those with a NavigateUrl open their page in
            // the frame named main.
            tn.SelectAction = TreeNodeSelectAction.Expand;
            TNC.Add(tn);
            //第三层及第三层以下，递归方法，树形结构
            InitTreeChildNode(tn.ChildNodes, tn.Value);
        }
    }
    //作用：判断文件类型，返回一个图标的地址，用于设置树形菜单的图标
    private string GetIcon(string ClassType)
    {
        // Codes "0" through "84" each map to one image file under this folder. Any other text,
        // including an empty string from a null column, falls through to attendanceb.gif.
        string ImageUrl = "images/treeImages/";
        switch (ClassType)
        {
            case "0":  //传阅文件
                ImageUrl += "gwChuanYue.gif";
                break;
            case "1":
                ImageUrl += "role.gif";
                break;
            case "2":
                ImageUrl += "xplens.gif";
                break;
            case "3":
                ImageUrl += "ClientManage.gif";
                break;
            case "4":
                ImageUrl += "Email.gif";
                break;
            case "5":
                ImageUrl += "sysManage.gif";
                break;
            case "6":
                ImageUrl += "erp.gif";
                break;
            case "7":
                ImageUrl += "gwgl.gif";
                break;
            case "8":
                ImageUrl += "attendance.gif";
                break;
            case "9":
                ImageUrl += "notify.gif";
                break;
            case "10":
                ImageUrl += "flag.gif";
                break;
            case "11":
                ImageUrl += "news.gif";
                break;
            case "12":
                ImageUrl += "hrms.gif";
                break;
            case "13":
                ImageUrl += "workflow.gif";
                break;
            case "14":
                ImageUrl += "gwng.gif";
                break;
            case "15":
                ImageUrl += "gwpb.gif";
                break;
            case "16":
                ImageUrl += "rsgl.gif";
                break;
            case "17":
                ImageUrl += "dagl.gif";
                break;
            case "18":
                ImageUrl += "netdisk.gif";
                break;
            case "19":
                ImageUrl += "jsxk.gif";
                break;
            case "20":
                ImageUrl += "jdqx.gif";
                break;
            case "21":
                ImageUrl += "kqcx.gif";
                break;
            case "22":
                ImageUrl += "kqsz.gif";
                break;
            case "23":
                ImageUrl += "mbsz.gif";
                break;
            case "24":
                ImageUrl += "wbgz.gif";
                break;
            case "25":
                ImageUrl += "wjng.gif";
                break;
            case "26":
                ImageUrl += "wdgz.gif";
                break;
            case "27":
                ImageUrl += "wdwj.gif";
                break;
            case "28":
                ImageUrl += "ybgz.gif"; //已办工作
                break;
            case "30":
                ImageUrl += "fileMes.gif";
                break;
            case "29":
                ImageUrl += "yhjs.gif";
                break;
            case "31":
                ImageUrl += "djfw.gif";
                break;
            case "32":
                ImageUrl += "sjx.gif";
                break;
            case "33":
                ImageUrl += "wjgd.gif";
                break;
            case "34":
                ImageUrl += "gdsz.gif";
                break;

            case "35":
                ImageUrl += "ybwj.gif";
                break;
            case "36":
                ImageUrl += "xwfb.gif";
                break;
            case "37":
                ImageUrl += "xtgg.gif";
                break;
            case "38":
                ImageUrl += "fbgl.gif";
                break;
            case "39":
                ImageUrl += "zxtd.gif";
                break;
            case "40":
                ImageUrl += "dwsz.gif";
                break;
            case "41":
                ImageUrl += "zxtdb.gif";
                break;
            case "42":
                ImageUrl += "grtxl.gif";
                break;
            case "43":
                ImageUrl += "xtrz.gif";
                break;
            case "44":
                ImageUrl += "ggtxl.gif";
                break;
            case "45":
                ImageUrl += "gxsc.gif";
                break;
            case "46":
                ImageUrl += "jdqxb.gif";
                break;
            case "47":
                ImageUrl += "sjsj.gif";
                break;
            case "48":
                ImageUrl += "wnl.gif";
                break;
            case "49":
                ImageUrl += "wlzy.gif";
                break;
            case "50":
                ImageUrl += "txl.gif";
                break;
            case "51":
                ImageUrl += "grsc.gif";
                break;
            case "52":
                ImageUrl += "dxgl.gif";
                break;
            case "53":
                ImageUrl += "xxjl.gif";
                break;
            case "54":
                ImageUrl += "wnlnew.gif";
                break;
            case "55":
                ImageUrl += "emailExt.gif";
                break;
            case "56":
                ImageUrl += "bbs.gif";
                break;
            case "57":
                ImageUrl += "zyk.gif";
                break;
            case "58":
                ImageUrl += "cyxx.gif";
                break;
            case "59":
                ImageUrl += "lbsz.gif";
                break;
            case "60":
                ImageUrl += "rl.gif";
                break;
            case "61":
                ImageUrl += "tqyb.gif";
                break;
            case "62":
                ImageUrl += "xwxx.gif";
                break;
            case "63":
                ImageUrl += "worldtime.gif";
                break;
            case "64":
                ImageUrl += "zycx.gif";
                break;
            case "65":
                ImageUrl += "zyfb.gif";
                break;
            case "66":
                ImageUrl += "zygl.gif";
                break;
            case "67":
                ImageUrl += "dxfs.gif";  //发送短信
                break;
            case "68":
                ImageUrl += "sjdxgl.gif";  //手机短信管理
                break;
            case "69":
                ImageUrl += "dxjs.gif";
                break;
            case "70":
                ImageUrl += "dxzc.gif";
                break;
            case "71":
                ImageUrl += "dxmmgg.gif";
                break;
            case "72":
                ImageUrl += "rss1.gif";
                break;
            case "73":
                ImageUrl += "rss2.gif";
                break;
            case "74":
                ImageUrl += "rss3.gif";
                break;
            case "75":
                ImageUrl += "rss4.gif";
                break;
            case "76":
                ImageUrl += "rss5.gif";
                break;
            case "77":
                ImageUrl += "rss6.gif";
                break;
            case "78":
                ImageUrl += "rss7.gif";
                break;
            case "79":
                ImageUrl += "myWorkGzjk.gif";//我的工作监控
                break;
            case "80":
                ImageUrl += "myWorkRyjk.gif";
                break;
            case "81":
                ImageUrl += "myWorkLcjk.gif";
                break;
            case "82":
                ImageUrl += "myWorkXgsz.gif";
                break;
            case "83":
                ImageUrl += "RssNews.gif";
                break;
            case "84":
                ImageUrl += "dltp.gif";
                break;
            // Covers codes outside 0 to 84 and any value that is not a number.
            default:
                ImageUrl += "attendanceb.gif";
                break;
        }
        return ImageUrl;
    }

}
