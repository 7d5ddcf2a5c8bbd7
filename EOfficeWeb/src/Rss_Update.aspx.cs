/*
 * Lists the unit's RSS sources in a paged grid and, when one is clicked, downloads that feed and
 * saves each new item's linked page as an MHTML file with a detail row. Page_Load loads the user's
 * details and binds the grid on first load. Page_LoadComplete binds it again on every request, so
 * the grid reflects changes made by click handlers. LinkButton1_Click reads the source's URL,
 * class and last stored date from the Rss object, then walks the feed items.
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
using CDO;
using System.IO;
using System.Net;
using System.Xml;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Rss_Rss_Update :  EOffice.Web.BasePage
{
    EOffice.EOfficeBLL.Rss rb;
    DataSet ds;
    string Uints;//单位信息
    public string ID;
    DateTime RssDatetime;
    public string RssURL;
    public int ChildClass;

    protected void Page_Load(object sender, EventArgs e)
    {
        rb = new EOffice.EOfficeBLL.Rss();
        this.GetPartUserMes();                                     //调用方法得到用户信息
        Uints = this.Units;
        if (!IsPostBack)
        {
            this.databind();
        }
    }
    public void databind()
    {
        ds = rb.SelectRss(Units);
        // With no rows, a blank row is added so the grid still renders one row, whose cells are
        // then replaced by one cell spanning every column that shows a no-sources message.
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int cols = ds.Tables[0].Columns.Count;
            GridView1.DataSource = ds.Tables["mytable"];
            GridView1.DataBind();
            GridView1.Rows[0].Cells.Clear();
            GridView1.Rows[0].Cells.Add(new TableCell());
            GridView1.Rows[0].Cells[0].ColumnSpan = cols;
            GridView1.Rows[0].Cells[0].Text = "当前没有任何RSS源";
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
        }
        else
        {
            // PageNavigation1 holds the whole DataSet and hands the grid only the current page of
            // four rows.
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }
    }


    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        databind();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        ID = ((LinkButton)sender).CommandArgument.ToString();
        // Select_Rss must run before URL and ChildClass are read, because it fills those
        // properties on rb.
        RssDatetime = rb.Selectdatetime(ID);
        rb.Select_Rss(ID);
        RssURL = rb.URL;
        ChildClass = rb.ChildClass;


        try
        {
            System.Net.WebRequest tempWR = System.Net.WebRequest.Create(RssURL);
            System.Net.WebResponse tempWP = tempWR.GetResponse();
            Stream teStream = tempWP.GetResponseStream();  //存储下载的资讯
            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader fetches no external DTDs or entities while parsing the
            // feed.
            doc.XmlResolver = null;
            using (tempWP) doc.Load(teStream);

            // Only RSS 2.0 style items are matched; a feed with another layout yields no items,
            // and the loop is skipped straight to the success alert.
            XmlNodeList items = doc.SelectNodes("rss/channel/item");
            String _title = "";
            String _link = "";
            String _descr = "";
            string _RssID = ID;
            for (int i = 0; i < items.Count; i++)
            {
                XmlNode xn = items.Item(i).SelectSingleNode("title");
                if (xn != null)
                {
                    _title = xn.InnerText;
                }
                else
                {
                    _title = "";
                }
                xn = items.Item(i).SelectSingleNode("link");
                if (xn != null)
                {
                    _link = xn.InnerText;    //取得链接地址
                }
                else
                {
                    _link = "";
                }

                xn = items.Item(i).SelectSingleNode("description");
                if (xn != null)
                {
                    _descr = xn.InnerText;    //取得描述
                }
                else
                {
                    _descr = "";
                }
                xn = items.Item(i).SelectSingleNode("pubDate");

                string _date;
                if (xn != null)
                {
                    _date = xn.InnerText;    //发布时间
                }
                else
                {
                    // Items without a pubDate are skipped; a pubDate that DateTime.Parse cannot
                    // read throws into the failure alert.
                    continue;
                }
                DateTime dtDate = System.DateTime.Parse(_date);
                string dt = dtDate.ToShortDateString();
                DateTime _dtDate = System.DateTime.Parse(dt);
                // Both dates are compared at day level, so an item from 18:00 on the stored day
                // counts as not newer; the first such item ends the whole update with a success
                // alert, and items after it are not examined.
                if (RssDatetime >= _dtDate)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新成功！')</script>");
                    return;
                }
                if (!new EOffice.Components.RegTools().isWebUrl(_link))
                {
                    continue;
                }
                Message objMessage = new MessageClass();
                CDO.Configuration cfg = new ConfigurationClass();
                objMessage.Configuration = cfg;
                objMessage.CreateMHTMLBody(_link, CdoMHTMLFlags.cdoSuppressAll, "", "");
                dtDate = System.DateTime.Now;      
                // The item index is appended so two items saved within the same clock tick still
                // get distinct names.
                string fileName = dtDate.ToString("yyyyMMdd-HHmmssfffffff") + i.ToString() + ".mht";   //设置文件名字
                string shortFilePath = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"Rss\Files\"; //设置文件路径
                string savepath = @"Files/" + fileName;
                objMessage.GetStream().SaveToFile(shortFilePath + fileName, ADODB.SaveOptionsEnum.adSaveCreateOverWrite);
                // Each saved item takes the source's id and class and its own day-level publish
                // date.
                rb.InsertRss_Details(_RssID, fileName, _title, _dtDate, savepath,ChildClass,Units);       //插入新的资讯串


            }
        }
        catch 
        {
            // Items saved before the failure stay saved; only the rest of the feed is abandoned.
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新失败！')</script>");
            return;
        }
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新成功！')</script>");

    }
}
