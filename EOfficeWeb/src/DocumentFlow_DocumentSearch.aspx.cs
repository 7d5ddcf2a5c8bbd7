/*
 * Shows the user's archived documents in a paged grid and lets the user narrow it by title, date
 * range, and the Wh and Entitle boxes. Page_Load points the pager at the archive list on every
 * request. The search button runs after that and replaces the source with a search result.
 * Page_LoadComplete then binds the grid from whichever source the pager holds. Row commands read a
 * row's RecordID to open the document or show the feedback or advice panel.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;

public class DocumentFlow_DocumentSearch:EOffice.Web.BasePage
{
    protected System.Web.UI.WebControls.TextBox tbTitle;
    protected WebControlLibrary.InputCalendar DateBegin;
    protected WebControlLibrary.InputCalendar DateEnd;
    protected System.Web.UI.WebControls.TextBox tbWh;
    protected System.Web.UI.WebControls.TextBox tbEntitle;
    protected System.Web.UI.WebControls.Button btnSubmint;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.GridView GridView1;
    protected Controls_PageNavigation PageNavigation1;
    protected Controls_FpAdvice FpAdvice1;
    protected System.Web.UI.WebControls.Panel panelFp;
    protected Controls_Advice Advice1;
    protected System.Web.UI.WebControls.Panel panelResult;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    private int userID;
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
         userID=UserID;
         units=this.Units;
         df=new DocumentFlow();
         // Hidden on every request, so a panel shows only on the postback of the row command that
         // opens it.
         panelFp.Visible=false;
         panelResult.Visible=false;
         // Assigned on every request before any event handler, so a search on this postback can
         // overwrite it before the grid is bound.
         PageNavigation1.DataSource=df.GetArchivesFile(userID,'1');
    }

    protected void Page_LoadComplete(object sender, System.EventArgs e)
    {
        // RecordID is the key that each row command reads back by row index.
        GridView1.DataKeyNames=new string[]{"RecordID"};
        GridView1.DataSource=PageNavigation1.GetPage();
        GridView1.DataBind();
    }
    #endregion

    #region 页内自定义事件
    /// <summary>
    /// 页内自定义事件查看归档文件内容
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbContent_Command1(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
        // A startup script opens the browse page for this record in a new window.
        ClientScript.RegisterStartupScript(GetType(),"browse","<script>window.open('DocumentBrowse.aspx?RecordID="+RecordID+"','_blank')</script>");
    }
    /// <summary>
    /// 页内自定义事件查看归档文件反馈
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbFp_Command1(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
        panelFp.Visible=true;
        FpAdvice1.RecordID=RecordID;
    }
    /// <summary>
    /// 页内自定义事件查看归档文件处室意见
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbResult_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        int index=Convert.ToInt32(e.CommandArgument);
        string RecordID=Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
        panelResult.Visible=true;
        Advice1.RecordID=RecordID;
    }
    #endregion

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmint_Click(object sender, System.EventArgs e)
    {
        // The dates come straight from the posted form fields named DateBegin and DateEnd, while
        // the search itself reads the calendar controls' Text.
        string Date1=Request.Form["DateBegin"].ToString();
        string Date2=Request.Form["DateEnd"].ToString();
        if(Date1!=""&&Date2!="")
        {
            // Example: a begin date later than the end date shows the alert and skips the search,
            // so the grid stays on the archive list set in Page_Load.
            if(Convert.ToDateTime(Date1)>Convert.ToDateTime(Date2))
            {
                ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('结束日期比开始日期小!')</script>");
            }
            else
            {
                dgSearchBind();
            }
        }
        else if(Date1==""&Date2!=""|Date1!=""&Date2=="")
        {
            // Because & binds tighter than |, the test above is true when exactly one of the two
            // dates is filled. Both empty falls through to a search with no date range.
            ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('查询日期不完全!')</script>");
        }
        else
        {
            dgSearchBind();
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, System.EventArgs e)
    {
        // Clears the inputs only; the grid is not rebound here.
        tbTitle.Text="";
        DateBegin.Text="";
        DateEnd.Text="";
        tbWh.Text="";
        tbEntitle.Text="";
    }
    /// <summary>
    /// 绑定查询结果的数据
    /// </summary>
    private void dgSearchBind()
    {
        // Each text filter is trimmed, and the user's unit is passed with them.
        DataSet ds = df.GetSearchFile(tbTitle.Text.Trim(),DateBegin.Text.Trim(),DateEnd.Text.Trim(),tbWh.Text.Trim(),tbEntitle.Text.Trim(),units);
        // Only sets the pager's source; the grid is bound later, in Page_LoadComplete.
        PageNavigation1.DataSource=ds;
    }
}
