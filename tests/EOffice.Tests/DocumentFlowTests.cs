/*
 * Takes incoming documents and drafts through the site's document flow, and also covers filing,
 * searching and personnel archives, with Browser sessions for the administrator and new users.
 * Each test makes its own users with NewUser and its own subjects with Unique. It then moves a
 * document through the pages: create it in the editor, register it, send it, handle or read it,
 * and file it. Row, Click and ClickField find a row by its text and raise one of its postbacks.
 * NewRecord holds back until the editor offers a record number not yet taken in this run. SendTo
 * looks through the departments for the receiver. Alert reads the message a page answers with.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Incoming and outgoing document flow, filing, and personnel archives.</summary>
public class DocumentFlowTests
{
    /// <summary>
    /// Gives the prefix plus six random digits, from 100000 up to 999998.
    /// </summary>
    private static string Unique(string prefix) => prefix + Random.Shared.Next(100000, 999999);


    /// <summary>A new user made by the administrator on Users/NewUser.aspx (password aaaaaa), logged in.</summary>
    private static async Task<(Browser B, string RealName)> NewUser(Browser admin)
    {
        // The user is registered in 总公司 by posting the unit list's postback first. The test gets
        // back a browser already logged in as that user, and the real name by which SendTo finds
        // them.
        var nick = Unique("flow");
        var realName = Unique("办理");
        await admin.Get("Users/NewUser.aspx");
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = nick, ["txtrealname"] = realName, ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        return (await As(nick, "aaaaaa"), realName);
    }

    /// <summary>The row of a list that holds the text, or "" when it is not there.</summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>Clicks the link button of the row that holds the text.</summary>
    private static async Task Click(Browser b, string text, string link)
    {
        var row = Row(b.Html, text);
        // The row is still HTML-encoded, so the quote around the target may be ' or &#39;. The
        // target must end in "$" and the link's ID.
        var target = Regex.Match(row, "__doPostBack\\((?:'|&#39;)([^'&]*\\$" + link + ")(?:'|&#39;)").Groups[1].Value;
        Assert.True(target != "", link + " not found in the row of " + text);
        await b.Post(new Dictionary<string, string>(), target);
    }

    /// <summary>Clicks a ButtonField of the row that holds the text (posted back as grid + "Command$row").</summary>
    private static async Task ClickField(Browser b, string text, string command)
    {
        // Captures the grid's postback target and the argument of the form Command$N, N being the
        // row number, and posts them as __EVENTTARGET and __EVENTARGUMENT.
        var m = Regex.Match(Row(b.Html, text), "__doPostBack\\((?:'|&#39;)([^'&]*)(?:'|&#39;),(?:'|&#39;)(" + command + "\\$\\d+)(?:'|&#39;)");
        Assert.True(m.Success, command + " not found in the row of " + text);
        await b.Post(new Dictionary<string, string> { ["__EVENTARGUMENT"] = m.Groups[2].Value }, m.Groups[1].Value);
    }

    /// <summary>The editor pages number a new document by the clock's second: wait for a number not used yet.</summary>
    private static readonly HashSet<string> Used = new HashSet<string>();
    /// <summary>
    /// Reloads the editor page every 500 ms until its RecordID can be added to Used. Browser is
    /// left on that page, so the caller's next Post saves the record under the new number. Used is
    /// static, so numbers taken by any test of this class in the run count.
    /// </summary>
    private static async Task NewRecord(Browser b, string path)
    {
        while (!Used.Add(Browser.FormFields(await b.Get(path))["RecordID"])) await Task.Delay(500);
    }

    /// <summary>
    /// Maps each option's text to its value, both HTML-decoded, so "办理12" maps to that user's
    /// account value. Where texts repeat, the first value is kept. A missing select gives an empty
    /// map.
    /// </summary>
    private static Dictionary<string, string> Options(string html, string select) =>
        Regex.Matches(Regex.Match(html, "<select[^>]*name=\"" + select + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value,
            "<option[^>]*value=\"([^\"]*)\"[^>]*>([^<]*)</option>")
        .GroupBy(m => WebUtility.HtmlDecode(m.Groups[2].Value)).ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[1].Value));

    /// <summary>On DocumentFlowSend.aspx: finds the receiver by department, moves them to the right and sends.</summary>
    private static async Task SendTo(Browser b, string realName)
    {
        // Each department is posted to the ddlDept postback, which refills listAccount. The loop
        // stops at the first department that lists the real name. If none does, TryGetValue leaves
        // id null and the assertion fails.
        string id = null;
        foreach (var dept in Options(b.Html, "ddlDept").Values.ToList())
        {
            await b.Post(new Dictionary<string, string> { ["ddlDept"] = dept }, "ddlDept");
            if (Options(b.Html, "listAccount").TryGetValue(realName, out id)) break;
        }
        Assert.NotNull(id);
        // The account is moved to the receivers' side with btnToR, and a second post sends,
        // because btnSend posts only the form the first post returned.
        await b.Post(new Dictionary<string, string> { ["listAccount"] = id, ["btnToR"] = "选择 >" });
        await b.Post(new Dictionary<string, string> { ["btnSend"] = "发 送" });
        Assert.Contains("发送成功", b.Html);
    }

    /// <summary>An incoming document made on DocumentLocal.aspx (as 建立Word收文 opens it) and registered; returns its RecordID.</summary>
    private static async Task<string> RegisteredIncoming(Browser b, string subject)
    {
        await b.Get("DocumentFlow/DocumentRegister.aspx");
        await b.Post(new Dictionary<string, string> { ["btnOpen"] = "建立Word收文" });
        Assert.EndsWith("/DocumentLocal.aspx", b.Url.AbsolutePath);
        // The editor is reloaded under its own path and query until it offers a fresh RecordID.
        // The Subject post then saves the new document, and its URL then carries the number read
        // on the next line.
        await NewRecord(b, b.Url.PathAndQuery.TrimStart('/'));
        await b.Post(new Dictionary<string, string> { ["Subject"] = subject, ["Entitle"] = "收文" });
        var recordID = Regex.Match(b.Url.Query, "RecordID=(\\d+)").Groups[1].Value;
        await b.Get("DocumentFlow/DocumentRegister.aspx");
        await Click(b, subject, "lbRegister");
        // The registration's file number is 办字 plus the RecordID, with the sequence number 1 and
        // the copy count 3. After saving, the page returns to DocumentRegister.aspx.
        await b.Post(new Dictionary<string, string> { ["tb_zh"] = "办字" + recordID, ["tb_XuHao"] = "1", ["tb_YsFs"] = "3", ["btnRegister"] = "登 记" });
        Assert.EndsWith("/DocumentRegister.aspx", b.Url.AbsolutePath);
        return recordID;
    }

    /// <summary>A registered incoming document sent on to the receiver's circulation box.</summary>
    private static async Task SendIncoming(Browser b, string subject, string receiver)
    {
        await b.Get("DocumentFlow/DocumentRegister.aspx");
        await Click(b, subject, "lbReSend");
        Assert.EndsWith("/DocumentFlowSend.aspx", b.Url.AbsolutePath);
        await SendTo(b, receiver);
    }

    [Fact]
    public async Task IncomingDocumentIsRegisteredSentHandledAndDone()
    {
        var admin = await As("admin", "admin");
        var (handler, handlerName) = await NewUser(admin);
        var subject = Unique("收文");
        await RegisteredIncoming(admin, subject);
        await SendIncoming(admin, subject, handlerName);
        Assert.Contains(subject, await admin.Get("DocumentFlow/DocumentAreadySend.aspx"));
        // Sending moves the document from the registration list to the sent list.
        Assert.DoesNotContain(subject, await admin.Get("DocumentFlow/DocumentRegister.aspx"));

        await handler.Get("DocumentFlow/DocumentChuanYue.aspx?selID=1");
        await Click(handler, subject, "lbBanLi");
        // The handler gives the opinion as type ld. lbResult then shows the opinion, and
        // lbAreadyBl moves the document from box 1 to the list at selID=2.
        await handler.Post(new Dictionary<string, string> { ["ddlType"] = "ld", ["tb_advice"] = "同意办理", ["btn_bl"] = "办 理" });
        Assert.Contains("办理完毕", handler.Html);
        await Click(handler, subject, "lbResult");
        Assert.Contains("同意办理", handler.Html);
        await Click(handler, subject, "lbAreadyBl");
        Assert.DoesNotContain(subject, handler.Html);
        Assert.Contains(subject, await handler.Get("DocumentFlow/DocumentChuanYue.aspx?selID=2"));
    }

    [Fact]
    public async Task DocumentIsCirculatedToAReaderWhoReadsIt()
    {
        var admin = await As("admin", "admin");
        var (reader, readerName) = await NewUser(admin);
        var subject = Unique("传阅");
        await RegisteredIncoming(admin, subject);
        // The administrator sends the document to their own name first, so it reaches their box 1
        // and can be forwarded from there to the reader.
        await SendIncoming(admin, subject, "系统管理员");
        await admin.Get("DocumentFlow/DocumentChuanYue.aspx?selID=1");
        await Click(admin, subject, "lbReSend");
        await SendTo(admin, readerName);

        await reader.Get("DocumentFlow/DocumentChuanYue.aspx?selID=1");
        await Click(reader, subject, "lbContent");
        // lbContent opens a page that links to DocumentBrowse.aspx for the record.
        Assert.Contains("DocumentBrowse.aspx?RecordID=", reader.Html);
        await Click(reader, subject, "lbAreadyBl");
        Assert.Contains(subject, await reader.Get("DocumentFlow/DocumentChuanYue.aspx?selID=2"));
    }

    [Fact]
    public async Task DraftIsWrittenSentEditedAndSaved()
    {
        var admin = await As("admin", "admin");
        var (handler, handlerName) = await NewUser(admin);
        var subject = Unique("拟稿");
        await admin.Get("DocumentFlow/NiGao.aspx");
        await admin.Post(new Dictionary<string, string> { ["btnWord"] = "新建Word文稿" });
        Assert.EndsWith("/DocumentEdit.aspx", admin.Url.AbsolutePath);
        // As with incoming documents, the editor is reloaded until its RecordID is fresh, and the
        // Subject post saves the draft.
        await NewRecord(admin, admin.Url.PathAndQuery.TrimStart('/'));
        await admin.Post(new Dictionary<string, string> { ["Subject"] = subject });
        Assert.Contains(subject, await admin.Get("DocumentFlow/NiGao.aspx"));

        await Click(admin, subject, "lbView");
        // lbView reopens the draft in the editor, and saving a new subject renames it in the draft
        // list.
        await admin.Post(new Dictionary<string, string> { ["Subject"] = subject + "改" });
        Assert.Contains(subject + "改", await admin.Get("DocumentFlow/NiGao.aspx"));

        await Click(admin, subject + "改", "lbReSend");
        await SendTo(admin, handlerName);
        // This checks the plain subject, which is also part of the renamed one, so the draft must
        // be gone from the list under both names.
        Assert.DoesNotContain(subject, await admin.Get("DocumentFlow/NiGao.aspx"));
        Assert.Contains(subject, await admin.Get("DocumentFlow/NiGaoAreadySend.aspx?SelID=1"));

        await handler.Get("DocumentFlow/NiGaoAreadySend.aspx?SelID=2");
        await Click(handler, subject, "lbBanLi");
        // The handling page links to DocumentBanLi.aspx with the record number. The review opinion
        // is posted for that number on DocumentTansact.aspx, with the type 核稿.
        var banLi = Regex.Match(handler.Html, "DocumentBanLi.aspx\\?RecordID=(\\d+)").Groups[1].Value;
        await handler.Get("DocumentFlow/DocumentTansact.aspx?stype=" + Uri.EscapeDataString("核稿") + "&RecordID=" + banLi);
        await handler.Post(new Dictionary<string, string> { ["tbContent"] = "核稿无误", ["Button1"] = "确 定" });
        await handler.Get("DocumentFlow/NiGaoAreadySend.aspx?SelID=2");
        await Click(handler, subject, "lbAreadyBl");
        // lbAreadyBl sends the handler to the list at SelID=3, which then shows the draft.
        Assert.EndsWith("SelID=3", handler.Url.Query);
        Assert.Contains(subject, handler.Html);
    }

    [Fact]
    public async Task HandledDocumentIsFiledAndFound()
    {
        var admin = await As("admin", "admin");
        var one = Unique("类");
        var subject = Unique("归档");
        await admin.Get("DocumentFlow/GuiDangSet.aspx");
        // Sets up a three-level filing category whose first level is unique, so ddlOne can pick it
        // below.
        await admin.Post(new Dictionary<string, string> { ["tbOne"] = one, ["tbTwo"] = "二级", ["tbThree"] = "三级", ["btnSet"] = "设 置" });
        Assert.Contains(one, await admin.Get("DocumentFlow/GuiDangSet.aspx"));

        await RegisteredIncoming(admin, subject);
        await SendIncoming(admin, subject, "系统管理员");
        await admin.Get("DocumentFlow/DocumentGuiDang.aspx?selID=2");
        Assert.Contains(subject, admin.Html);
        // The first level is chosen through the ddlOne postback before lbGuiDang, so the filing
        // uses that category. Once filed, the document leaves the filing list.
        await admin.Post(new Dictionary<string, string> { ["ddlOne"] = one }, "ddlOne");
        await Click(admin, subject, "lbGuiDang");
        Assert.DoesNotContain(subject, admin.Html);

        await admin.Get("DocumentFlow/GuiDangSearch.aspx?selID=2");
        await admin.Post(new Dictionary<string, string> { ["ddlOne"] = one }, "ddlOne");
        await admin.Post(new Dictionary<string, string> { ["btnSearch"] = "查 询" });
        Assert.Contains(subject, admin.Html);

        await admin.Get("DocumentFlow/DocumentSearch.aspx?selID=2");
        Assert.Contains(subject, admin.Html);
        await admin.Post(new Dictionary<string, string> { ["tbTitle"] = subject, ["btnSubmint"] = "查 询" });
        Assert.Contains(subject, admin.Html);
        // Nothing is asserted here, but Browser's Read still requires a success status and a page
        // without exceptionMessage.
        await admin.Get("DocumentFlow/DocumentLocal.aspx");
    }

    [Fact]
    public async Task ArchiveIsCreatedWithAPhotoListedAndShown()
    {
        var admin = await As("admin", "admin");
        var (_, name) = await NewUser(admin);
        await admin.Get("Archives/Index.aspx");
        // noarchives lists users with no archive yet, and SetArchives opens the new user's archive
        // form.
        await admin.Post(new Dictionary<string, string> { ["ddlSel"] = "noarchives", ["btnSerch"] = "查 询" });
        await ClickField(admin, name, "SetArchives");
        Assert.Contains(name, admin.Html);
        var number = Unique("NO");
        // Bytes that begin like a GIF file; the test only checks that ReadImage.aspx returns them
        // unchanged.
        var photo = new byte[] { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 1, 0, 1, 0, 0x80, 0, 0, 0xff, 0xff, 0xff, 0, 0, 0, 0x2c };
        await admin.PostFiles(new Dictionary<string, string> { ["txtNumber"] = number, ["txtSpeciality"] = "档案学", ["btnSubmint"] = "档案入库" },
            new Dictionary<string, (string, byte[])> { ["personImage"] = ("me.gif", photo) });
        Assert.Contains("档案入库成功", admin.Html);

        await admin.Get("Archives/Index.aspx");
        await admin.Post(new Dictionary<string, string> { ["ddlSel"] = "archives", ["btnSerch"] = "查 询" });
        await ClickField(admin, name, "BrowseArchives");
        Assert.Contains("档案学", admin.Html);
        // The archive page links its photo through ReadImage.aspx and the user's ID, which is then
        // fetched as raw bytes.
        var userID = Regex.Match(admin.Html, "ReadImage.aspx\\?userid=(\\d+)").Groups[1].Value;
        Assert.Equal(photo, await admin.GetBytes("Archives/ReadImage.aspx?userid=" + userID));
    }

    /// <summary>
    /// Gives the text of the first alert('…') in the last page, or "" when there is none.
    /// </summary>
    private static string Alert(Browser b) => Regex.Match(b.Html, "alert\\('([^']*)'\\)").Groups[1].Value;

    [Fact]
    public async Task ForwardingAndHandlingRulesAreChecked()
    {
        var admin = await As("admin", "admin");
        var subject = Unique("规则");
        await admin.Get("DocumentFlow/DocumentRegister.aspx");
        await admin.Post(new Dictionary<string, string> { ["btnOpen"] = "建立Word收文" });
        await NewRecord(admin, admin.Url.PathAndQuery.TrimStart('/'));
        await admin.Post(new Dictionary<string, string> { ["Subject"] = subject });
        await admin.Get("DocumentFlow/DocumentRegister.aspx");
        await Click(admin, subject, "lbReSend");
        // A document saved in the editor but not registered cannot be forwarded.
        Assert.Equal("文件必须先登记才能转发！", Alert(admin));

        await admin.Get("DocumentFlow/DocumentRegister.aspx");
        await Click(admin, subject, "lbRegister");
        // Registering with the form's own values and no new fields is accepted. The register page
        // comes back, which holds the lbReSend link clicked next.
        await admin.Post(new Dictionary<string, string> { ["btnRegister"] = "登 记" });
        await Click(admin, subject, "lbReSend");
        // Sending before any receiver is chosen is refused, and SendTo then sends on the same
        // page.
        await admin.Post(new Dictionary<string, string> { ["btnSend"] = "发 送" });
        Assert.Equal("请选择发送人员！", Alert(admin));
        await SendTo(admin, "系统管理员");

        await admin.Get("DocumentFlow/DocumentChuanYue.aspx?selID=1");
        await Click(admin, subject, "lbBanLi");
        await admin.Post(new Dictionary<string, string> { ["tb_advice"] = "", ["btn_bl"] = "办 理" });
        Assert.Equal("请输入办理意见！", Alert(admin));
        // The office opinion, type bgs, is taken once. A second bgs opinion on the same document
        // is refused, and lbResult still shows the first one.
        await admin.Post(new Dictionary<string, string> { ["ddlType"] = "bgs", ["tb_advice"] = "一", ["btn_bl"] = "办 理" });
        Assert.Equal("办理完毕！", Alert(admin));
        await Click(admin, subject, "lbBanLi");
        await admin.Post(new Dictionary<string, string> { ["ddlType"] = "bgs", ["tb_advice"] = "二", ["btn_bl"] = "办 理" });
        Assert.Equal("已存在办公室意见！", Alert(admin));
        await Click(admin, subject, "lbResult");
        Assert.Contains("一</textarea>", admin.Html);
    }

    [Fact]
    public async Task FilingAndSearchRulesAreChecked()
    {
        var admin = await As("admin", "admin");
        var one = Unique("类");
        await admin.Get("DocumentFlow/GuiDangSet.aspx");
        await admin.Post(new Dictionary<string, string> { ["tbOne"] = "", ["btnSet"] = "设 置" });
        Assert.Equal("一级类别必须填写！", Alert(admin));
        // A third level with no second level is refused. The same three levels posted twice are
        // refused the second time.
        await admin.Post(new Dictionary<string, string> { ["tbOne"] = one, ["tbTwo"] = "", ["tbThree"] = "三", ["btnSet"] = "设 置" });
        Assert.Equal("二级类别不能为空！", Alert(admin));
        await admin.Post(new Dictionary<string, string> { ["tbOne"] = one, ["tbTwo"] = "二", ["tbThree"] = "三", ["btnSet"] = "设 置" });
        await admin.Post(new Dictionary<string, string> { ["tbOne"] = one, ["tbTwo"] = "二", ["tbThree"] = "三", ["btnSet"] = "设 置" });
        Assert.Equal("所设类别已经存在！", Alert(admin));

        var subject = Unique("未选类");
        await RegisteredIncoming(admin, subject);
        await SendIncoming(admin, subject, "系统管理员");
        await admin.Get("DocumentFlow/DocumentGuiDang.aspx?selID=2");
        // Filing with no category chosen is refused, and the document stays in the filing list.
        await Click(admin, subject, "lbGuiDang");
        Assert.Equal("归档类别没有选择！", Alert(admin));
        Assert.Contains(subject, await admin.Get("DocumentFlow/DocumentGuiDang.aspx?selID=2"));

        await admin.Get("DocumentFlow/DocumentSearch.aspx?selID=2");
        // A start date without an end date is refused, and so is an end date before the start
        // date.
        await admin.Post(new Dictionary<string, string> { ["DateBegin"] = "2020-01-01", ["DateEnd"] = "", ["btnSubmint"] = "查 询" });
        Assert.Equal("查询日期不完全!", Alert(admin));
        await admin.Post(new Dictionary<string, string> { ["DateBegin"] = "2020-02-01", ["DateEnd"] = "2020-01-01", ["btnSubmint"] = "查 询" });
        Assert.Equal("结束日期比开始日期小!", Alert(admin));
        await admin.Post(new Dictionary<string, string> { ["DateBegin"] = "", ["DateEnd"] = "", ["tbTitle"] = subject, ["btnSubmint"] = "查 询" });
        Assert.Contains(subject, admin.Html);
        await admin.Post(new Dictionary<string, string> { ["tbTitle"] = subject + "无", ["btnSubmint"] = "查 询" });
        // The posted title, subject plus 无, comes back in the search box, but never followed by
        // "<". So this checks only that no cell text ends with the subject.
        Assert.DoesNotContain(subject + "<", admin.Html);
    }

    [Fact]
    public async Task ArchiveNumberAndPhotoTypeAreChecked()
    {
        var admin = await As("admin", "admin");
        var (_, first) = await NewUser(admin);
        var (_, second) = await NewUser(admin);
        var number = Unique("NO");
        // An empty part named none.gif goes in as the photo, so these archives are stored without
        // one.
        var none = new Dictionary<string, (string, byte[])> { ["personImage"] = ("none.gif", Array.Empty<byte>()) };
        // Two users get the same archive number: the first is stored and the second is refused.
        foreach (var (name, expected) in new[] { (first, "档案入库成功！"), (second, "编号不能重复！") })
        {
            await admin.Get("Archives/Index.aspx");
            await admin.Post(new Dictionary<string, string> { ["ddlSel"] = "noarchives", ["btnSerch"] = "查 询" });
            await ClickField(admin, name, "SetArchives");
            await admin.PostFiles(new Dictionary<string, string> { ["txtNumber"] = number, ["btnSubmint"] = "档案入库" }, none);
            Assert.Equal(expected, Alert(admin));
        }
        // Posted on the page left by the refused attempt, with a new number, so the only fault
        // left is the photo's .txt file type.
        await admin.PostFiles(new Dictionary<string, string> { ["txtNumber"] = number + "b", ["btnSubmint"] = "档案入库" },
            new Dictionary<string, (string, byte[])> { ["personImage"] = ("photo.txt", new byte[] { 1, 2, 3 }) });
        Assert.Equal("文件类型错误！", Alert(admin));
    }
}
