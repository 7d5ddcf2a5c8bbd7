/*
 * Drives the official-document settings pages end to end through logged-in Browser sessions. Each
 * step posts a Web Forms postback built from the current page's form, then checks the alert, list
 * rows or database values that come back. The helpers work on the rendered HTML: Row picks a list
 * row, Click fires that row's link button through __doPostBack, FindOnPages walks the pager and
 * Option maps a select's visible text to its value. NewUser, NewFlow and Delegation build fresh
 * fixtures with random names, so repeated runs don't collide. DocumentsTests.Sql sets up or checks
 * table rows that the pages can't easily reach or show.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Official documents' settings: templates, flows, seals and signatures, watching, delegation.</summary>
public class DocumentSettingsTests
{
    /// <summary>
    /// Random.Next excludes its upper bound, so the suffix runs from 100000 to 999998; "ds" might
    /// become "ds482913". A clash is unlikely but possible.
    /// </summary>
    private static string Unique(string prefix) => prefix + Random.Shared.Next(100000, 999999);
    /// <summary>
    /// Returns a date offset from today in yyyy-MM-dd form, the text the delegation date fields
    /// receive; Today(-1) is yesterday.
    /// </summary>
    private static string Today(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");


    /// <summary>A new user of 总公司/办公室 made on Users/NewUser.aspx (password aaaaaa): nick name, real name, UserID.</summary>
    private static async Task<(string Nick, string RealName, string ID)> NewUser(Browser admin)
    {
        var nick = Unique("ds");
        var realName = Unique("设置");
        await admin.Get("Users/NewUser.aspx");
        // Choosing the unit is its own postback, with ddlUnits as event target, so the page can
        // refresh before submitting. The department isn't posted: FormFields sends the selected
        // option or, failing that, the first one.
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        // No password is posted; the summary's aaaaaa is what the tests log in with afterwards.
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = nick, ["txtrealname"] = realName, ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        // the pickers' own list (SelectReceiver.aspx reads it): "UserID|RealName,..."
        var list = await admin.Get("Document/GetUserNameStr.aspx?ddlOneName=总公司&ddlTwoName=办公室");
        // Captures the digits before "|" and the real name: in "8|设置111111,15|设置482913" the name
        // "设置482913" gives "15". An absent name yields "".
        return (nick, realName, Regex.Match(list, "(\\d+)\\|" + realName).Groups[1].Value);
    }

    /// <summary>The list row that holds the text (rows of the entry form, with inputs and selects, left out), or "".</summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).Select(m => m.Value)
            .FirstOrDefault(r => r.Contains(text) && !r.Contains("<input") && !r.Contains("<select")) ?? "";

    /// <summary>
    /// Returns the text up to the first apostrophe of the first alert, or "" if the page has none.
    /// </summary>
    private static string Alert(string html) => Regex.Match(html, "alert\\('([^']*)'").Groups[1].Value;

    /// <summary>Clicks the link button of the row that holds the text.</summary>
    private static async Task Click(Browser b, string text, string link)
    {
        // Quotes may be literal or encoded as &#39;, and the captured target excludes quotes and
        // "&", so it stops at either form. A match looks like "GridView1$ctl03$lbDel".
        var target = Regex.Match(Row(b.Html, text), "__doPostBack\\((?:'|&#39;)([^'&]*\\$" + link + ")(?:'|&#39;)").Groups[1].Value;
        Assert.True(target != "", link + " not found in the row of " + text);
        // No fields are changed; the current form goes back with __EVENTTARGET naming the link.
        await b.Post(new Dictionary<string, string>(), target);
    }

    /// <summary>Turns the pages of PageNavigation1 until the text shows.</summary>
    private static async Task FindOnPages(Browser b, string text)
    {
        // Reads the page list once from the starting page. Each turn checks the current page, then
        // jumps to the next listed page. With three pages and the text on page 3: page 1 misses
        // and "第1页" is posted; page 1 misses again and "第2页" is posted; page 2 misses and "第3页" is
        // posted; the loop ends on page 3.
        foreach (Match page in Regex.Matches(b.Html, "<option[^>]*value=\"(第\\d+页)\"").ToList())
        {
            if (Row(b.Html, text) != "") return;
            await b.Post(new Dictionary<string, string> { ["PageNavigation1$GoPage"] = page.Groups[1].Value }, "PageNavigation1$GoPage");
        }
        // After the last jump, the whole page is searched, not only its list rows.
        Assert.Contains(text, b.Html);
    }

    /// <summary>
    /// Matches only an option whose text is exactly the given text, and returns "" if none matches.
    /// Escaping lets names with regex characters match literally.
    /// </summary>
    private static string Option(string html, string select, string text) =>
        WebUtility.HtmlDecode(Regex.Match(Regex.Match(html, "<select[^>]*name=\"" + Regex.Escape(select) + "\".*?</select>", RegexOptions.Singleline).Value,
            "<option[^>]*value=\"([^\"]*)\">" + Regex.Escape(text) + "</option>").Groups[1].Value);

    /// <summary>The steps as DocumentFlowStepBrowse.aspx lists them: "step name".</summary>
    private static List<string> Steps(string html) =>
        Regex.Matches(html, "<tr>\\s*<td>(\\d+)</td><td>([^<]*)</td>").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToList();

    /// <summary>A flow of 总公司 (with a flow type of its own) whose steps are handled by the given users; returns its AutoID.</summary>
    private static async Task<string> NewFlow(Browser admin, string title, params (string Name, string UserIDs)[] steps)
    {
        // Each flow gets a flow type of its own, created in the first view.
        var type = Unique("类");
        await admin.Get("Document/DocumentFlowDescription.aspx");
        // Views are switched by postback in this order: view 2 adds the type, view 3 adds the
        // flow, view 1 lists flows so the new one can be clicked.
        await admin.Post(new Dictionary<string, string>(), "LBView2");
        await admin.Post(new Dictionary<string, string> { ["txtType"] = type, ["btnAppendRole"] = "添加类别" });
        await admin.Post(new Dictionary<string, string>(), "LBView3");
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        // User IDs are a comma-terminated list; "1," is the admin, which the edit form shows as
        // "系统管理员,".
        await admin.Post(new Dictionary<string, string> { ["txtFlowName"] = title, ["ddlType"] = type, ["txtUserID"] = "1,", ["btnFlowAdd"] = "添加流程" });
        Assert.Equal("流程添加成功", Alert(admin.Html));
        await admin.Post(new Dictionary<string, string>(), "LBView1");
        await Click(admin, title, "lbStep");
        // The step page reached through lbStep carries the flow's AutoID in its query string,
        // which the callers need later.
        var id = Regex.Match(admin.Url.Query, "AutoID=(\\d+)").Groups[1].Value;
        // This post opens the step entry form; each post after it appends one step, so steps are
        // numbered in argument order.
        await admin.Post(new Dictionary<string, string> { ["btnFlowStepSet"] = "添加步骤" });
        foreach (var (name, ids) in steps)
        {
            await admin.Post(new Dictionary<string, string> { ["txtStepName"] = name, ["txtUserID"] = ids, ["btnFlowStepSet"] = "添加" });
            Assert.Equal("流程步骤添加成功！", Alert(admin.Html));
        }
        return id;
    }

    [Fact]
    public async Task StyleTypeAndStyleWithItsFieldsAreAddedEditedAndDeleted()
    {
        var admin = await As("admin", "admin");
        var type = Unique("类别");
        var style = Unique("模板");
        await admin.Get("Document/DocumentStyleType.aspx");
        // Posting the same type name twice must be refused with the exists alert.
        await admin.Post(new Dictionary<string, string> { ["txtType"] = type, ["btnSubmint"] = "添加" });
        Assert.Contains(type, admin.Html);
        await admin.Post(new Dictionary<string, string> { ["txtType"] = type, ["btnSubmint"] = "添加" });
        Assert.Equal("类别已经存在！", Alert(admin.Html));

        await admin.Get("Document/ManageStyle.aspx");
        await admin.Post(new Dictionary<string, string> { ["cmdNewStyle"] = "新建模板" });
        await admin.PostFiles(new Dictionary<string, string>
            { ["txtStyleName"] = style, ["txtStyleRemark"] = "请示用", ["ddlUnits"] = "总公司", ["ddlStyleType"] = Option(admin.Html, "ddlStyleType", type), ["cmdOK"] = "保存并定义字段" },
            new Dictionary<string, (string, byte[])> { ["fileTemplate"] = ("qingshi.doc", new byte[] { 1, 2, 3 }) });
        Assert.Contains("定义模板字段", admin.Html);
        await admin.Post(new Dictionary<string, string>
            { ["ddlFieldName"] = "a", ["txtFieldDescription"] = "标题", ["txtPosition"] = "1", ["cmdSave"] = "保存字段" });
        // The field's edit link is HTML-encoded, so &amp; is decoded before the GET.
        var edit = Regex.Match(admin.Html, "href='(DefineStyle\\.aspx\\?StyleID=\\d+&amp;DescriptionID=\\d+)'").Groups[1].Value;
        await admin.Get("Document/" + WebUtility.HtmlDecode(edit));
        Assert.Equal("标题", Browser.FormFields(admin.Html)["txtFieldDescription"]);
        // A checked checkbox posts "on", as a browser would.
        await admin.Post(new Dictionary<string, string> { ["txtFieldDescription"] = "公文标题", ["cbMultiLine"] = "on", ["cmdSave"] = "保存字段" });
        Assert.Contains("<td>公文标题</td>", admin.Html);

        await admin.Get("Document/ManageStyle.aspx");
        // The style list is filtered by type through a postback before the row can be found.
        await admin.Post(new Dictionary<string, string> { ["ddlStyleType"] = Option(admin.Html, "ddlStyleType", type) }, "ddlStyleType");
        Assert.Contains("请示用", Row(admin.Html, style));
        await Click(admin, style, "lbEdit");
        // Re-saving the style with a new file keeps the fields defined earlier, as the next check
        // shows.
        await admin.PostFiles(new Dictionary<string, string> { ["txtStyleRemark"] = "函件用", ["ddlUnits"] = "总公司", ["cmdOK"] = "保存并定义字段" },
            new Dictionary<string, (string, byte[])> { ["fileTemplate"] = ("hanjian.doc", new byte[] { 4, 5 }) });
        Assert.Contains("<td>公文标题</td>", admin.Html);

        await admin.Get("Document/DocumentStyleType.aspx");
        // A type that still has a style can't be deleted; once the style is removed, deletion
        // succeeds.
        await Click(admin, type, "lbdel");
        Assert.Equal("此类别下已经有模板信息，请先删除模板！", Alert(admin.Html));
        await admin.Get("Document/ManageStyle.aspx");
        await admin.Post(new Dictionary<string, string> { ["ddlStyleType"] = Option(admin.Html, "ddlStyleType", type) }, "ddlStyleType");
        Assert.Contains("函件用", Row(admin.Html, style));
        await Click(admin, style, "lbDel");
        Assert.DoesNotContain(style, admin.Html);
        await admin.Get("Document/DocumentStyleType.aspx");
        await Click(admin, type, "lbdel");
        Assert.DoesNotContain(type, admin.Html);
    }

    [Fact]
    public async Task FlowIsDescribedEditedGivenStepsAndBrowsed()
    {
        var admin = await As("admin", "admin");
        var title = Unique("流程");
        // Two steps, both handled by the admin.
        var id = await NewFlow(admin, title, ("拟稿", "1,"), ("审核", "1,"));
        await admin.Get("Document/DocumentFlowDescription.aspx");
        await Click(admin, title, "lbEdit");
        Assert.Equal("系统管理员,", Browser.FormFields(admin.Html)["txtUserName"]);
        await admin.Post(new Dictionary<string, string> { ["txtFlowName"] = title + "改", ["btnFlowUpdate"] = "修改" });
        Assert.Equal("流程修改成功", Alert(admin.Html));

        await admin.Get("Document/DocumentFlowStepBrowse.aspx?AutoID=" + id);
        // The step page heads itself with an arrow and the renamed title.
        Assert.Contains("→ " + title + "改", admin.Html);
        await Click(admin, "审核", "lbEdit");
        await admin.Post(new Dictionary<string, string> { ["txtStepName"] = "签发", ["btnFlowStepSet"] = "保存" });
        Assert.Equal("步骤更新成功", Alert(admin.Html));
        await admin.Get("Document/DocumentFlowStepBrowse.aspx?AutoID=" + id + "&sel=1");
        // With sel=1 the steps are listed read-only: the renamed step keeps number 2, and no edit
        // links appear.
        Assert.Equal(new[] { "1 拟稿", "2 签发" }, Steps(admin.Html));
        Assert.Contains("系统管理员,", Row(admin.Html, "签发"));
        Assert.DoesNotContain("lbEdit", admin.Html);

        await admin.Get("Document/DocumentFlowDescription.aspx");
        await Click(admin, title + "改", "lbDel");
        Assert.DoesNotContain(title, admin.Html);

        // 16 newer flows put this one on the second page.
        var later = Unique("后页");
        // The exact title goes in first, followed by 16 rows named later + "前" + i.
        DocumentsTests.Sql("INSERT INTO Document_FlowDescription (Title, Units) VALUES ('" + later + "', '总公司')"
            + string.Concat(Enumerable.Range(0, 16).Select(i => ", ('" + later + "前" + i + "', '总公司')")));
        await admin.Get("Document/DocumentFlowDescription.aspx");
        await admin.Post(new Dictionary<string, string> { ["PageNavigation2$GoPage"] = "第2页" }, "PageNavigation2$GoPage");
        // Appending "<" makes Row require the exact title followed by markup, so the "前" rows
        // don't match.
        await Click(admin, later + "<", "lbDel");
        // Only the exact title is deleted on page 2; the 16 prefixed rows remain.
        Assert.Equal("16", DocumentsTests.Sql("SELECT COUNT(*) FROM Document_FlowDescription WHERE Title LIKE '" + later + "%'"));
        Assert.Equal("", DocumentsTests.Sql("SELECT AutoID FROM Document_FlowDescription WHERE Title = '" + later + "'"));
    }

    [Fact]
    public async Task StepOrderIsKeptOnInsertAndDelete()
    {
        var admin = await As("admin", "admin");
        var id = await NewFlow(admin, Unique("流程"), ("一审", "1,"), ("二审", "1,"), ("三审", "1,"));
        await admin.Get("Document/DocumentFlowStepBrowse.aspx?AutoID=" + id);
        // Inserting at step 1 prefills step number 2, so the new step goes after it.
        await Click(admin, "一审", "lbInsert");
        Assert.Equal("2", Browser.FormFields(admin.Html)["txtStep"]);
        await admin.Post(new Dictionary<string, string> { ["txtStepName"] = "插审", ["txtUserID"] = "1,", ["btnFlowStepSet"] = "插入" });
        // Later steps shift up by one; deleting a step closes the gap again.
        Assert.Equal(new[] { "1 一审", "2 插审", "3 二审", "4 三审" }, Steps(admin.Html));
        await Click(admin, "二审", "lbDel");
        Assert.Equal(new[] { "1 一审", "2 插审", "3 三审" }, Steps(admin.Html));
        await Click(admin, "一审", "lbDel");
        Assert.Equal(new[] { "1 插审", "2 三审" }, Steps(admin.Html));
    }

    [Fact]
    public async Task SealIsAddedGivenToUsersAndDeletedAndSignatureIsSet()
    {
        var admin = await As("admin", "admin");
        var (_, realName, userID) = await NewUser(admin);
        var seal = Unique("公章");
        await admin.Get("Document/DocumentSealSet.aspx");
        // Bmp() supplies the seal picture; the admin is its first user.
        await admin.PostFiles(new Dictionary<string, string> { ["txtSealName"] = seal, ["txtUserID"] = "1,", ["btnSubmint"] = "添加印章" },
            new Dictionary<string, (string, byte[])> { ["File1"] = ("seal.bmp", Bmp()) });
        Assert.Contains(seal, admin.Html);
        // A second seal with the same name is refused.
        await admin.PostFiles(new Dictionary<string, string> { ["txtSealName"] = seal, ["txtUserID"] = "1,", ["btnSubmint"] = "添加印章" },
            new Dictionary<string, (string, byte[])> { ["File1"] = ("seal.bmp", Bmp()) });
        Assert.Equal("签章已经存在！", Alert(admin.Html));
        var sealID = DocumentsTests.Sql($"SELECT SealID FROM EOffice_UnitsSeal WHERE SealName = '{seal}'");
        DocumentsTests.Sql($"UPDATE EOffice_UserSeal SET SealPwd = 'own' WHERE SealID = {sealID}"); // updating the seal keeps its users' passwords
        await admin.Get("Document/DocumentSealSet.aspx?SealID=" + sealID);
        // An empty file means no new picture, and the seal is updated with the same user list.
        await admin.PostFiles(new Dictionary<string, string> { ["txtUserID"] = "1,", ["btnUpdate"] = "更新印章" },
            new Dictionary<string, (string, byte[])> { ["File1"] = ("none.bmp", Array.Empty<byte>()) });
        Assert.Equal("own", DocumentsTests.Sql($"SELECT SealPwd FROM EOffice_UserSeal WHERE SealID = {sealID} AND UserID = 1"));

        // lbView opens the seal's users, where the admin's row has a delete link.
        await Click(admin, seal, "lbView");
        Assert.Contains("系统管理员", Row(admin.Html, "lbDel"));
        await admin.Post(new Dictionary<string, string> { ["ddlUser"] = userID, ["btnAppend"] = "添加使用人员" });
        Assert.Contains("lbDel", Row(admin.Html, realName));
        // Adding the same user twice is refused.
        await admin.Post(new Dictionary<string, string> { ["ddlUser"] = userID, ["btnAppend"] = "添加使用人员" });
        Assert.Equal("签章用户已经存在！", Alert(admin.Html));
        await Click(admin, realName, "lbDel");
        // The user's cell is gone once the row is deleted.
        Assert.Equal("", Row(admin.Html, "<td>" + realName + "</td>"));
        await admin.Post(new Dictionary<string, string> { ["btnReturn"] = "返回" });
        await Click(admin, seal, "lbDel");
        Assert.DoesNotContain(seal, admin.Html);

        await admin.Get("Document/DocumentSignaturePicSet.aspx?UserID=" + userID);
        // The bytes are the same BMP as before, and only the .jpg name differs, so the rejection
        // depends on the file name.
        await admin.PostFiles(new Dictionary<string, string> { ["btnSubmint"] = "确定" },
            new Dictionary<string, (string, byte[])> { ["File1"] = ("sign.jpg", Bmp()) });
        Assert.Equal("文件类型必须为BMP格式！", Alert(admin.Html));
        await admin.PostFiles(new Dictionary<string, string> { ["btnSubmint"] = "确定" },
            new Dictionary<string, (string, byte[])> { ["File1"] = ("sign.bmp", Bmp()) });
        Assert.Equal("签名保存成功！", Alert(admin.Html));
        await admin.Get("Document/DocumentSignatureSet.aspx?sel=1&sunits=总公司&sdept=办公室");
        // The user may sit on a later page of the office's list.
        await FindOnPages(admin, realName);
        Assert.Contains("已设置", Row(admin.Html, realName));
        await Click(admin, realName, "lbDel");
        Assert.Equal("签名删除成功！", Alert(admin.Html));
        // A second delete reports that no signature is left.
        await Click(admin, realName, "lbDel");
        Assert.Equal("签名不存在！", Alert(admin.Html));
    }

    /// <summary>A 1x1 white 24-bit BMP.</summary>
    private static byte[] Bmp() => Convert.FromHexString(
        "424D3A0000000000000036000000280000000100000001000000010018000000000004000000130B0000130B00000000000000000000FFFFFF00");

    [Fact]
    public async Task WatchersOfAUserAreSetAndRemoved()
    {
        var admin = await As("admin", "admin");
        var (_, watcher, _) = await NewUser(admin);
        await admin.Get("Document/DocumentViewSet.aspx?sel=1&sunits=总公司&sdept=办公室");
        await FindOnPages(admin, watcher);
        Assert.Contains("未监控", Row(admin.Html, watcher));
        await Click(admin, watcher, "lbUpdate");
        // Adding the admin twice still leaves a single admin row.
        await admin.Post(new Dictionary<string, string> { ["txtUserID"] = "1,", ["btnSubmint"] = "添加" });
        await admin.Post(new Dictionary<string, string> { ["txtUserID"] = "1,", ["btnSubmint"] = "添加" });
        Assert.Single(Regex.Matches(admin.Html, "<td>系统管理员</td>"));
        // Back in the list, the user's status reads watched.
        await admin.Post(new Dictionary<string, string> { ["btnCancel"] = "返回" });
        await FindOnPages(admin, watcher);
        Assert.Contains("已监控", Row(admin.Html, watcher));

        await admin.Get("Document/DocumentViewSet.aspx?sel=1&sunits=总公司&sdept=办公室");
        await FindOnPages(admin, watcher);
        await Click(admin, watcher, "lbUpdate");
        // Deleting the admin row removes the only watcher.
        await Click(admin, "系统管理员", "lbDel");
        Assert.DoesNotContain("<td>系统管理员</td>", admin.Html);
    }

    [Fact]
    public async Task WatcherSeesTheWatchedUsersAndTheWatchedSeesTheWatcher()
    {
        var admin = await As("admin", "admin");
        var (nick, watcherName, watcherID) = await NewUser(admin);
        var (watchedNick, watchedName, watchedID) = await NewUser(admin);
        var watcher = await As(nick, "aaaaaa");
        await watcher.Get("Document/DocumentUserWatch.aspx");
        // Searching with no watched user chosen is refused.
        await watcher.Post(new Dictionary<string, string> { ["btnSearch"] = "查看" });
        Assert.Equal("请选择一个监控人员！", Alert(watcher.Html));

        await admin.Get("Document/DocumentViewControlSet.aspx?UserID=" + watcherID + "&sunits=总公司&sdept=办公室");
        // The admin makes the second user watched by the first, after which the watched user
        // appears in the first user's drop-down.
        await admin.Post(new Dictionary<string, string> { ["txtUserID"] = watchedID + ",", ["btnSubmint"] = "添加" });
        await watcher.Get("Document/DocumentUserWatch.aspx");
        Assert.Equal(watchedID, Option(watcher.Html, "ddlUserName", watchedName));
        await watcher.Post(new Dictionary<string, string> { ["ddlUserName"] = watchedID, ["ddlWatch"] = "未结束的工作", ["btnSearch"] = "查看" });
        // A search redirects to a page whose query names the watched user.
        Assert.Contains("userIDControl=" + watchedID, watcher.Url.Query);
        Assert.Contains("没有公文", watcher.Html);
        Assert.Contains("未结束的工作", await watcher.Get("Document/DocumentWatch.aspx"));

        var watched = await As(watchedNick, "aaaaaa");
        // The watched user sees the watcher, while the watcher, who is watched by no one, sees the
        // empty message.
        Assert.Contains("<td>" + watcherName + "</td>", await watched.Get("Document/DocumentWatchUsers.aspx"));
        Assert.Contains("没有人员监控您的公文", await watcher.Get("Document/DocumentWatchUsers.aspx"));
    }

    [Fact]
    public async Task ReferenceNumbersCountWhatWaitsForTheUser()
    {
        var admin = await As("admin", "admin");
        var (nick, _, _) = await NewUser(admin);
        var user = await As(nick, "aaaaaa");
        // A new user's reply has eight comma-separated values: the first four are "0" and the last
        // is "no".
        var numbers = (await user.Get("GetReferenceNum.aspx")).Split(',');
        Assert.Equal(8, numbers.Length);
        Assert.Equal(new[] { "0", "0", "0", "0" }, numbers.Take(4));
        Assert.Equal("no", numbers[7]);
    }

    /// <summary>A handler of a new flow and the user that the handler delegates to, both logged in.</summary>
    private static async Task<(Browser Owner, Browser Delegate, string OwnerName, string DelegateName, string Flow)> Delegation(Browser admin)
    {
        var (ownerNick, ownerName, ownerID) = await NewUser(admin);
        var (delegateNick, delegateName, delegateID) = await NewUser(admin);
        var flow = Unique("委托流程");
        // The owner is the sole handler of the new flow's only step.
        await NewFlow(admin, flow, ("审批", ownerID + ","));
        var owner = await As(ownerNick, "aaaaaa");
        await owner.Get("Document/DocumentDelegate.aspx");
        // Choosing the delegate posts back and fills txtDelegate with the name. The owner stays on
        // this page with the flow and delegate selected, so callers post the dates next.
        await owner.Post(new Dictionary<string, string> { ["ddlFlowName"] = Option(owner.Html, "ddlFlowName", flow), ["ddlUserName"] = delegateID }, "ddlUserName");
        Assert.Equal(delegateName, Browser.FormFields(owner.Html)["txtDelegate"]);
        return (owner, await As(delegateNick, "aaaaaa"), ownerName, delegateName, flow);
    }

    [Fact]
    public async Task DocumentsAreDelegatedForAPeriodChangedAndEnded()
    {
        var admin = await As("admin", "admin");
        var (owner, dlg, ownerName, delegateName, flow) = await Delegation(admin);
        // The same fields are posted twice; the second time the delegation exists already.
        var form = new Dictionary<string, string> { ["beginDate"] = Today(-1), ["endDate"] = Today(30), ["btnSave"] = "委托" };
        await owner.Post(form);
        Assert.Contains(delegateName, Row(owner.Html, flow));
        Assert.Contains("正常", Row(owner.Html, flow));
        await owner.Post(form);
        Assert.Equal("委托类型已经存在！", Alert(owner.Html));

        await dlg.Get("Document/DocumentDelegate.aspx");
        // Switching the drop-down lists delegations made to this user, and the owner appears
        // there.
        await dlg.Post(new Dictionary<string, string> { ["DropDownList1"] = "委托给我的" }, "DropDownList1");
        Assert.Contains(ownerName, Row(dlg.Html, flow));
        Assert.Contains("没有委托给我的公文", await dlg.Get("Document/DocumentMyDelegate.aspx"));

        await owner.Get("Document/DocumentDelegate.aspx");
        await Click(owner, flow, "lbEdit");
        // Ticking cbDate turns the delegation long-term, so its row shows 长期.
        await owner.Post(new Dictionary<string, string> { ["cbDate"] = "on", ["btnUPdate"] = "修改" });
        Assert.Equal("委托修改成功！", Alert(owner.Html));
        await owner.Post(new Dictionary<string, string> { ["btnCancel"] = "返回" });
        Assert.Contains("长期", Row(owner.Html, flow));
        // lbset switches the status from 正常 to 失效.
        await Click(owner, flow, "lbset");
        Assert.Contains("失效", Row(owner.Html, flow));
        await Click(owner, flow, "lbDel");
        Assert.Equal("", Row(owner.Html, flow));
    }

    [Fact]
    public async Task DelegationPeriodIsRespected()
    {
        var admin = await As("admin", "admin");
        var (owner, _, _, _, flow) = await Delegation(admin);
        // A start after the end is refused.
        await owner.Post(new Dictionary<string, string> { ["beginDate"] = Today(5), ["endDate"] = Today(1), ["btnSave"] = "委托" });
        Assert.Equal("开始时间不能大于结束时间！", Alert(owner.Html));
        // A day that does not exist is refused with the validity-period alert.
        await owner.Post(new Dictionary<string, string> { ["beginDate"] = "2026-02-30", ["endDate"] = Today(1), ["btnSave"] = "委托" });
        Assert.Equal("请填写有效期！", Alert(owner.Html));
        // A period wholly in the past is saved but shows as expired, and its status can't be
        // toggled.
        await owner.Post(new Dictionary<string, string> { ["beginDate"] = Today(-30), ["endDate"] = Today(-2), ["btnSave"] = "委托" });
        Assert.Contains("失效", Row(owner.Html, flow));
        await Click(owner, flow, "lbset");
        Assert.Equal("已经超期，不能进行状态设置！", Alert(owner.Html));

        await Click(owner, flow, "lbEdit");
        await owner.Post(new Dictionary<string, string> { ["beginDate"] = "2026-02-30", ["endDate"] = Today(10), ["btnUPdate"] = "修改" });
        Assert.Equal("请填写有效期！", Alert(owner.Html));
        // Once the period covers today, lbset is accepted again and the row reads 正常.
        await owner.Post(new Dictionary<string, string> { ["beginDate"] = Today(-2), ["endDate"] = Today(10), ["btnUPdate"] = "修改" });
        await owner.Get("Document/DocumentDelegate.aspx");
        await Click(owner, flow, "lbset");
        Assert.Contains("正常", Row(owner.Html, flow));
    }
}
