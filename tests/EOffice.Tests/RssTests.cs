/*
 * Tests the Rss module against a LocalServer that serves feeds and pages from a dictionary on a
 * free loopback port; tests may rewrite that dictionary between requests. Helpers drive the
 * category page, the add-feed form and grid postback links, and Click finds a row's __doPostBack
 * target. Items and ReadMht then read back the stored .mht files and decode the base64 page inside
 * each one. A typical test builds a category, adds a feed, changes the feed text on the server,
 * clicks update, and compares the stored titles, contents and pages of each list.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Rss: feed categories, feeds fetched and stored as .mht pages, saved pages, search.
/// Feeds and pages come from a small HTTP server of the test on 127.0.0.1.</summary>
public class RssTests
{
    /// <summary>
    /// Uses 6 hex digits of a GUID as the suffix.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// Pairs alternating key and value arguments into form fields; a repeated key keeps its last
    /// value, and an odd count throws on the unpaired key.
    /// </summary>
    private static Dictionary<string, string> F(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }


    /// <summary>Serves the given paths (path -> text) on 127.0.0.1 until disposed; the texts may be changed meanwhile.</summary>
    private sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// The Serve loop and the test thread share Files, so every read and write of it takes
        /// lock(Files).
        /// </summary>
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        public readonly string Address;

        public LocalServer()
        {
            // Binding to port 0 makes the OS pick a free port. The probe is stopped before
            // HttpListener registers the same port.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Address);
            listener.Start();
            // Started without awaiting; the loop runs until Dispose closes the listener.
            _ = Serve();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContextAsync throws once the listener is closed, and that ends the loop
                // quietly.
                try { c = await listener.GetContextAsync(); } catch { return; }
                string text;
                // The request path without its leading slash is the key, so "/feed.xml" looks up
                // "feed.xml". A missing key leaves text null, which gives a 404 with "not found"
                // as the body.
                lock (Files) Files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out text);
                c.Response.StatusCode = text == null ? 404 : 200;
                c.Response.ContentType = "text/html; charset=utf-8";
                var bytes = Encoding.UTF8.GetBytes(text ?? "not found");
                c.Response.ContentLength64 = bytes.Length; // kept alive, as a web server serves a file
                await c.Response.OutputStream.WriteAsync(bytes);
                // Closing the response completes it before the loop waits for the next request.
                c.Response.Close();
            }
        }

        /// <summary>An RSS feed at <paramref name="path"/>, newest item first; each item's link is a page of this server holding "page of" its title.</summary>
        public string Feed(string path, params (string Title, DateTime Date)[] items)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>test</title>");
            foreach (var (title, date) in items)
            {
                // Each item gets a page under a new GUID name, so item links never repeat, even
                // when the same title is published again in a later call.
                var page = Guid.NewGuid().ToString("N") + ".html";
                lock (Files) Files[page] = "<html><body><p>page of " + title + "</p></body></html>";
                // The "r" format writes RFC 1123 dates, such as "Mon, 01 Jan 2024 12:00:00 GMT",
                // as pubDate expects.
                xml.Append("<item><title>" + title + "</title><link>" + Address + page + "</link><description>d</description><pubDate>"
                    + date.ToString("r") + "</pubDate></item>");
            }
            // Replacing Files[path] changes what the next fetch of the feed returns; pages added
            // by earlier calls stay served.
            lock (Files) Files[path] = xml.Append("</channel></rss>\n").ToString();
            return Address + path;
        }

        public void Dispose() => listener.Close();
    }

    /// <summary>A top category made on RssTypeSet.aspx; returns its number.</summary>
    private static async Task<string> NewCategory(Browser b, string name)
    {
        await b.Get("Rss/RssTypeSet.aspx");
        await b.Post(F("txtParent", name, "txtChild", "", "btnSubmint", "保 存"));
        // Takes the category's number from the grid cell beside its name; the name is unique, so
        // at most one row matches, and the assertion catches a save that did not list it.
        var id = Regex.Match(b.Html, @"<td>(\d+)</td><td>" + name + "</td>").Groups[1].Value;
        Assert.True(id != "", name);
        return id;
    }

    /// <summary>Adds a subcategory to the category numbered <paramref name="parentId"/>; returns its number.</summary>
    private static async Task<string> NewChild(Browser b, string parentId, string name)
    {
        await b.Get("Rss/RssTypeSet.aspx?classID=" + parentId);
        await b.Post(F("txtChild", name, "btnSubmint", "保 存"));
        // Subcategories are listed with a "└ " prefix after any indentation. Unlike NewCategory,
        // this returns "" when the row is not found and does not assert.
        return Regex.Match(b.Html, @"<td>(\d+)</td><td>[^<]*└ " + name + "</td>").Groups[1].Value;
    }

    /// <summary>
    /// Posts to whichever page is loaded; callers load Rss_Management.aspx first.
    /// </summary>
    private static Task<string> AddFeed(Browser b, string url, string categoryId) =>
        b.Post(F("TextBox1", url, "ddlClassName", categoryId, "Button1", "添加Rss源"));

    /// <summary>Clicks the link button <paramref name="linkId"/> in the grid row that shows <paramref name="text"/>.</summary>
    private static Task<string> Click(Browser b, string text, string linkId)
    {
        var row = Regex.Matches(b.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";
        // Decoding turns &#39; back into quotes so the pattern can match. The captured target is
        // the full control name that ends in "$" plus linkId.
        var target = Regex.Match(WebUtility.HtmlDecode(row), @"__doPostBack\('([^']*\$" + linkId + ")'").Groups[1].Value;
        Assert.True(target != "", linkId + " of " + text);
        // Posts no fields, with the link's control name passed as the postback target.
        return b.Post(new Dictionary<string, string>(), target);
    }

    /// <summary>Updates the feed at <paramref name="url"/> on Rss_Update.aspx.</summary>
    private static async Task<string> Update(Browser b, string url)
    {
        await b.Get("Rss/Rss_Update.aspx");
        return await Click(b, url, "LinkButton1");
    }

    /// <summary>The .mht files that Rss.aspx lists for the category, by title.</summary>
    private static async Task<Dictionary<string, string>> Items(Browser b, string categoryId)
    {
        var html = await b.Get("Rss/Rss.aspx?ChildID=" + categoryId);
        // Keys are link texts (titles) and values are paths under Rss/. ToDictionary throws on a
        // repeated title, so a duplicate stored item fails any test that calls this.
        return Regex.Matches(html, @"<a href='(Files/[^']+\.mht)'[^>]*>([^<]*)</a>").ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value);
    }

    /// <summary>The page that an .mht file holds, and the address it came from.</summary>
    private static async Task<(string Location, string Page)> ReadMht(Browser b, string path)
    {
        // ASCII is enough because only the MIME headers and the base64 body are parsed.
        var mht = Encoding.ASCII.GetString(await b.GetBytes("Rss/" + path));
        Assert.Contains("multipart/related", mht);
        // Takes the first part whose Content-Location header is followed by a blank line and a
        // base64 body. Line breaks are stripped before decoding, and the bytes are read as UTF-8.
        var m = Regex.Match(mht, @"Content-Location: (\S+)\r\n\r\n([A-Za-z0-9+/=\r\n]+)");
        return (m.Groups[1].Value, Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[2].Value.Replace("\r\n", ""))));
    }

    [Fact]
    public async Task Categories_AddRenameAndDeleteWithChildren()
    {
        var b = await As("admin", "admin");
        var top = Unique("顶");
        var topId = await NewCategory(b, top);
        var child = Unique("子");
        var childId = await NewChild(b, topId, child);
        var grandchild = Unique("孙");
        await NewChild(b, childId, grandchild);
        await b.Get("Rss/RssTypeSet.aspx?classID=" + childId);
        await b.Post(F("txtModify", child + "改", "btnModify", "修 改"));
        // The renamed child still shows with its └ prefix and the new name ending the cell.
        Assert.Contains("└ " + child + "改<", b.Html);

        // Appending "<" matches the cell whose text ends with the top category's name.
        await Click(b, top + "<", "lbDel");
        Assert.Contains("删除成功", b.Html);
        Assert.DoesNotContain(top, b.Html);
        // Deleting the top category also removes the grandchild that sits two levels below it.
        Assert.DoesNotContain(grandchild, b.Html);
    }

    [Fact]
    public async Task Feeds_AddUpdateListAndRead()
    {
        using var server = new LocalServer();
        var b = await As("admin", "admin");
        var categoryId = await NewCategory(b, Unique("源"));
        var first = Unique("第一条");
        // Fixed dates make the pubDate order of items known.
        var url = server.Feed("feed.xml", (first, new DateTime(2024, 1, 1, 12, 0, 0)));
        await b.Get("Rss/Rss_Management.aspx");
        Assert.Contains("添加成功", await AddFeed(b, url, categoryId));

        // three updates, each with one new item (every read of the feed's server must be closed for the next)
        var titles = new List<(string, DateTime)> { (first, new DateTime(2024, 1, 1, 12, 0, 0)) };
        // Each pass puts a newer item at index 0 and republishes the whole list, so one update
        // finds exactly one new item.
        for (var day = 2; day <= 4; day++)
        {
            titles.Insert(0, (Unique("第" + day + "条"), new DateTime(2024, 1, day, 12, 0, 0)));
            server.Feed("feed.xml", titles.ToArray());
            Assert.Contains("更新成功", await Update(b, url));
        }

        var items = await Items(b, categoryId);
        // Compares in order, so Rss.aspx must list the stored items newest first and each title
        // only once.
        Assert.Equal(titles.Select(t => t.Item1), items.Keys);
        // Every stored item has its own file path.
        Assert.Equal(items.Count, items.Values.Distinct().Count());
        var (location, page) = await ReadMht(b, items[titles[0].Item1]);
        // The stored page's Content-Location is the item link, which lies on the test server.
        Assert.StartsWith(server.Address, location);
        Assert.Contains("page of " + titles[0].Item1, page);
        lock (server.Files) server.Files["page.html"] = "<html><body>p</body></html>";
        await b.Get("Rss/Add_Html.aspx");
        Assert.Contains("添加成功", await b.Post(F("TextBox1", server.Address + "page.html", "ddlClassName", categoryId, "Button1", "添 加")));

        // more feeds than a page of 4 holds: the three feed lists page with 下一页 and 末页
        while (Browser.Pager(await b.Get("Rss/Rss_Management.aspx")).Count < 2)
            Assert.Contains("添加成功", await AddFeed(b, server.Feed(Unique("feed") + ".xml", (Unique("条"), new DateTime(2024, 2, 1))), categoryId));
        // Pager's tuple holds the current page, the page count and the grid. PageNext must reach
        // page 2 with a different grid, and PageEnd must land on the page numbered count.
        foreach (var list in new[] { "Rss/Rss_Management.aspx", "Rss/Rss_Update.aspx", "Rss/Rss_ManagementCategory.aspx" })
        {
            var (_, count, firstPage) = Browser.Pager(await b.Get(list));
            var next = Browser.Pager(await b.Post(F(), "PageNavigation1$PageNext"));
            Assert.Equal(2, next.Page);
            Assert.NotEqual(firstPage, next.Grid);
            Assert.Equal(count, Browser.Pager(await b.Post(F(), "PageNavigation1$PageEnd")).Page);
        }
    }

    [Fact]
    public async Task SavedPage_IsStoredUnderItsCategoryAndOpens()
    {
        using var server = new LocalServer();
        lock (server.Files) server.Files["page.html"] = "<html><body>保存的网页</body></html>";
        var b = await As("admin", "admin");
        var categoryId = await NewCategory(b, Unique("页"));
        await b.Get("Rss/Add_Html.aspx");
        Assert.Contains("添加成功", await b.Post(F("TextBox1", server.Address + "page.html", "ddlClassName", categoryId, "Button1", "添 加")));

        var items = await Items(b, categoryId);
        // A saved page is listed under the fixed title 独立的页面, not under any text taken from the
        // page.
        Assert.Equal(new[] { "独立的页面" }, items.Keys);
        Assert.Contains("保存的网页", (await ReadMht(b, items["独立的页面"])).Page);
        await b.Get("Rss/Rss_Details.aspx");
        Assert.Contains(items["独立的页面"], await b.Post(F(), "PageNavigation1$PageEnd")); // the newest is on the last page
    }

    [Fact]
    public async Task Search_FindsStoredItemsByTitle()
    {
        using var server = new LocalServer();
        var b = await As("admin", "admin");
        var categoryId = await NewCategory(b, Unique("搜"));
        var word = Unique("词");
        // Only the first of the two items carries the search word.
        var url = server.Feed("feed.xml", (word + "新闻", new DateTime(2024, 1, 2, 12, 0, 0)), (Unique("其它"), new DateTime(2024, 1, 1, 12, 0, 0)));
        await b.Get("Rss/Rss_Management.aspx");
        await AddFeed(b, url, categoryId);

        Assert.Contains("Rss.aspx", await b.Get("Rss/RsseSearch.aspx"));
        await b.Get("Rss/Rss.aspx");
        await b.Post(F("tbCondition", word, "Button1", "搜 索"));
        var found = Regex.Matches(b.Html, @"\.mht'[^>]*>(.*?)</a>").Select(m => m.Groups[1].Value).ToList();
        // Exactly one result, with the matched word wrapped in a span of class STYLE.
        Assert.Equal(new[] { "<span class='STYLE'>" + word + "</span>新闻" }, found);
    }

    [Fact]
    public async Task Feeds_UnreachableFeedIsRefusedAndUpdateAddsOnlyNewItemsToItsOwnFeed()
    {
        using var server = new LocalServer();
        var b = await As("admin", "admin");
        var categoryId = await NewCategory(b, Unique("更"));
        await b.Get("Rss/Rss_Management.aspx");
        var missing = server.Address + Unique("none") + ".xml";
        // The feed path is not served, so the 404 makes the add be refused and the feed stays out
        // of the list.
        Assert.Contains("此RSS源不支持", await AddFeed(b, missing, categoryId));
        Assert.DoesNotContain(missing, b.Html);

        var old = Unique("旧");
        var url = server.Feed("a.xml", (old, new DateTime(2024, 1, 1, 12, 0, 0)));
        await AddFeed(b, url, categoryId);
        // A second feed in the same category, used to check that updating a.xml stores nothing
        // from b.xml.
        await AddFeed(b, server.Feed("b.xml", (Unique("别的源"), new DateTime(2024, 1, 1, 12, 0, 0))), categoryId);
        var fresh = Unique("新");
        server.Feed("a.xml", (fresh, new DateTime(2024, 1, 5, 12, 0, 0)), (old, new DateTime(2024, 1, 1, 12, 0, 0)));
        await Update(b, url);
        // Updating twice must store the new item only once.
        await Update(b, url);
        var html = await b.Get("Rss/Rss.aspx?ChildID=" + categoryId);
        Assert.Single(Regex.Matches(html, fresh));
        var newer = Unique("更新");
        server.Feed("a.xml", (newer, new DateTime(2024, 1, 9, 12, 0, 0)), (old, new DateTime(2024, 1, 1, 12, 0, 0)));
        await Update(b, url);
        html = await b.Get("Rss/Rss.aspx?ChildID=" + categoryId);
        Assert.Contains(newer, html);
        // The old item is still stored just once after three updates that republished it.
        Assert.Single(Regex.Matches(html, old));

        lock (server.Files) server.Files.Remove("a.xml");
        // With a.xml removed, the server answers 404 and the update reports failure.
        Assert.Contains("更新失败", await Update(b, url));
    }

    [Fact]
    public async Task Categories_DuplicateChildAndDeletingACategoryWithItemsAreRefused()
    {
        using var server = new LocalServer();
        lock (server.Files) server.Files["p.html"] = "<html><body>p</body></html>";
        var b = await As("admin", "admin");
        var top = Unique("留");
        var topId = await NewCategory(b, top);
        var child = Unique("子");
        var childId = await NewChild(b, topId, child);
        await b.Get("Rss/RssTypeSet.aspx?classID=" + topId);
        // Adding a child under the same parent with an existing child's name is refused.
        Assert.Contains("子类别重复", await b.Post(F("txtChild", child, "btnSubmint", "保 存")));

        await b.Get("Rss/Add_Html.aspx");
        Assert.Contains("此页面不支持下载", await b.Post(F("TextBox1", "不是网址", "ddlClassName", childId, "Button1", "添 加")));
        // Both a text that is not an address and an address that returns 404 are refused.
        Assert.Contains("此页面不支持下载", await b.Post(F("TextBox1", server.Address + "none.html", "ddlClassName", childId, "Button1", "添 加")));
        await b.Post(F("TextBox1", server.Address + "p.html", "ddlClassName", childId, "Button1", "添 加"));
        await b.Get("Rss/RssTypeSet.aspx");
        // The item saved under the child counts against deleting its parent: the refusal reports 1
        // record and the child stays listed.
        Assert.Contains("此类别下有1条记录,不能删除类别", await Click(b, top + "<", "lbDel"));
        Assert.Contains(child, await b.Get("Rss/RssTypeSet.aspx"));
    }
}
