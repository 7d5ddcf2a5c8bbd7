/*
 * Lists a user's documents waiting to be archived and files them under a three-level category
 * chosen from cascading drop-downs. Page_Load rebuilds the pager's data source on every request,
 * event handlers run next, and Page_LoadComplete binds the grid last. The grid therefore shows
 * whatever page the pager holds after the handlers. Rows carry RecordID as their data key. The
 * link commands pass a row index, which the handlers turn into that key to open the document, show
 * one of two advice panels, or file it.
 */
using System;
using System.Data;
using EOffice.EOfficeBLL;

public class DocumentFlow_DocumentGuiDang : EOffice.Web.BasePage
{

    protected System.Web.UI.WebControls.DropDownList ddlOne;
    protected System.Web.UI.WebControls.DropDownList ddlTwo;
    protected System.Web.UI.WebControls.DropDownList ddlThree;
  
    protected System.Web.UI.WebControls.GridView gvGuiDang;
    protected Controls_PageNavigation PageNavigation1;
    private int userID;
    private string units;
    private DocumentFlow df;
    
    protected Controls_FpAdvice FpAdvice1;
    protected System.Web.UI.WebControls.Panel panelFp;
    protected Controls_Advice Advice1;
    protected System.Web.UI.WebControls.Panel panelResult; 
    protected System.Web.UI.HtmlControls.HtmlForm form1;
  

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
        userID=UserID;
        units=this.Units;
        // Both panels are hidden on every request, so a panel opened by a row command shows only
        // on that postback.
        panelFp.Visible=false;
        panelResult.Visible=false;
        df=new DocumentFlow();
        if(!IsPostBack)
        {
            // The category lists come from the user's unit. The placeholder item is added after
            // binding, so it sits last yet starts selected. The lower two lists hold only the
            // placeholder until a first-level choice is made.
            DataSet ds = df.GetGuiDangSet("one", "",units);
            ddlOne.DataSource = ds;
            ddlOne.DataValueField = "ClassOne";
            ddlOne.DataTextField = "ClassOne";
            ddlOne.DataBind();
            ddlOne.Items.Add("-请选择-");
            ddlOne.SelectedValue="-请选择-";
            ddlTwo.Items.Add("-请选择-");
            ddlTwo.SelectedValue="-请选择-";
            ddlThree.Items.Add("-请选择-");
            ddlThree.SelectedValue="-请选择-";
        }
        // Set on every request, before any event handler, so the pager always works from the
        // current archive list.
        PageNavigation1.DataSource=df.GetArchivesFile(userID,'0');
    }

    protected void Page_LoadComplete(object sender, System.EventArgs e)
    {
        // RecordID is the data key that each row command reads back by index.
        gvGuiDang.DataKeyNames=new string[]{"RecordID"};
        gvGuiDang.DataSource=PageNavigation1.GetPage();
        gvGuiDang.DataBind();
    }

    #endregion
    protected void ddlOne_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Picking the placeholder resets both lower lists to it. Any real choice rebinds level two
        // and then level three, which reads the level-two value selected after that rebind.
        if(ddlOne.SelectedValue.ToString()=="-请选择-")
        {
            ddlTwo.Items.Clear();
            ddlThree.Items.Clear();
            ddlTwo.Items.Add("-请选择-");
            ddlTwo.SelectedValue="-请选择-";
            ddlThree.Items.Add("-请选择-");
            ddlThree.SelectedValue="-请选择-";
        }
        else
        {
            ddlTwodataBind();
            ddlThreedataBind();
        }
    }

    protected void ddlTwo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        ddlThreedataBind();
    }
    private void ddlTwodataBind()
    {
        // Uses the same GetGuiDangSet call as level one, with the first-level value as the second
        // argument; the list reads the ClassTwo column.
        DataSet ds2 = df.GetGuiDangSet("one",ddlOne.SelectedValue.ToString(),units);
        ddlTwo.DataSource = ds2;
        ddlTwo.DataTextField = "ClassTwo";
        ddlTwo.DataValueField = "ClassTwo";
        ddlTwo.DataBind();
    }
    private void ddlThreedataBind()
    {
        // Both upper selections filter this list, which shows the ClassThree column.
        DataSet ds3 = df.GetGuiDangSet(ddlOne.SelectedValue.ToString(),ddlTwo.SelectedValue.ToString(),units);
        ddlThree.DataSource = ds3;
        ddlThree.DataTextField = "ClassThree";
        ddlThree.DataValueField = "ClassThree";
        ddlThree.DataBind();
    }

    #region 页内自定义事件
    /// <summary>
    /// 页内自定义事件查看归档文件内容
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbContent_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // The command argument is the grid row index, which DataKeys turns into that row's
        // RecordID.
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(gvGuiDang.DataKeys[index]["RecordID"]);
        // A startup script opens the browse page for this record in a new window.
        ClientScript.RegisterStartupScript(GetType(),"browse","<script>window.open('DocumentBrowse.aspx?RecordID="+RecordID+"','_blank')</script>");
    }
    /// <summary>
    /// 页内自定义事件查看归档文件反馈
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbFp_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(gvGuiDang.DataKeys[index]["RecordID"]);
        FpAdvice1.RecordID=RecordID;
        panelFp.Visible=true;
    }
    /// <summary>
    /// 页内自定义事件查看归档文件处室意见
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbResult_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(gvGuiDang.DataKeys[index]["RecordID"]);
        Advice1.RecordID=RecordID;
        panelResult.Visible=true;
    }
    /// <summary>
    /// 页内自定义事件用户归档
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbGuiDang_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(gvGuiDang.DataKeys[index]["RecordID"]);
        // Only the first level is required. The second and third lists are passed with whatever
        // they hold, the placeholder included.
        if(ddlOne.SelectedValue.ToString()=="-请选择-")
        {
            ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('归档类别没有选择！');</script>");
        }
        else
        {
            // A result above zero counts as success and redirects to this page afresh, which
            // rebinds the lists to their first-request state and reloads the archive list. Zero or
            // less shows an error alert and keeps the selections.
            if(df.FileGuiDang(ddlOne.SelectedValue.ToString(),ddlTwo.SelectedValue.ToString(),ddlThree.SelectedValue.ToString(),RecordID,userID)>0)
            {
                Response.Redirect("DocumentGuiDang.aspx");
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('归档发生了一个错误！');</script>");
            }
        }
    }
    #endregion
}
