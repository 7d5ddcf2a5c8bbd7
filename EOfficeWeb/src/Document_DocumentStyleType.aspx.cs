/*
 * Lets a user list, add, rename and delete template categories for their unit. Page_Load reads an
 * optional styleTypeID from the query string. With it, the page is in edit mode, loads that
 * category's text and shows only the Modify button. Without it, only the Submit button shows. The
 * category list is rebound on every request and again after each successful change.
 */
using System;
using System.Data;
using EOffice.AccountsBLL;
using EOffice.Components;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using EOffice.EOfficeBLL;

public partial class Document_DocumentStyleType : EOffice.Web.BasePage
{
    private int userID;
    private string units;

    EOffice.EOfficeBLL.Document dc;
    private string styletypeid="";

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        units = Units;
             
        dc = new EOffice.EOfficeBLL.Document();
        // A missing styleTypeID becomes an empty string, which the button toggle below and
        // btnModify_Click treat as add mode.
        styletypeid = Request.QueryString["styleTypeID"] != null ? Request.QueryString["styleTypeID"] : "";
        if (!IsPostBack)
        {

            txtName.Text = units;
            if (styletypeid != "")
            {
                // This overload fills dc.StyleType and does not return the value.
                dc.GetStyleType(Convert.ToInt32(styletypeid));
                txtType.Text = dc.StyleType;
            }
        }

        DlDataBind();
        if (string.IsNullOrEmpty(styletypeid))
        {
            btnModify.Visible = false;
            btnSubmint.Visible = true;
        }
        else
        {
            btnModify.Visible = true;
            btnSubmint.Visible = false;
        }
        

    }
    /// <summary>
    ///从数据库中读出单位的所有的类别，绑定到列表上
    /// </summary>
    private void DlDataBind()
    {
        DataSet ds;
        ds = dc.GetStyleType(units);
        if(ds.Tables[0].Rows.Count==0)
        {
            dlStyleType.Visible=false;

        }
        else{
            dlStyleType.Visible=true; 
                dlStyleType.DataSource=ds;
                dlStyleType.DataBind();
        }
    }
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        // The unit name comes from txtName, which Page_Load fills with the user's unit on first
        // load.
        string name = txtName.Text;
        string type = txtType.Text.Trim();
            
        if (type== "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别不能为空！');</script>");
        }
        else if (dc.GetStyleType(type,name) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('类别已经存在！');</script>");
        }

        else
        {
            if (dc.AppendStyleType(type, name) > 0)
            {
                DlDataBind();
                txtType.Text = "";
            }
        }

    }
    protected void lbdel_Command(object sender, CommandEventArgs e)
    {
        int styleTypeID = Convert.ToInt32(e.CommandArgument);

        // A category still used by templates cannot be deleted, and the user is told to remove
        // those templates first.
        if (dc.GetStyleTypeFromStyleList(styleTypeID) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('此类别下已经有模板信息，请先删除模板！');</script>");
        }
        else if (dc.DelStyleType(styleTypeID) > 0)
        {
            DlDataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除信息失败！');</script>");
        }

    }
    protected void lbShowMes_Command(object sender, CommandEventArgs e)
    {
        int styletypeid = Convert.ToInt32(e.CommandArgument);
        // Reloads the page with the chosen ID so Page_Load enters edit mode.
        Response.Redirect("DocumentStyleType.aspx?styleTypeID=" + styletypeid);
        
    }
    protected void btnModify_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(styletypeid))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有要修改的信息！');</script>");
        }
        else
        {
            if (dc.UpdateStyleType(Convert.ToInt32(styletypeid), txtType.Text.Trim()) > 0)
            {
                DlDataBind();
                txtType.Text = "";
                // Redirecting without a query string returns the page to add mode.
                Response.Redirect("DocumentStyleType.aspx");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('修改信息失败！');</script>");
            }
        }
    }
}
