/*
 * Manages the list of users linked to the user given by the UserID query value. Page_Load rebinds
 * the grid from GetControlUserMes on every request, and the submit and delete handlers bind it
 * again after they change the links. Cancel returns to DocumentViewSet with the search values it
 * was opened with.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;

public partial class Document_DocumentViewControlSet : EOffice.Web.BasePage
{
    private int userId;
 
    protected string txtUserIDs = "";
    protected string txtUserNames = "";
    private User u;
    private Document dc;

  

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID becomes 0.
        this.userId = Request.QueryString["UserID"] == null ? 0 : Convert.ToInt32(Request.QueryString["UserID"]);
        u = new User();
        dc = new Document(); 
        txtName.Text = u.GetRealNameByUserID(userId);
        this.GetDataBind();

       
    }
    private void GetDataBind()
    {
        gvUserMes.DataKeyNames = new string[] { "UserID" };
       
        gvUserMes.DataSource = dc.GetControlUserMes(userId);
        gvUserMes.DataBind();
    }
  
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        string controlUserIDs = Request.Form["txtUserID"].ToString();
        // Splitting "3,5," gives "3", "5" and "", and the loop below skips that last element.
        string[] controlUserID = System.Text.RegularExpressions.Regex.Split(controlUserIDs, ",");
        // The leading comma lets the first stored id match the ",id," pattern. An id counts as
        // linked only when it sits between commas in this string.
        string testIDs = "," + dc.GetControlUserIDsByUserID(userId);
        for (int j = 0; j < controlUserID.Length - 1; j++)
        {
           
            string contrluserId = controlUserID[j].ToString();
            if (!testIDs.Contains("," + contrluserId + ","))
            {
                // Only ids not already linked are added, so submitting the same selection twice
                // adds nothing new.
                dc.SetControlUserID(Convert.ToInt32(userId), Convert.ToInt32(contrluserId));
            }

        }
        this.GetDataBind();
    
    }
  
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int rowId = Convert.ToInt32(e.CommandArgument);
        // CommandArgument is the row index on the grid, and it is used to read that row's UserID
        // key.
        int controlUserID = Convert.ToInt32(gvUserMes.DataKeys[rowId]["UserID"]);
        if (this.dc.DelControlUserMes(this.userId, controlUserID))
        {
            this.GetDataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除发生错误！');</script>");
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        String units = Request.QueryString["sunits"];
        String dept = Request.QueryString["sdept"];
        // The search unit and department are passed back with sel=1, so the list page reopens
        // filtered as it was.
        Response.Redirect("DocumentViewSet.aspx?sel=1&sunits=" +  Server.UrlEncode(units) + "&sdept=" + Server.UrlEncode(dept));
      

    }
}
