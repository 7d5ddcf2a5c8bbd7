/*
 * Tests news and bulletins and the forum pages through Browser sessions, asserting on the returned
 * HTML. Release fills in and posts the release form, optionally uploading an attachment first on
 * the same page so the later post goes out with it in the form. ArticleId and RowButton find an
 * item in list pages by its unique title. The tests cover picture upload, read counts, attachment
 * download, visibility by unit, a user without release rights, editing, and two sessions deleting
 * the same row.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>News and bulletins: release, browse, read, download, manage; the forum pages.</summary>
public class NewsTests
{
    // A 1x1 GIF for the picture, and attachment bytes of every value.
    private static readonly byte[] Gif = Convert.FromHexString("47494638396101000100800000ffffff00000021f90401000000002c00000000010001000002024401003b");
    /// <summary>
    /// 3000 bytes of i*7 mod 256. Since 7 and 256 share no factor, every byte value occurs, so a
    /// download must be byte-exact. 3000 bytes appear on the details page as 2KB.
    /// </summary>
    private static readonly byte[] Attachment = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();

    /// <summary>
    /// Same GUID-based naming as in the message tests, via a range slice.
    /// </summary>
    private static string Unique(string what) => what + Guid.NewGuid().ToString("N")[..8];


    /// <summary>Fills in Release.aspx (the editor's hidden field holds the body) and presses 发布, optionally with an attachment uploaded first.</summary>
    private static async Task<string> Release(Browser b, string title, string sendTo = "总公司,", string type = "新闻", string body = null, bool attach = false)
    {
        await b.Get("News/Release.aspx?Type=1");
        if (attach)
        {
            // The upload posts the release page back, and the attachment name then appears on the
            // page from which the release is posted.
            await b.PostFiles(new Dictionary<string, string> { ["btnUploadAttFile"] = "上传附件" },
                new Dictionary<string, (string, byte[])> { ["FileAttach"] = ("attach.bin", Attachment) });
            Assert.Contains("attach.bin", b.Html);
        }
        // With no body given, the content is the title in a paragraph, so an empty title gives
        // <p></p>.
        return await b.Post(new Dictionary<string, string>
        {
            ["tbTitle"] = title, ["txtContent"] = body ?? "<p>" + title + "</p>", ["ddlType"] = type,
            ["ddlImportance"] = "重要", ["txtSendTo"] = sendTo, ["btnSend"] = "发 布"
        });
    }

    /// <summary>
    /// Digits of articleid in the link whose text is exactly the title followed by &lt;, so a title
    /// that is a prefix of another does not match. Returns "" when absent.
    /// </summary>
    private static string ArticleId(string html, string title) =>
        Regex.Match(html, "articleid=(\\d+)\" target=\"_blank\">" + Regex.Escape(title) + "<").Groups[1].Value;

    /// <summary>The __doPostBack target of a row's link button (lbEdit / lbDel) on NewsManage.aspx.</summary>
    private static string RowButton(string html, string title, string button) =>
        Regex.Match(html, Regex.Escape(title) + "</a>.*?__doPostBack\\((?:&#39;|')([^&']+\\$" + button + ")", RegexOptions.Singleline).Groups[1].Value;

    [Fact]
    public async Task ReleaseNewsWithPictureAndAttachment()
    {
        var b = await As("admin", "admin");
        await b.Get("News/imgupload.aspx");
        await b.PostFiles(new Dictionary<string, string> { ["Button1"] = "上传并插入" },
            new Dictionary<string, (string, byte[])> { ["iFile"] = ("p.gif", Gif) });
        // The page writes the insert call with \x3cimg escaped, and the capture is the relative
        // path the editor would insert.
        var img = Regex.Match(b.Html, "TALVADOR_InsertSymbol\\('\\\\x3cimg src=(WebPic/pic\\d+\\.gif)").Groups[1].Value;
        Assert.NotEqual("", img);
        // The picture is served back byte for byte under News/.
        Assert.Equal(Gif, await b.GetBytes("News/" + img));

        var title = Unique("新闻");
        await Release(b, title, body: "<p>正文<img src=" + img + " border=0></p>", attach: true);
        Assert.Contains("信息发布成功!!", b.Html);
        // A second release posted from the result page without reloading Release.aspx.
        await b.Post(new Dictionary<string, string>
        {
            ["tbTitle"] = Unique("新闻"), ["txtContent"] = "<p>二</p>", ["ddlType"] = "新闻", ["ddlImportance"] = "重要", ["txtSendTo"] = "总公司,", ["btnSend"] = "发 布"
        });
        Assert.Contains("信息发布成功!!", b.Html);

        await b.Get("News/NewsManage.aspx");
        var id = ArticleId(b.Html, title);
        await b.Get("News/NewsDetails.aspx?articleid=" + id);
        Assert.Contains("<img src=" + img, b.Html);
        // The details page shows the attachment name with its size in KB.
        Assert.Contains("attach.bin(2KB)", b.Html);
    }

    [Fact]
    public async Task ReleaseRefusesAnEmptyTitleAndAPictureOfAnotherType()
    {
        var b = await As("admin", "admin");
        await Release(b, "");
        Assert.Contains("标题和内容不能为空!", b.Html);

        await b.Get("News/imgupload.aspx");
        await b.PostFiles(new Dictionary<string, string> { ["Button1"] = "上传并插入" },
            new Dictionary<string, (string, byte[])> { ["iFile"] = ("p.txt", Gif) });
        Assert.Contains("类型错误", b.Html);
        Assert.DoesNotContain("TALVADOR_InsertSymbol", b.Html);
    }

    [Fact]
    public async Task BrowseOpenAndDownloadABulletin()
    {
        var b = await As("admin", "admin");
        var title = Unique("公告");
        await Release(b, title, type: "公告", attach: true);

        await b.Get("Switch.aspx?Action=News&ClassID=2021");   // 系统新闻
        Assert.Contains("系统新闻", b.Html);
        Assert.DoesNotContain(title, b.Html);
        await b.Get("Switch.aspx?Action=News&ClassID=2022");   // 系统公告
        var id = ArticleId(b.Html, title);
        Assert.NotEqual("", id);

        await b.Get("News/NewsDetails.aspx?articleid=" + id);
        // Each view of the details page raises the read count by one.
        Assert.Contains("阅读次数：1", b.Html);
        await b.Get("News/NewsDetails.aspx?articleid=" + id);
        Assert.Contains("阅读次数：2", b.Html);
        // HtmlDecode turns entities in the href back into plain characters before the link is
        // requested.
        var link = WebUtility.HtmlDecode(Regex.Match(b.Html, "href='(Download\\.aspx\\?destFileName=[^']+)'").Groups[1].Value);
        Assert.Equal(Attachment, await b.GetBytes("News/" + link));
        // A name under AttachFiles that does not exist gives the not-found message.
        await b.Get("News/Download.aspx?destFileName=" + WebUtility.UrlEncode("\\AttachFiles\\admin\\none.bin"));
        Assert.Contains("文件不存在!", b.Html);

        await b.Get("Desktop.aspx");
        Assert.Contains(title, b.Html);
    }

    [Fact]
    public async Task OnlyTheChosenUnitsSeeAnItem()
    {
        var b = await As("admin", "admin");
        string mine = Unique("本单位"), other = Unique("外单位"), similar = Unique("相近单位");
        // mine goes to two units including 总公司, other only to a unique unit, and similar to a unit
        // whose name contains 总公司.
        await Release(b, mine, sendTo: "其他单位,总公司,");
        await Release(b, other, sendTo: Unique("其他单位") + ",");
        await Release(b, similar, sendTo: "总公司二部,");   // contains 总公司, is not it

        // The browse list and the desktop must both apply the same unit filter.
        foreach (var page in new[] { "News/NewsBrowse.aspx?Sel=1", "Desktop.aspx" })
        {
            await b.Get(page);
            Assert.Contains(mine, b.Html);
            Assert.DoesNotContain(other, b.Html);
            Assert.DoesNotContain(similar, b.Html);
        }
    }

    [Fact]
    public async Task AUserWithoutTheRightReleasesToHisUnitAndManagesOnlyHisNews()
    {
        var admin = await As("admin", "admin");
        var nick = Unique("news");
        await admin.Get("Users/NewUser.aspx");
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = nick, ["txtrealname"] = Unique("发布人"), ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        var user = new Browser();
        await user.Login(nick, "aaaaaa");

        await user.Get("News/Release.aspx?Type=1");
        // The unit picker is hidden for a user without the release right.
        Assert.Contains("visibility:hidden", user.Html);
        Assert.Matches("name=\"txtSendTo\" value=\"[^\",]+,\"", user.Html);   // his own unit
        string his = Unique("用户新闻"), admins = Unique("管理员新闻");
        // Only title, content and button are given, so the unit and type come from the page.
        await user.Post(new Dictionary<string, string> { ["tbTitle"] = his, ["txtContent"] = "<p>x</p>", ["btnSend"] = "发 布" });
        Assert.Contains("信息发布成功!!", user.Html);
        await Release(admin, admins);

        Assert.Contains(his, await user.Get("News/NewsBrowse.aspx?Sel=1"));
        await user.Get("News/NewsManage.aspx");
        Assert.Contains(his, user.Html);
        // The manage list shows this user's news but not admin's.
        Assert.DoesNotContain(admins, user.Html);
    }

    [Fact]
    public async Task ManageEditsAndDeletesOnesNews()
    {
        var b = await As("admin", "admin");
        string title = Unique("待改"), changed = Unique("已改");
        await Release(b, title);

        await b.Get("News/NewsManage.aspx");
        // lbEdit opens the edit form, marked by sel=2, with the old title filled in.
        await b.Post(new Dictionary<string, string>(), RowButton(b.Html, title, "lbEdit"));
        Assert.Contains("sel=2", b.Url.Query);
        Assert.Contains("value=\"" + title + "\"", b.Html);
        await b.Post(new Dictionary<string, string> { ["tbTitle"] = changed, ["txtContent"] = "<p>改后</p>", ["btnModify"] = "修 改" });
        Assert.Contains("信息修改成功!", b.Html);

        await b.Get("News/NewsManage.aspx");
        // The trailing < checks that the old title no longer ends a link text.
        Assert.DoesNotContain(title + "<", b.Html);
        var other = await As("admin", "admin");   // the same list open in a second window
        await other.Get("News/NewsManage.aspx");
        await b.Post(new Dictionary<string, string>(), RowButton(b.Html, changed, "lbDel"));
        Assert.DoesNotContain(changed, b.Html);
        // The second session still shows the deleted row, and its delete postback answers 删除出错！.
        await other.Post(new Dictionary<string, string>(), RowButton(other.Html, changed, "lbDel"));
        Assert.Contains("删除出错！", other.Html);
    }

    [Fact]
    public async Task TheForumPagesShowTheirForms()
    {
        var b = await As("admin", "admin");
        Assert.Contains("论坛首页", await b.Get("Forum/Default.aspx"));
        Assert.Contains("主题列表", await b.Get("Forum/SubjectList.aspx"));
        Assert.Contains("name=\"txtTitle\"", await b.Get("Forum/Announce.aspx"));
        await b.Get("Forum/ForumSet.aspx");
        Assert.Contains("txtBigClass", b.Html);
        // Posting class, board and introduction returns the 版块设置 page.
        await b.Post(new Dictionary<string, string> { ["txtBigClass"] = "大类", ["txtSmallClass"] = "版块", ["txtIntroduce"] = "简介", ["btnSubmint"] = "提 交" });
        Assert.Contains("版块设置", b.Html);
    }
}
