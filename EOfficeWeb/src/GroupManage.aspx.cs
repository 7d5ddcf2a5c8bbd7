/*
 * Lets the signed-in user manage their own contact categories. Every request, postbacks included,
 * builds the business object and binds the category list for the current user. The save and delete
 * handlers call the business layer and rebind the list on success, so the list matches what is
 * stored. The modify link only redirects with the category ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.Common;
using EOffice.Components;
using System.Data.SqlClient;

public partial class Modules_Resource_GroupManage : BasePage
{
  EOffice.EOfficeBLL.Resource gg;
  int userID;
    protected void Page_Load(object sender, EventArgs e)
    {
      gg = new EOffice.EOfficeBLL.Resource();
      GetPartUserMes();
      userID =this.UserID;
      // Binding runs before any button handler, which then binds the list again after a successful
      // change.
      dlDataBind();
    }

    private void dlDataBind()
    {
        DataList1.DataSource = gg.GetContactType(userID);

        DataList1.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e)
  {
      string typename=txtGroupName.Text.Trim();

      if( String.IsNullOrEmpty(typename))
      {
          ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别不能为空！');</script>");
          return;
      }

      // A positive return counts as success; otherwise an alert is shown and the typed name stays
      // in the box.
      if (gg.AppendContactType(userID, typename) > 0)
          {
              txtGroupName.Text = "";
              dlDataBind();
          }
          else
          {
              ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别入库错误！');</script>");
          }
    }

    protected void btnDel_Command(object sender, CommandEventArgs e)
    {
      if (gg.DelContactType(Convert.ToInt32(e.CommandArgument.ToString())) > 0)
        dlDataBind();
     
    }

    protected void lbModify_Command(object sender, CommandEventArgs e)
    {
        Response.Redirect("GroupNameModify.aspx?id=" + e.CommandArgument.ToString());
    }

}
