/*
 * Lists the resource categories of the current user's unit in gvResource. lbAppend_Command sends
 * the user to ResourceUserControlSet.aspx with the chosen row's ChildID and ParentID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;

namespace eoffice.Resource
{
    public partial class Resource_ResourceUserSet : EOffice.Web.BasePage
    {
        private EOffice.EOfficeBLL.Resource r;
        private string units;
        protected void Page_Load(object sender, EventArgs e)
        {
            base.GetPartUserMes();
            units = base.Units;  //调用基页的方法获取公共信息
            r= new EOffice.EOfficeBLL.Resource ();
            // Both keys are registered before DataBind so that lbAppend_Command can read them from
            // DataKeys by row index.
            gvResource.DataKeyNames = new string[] { "ChildID", "ParentID" };
            gvResource.DataSource = r.GetResourceByUnits(units);  //获取当前大类
            gvResource.DataBind();
        }

        protected void lbAppend_Command(object sender, CommandEventArgs e)  //设置控制用户
        {
            // CommandArgument holds the row index, and it is used to look up that row's keys in
            // gvResource.DataKeys.
            int index = Convert.ToInt32(e.CommandArgument);
            int childid = Convert.ToInt32(gvResource.DataKeys[index]["ChildID"]);  //取得子类
            int parentid = Convert.ToInt32(gvResource.DataKeys[index]["ParentID"]);//取得父类
            Response.Redirect("ResourceUserControlSet.aspx" +
                "?childID=" + childid + "&parentID=" + parentid);  //设置控制用户
        }
    }
}
