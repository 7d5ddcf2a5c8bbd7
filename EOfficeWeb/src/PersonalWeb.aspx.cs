/*
 * Shows a user's saved web links in four DataLists, one per category literal ("工作", "学习", "娱乐",
 * "其他"), and lets the user add a link. Page_Load creates the Resource object, reads UserID and
 * binds all four lists through GetWebMes on every request. btnAppend_Click checks the two text
 * boxes and inserts through InsertWebAddress, taking the category from ddlType's value. On success
 * it resets the inputs and rebinds all four lists, so the new entry shows in the same response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;
using EOffice.Common;
using System.Web.Profile;
using System.Web.SessionState;
using EOffice.Web;

public partial class Resource_PersonalWeb : EOffice.Web.BasePage, IRequiresSessionState
{
    Resource c;
    int userID;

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
        c = new Resource();
        base.GetPartUserMes();
        userID = UserID;
        GetWebMes(DataList1, userID, "工作", "0");
        GetWebMes(DataList2, userID, "学习", "0");
        GetWebMes(DataList3, userID, "娱乐", "0");
        GetWebMes(DataList4, userID, "其他", "0");

    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void GetWebMes(DataList dl, int userID, string webType, string selType)
    {
        // Binds one DataList to whatever GetWebAddress returns for this user, category and
        // selType; every caller here passes "0" as selType.
        dl.DataSource = c.GetWebAddress(userID, webType, selType);
        dl.DataBind();
    }

    protected void btnAppend_Click(object sender, EventArgs e)
    {
        if (txtWeb.Text.Trim().Length <= 15)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('网站地址不能为空！');</script>");
        }
        else
        {
            if (txtName.Text.Trim() == "")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('网站名称不能为空！');</script>");
            }
            else
            {
                string strWeb = txtWeb.Text.Trim();
                string strName = txtName.Text.Trim();
                string strType = ddlType.Items[ddlType.SelectedIndex].Value.ToString();
                if (c.InsertWebAddress(userID, strWeb, strName, strType) > 0)
                {
                    txtWeb.Text = "http://";
                    txtName.Text = "";
                    GetWebMes(DataList1, userID, "工作", "0");
                    GetWebMes(DataList2, userID, "学习", "0");
                    GetWebMes(DataList3, userID, "娱乐", "0");
                    GetWebMes(DataList4, userID, "其他", "0");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('添加网站出错！');</script>");
                }
            }
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Response.Redirect("MoreWebAddress.aspx");
    }
}
