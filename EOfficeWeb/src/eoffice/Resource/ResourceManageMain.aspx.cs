/*
 * Lists resource records 10 per page in GridView1. The list can be limited to one category
 * (ChildID) and filtered by text against Title and Summary. Page_Load chooses the data by category
 * and by whether the user holds the AllowManageOthersResourceMes permission, applies the text
 * filter, and gives the result to the pager. Page_LoadComplete then binds the current page. Search
 * and delete redirect back with the category and condition in the query string, so the filter is
 * carried by the URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.Common;
namespace eoffice.Resource
{
    public partial class Resource_ResourceManageMain : EOffice.Web.BasePage
    {
         private EOffice.EOfficeBLL.Resource zr;
        private string units;
        private int userID;
        private int childid;
        private DataSet ds;
        private string condition;
        protected void Page_Load(object sender, EventArgs e)
        {
            GetPartUserMes();
            units = base.Units;  //调用基页方法获取公共信息
            userID = base.UserID;   //调用基页方法获取公共信息
            zr = new EOffice.EOfficeBLL.Resource();
            EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();
            PageNavigation1.PageSize = 10;  //分页
            // A missing ChildID gives 0, which means all categories. A value that is not numeric
            // makes Convert.ToInt32 throw.
            childid = Request.QueryString["ChildID"] != null ? System.Convert.ToInt32(Request.QueryString["ChildID"]) : 0;
            condition = Request.QueryString["condition"] != null ? Request.QueryString["condition"] : "";
            if (childid == 0)
            {
                // The permission counts as granted only when GetUserPermission returns the
                // permission's own value. Then 1 is passed as the last argument; otherwise 0 is
                // passed.
                if (u.GetUserPermission(userID, (int)Enums.Resource.AllowManageOthersResourceMes) == (int)Enums.Resource.AllowManageOthersResourceMes)  //if user have permission of charging resource
                {
                    ds = zr.GetResourceMes(units, userID, 1);
                }
                else
                {
                    ds = zr.GetResourceMes(units, userID, 0);
                }
                lbClass.Text = "全部类别";
            }
            else
            {
                if (u.GetUserPermission(userID, (int)Enums.Resource.AllowManageOthersResourceMes) == (int)Enums.Resource.AllowManageOthersResourceMes)
                {
                    ds = zr.GetResourceMesBySearch(units, userID, childid, 1);  //if user have permission of charging resource
                }
                else
                {
                    ds = zr.GetResourceMesBySearch(units, userID, childid, 0);
                }
                // In a single category, the label shows that category's name instead of 全部类别.
                lbClass.Text = zr.GetNodeCurrentType(childid);
            }

            if (!string.IsNullOrEmpty(condition))  //如有查询条件
            {
                DataView dv = ds.Tables[0].DefaultView;  //得到默认的datatable数据视图
                // The box is filled from the URL only on the first request. On a postback it keeps
                // the text the user typed, which Button1_Click then reads.
                if (!IsPostBack) tbCondition.Text = condition;
                // Doubling single quotes keeps the value inside the RowFilter string literal. For
                // example, it's becomes it''s.
                string filterValue = condition.Replace("'", "''");
                dv.RowFilter = "(Title LIKE '%" + filterValue + "%') OR (Summary LIKE '%" + filterValue + "%')";  //动态设置行的过滤条件   
                // ToTable copies only the rows that pass the filter into a new table.
                DataTable dt = dv.ToTable();  //返回根据数据视图创建的新table
                DataSet nds = new DataSet ();  //因为PageNavigation感知的是一个Dataset,所以定义一个新的dataset
                nds.Tables.Add(dt);   //把创建table作为dataset的一个表
                PageNavigation1.DataSource = nds;  //以过滤后的新dataset作为分页控件的数据源
            }
            else
            {
                PageNavigation1.DataSource = ds;  //分页控件
            }
        }

        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            // DataKeyNames is set before binding so that DataKeys holds each row's AutoID for the
            // delete and edit commands.
            GridView1.DataKeyNames = new string[] { "AutoID" };  //设置主键
            GridView1.DataSource = PageNavigation1.GetPage();  //GridView
            GridView1.DataBind();
        }
        protected void Button1_Click(object sender, EventArgs e)  //查询
        {
            // Request.QueryString looks up keys without regard to case, so childid here is read
            // back as ChildID by Page_Load.
            Response.Redirect("ResourceManageMain.aspx?childid=" + this.childid.ToString() + "&condition=" + Server.UrlEncode(tbCondition.Text.Trim()));//跳转
        }

        protected void lbDel_Command(object sender, CommandEventArgs e)
        {
            // CommandArgument is a row index within the page that is currently bound.
            // GridView1.DataKeys uses the same index.
            int index = Convert.ToInt32(e.CommandArgument);   //row index
            int autoID = Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);  //取得主键
            if (zr.DelResourceMes(autoID) > 0)  //删除记录
            {
                // Redirecting with the same category and condition reloads the list without the
                // deleted row.
                Response.Redirect("ResourceManageMain.aspx?childid=" + this.childid.ToString() + "&condition=" + Server.UrlEncode(tbCondition.Text.Trim()));//跳转
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除信息失败！');</script>");
            }
        }
        protected void lbEdit_Command(object sender, CommandEventArgs e)
        {
            int index = Convert.ToInt32(e.CommandArgument);
            int autoID = Convert.ToInt32(GridView1.DataKeys[index]["AutoID"]);
            Response.Redirect("ResourceModify.aspx" +
                "?AutoID=" + autoID);  //修改页面
        }
    }
}
