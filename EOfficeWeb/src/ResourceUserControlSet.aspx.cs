/*
 * Manages which users may use one resource class, given by the "childID" query value. Page_Load
 * shows the class name and binds the list of granted users on every request. Granting reads a
 * comma-separated list of IDs from the posted form and adds only IDs not already present. Deleting
 * removes one grant by the row's UserID key. Both rebind the list afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice;
using System.Text.RegularExpressions;

    public partial class Resource_ResourceUserControlSet : EOffice.Web.BasePage
    {
        private Resource r;

        protected string txtUserIDs = "";
        
        protected string txtUserNames = "";

        private int childId;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            r = new Resource();
            // A missing childID becomes 0.
            childId = Request.QueryString["childID"] == null ? 0 : Convert.ToInt32(Request.QueryString["childID"]);
            txtResourceName.Text = r.GetClassName(childId);
            GvResourceDataBind();
        }

        private void GvResourceDataBind()
        {
            gvUserMes.DataKeyNames = new string[] { "UserID" };
            gvUserMes.DataSource = r.GetResourceUserMes(childId);
            gvUserMes.DataBind();
        
        }

        #region 授权
        protected void btnSubmint_Click1(object sender, EventArgs e)
        {
          
            String userID = Request.Form["txtUserID"].ToString();
            string[] users = Regex.Split(userID, ",");
            // The leading comma lets the first stored ID match the ",id," pattern below, and that
            // pattern keeps "3" from matching inside ",13,".
            string list=","+r.GetResourceUserIDs(childId);
            // Stops before the last split piece, which for a comma-terminated list such as "3,5,"
            // is the trailing empty string.
            for (int i = 0; i < users.Length - 1; i++)
            {

                string sName = users[i].ToString();
                if (!list.Contains(","+sName+","))
                {
                    r.SetResourceUsers(Convert.ToInt32(childId), Convert.ToInt32(sName));
                }

            }
            GvResourceDataBind();
        }
        #endregion

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ResourceUserSet.aspx");
        }
        /// <summary>
        ///删除授权用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbDel_Command(object sender, CommandEventArgs e)
        {
            // CommandArgument is a row index into the grid's DataKeys.
            int index = Convert.ToInt32(e.CommandArgument);
            int userID = Convert.ToInt32(gvUserMes.DataKeys[index]["UserID"]);
            if (r.DelResourceUser(childId, userID))
            {
                GvResourceDataBind();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除发生错误！');</script>");
            }
        }

    }
