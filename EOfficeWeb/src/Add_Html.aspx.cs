/*
 * Saves one web page, given by URL, as an MHTML file and records it under a class chosen from the
 * user's unit. Page_Load fills the class list on first load only, with ClassName as the text and
 * ChildID as the value. Button1_Click checks the URL, captures the page through CDO, writes the
 * file, then inserts a detail row through the shared Rss object.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using CDO;
using EOffice.Web;

public partial class Rss_Add_Html :  EOffice.Web.BasePage
{
    EOffice.EOfficeBLL.Rss rb;
    string Uints;//单位信息
    string link;
    DateTime PubDate;
    protected void Page_Load(object sender, EventArgs e)
    {
        rb = new EOffice.EOfficeBLL.Rss();
        this.GetPartUserMes();                                     //调用方法得到用户信息
        Uints = this.Units;
        if (!IsPostBack)
        {
            ddlClassName.DataSource = rb.GetAllTreeNode(Uints);
            ddlClassName.DataTextField = "ClassName";
            ddlClassName.DataValueField = "ChildID";
            ddlClassName.DataBind();

        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (this.TextBox1.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请输入地址后在提交！')</script>");
            this.TextBox1.Text = "";
            TextBox1.Focus();
            return;
        }
        try
        {
            link = this.TextBox1.Text.Trim();
            if (!new EOffice.Components.RegTools().isWebUrl(link))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('对不起，此页面不支持下载，请重新添加！')</script>");
                this.TextBox1.Text = "";
                TextBox1.Focus();
                return;
            }
            DateTime dt = System.DateTime.Now;
            string dataTime = dt.ToShortDateString();
            // Passing the date through its short string drops the time of day, so a page added at
            // 14:30 is dated midnight of that day.
            PubDate = DateTime.Parse(dataTime);
            int classID = int.Parse(ddlClassName.SelectedValue.ToString());
            Message objMessage = new MessageClass();
            CDO.Configuration cfg = new ConfigurationClass();
            objMessage.Configuration = cfg;
            // Fetches the page and builds a single MHTML body; cdoSuppressAll stops CDO from
            // embedding resources such as images.
            objMessage.CreateMHTMLBody(link, CdoMHTMLFlags.cdoSuppressAll, "", "");
            dt = System.DateTime.Now;
            // The name is the current time to seven fractional-second digits, so separate adds get
            // separate files; savepath keeps the relative Files/ form for the database row.
            string fileName = dt.ToString("yyyyMMdd-HHmmssfffffff") + ".mht";
            string shortFilePath = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"Rss\Files\";
            string savepath = @"Files/" + fileName;
            objMessage.GetStream().SaveToFile(shortFilePath + fileName, ADODB.SaveOptionsEnum.adSaveCreateOverWrite);
            rb.InsertRss_Details("0", fileName, "独立的页面", PubDate, savepath, classID, Units);
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('添加成功！')</script>");
            TextBox1.Text = "";
        }
        catch
        {
            // Any failure from the fetch through the insert shows the same alert as an invalid URL
            // and clears the box.
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('对不起，此页面不支持下载，请重新添加！')</script>");
            this.TextBox1.Text = "";
            TextBox1.Focus();
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
    }
}
