/*
 * Registers RSS feed URLs for the user's unit under a chosen category and saves each feed item's
 * page as an MHTML file under Rss\Files, recording every saved file as a detail row. Page_Load
 * fills the category drop-down once, and Page_LoadComplete rebinds the feed grid at four rows a
 * page after every request. Button1_Click inserts the feed row first, reads back its ID, then
 * downloads and parses the feed; on any failure it deletes that feed row again. Other handlers
 * delete a feed or a category, or reload the drop-down.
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
using EOffice.Web;
using EOffice.Common;
using EOffice.EOfficeBLL;
using ADODB;
using CDO;
using System.Net;
using System.Xml;


public partial class Rss_RSS_Management : BasePage
{
    /// <summary>
    /// Rebuilt in each Page_Load, so values it holds, and RssID below, last for one request only.
    /// </summary>
    private Rss rb;
    private DataSet ds;
    /// <summary>
    /// Set from SelectRssID right after the insert; it tags each detail row and identifies the feed
    /// row to delete on failure.
    /// </summary>
    private string RssID;
    private string Uints;
    protected void Page_Load(object sender, EventArgs e)
    {
        rb = new Rss();
        GetPartUserMes();
        Uints = Units;
        if (!IsPostBack)
        {
            databind();
            ddlClassName.DataSource = rb.GetAllTreeNode(Uints);
            ddlClassName.DataTextField = "ClassName";
            ddlClassName.DataValueField = "ChildID";
            ddlClassName.DataBind();
          
        }
    }
    /// <summary>
    /// Same empty-grid handling as the detail list: a blank row is bound and turned into one
    /// spanning cell with a notice, since an empty grid has no row to write into.
    /// </summary>
    public void databind()
    {
        ds = rb.SelectRss(Units);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int Columns = ds.Tables[0].Columns.Count;

            GridView1.DataSource = ds.Tables["mytable"];
            GridView1.DataBind();

            GridView1.Rows[0].Cells.Clear();
            GridView1.Rows[0].Cells.Add(new TableCell());
            GridView1.Rows[0].Cells[0].ColumnSpan = Columns;
            GridView1.Rows[0].Cells[0].Text = "当前没有任何RSS源";
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
        }
        else
        {
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }        
    }

    /// <summary>
    /// Runs after the click handlers, so inserts and deletes from the same request show in the
    /// grid.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        databind(); 
    }
    /// <summary>
    /// CommandArgument carries the feed key; the refresh and alert follow only when the delete
    /// affected a row.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        string a = ((LinkButton)sender).CommandArgument.ToString();
        if (rb.DeleteRss(a) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功！')</script>");
            databind();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {   
        // Only an exactly empty box is rejected; text of spaces passes, trims to an empty URL, and
        // WebRequest.Create then throws into the catch, which deletes the feed row just inserted.
        if (TextBox1.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请输入内容后在提交！')</script>");
            TextBox1.Focus();
        }
        else
        {
           
            string url = TextBox1.Text.Trim();          
            // The drop-down value is the ChildID; SelectClassName turns it into the category name
            // stored with the feed.
            int ChildID = int.Parse(ddlClassName.SelectedValue.ToString());
            string ChildClass = rb.SelectClassName(ChildID);
            // The feed row must exist before fetching so its ID can be attached to each detail
            // row.
            rb.InsertRss(url, ChildClass, ChildID, Units);
            RssID = rb.SelectRssID();
            try
            {
                WebRequest webReq = WebRequest.Create(url);
                WebResponse webPonce = webReq.GetResponse();
                System.IO.Stream s = webPonce.GetResponseStream();
                XmlDocument xDoc = new XmlDocument();
                // With no resolver the parser does not fetch external DTDs or entities that the
                // feed refers to.
                xDoc.XmlResolver = null;
                // The using block disposes the response once Load has read the stream.
                using (webPonce) xDoc.Load(s);
                // Only items under rss/channel are read, so a feed with another root matches
                // nothing, stores no details and still reaches the success alert.
                XmlNodeList xnl = xDoc.SelectNodes("rss/channel/item");
                string itemTitle = "";
                string itemLink = "";
                string description = "";
                // A missing title, link, description or pubDate child becomes an empty string for
                // that item.
                for (int j = 0; j < xnl.Count; j++)
                {
                    XmlNode children = xnl.Item(j).SelectSingleNode("title");
                    if (children != null)
                    {
                        itemTitle = children.InnerText;
                    }
                    else
                    {
                        itemTitle = "";
                    }

                    children = xnl.Item(j).SelectSingleNode("link");
                    if (children != null)
                    {
                        itemLink = children.InnerText;
                    }
                    else
                    {
                        itemLink = "";
                    }

                    children = xnl.Item(j).SelectSingleNode("description");
                    if (children != null)
                    {
                        description = children.InnerText;
                    }
                    else
                    {
                        description = "";
                    }

                    children = xnl.Item(j).SelectSingleNode("pubDate");
                    string time;
                    if (children != null)
                    {
                        time = children.InnerText;
                    }
                    else
                    {
                        time = "";
                    }

                    // A missing pubDate takes the current time; a date DateTime.Parse cannot read
                    // throws and sends the whole feed to the catch.
                    DateTime dt = time == "" ? DateTime.Now : DateTime.Parse(time);
                    string shortTime = dt.ToShortDateString();
                    // The round trip through ToShortDateString drops the time of day, so date
                    // holds midnight of the item's day.
                    DateTime date = DateTime.Parse(shortTime);


                    // Items whose link fails isWebUrl are skipped with no file and no record.
                    if (!new EOffice.Components.RegTools().isWebUrl(itemLink))
                    {
                        continue;
                    }
                    CDO.Message msg = new CDO.Message();
                    CDO.Configuration conf = new CDO.Configuration();
                    msg.Configuration = conf;
                    // CreateMHTMLBody fetches the page at itemLink into an MHTML body;
                    // cdoSuppressAll keeps its linked resources, such as images, from being
                    // downloaded into it.
                    msg.CreateMHTMLBody(itemLink, CdoMHTMLFlags.cdoSuppressAll, "", "");
                   
                    DateTime systime = DateTime.Now;
                    // The name joins a timestamp down to ten-millionths of a second with the item
                    // index j, so items saved in the same loop get distinct names even when the
                    // clock has not moved.
                    string fileName = systime.ToString("yyyyMMdd-HHmmssfffffff")+j.ToString()+".mht";            
                    // path1 is the physical folder the file is written to; path2 is the relative
                    // path stored with the record, the Files folder that the detail page resolves
                    // from its own directory.
                    string path1 = AppDomain.CurrentDomain.BaseDirectory.ToString() + "Rss\\Files\\";
                    string path2 = "Files/" + fileName;
                   
                    // adSaveCreateOverWrite replaces any file already at that name.
                    msg.GetStream().SaveToFile(path1 + fileName, SaveOptionsEnum.adSaveCreateOverWrite);
                    rb.InsertRss_Details(RssID, fileName, itemTitle, date, path2, ChildID, Units);
                      
                }
               
            }                              
           catch
            {
                // Any exception from the fetch, the parse, a date or a save ends here: the feed
                // row inserted above is deleted and the method returns before the success alert.
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('对不起，此RSS源不支持，请重新添加！')</script>");
                rb.DeleteRss(RssID);
                TextBox1.Text = "";
                TextBox1.Focus();
                return;
            }

            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('添加成功！')</script>");
            TextBox1.Text = "";
            databind();
        
        }
    }
    /// <summary>
    /// Deletes the category named by CommandArgument; the grid is rebound later in
    /// Page_LoadComplete.
    /// </summary>
    protected void LinkButton1_Click1(object sender, EventArgs e)
    {
        string a = ((LinkButton)sender).CommandArgument.ToString();
        if (rb.DeleteCategory_Name(a) > 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功！')</script>");
        }
    }
    /// <summary>
    /// Clears the URL box and reloads the category list from the database.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        TextBox1.Text = "";
        DataSet ds = rb.GetAllTreeNode(Units);
        ddlClassName.DataSource = ds;
        ddlClassName.DataTextField = "ClassName";
        ddlClassName.DataValueField = "ChildID";
        ddlClassName.DataBind();
    }
}
