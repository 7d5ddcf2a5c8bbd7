/*
 * Drives the office-document pages end to end. Most tests first write rows straight into the
 * eoffice MySQL database through the mysql client. They then act through Browser sessions by
 * posting WebForms pages and check the HTML, alert texts and downloaded bytes. The helpers build
 * on each other: NewStyle and NewFlow lay out a style and its flow with Sql, and Draft goes
 * through OpenStyle and Click to start and save a draft. PickFree, Press and Alert handle the send
 * and sign pages. Exchange talks to the document client's server page with binary packets instead
 * of forms.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using ZenmeVio;

namespace EOffice.Tests;

/// <summary>Official documents: draft, send through a flow or to free receivers, sign, view.</summary>
public class DocumentsTests
{
    /// <summary>
    /// Appends a random number from 100000 to 999998, since the upper bound of Next is exclusive;
    /// "doc" gives e.g. "doc483920". Tests find their own rows, list entries and opinions by these
    /// values.
    /// </summary>
    private static string Unique(string prefix) => prefix + Random.Shared.Next(100000, 999999);

    /// <summary>Setup rows (styles, flows, signatures) that the settings pages would make.</summary>
    internal static string Sql(string sql)
    {
        // Runs all statements of one call in a single mysql process. -N drops the column header,
        // so a final SELECT yields bare values. Statements of one call share one session, which
        // lets NewStyle keep LAST_INSERT_ID in @s between them.
        var p = Process.Start(new ProcessStartInfo("mysql", new[] { "-uroot", "-N", "--default-character-set=utf8mb4", "eoffice", "-e", sql })
        { RedirectStandardOutput = true });
        // Output is read to the end before waiting, so a large result cannot fill the pipe and
        // stall the exit. Trim drops the trailing newline, leaving e.g. "57" for one value;
        // several rows stay joined by newlines.
        var output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        // An SQL error makes mysql exit non-zero and fails the test here, before any value is
        // returned.
        Assert.Equal(0, p.ExitCode);
        return output;
    }


    /// <summary>A new user of 总公司/办公室 made on Users/NewUser.aspx (password aaaaaa), logged in.</summary>
    private static async Task<(Browser B, string Name, string ID)> NewUser(Browser admin)
    {
        var nick = Unique("doc");
        var realName = Unique("公文");
        await admin.Get("Users/NewUser.aspx");
        // Posting the unit with ddlUnits as the postback target reloads the department list, which
        // must happen before 办公室 can be chosen.
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        await admin.Post(new Dictionary<string, string> { ["ddlDept"] = "办公室", ["txtusername"] = nick, ["txtrealname"] = realName, ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        // The new user's ID is read back from Accounts_Users by the unique nickname, as the text
        // mysql prints.
        return (await As(nick, "aaaaaa"), realName, Sql($"SELECT UserID FROM Accounts_Users WHERE NickName='{nick}'"));
    }

    /// <summary>A style of 总公司 with the fields a (标题, required) and b (正文), attached to the flow (0: none).</summary>
    private static string NewStyle(string flowID = "0") =>
        Sql($"INSERT INTO Document_StyleList (Style_Name, Units, FlowIDAttach) VALUES ('{Unique("模板")}', '总公司', {flowID}); SET @s = LAST_INSERT_ID();"
            + " INSERT INTO Document_StyleDescription (Style_ID, Field_Name, Field_Description, Judged, MultiLine, Height, Width, Position)"
            + " VALUES (@s, 'a', '标题', 1, 0, 20, 300, 1), (@s, 'b', '正文', 0, 1, 60, 300, 2); SELECT @s;");

    /// <summary>A flow of 总公司 whose steps 1, 2, ... go to the given users ("id," or "id,id,").</summary>
    private static string NewFlow(params string[] receivers)
    {
        // The flow header row; its ID comes from LAST_INSERT_ID in the same mysql call and is kept
        // as text for the step rows.
        var id = Sql($"INSERT INTO Document_FlowDescription (Title, isShare, ViewUserIDs, Units, sType) VALUES ('{Unique("流程")}', 0, '', '总公司', '发文'); SELECT LAST_INSERT_ID();");
        // One step row per argument, with Step counting from 1 and isEnd set only on the last.
        // NewFlow("5,", "7,") gives step 1 to user 5 and the final step 2 to user 7. With no
        // arguments the flow has no steps.
        for (var i = 0; i < receivers.Length; i++)
            Sql($"INSERT INTO Document_FlowSet (DescriptionID, Description, Step, ReceiverIDs, isEnd) VALUES ({id}, '步骤{i + 1}', {i + 1}, '{receivers[i]}', {(i == receivers.Length - 1 ? 1 : 0)})");
        return id;
    }

    /// <summary>
    /// The non-greedy match runs from each &lt;tr to the nearest &lt;/tr&gt;, so a row holding a
    /// nested table is cut at its first inner &lt;/tr&gt;. The first row containing the text wins,
    /// and "" stands for none so callers can keep matching without a null check.
    /// </summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>Clicks the link button (by its ID) of the row that holds the text.</summary>
    private static async Task Click(Browser b, string text, string link)
    {
        // Takes the full control name ending in $link from the __doPostBack call, whose quotes may
        // be raw or encoded as &#39;. For example, __doPostBack(&#39;gvList$ctl03$lbView&#39;,...)
        // gives gvList$ctl03$lbView for link lbView.
        var target = Regex.Match(Row(b.Html, text), "__doPostBack\\((?:'|&#39;)([^'&]*\\$" + link + ")(?:'|&#39;)").Groups[1].Value;
        Assert.True(target != "", link + " not found in the row of " + text);
        await b.Post(new Dictionary<string, string>(), target);
    }

    /// <summary>
    /// WebForms raises a Button's click when the button's name is among the posted fields, so "x"
    /// only has to be present. A dictionary passed in gets the button key added.
    /// </summary>
    private static Task Press(Browser b, string button, Dictionary<string, string> fields = null)
    {
        fields ??= new Dictionary<string, string>();
        fields[button] = "x";
        return b.Post(fields);
    }

    /// <summary>Finds the style on NewFile.aspx, from its last page back, and starts a draft on it.</summary>
    private static async Task OpenStyle(Browser b, string styleName)
    {
        await b.Get("Document/NewFile.aspx");
        // Starts on the last page of the style list, then steps back at most five pages until the
        // name shows. A style further back is not found, and the Click below fails its assertion.
        await b.Post(new Dictionary<string, string>(), "PageNavigation1$PageEnd");
        for (var i = 0; i < 5 && !b.Html.Contains(styleName); i++)
            await b.Post(new Dictionary<string, string>(), "PageNavigation1$PagePrev");
        await Click(b, styleName, "lbNewFile");
    }

    /// <summary>Writes a draft on the style (and saves it), from the list of NewFile.aspx.</summary>
    private static async Task Draft(Browser b, string styleName, string title, (string Name, byte[] Bytes)? file = null)
    {
        await OpenStyle(b, styleName);
        // The C# escape "\\" puts one literal backslash into txtb; the first test follows it
        // through two saves.
        var fields = new Dictionary<string, string> { ["txta"] = title, ["txtb"] = "正文\\内容", ["cmdSave"] = "保存草稿" };
        // Without a file the form is posted plainly; with one it goes as multipart, with the bytes
        // under fileSource.
        if (file == null) await b.Post(fields);
        else await b.PostFiles(fields, new Dictionary<string, (string, byte[])> { ["fileSource"] = file.Value });
        // The title echoed as a value attribute shows the save came back to the filled-in draft
        // form.
        Assert.Contains("value=\"" + title + "\"", b.Html);
    }

    private static string StyleName(string styleID) => Sql($"SELECT Style_Name FROM Document_StyleList WHERE Style_ID={styleID}");

    /// <summary>On DocumentSend.aspx / DocumentReSend.aspx: picks 总公司/办公室 and moves the user to the receivers.</summary>
    private static async Task PickFree(Browser b, string userID)
    {
        // Unit and department are posted as separate postbacks so each following list is filled
        // before use. listAccount then carries the ID that btnToR moves to the receivers.
        await b.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        await b.Post(new Dictionary<string, string> { ["ddlDept"] = "办公室" }, "ddlDept");
        await Press(b, "btnToR", new Dictionary<string, string> { ["listAccount"] = userID });
    }

    /// <summary>
    /// Text of the first alert('...') in the page, or "" when there is none. Tests compare it to
    /// the exact message, and "" means the post passed validation.
    /// </summary>
    private static string Alert(string html) => Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;

    /// <summary>
    /// The attachment bytes include 0, CR LF, 255 and 0x80, values a text conversion would alter,
    /// so the download must match them exactly. The draft is then shown to the admin, saved again,
    /// renamed and deleted.
    /// </summary>
    [Fact]
    public async Task DraftIsSavedWithAttachment_Listed_Edited_AndDeleted()
    {
        var admin = await As("admin", "admin");
        var (user, _, _) = await NewUser(admin);
        var style = NewStyle();
        var (title, bytes) = (Unique("草稿"), new byte[] { 0, 1, 2, 255, 13, 10, 0x80 });
        await Draft(user, StyleName(style), title, ("attach.bin", bytes));
        Assert.Contains("attach.bin</a>", user.Html);
        Assert.Contains("正文\\内容</textarea>", user.Html);

        await user.Get("Document/DraftList.aspx");
        await Click(user, title, "lbView");
        // The view page links the attachment as DownLoad.aspx?destFileName=..., relative to
        // Document/.
        var link = Regex.Match(user.Html, "href='(DownLoad.aspx\\?destFileName=[^']*)'").Groups[1].Value;
        Assert.Equal(bytes, await user.GetBytes("Document/" + link));
        // The row is found by field a, the unique title, to build the admin's URL for the user's
        // draft.
        var doc = Sql($"SELECT Doc_ID FROM Document_StyleDetails WHERE a = '{title}'");
        await admin.Get($"Document/DraftDocument.aspx?DocID={doc}&StyleID={style}");
        Assert.DoesNotContain(title, admin.Html); // another user's draft is neither shown nor deleted
        // The admin presses delete on that page; the attachment still downloading afterwards shows
        // the user's draft was kept.
        await Press(admin, "cmdDelete");
        Assert.Equal(bytes, await user.GetBytes("Document/" + link));
        // The user is still on the draft page that lbView opened, so this saves it again under a
        // new title.
        await Press(user, "cmdSave", new Dictionary<string, string> { ["txta"] = title + "改" });
        await user.Get("Document/DraftList.aspx");
        Assert.Contains(title + "改", user.Html);
        Assert.Equal(@"正文\\内容", Sql($"SELECT b FROM Document_StyleDetails WHERE a = '{title}改'")); // saved twice, unchanged (mysql prints the backslash doubled)

        await Click(user, title + "改", "leDe");
        Assert.DoesNotContain(title, user.Html);
        // The LIKE pattern covers both the first and the renamed title, so 0 means no row of the
        // draft remains.
        Assert.Equal("0", Sql($"SELECT COUNT(*) FROM Document_StyleDetails WHERE a LIKE '{title}%'"));
    }

    /// <summary>
    /// NewFlow gives step 1 to the first new user and the final step 2 to the second. The first
    /// handles and forwards with an opinion, the last signs, and both then see the document
    /// finished.
    /// </summary>
    [Fact]
    public async Task SentThroughAFixedFlow_StepByStep_UntilFinished()
    {
        var admin = await As("admin", "admin");
        var (first, _, firstID) = await NewUser(admin);
        var (last, lastName, lastID) = await NewUser(admin);
        var style = NewStyle(NewFlow(firstID + ",", lastID + ","));
        var title = Unique("流程公文");
        await Draft(admin, StyleName(style), title);
        await Press(admin, "cmdSend");
        Assert.Contains("按流程发送公文", admin.Html);
        // Sending with no receiver moved across is refused; btnAllToR then moves every listed
        // receiver.
        await Press(admin, "btnSend");
        Assert.Equal("请选择发送人员！", Alert(admin.Html));
        await Press(admin, "btnAllToR");
        await Press(admin, "btnSend");
        Assert.Contains(title, Row(admin.Html, "未签"));

        Assert.Contains(title, await first.Get("Desktop.aspx"));
        // The last user does not see it yet, since the document is only at step 1.
        Assert.DoesNotContain(title, await last.Get("Document/MyWork.aspx"));
        await first.Get("Document/MyWork.aspx");
        await Click(first, title, "lbBanLi");
        await Press(first, "cmdSend");
        // The forward page of step 1 offers the step 2 receiver.
        Assert.Contains(lastName, first.Html);
        await Press(first, "btnAllToR");
        await Press(first, "btnSend");
        Assert.Equal("请填写转发意见！", Alert(first.Html));
        await Press(first, "btnSend", new Dictionary<string, string> { ["txtAdvice"] = "核稿同意" });
        Assert.Contains("会签中", Row(first.Html, title));
        Assert.DoesNotContain(title, await first.Get("Document/MyWork.aspx"));

        await last.Get("Document/MyWork.aspx");
        await Click(last, title, "lbBanLi");
        // Step 2 ends the flow, so the page offers no send button, only signing. btnSinature opens
        // the form and btnSingnature submits it; an empty TextBox1 is refused.
        Assert.DoesNotContain("name=\"cmdSend\"", last.Html);
        await Press(last, "btnSinature");
        await Press(last, "btnSingnature", new Dictionary<string, string> { ["TextBox1"] = "" });
        Assert.Equal("请填写签署意见！", Alert(last.Html));
        await Press(last, "btnSingnature", new Dictionary<string, string> { ["TextBox1"] = "签发" });
        Assert.Contains("已办结", Row(last.Html, title));
        Assert.DoesNotContain(title, await last.Get("Document/MyWork.aspx"));
        await first.Get("Document/FinishedWork.aspx");
        Assert.Contains("已办结", Row(first.Html, title));
    }

    /// <summary>
    /// The admin sends to a freely picked user, who forwards to another with an opinion; that user
    /// signs. The admin's view must list each step's receiver and opinion in order and return the
    /// attachment.
    /// </summary>
    [Fact]
    public async Task SentToFreeReceivers_Resent_AndViewedWithOpinionsAndAttachment()
    {
        var admin = await As("admin", "admin");
        var (first, firstName, firstID) = await NewUser(admin);
        var (next, nextName, nextID) = await NewUser(admin);
        var style = NewStyle();
        var title = Unique("自由公文");
        var bytes = new byte[] { 0x25, 0x50, 0x44, 0x46, 0, 0xff };
        await Draft(admin, StyleName(style), title, ("text.pdf", bytes));
        await Press(admin, "cmdSend");
        await PickFree(admin, firstID);
        // A deadline before today is refused; an empty one is then accepted.
        await Press(admin, "btnSend", new Dictionary<string, string> { ["txtExpireDate"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") });
        Assert.Equal("办理时限必须大于当前日期!", Alert(admin.Html));
        await Press(admin, "btnSend", new Dictionary<string, string> { ["txtExpireDate"] = "" });
        Assert.Contains(title, admin.Html);

        await first.Get("Document/MyWork.aspx");
        await Click(first, title, "lbBanLi");
        await Press(first, "cmdSend");
        Assert.Contains("转发公文", first.Html);
        await PickFree(first, nextID);
        await Press(first, "btnSend", new Dictionary<string, string> { ["txtAdvice"] = "请阅办" });

        await next.Get("Document/MyWork.aspx");
        await Click(next, title, "lbBanLi");
        await Press(next, "btnSinature");
        await Press(next, "btnSingnature", new Dictionary<string, string> { ["TextBox1"] = "已阅" });

        await admin.Get("Document/MyDocument.aspx?id=0");
        Assert.Contains("已办结", Row(admin.Html, title));
        await Click(admin, title, "lbView");
        // All whitespace, newlines included, becomes single spaces, because . does not match a
        // newline without Singleline.
        Assert.Matches("第1步.*接收人:" + firstName + ".*批办意见:请阅办.*第2步.*接收人:" + nextName + ".*批办意见:已阅", Regex.Replace(admin.Html, "\\s+", " "));
        var link = Regex.Match(admin.Html, "href='(DownLoad.aspx\\?destFileName=[^']*)'").Groups[1].Value;
        Assert.Equal(bytes, await admin.GetBytes("Document/" + link));
    }

    /// <summary>
    /// Step 1 goes to user 1 and the other user, step 2 to the other user. The admin handles step 1
    /// and signs with cbSel checked, which ends the document at once. It then leaves both work
    /// lists, and its view names who ended it and at which step.
    /// </summary>
    [Fact]
    public async Task EndingADocument_TakesItOutOfEveryWorkList()
    {
        var admin = await As("admin", "admin");
        var (other, _, otherID) = await NewUser(admin);
        var style = NewStyle(NewFlow("1," + otherID + ",", otherID + ","));
        var title = Unique("结束公文");
        await Draft(admin, StyleName(style), title);
        await Press(admin, "cmdSend");
        await Press(admin, "btnAllToR");
        await Press(admin, "btnSend");
        Assert.Contains(title, await other.Get("Document/MyWork.aspx"));

        await admin.Get("Document/MyWork.aspx");
        await Click(admin, title, "lbBanLi");
        await Press(admin, "btnSinature");
        await Press(admin, "btnSingnature", new Dictionary<string, string> { ["TextBox1"] = "不同意，结束", ["cbSel"] = "on" });
        Assert.DoesNotContain(title, await other.Get("Document/MyWork.aspx"));
        Assert.DoesNotContain(title, await admin.Get("Document/MyWork.aspx"));
        await admin.Get("Document/MyDocument.aspx?id=0");
        Assert.Contains("已办结", Row(admin.Html, title));
        await Click(admin, title, "lbView");
        Assert.Matches("公文已由 <span id=\"lblName\">系统管理员</span> 在第<span id=\"lblStep\">1</span>步结束", admin.Html);
    }

    /// <summary>
    /// Signature and seal rows are written straight into the database, with the same stored
    /// password and the same image bytes. The draft form is refused with a separate alert for each
    /// wrong password, then saved and sent.
    /// </summary>
    [Fact]
    public async Task SignatureAndSeal_NeedTheirPasswords_AndShowInTheView()
    {
        var admin = await As("admin", "admin");
        var (user, _, userID) = await NewUser(admin);
        var (reader, _, readerID) = await NewUser(admin);
        var gif = Convert.FromHexString("47494638396101000100800000ffffff00000021f90401000000002c00000000010001000002024401003b");
        const string aaaaaa = "wU56X8BOyN8="; // "aaaaaa" as the settings pages store it
        Sql($"INSERT INTO EOffice_UserSet (SignatureUserID, UserSetPwd, SignaturePic) VALUES ({userID}, '{aaaaaa}', X'{Convert.ToHexString(gif)}')");
        var seal = Sql($"INSERT INTO EOffice_UnitsSeal (Units, SealName, SealImg) VALUES ('总公司', '{Unique("章")}', X'{Convert.ToHexString(gif)}'); SELECT LAST_INSERT_ID();");
        Sql($"INSERT INTO EOffice_UserSeal (UserID, SealID, SealPwd) VALUES ({userID}, {seal}, '{aaaaaa}')");
        var style = NewStyle();
        var title = Unique("签章公文");

        await OpenStyle(user, StyleName(style));
        // The first post asks only for the signature; the seal fields join once the signature
        // password is right.
        var fields = new Dictionary<string, string> { ["txta"] = title, ["cbSignature"] = "on", ["txtPrivatePwd"] = "bad", ["cmdSave"] = "保存草稿" };
        await user.Post(fields);
        Assert.Equal("签名密码错误！", Alert(user.Html));
        fields["txtPrivatePwd"] = "aaaaaa";
        fields["cbSeal"] = "on";
        fields["ddlSealName"] = seal;
        fields["txtPublicPwd"] = "bad";
        await user.Post(fields);
        Assert.Equal("签章密码错误！", Alert(user.Html));
        fields["txtPublicPwd"] = "aaaaaa";
        await user.Post(fields);
        Assert.Equal("", Alert(user.Html));
        await Press(user, "cmdSend");
        await PickFree(user, readerID);
        await Press(user, "btnSend");

        await reader.Get("Document/MyWork.aspx");
        await Click(reader, title, "lbView");
        // Both Sel values must appear as image sources, and both answers equal the stored bytes,
        // since signature and seal hold the same image. The DocID is read from the Sel=0 source;
        // the HTML encodes the ampersand as &amp;, while the request uses a plain &.
        foreach (var sel in new[] { "0", "1" })
        {
            Assert.Contains("src=\"DocumentShowSeal.ashx?Sel=" + sel + "&amp;DocID=", reader.Html);
            var docID = Regex.Match(reader.Html, "DocumentShowSeal.ashx\\?Sel=0&amp;DocID=(\\d+)").Groups[1].Value;
            Assert.Equal(gif, await reader.GetBytes($"Document/DocumentShowSeal.ashx?Sel={sel}&DocID={docID}"));
        }
    }

    /// <summary>Posts a packet built by iMsgServer2000 to the document client's server page; reads the answer back with it.</summary>
    private static async Task<iMsgServer2000> Exchange(Browser b, string option, string fileName, byte[] file = null)
    {
        // The request packet names the operation, record 1 and the file name, and carries the file
        // bytes as its body when given.
        var packet = new iMsgServer2000();
        packet.SetMsgByName("OPTION", option);
        packet.SetMsgByName("RECORDID", "1");
        packet.SetMsgByName("FILENAME", fileName);
        if (file != null) packet.MsgFileBody(file);
        // The browser's cookies are copied onto a separate HttpClient so the raw binary post runs
        // in the same logged-in session.
        var cookies = b.Cookies.GetCookieHeader(new Uri(Browser.Site));
        using var client = new HttpClient { BaseAddress = new Uri(Browser.Site) };
        var request = new HttpRequestMessage(HttpMethod.Post, "DocumentFlow/OfficeServer.aspx") { Content = new ByteArrayContent(packet.MsgVariant()) };
        request.Headers.Add("Cookie", cookies);
        var answer = new iMsgServer2000();
        // The reply bytes are loaded into a new packet, from which callers read error, status and
        // body.
        answer.MsgVariant(await (await client.SendAsync(request)).Content.ReadAsByteArrayAsync());
        return answer;
    }

    /// <summary>
    /// A SAVEFILE packet stores the body under a unique name, and LOADFILE returns the same bytes.
    /// Loading an unknown name gives an error text and a body size of 0.
    /// </summary>
    [Fact]
    public async Task OfficeServer_SavesAndLoadsTheDocumentAPacketCarries()
    {
        var admin = await As("admin", "admin");
        var name = Unique("文档") + ".doc";
        var body = new byte[] { 0xd0, 0xcf, 0x11, 0xe0, 0, 1, 2, 3, 255 };
        var saved = await Exchange(admin, "SAVEFILE", name, body);
        Assert.Equal("", saved.MsgError());
        Assert.Equal("保存成功!", saved.GetMsgByName("STATUS"));

        var loaded = await Exchange(admin, "LOADFILE", name);
        Assert.Equal("", loaded.MsgError());
        Assert.Equal(body, loaded.MsgFileBody());

        var missing = await Exchange(admin, "LOADFILE", Unique("无") + ".doc");
        Assert.Equal("打开失败!", missing.MsgError());
        Assert.Equal(0, missing.MsgFileSize());
    }
}
