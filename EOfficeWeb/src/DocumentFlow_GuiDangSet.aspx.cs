/*
 * Maintains the three-level archive categories of the user's unit. The first request binds the
 * level-one list, the level-two list for its selection, and a grid of every category keyed by
 * GuiDangID. Picking from a drop-down copies the value into the matching text box, so a new
 * category can build on an existing parent. The set button checks the boxes, stores the category
 * and reloads the page, and a row's delete command removes one category and reloads.
 */
using System;
using System.Data;
using EOffice.EOfficeBLL;

public class DocumentFlow_GuiDangSet : EOffice.Web.BasePage
{
    protected System.Web.UI.WebControls.TextBox tbOne;
    protected System.Web.UI.WebControls.DropDownList ddlOne;
    protected System.Web.UI.WebControls.TextBox tbTwo;
    protected System.Web.UI.WebControls.DropDownList ddlTwo;
    protected System.Web.UI.WebControls.TextBox tbThree;
    protected System.Web.UI.WebControls.Button btnSet;

    protected System.Web.UI.WebControls.GridView GridView1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    private string units;
    private DocumentFlow df;

    #region 页面加载时提取
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {
        base.GetPartUserMes();
        units=this.Units;
        df=new DocumentFlow();
        if(!IsPostBack)
        {
            //一级类别绑定
            DataSet ds = df.GetGuiDangSet("one","",units);
            ddlOne.DataSource = ds;
            ddlOne.DataValueField = "ClassOne";
            ddlOne.DataTextField = "ClassOne";
            ddlOne.DataBind();
            // Level two depends on the level-one item selected by the bind above, so it must come
            // after it.
            ddlTwodataBind();
            // 绑定所有已设的归档类别
            DataSet ds2 = df.GetGuiDangSet("allMes", "",units);
            GridView1.DataKeyNames=new string[]{"GuiDangID"};
            GridView1.DataSource = ds2;
            GridView1.DataBind();
        }
    }

    #endregion
    #region 绑定二级类别
    private void ddlTwodataBind()
    {
        // The first-level value filters this list, which shows the ClassTwo column.
        DataSet ds2 = df.GetGuiDangSet("one",ddlOne.SelectedValue.ToString(),units);
        ddlTwo.DataSource = ds2;
        ddlTwo.DataTextField = "ClassTwo";
        ddlTwo.DataValueField = "ClassTwo";
        ddlTwo.DataBind();
    }

    #endregion

    #region 页面控件事件

    /// <summary>
    /// 一级类别下拉菜单改变时 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlOne_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Copies the choices into the text boxes. tbTwo gets whatever level-two item is selected
        // after the rebind, or an empty string if that list is empty.
        tbOne.Text=ddlOne.SelectedValue.ToString();
        ddlTwodataBind();
        tbTwo.Text=ddlTwo.SelectedValue.ToString();
    }

    /// <summary>
    /// 二级类别下拉菜单改变时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlTwo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
         tbTwo.Text=ddlTwo.SelectedValue.ToString();
        
    }
    protected void btnSet_Click(object sender, System.EventArgs e)
    {
        // Level one is required. Level two may be empty only when level three is empty too, so a
        // one-level or two-level category is accepted but a gap is not.
        if(tbOne.Text.Trim()=="")
        {
            ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('一级类别必须填写！')</script>");
        }
        else
        {
            if(tbTwo.Text.Trim()==""&&tbThree.Text.Trim()!="")
            {
                ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('二级类别不能为空！');</script>");
            }
            else
            {
                // A false result shows the already-exists alert. Success redirects with the three
                // trimmed names URL-encoded in the query.
                if(df.GuiDangSet(tbOne.Text.Trim(),tbTwo.Text.Trim(),tbThree.Text.Trim(),units))
                {
                    Response.Redirect("GuiDangSet.aspx"+"?OneClass="+Server.UrlEncode(tbOne.Text.Trim())+"&TwoClass="+Server.UrlEncode(tbTwo.Text.Trim())+"&ThreeClass="+Server.UrlEncode(tbThree.Text.Trim()));
                }
                else
                {
                    ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('所设类别已经存在！');</script>");
                }
            }
        }

    }
    #endregion
    #region 页内自定义事件
    /// <summary>
    /// 用户删除已设类别时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbDel_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // The command argument is the row index, which DataKeys turns into the GuiDangID to
        // delete.
        int index=Convert.ToInt32(e.CommandArgument);
        string guid=Convert.ToString(GridView1.DataKeys[index]["GuiDangID"]);
        df.GuiDangSetDel(Convert.ToInt32(guid));
        // Redirecting reloads the page as a first request, so both lists and the grid are rebound
        // from the stored categories.
        Response.Redirect("GuiDangSet.aspx");
    }
    #endregion
}
