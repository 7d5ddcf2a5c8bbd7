/*
 * Exercises the resource module end to end through a Browser session: personal and common address
 * lists, saved web addresses, resource types with released resources, and the network drive. Each
 * test logs in, posts form fields to the pages and asserts on the returned HTML or bytes. Private
 * helpers build field maps, find table rows, resolve the __doPostBack target of grid link buttons,
 * and create users, types and releases for the tests to use. Names get a random suffix so repeated
 * runs don't collide with earlier data. The permission tests create a second user with NewUser and
 * check what that session is refused or not shown.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Resource: address lists, web addresses, resources with their types, the network drive.</summary>
public class ResourceTests
{
    /// <summary>
    /// A logged-in session with the nick, the real name and the numeric id scraped from the
    /// receiver picker; Id is "" when the picker's list has no entry for the real name.
    /// </summary>
    private record User(Browser B, string Nick, string RealName, string Id);

    /// <summary>
    /// Appends the first six hex digits of a new GUID, so "res" becomes something like "res3f9a0c"
    /// and names stay distinct across runs and tests.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 6);


    /// <summary>A new user of the administrator's unit (password aaaaaa, no roles) made on Users/NewUser.aspx, logged in;
    /// the id as the receiver picker gets it.</summary>
    private static async Task<User> NewUser(Browser admin)
    {
        var nick = Unique("res");
        var real = Unique("资源");
        await admin.Get("Users/NewUser.aspx");
        // The second argument is the postback target, so choosing the unit posts back as the
        // dropdown would; the returned form's values give the unit and department that the
        // name-list query below needs.
        var form = Browser.FormFields(await admin.Post(F("ddlUnits", "总公司"), "ddlUnits"));
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = nick, ["txtrealname"] = real, ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        var list = await admin.Get("Resource/GetUserNameStr.aspx?ddlOneName=" + Uri.EscapeDataString(form["ddlUnits"]) + "&ddlTwoName=" + Uri.EscapeDataString(form["ddlDept"]));
        // The list holds entries of the form "id|realname", so "17|" followed by the new real name
        // yields "17"; the unique real name keeps the match on the new user.
        var id = Regex.Match(list, @"(\d+)\|" + real).Groups[1].Value;
        var b = new Browser();
        // A separate session, so later permission checks run as this user and not as the
        // administrator.
        await b.Login(nick, "aaaaaa");
        return new User(b, nick, real, id);
    }

    /// <summary>
    /// Turns alternating names and values into a field map: F("a", "1", "b", "2") gives a=1 and
    /// b=2. A repeated name keeps its last value, and an odd count throws on the final kv[i + 1].
    /// </summary>
    private static Dictionary<string, string> F(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    /// <summary>
    /// Takes the first &lt;tr&gt;…&lt;/tr&gt; block that contains the text. The match is non-greedy
    /// with Singleline so that each row matches on its own even across lines. Returns "" when no
    /// row matches, so regexes run on the result then find nothing.
    /// </summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>The __doPostBack target of the link button <paramref name="linkId"/> in the row that shows <paramref name="text"/>.</summary>
    private static string Target(string html, string text, string linkId)
    {
        // Entities are decoded first so the quotes inside __doPostBack('…') can be matched. The
        // row must contain both the text and "$linkId'", which skips rows that show the text but
        // lack that button.
        var row = Regex.Matches(WebUtility.HtmlDecode(html), "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value)
            .FirstOrDefault(r => r.Contains(text) && r.Contains("$" + linkId + "'")) ?? "";
        // Captures the whole control name ending in $linkId, e.g. "grid$ctl03$lbDel". The
        // assertion message names the link and the text when nothing is found.
        var target = Regex.Match(row, @"__doPostBack\('([^']*\$" + linkId + ")'").Groups[1].Value;
        Assert.True(target != "", linkId + " of " + text);
        return target;
    }

    /// <summary>
    /// Posts no fields, only the target taken from b.Html, so it acts on whatever page b holds
    /// last; callers load the list page before clicking.
    /// </summary>
    private static Task<string> Click(Browser b, string text, string linkId) => b.Post(new Dictionary<string, string>(), Target(b.Html, text, linkId));

    /// <summary>
    /// Inner HTML of the named select, or "" when there is none; used to see which options a user
    /// is offered.
    /// </summary>
    private static string Options(string html, string select) =>
        Regex.Match(html, "<select[^>]*name=\"" + select + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>A top type and a sub type of the administrator's unit, made on ResourceTypeSet.aspx; returns the top type's id.</summary>
    private static async Task<string> NewType(Browser admin, string top, string sub)
    {
        await admin.Get("Resource/ResourceTypeSet.aspx");
        // Saving with an empty child creates the top type. Its id is then read from the classID
        // link that directly precedes a span holding the top name.
        await admin.Post(F("txtParent", top, "txtChild", "", "btnSubmint", "保 存"));
        var id = Regex.Match(admin.Html, @"classID=(\d+)""><span[^>]*>" + top + "<").Groups[1].Value;
        // Opening the page with classID selects the top type as parent, so the next save adds sub
        // beneath it; children are listed with the "└ " prefix that is asserted.
        await admin.Get("Resource/ResourceTypeSet.aspx?classID=" + id);
        await admin.Post(F("txtChild", sub, "btnSubmint", "保 存"));
        Assert.Contains("└ " + sub, admin.Html);
        return id;
    }

    /// <summary>Lets the user release into and manage the type, on ResourceUserControlSet.aspx.</summary>
    private static async Task Grant(Browser admin, string typeId, string userId)
    {
        await admin.Get("Resource/ResourceUserControlSet.aspx?childID=" + typeId + "&parentID=0");
        // Ids are comma-terminated, e.g. "17,"; the type goes in childID with parentID=0.
        await admin.Post(F("txtUserID", userId + ",", "btnSubmint", "授 权"));
    }

    /// <summary>Releases a resource on ResourceRelease.aspx, with one attachment; to all, or to the receivers' ids ("1,5,").</summary>
    private static async Task<string> Release(Browser b, string typeId, string title, byte[] attachment, string receivers = null)
    {
        await b.Get("Resource/ResourceRelease.aspx");
        // The attachment is uploaded in its own postback first, with the type selected so the form
        // keeps it. The release post then sends an empty file map.
        await b.PostFiles(F("ddlClassName", typeId, "btnUploadAttFile", "上传附件"), new Dictionary<string, (string, byte[])> { ["FileAttach"] = ("attachment.bin", attachment) });
        var fields = F("ddlClassName", typeId, "tbTitle", title, "txtSummary", title + "摘要", "txtContent", "<p>" + title + "正文</p>", "txtSendToUnits", receivers ?? "", "btnSend", "发 布");
        // Only a null receivers list checks "all". An empty string sends no receivers and no
        // cbAll, which the server refuses in the permissions test.
        if (receivers == null) fields["cbAll"] = "on";
        return await b.PostFiles(fields, new Dictionary<string, (string, byte[])>());
    }

    /// <summary>
    /// The autoid of the browse link that is directly followed by the title text; "" if the title
    /// is not listed.
    /// </summary>
    private static string ResourceId(string html, string title) =>
        Regex.Match(html, @"ResourceBrowse\.aspx\?autoid=(\d+)'>" + title).Groups[1].Value;

    [Fact]
    public async Task PersonalAddressList_GroupsAndContacts()
    {
        var b = await As("admin", "admin");
        var group = Unique("组");
        await b.Get("Resource/GroupManage.aspx");
        await b.Post(F("txtGroupName", group, "btnSave", "添 加"));
        // Adding the same group name a second time must be refused with the error text.
        Assert.Contains("类别入库错误", await b.Post(F("txtGroupName", group, "btnSave", "添 加")));
        await Click(b, group, "lbModify");
        // Keeps the modify page's path and query so that another user can request the same URL
        // later.
        var modify = b.Url.PathAndQuery.TrimStart('/');
        await b.Post(F("txtGroupName", group + "改", "btnSave", "保 存"));
        Assert.Contains(group + "改", b.Html);

        var name = Unique("联系人");
        await b.Get("Resource/NewContacter.aspx");
        await b.Post(F("ddltype", group + "改", "txtName", name, "ddlSex", "女", "txtDepName", "某单位", "btnSave", "保 存"));
        Assert.Contains(name, b.Html);
        await Click(b, name, "lbEdit");
        // Keeps the edit URL, which carries the contact's id, for the other user's attempts.
        var edit = b.Url.PathAndQuery.TrimStart('/');
        await b.Post(F("txtMobilePhone", "13900000001", "btnModify", "保 存"));
        await Click(b, name, "lbDetails");
        Assert.Equal("13900000001", Browser.FormFields(b.Html)["txtMobilePhone"]);
        await b.Get("Resource/AddressListPersonal.aspx");
        Assert.Contains(name, await b.Post(F("txtName", name, "txtDep", "某单", "btnSearch", "查 询")));
        // Checks for ">name<" as cell text, because the search box echoes the name back in its
        // value attribute.
        Assert.DoesNotContain(">" + name + "<", await b.Post(F("txtName", name, "txtDep", "无此单位", "btnSearch", "查 询")));
        var other = (await NewUser(b)).B; // another user of the unit neither renames the group nor edits or sees the contact
        Assert.DoesNotContain(group, await other.Get(modify));
        await other.Get(edit);
        // The edit page sends a user who does not own the contact back to the personal list.
        Assert.EndsWith("/AddressListPersonal.aspx", other.Url.AbsolutePath);
        // Same contact id, but on the details page with Sel=0 in front of the original query.
        await other.Get(edit.Replace("AddressListEdit.aspx?", "AddressListDetails.aspx?Sel=0&"));
        Assert.EndsWith("/AddressListPersonal.aspx", other.Url.AbsolutePath);
        await b.Get("Resource/AddressListPersonal.aspx");
        Assert.DoesNotContain(name, await Click(b, name, "lbDel"));

        await b.Get("Resource/GroupManage.aspx");
        Assert.DoesNotContain(group + "改", await Click(b, group + "改", "btnDel"));
    }

    [Fact]
    public async Task CommonAddressList_AddDetailsSearchShareManage()
    {
        var b = await As("admin", "admin");
        var name = Unique("公共");
        await b.Get("Resource/AddressListComm.aspx");
        await b.Post(F("btnNew", "新建联系人"));
        await b.Post(F("txtName", name, "txtDepName", "客户单位", "btnSave", "保 存"));
        Assert.EndsWith("/AddressListComm.aspx", b.Url.AbsolutePath);
        await Click(b, name, "lbDetails");
        Assert.Equal("客户单位", Browser.FormFields(b.Html)["txtDepName"]);
        await b.Get("Resource/AddressListComm.aspx");
        Assert.Contains(name, await b.Post(F("txtName", name, "txtDep", "客户", "btnSearch", "查 询")));
        await b.Get("Resource/AddressListComm.aspx");
        // Sharing marks the row's share column with red text; Row limits the check to this
        // contact's row.
        Assert.Contains("<font color='#ff0000'>是", Row(await Click(b, name, "lbShare"), name));

        await b.Post(F("btnManage", "管 理"));
        Assert.EndsWith("/AddressListCommManage.aspx", b.Url.AbsolutePath);
        Assert.DoesNotContain(name, await Click(b, name, "lbDel"));
    }

    [Fact]
    public async Task CommonAddressList_NewAndManageNeedTheirPermissions()
    {
        // A user made by NewUser has no roles, so neither button may be rendered for them; the
        // administrator still gets btnNew.
        var user = await NewUser(await As("admin", "admin"));
        var html = await user.B.Get("Resource/AddressListComm.aspx");
        Assert.DoesNotContain("name=\"btnNew\"", html);
        Assert.DoesNotContain("name=\"btnManage\"", html);
        Assert.Contains("name=\"btnNew\"", await (await As("admin", "admin")).Get("Resource/AddressListComm.aspx"));
    }

    [Fact]
    public async Task WebAddresses_KeepShareSearchDelete()
    {
        var b = await As("admin", "admin");
        var site = Unique("网站");
        await b.Get("Resource/PersonalWeb.aspx");
        // This first add is expected to be refused with the empty-address message. The second add,
        // with a full address and a type, is stored.
        Assert.Contains("网站地址不能为空", await b.Post(F("txtWeb", "http://a.cn", "txtName", site, "btnAppend", "添 加")));
        await b.Post(F("txtWeb", "http://www.example.com.cn/" + site, "txtName", site, "ddlType", "娱乐", "btnAppend", "添 加"));
        Assert.Contains(site, b.Html);
        Assert.Contains(site, await b.Get("Resource/More.aspx?id=3"));

        await b.Get("Resource/MoreWebAddress.aspx");
        Assert.Contains("<font color='#ff0000'>是", Row(await Click(b, site, "rbshare"), site));
        Assert.Contains(site, await b.Get("Resource/ShareWeb.aspx"));
        Assert.Contains(site, await b.Post(F("txtName", site, "ddlType", "娱乐", "btnSearch", "查 询")));
        // Searching with another type must not list the site; ">site<" again avoids the echoed
        // search box.
        Assert.DoesNotContain(">" + site + "<", await b.Post(F("txtName", site, "ddlType", "工作", "btnSearch", "查 询")));

        await b.Get("Resource/MoreWebAddress.aspx");
        Assert.DoesNotContain(site, await Click(b, site, "lbdel"));
    }

    [Fact]
    public async Task Resources_TypesReleaseBrowseDownloadModifyDelete()
    {
        var b = await As("admin", "admin");
        var top = Unique("类");
        var sub = Unique("子类");
        var typeId = await NewType(b, top, sub);
        // User id 1 is the administrator account in these tests, so the admin may release into the
        // new type.
        await Grant(b, typeId, "1");
        // 70 000 bytes with value i*7 % 256, e.g. i = 37 gives 259 % 256 = 3. The pattern lets the
        // byte-for-byte comparison catch truncation or shifted data.
        var bytes = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7 % 256)).ToArray();
        var title = Unique("资源");
        Assert.Contains("保存成功", await Release(b, typeId, title, bytes));

        var list = await b.Get("Resource/Resources.aspx?ChildID=" + typeId);
        Assert.Contains(top, list);
        var id = ResourceId(list, title);
        // Substring(2) drops the start of the prefix, so the search works on a fragment of the
        // title such as its hex suffix.
        Assert.Contains("autoid=" + id + "'", await b.Get("Resource/Resources.aspx?ChildID=" + typeId + "&condition=" + Uri.EscapeDataString(title.Substring(2))));
        Assert.DoesNotContain("autoid=" + id + "'", await b.Get("Resource/Resources.aspx?ChildID=" + typeId + "&condition=nothing"));

        var page = await b.Get("Resource/ResourceBrowse.aspx?autoid=" + id);
        Assert.Contains(title + "正文", page);
        // The href is HTML-encoded in the page, so it is decoded before being requested.
        var link = WebUtility.HtmlDecode(Regex.Match(page, "href='(Download.aspx[^']*)'").Groups[1].Value);
        Assert.Equal(bytes, await b.GetBytes("Resource/" + link));

        await b.Get("Resource/ResourceManageMain.aspx?ChildID=" + typeId);
        await Click(b, title, "lbEdit");
        Assert.EndsWith("/ResourceModify.aspx", b.Url.AbsolutePath);
        // The sub type's id is the option value whose label is "└ " plus the sub name.
        var subId = Regex.Match(Options(b.Html, "ddlClassName"), "value=\"(\\d+)\">└ " + sub).Groups[1].Value;
        // The resource moves to the sub type with no new file; the download afterwards must still
        // return the original attachment.
        await b.PostFiles(F("tbTitle", title + "改", "ddlClassName", subId, "txtContent", "<p>改后正文</p>", "cbAll", "on", "btnSend", "保 存"), new Dictionary<string, (string, byte[])>());
        Assert.Contains("修改成功", b.Html);
        list = await b.Get("Resource/Resources.aspx?ChildID=" + subId);
        Assert.Contains(title + "改", list);
        page = await b.Get("Resource/ResourceBrowse.aspx?autoid=" + id);
        link = WebUtility.HtmlDecode(Regex.Match(page, "href='(Download.aspx[^']*)'").Groups[1].Value);
        Assert.Equal(bytes, await b.GetBytes("Resource/" + link));

        await b.Get("Resource/ResourceTypeSet.aspx");
        // A type that still holds a resource cannot be deleted; the resource is removed first.
        Assert.Contains("不能删除类别", await Click(b, sub, "lbDel"));
        await b.Get("Resource/ResourceManageMain.aspx?ChildID=" + typeId);
        Assert.DoesNotContain(title, await Click(b, title, "lbDel"));
        await b.Get("Resource/ResourceTypeSet.aspx");
        // Deleting the top type also removes its sub type, as the following listing checks.
        await Click(b, top, "lbDel");
        Assert.DoesNotContain(sub, await b.Get("Resource/ResourceTypeSet.aspx"));
    }

    [Fact]
    public async Task Resources_TypePermissionsAndReceiversDecideWhoSeesWhat()
    {
        var admin = await As("admin", "admin");
        var typeId = await NewType(admin, Unique("类"), Unique("子类"));
        var author = await NewUser(admin);
        var other = await NewUser(admin);
        // Before the grant, the author is not offered the type in the release dropdown.
        Assert.DoesNotContain("value=\"" + typeId + "\"", Options(await author.B.Get("Resource/ResourceRelease.aspx"), "ddlClassName"));
        await Grant(admin, typeId, author.Id);
        Assert.Contains(author.RealName, admin.Html);

        var title = Unique("定向");
        // No receivers and no cbAll: the release is refused.
        Assert.Contains("至少选择一个可以查询人员", await Release(author.B, typeId, title, new byte[] { 1, 2, 3 }, receivers: ""));
        Assert.Contains("保存成功", await Release(author.B, typeId, title, new byte[] { 1, 2, 3 }, receivers: "1,"));
        Assert.Contains(title, await admin.Get("Resource/Resources.aspx"));
        Assert.Contains(title, await author.B.Get("Resource/Resources.aspx"));
        // The other user is neither a receiver nor the author, so the resource is hidden from
        // them.
        Assert.DoesNotContain(title, await other.B.Get("Resource/Resources.aspx"));

        Assert.Contains(title, await author.B.Get("Resource/ResourceManageMain.aspx"));
        var mine = Unique("自己");
        // The administrator also needs a grant to release into this type.
        await Grant(admin, typeId, "1");
        Assert.Contains("保存成功", await Release(admin, typeId, mine, new byte[] { 4 }));
        // The author's management list leaves out the administrator's release, while the
        // administrator's list shows the author's.
        Assert.DoesNotContain(mine, await author.B.Get("Resource/ResourceManageMain.aspx"));
        Assert.Contains(title, await admin.Get("Resource/ResourceManageMain.aspx"));
    }

    [Fact]
    public async Task NetDrive_FolderUploadDownloadRenameDelete()
    {
        var b = await As("admin", "admin");
        var top = await b.Get("NetHardDisk/BrowseFiles.aspx");
        // The personal folder's link is taken from the top listing and decoded before use.
        var personal = WebUtility.HtmlDecode(Regex.Match(top, "href=\"(BrowseFiles.aspx\\?Folder=[^\"]*)\">个人目录<").Groups[1].Value);
        await b.Get("NetHardDisk/" + personal);
        Assert.Contains("/FilesPath/个人目录/admin", b.Html);
        var folder = Unique("文件夹");
        await b.Post(F("funcParam", folder, "btnCreateDir", "新建文件夹"));
        Assert.Contains(folder, b.Html);

        var bytes = Enumerable.Range(0, 50000).Select(i => (byte)(i * 13 % 256)).ToArray();
        var file = Unique("file") + ".bin";
        await b.PostFiles(F("btnUpload", "上传文件"), new Dictionary<string, (string, byte[])> { ["UploadedFile"] = (file, bytes) });
        // The download link comes from the uploaded file's own row.
        var link = WebUtility.HtmlDecode(Regex.Match(Row(b.Html, file), "href=\"(Download.aspx\\?File=[^\"]*)\"").Groups[1].Value);
        Assert.Equal(bytes, await b.GetBytes("NetHardDisk/" + link));
        var page = Unique("page") + ".aspx"; // an uploaded page is sent back as it is, not run
        var source = System.Text.Encoding.UTF8.GetBytes("<%= 6 * 7 %>");
        await b.PostFiles(F("btnUpload", "上传文件"), new Dictionary<string, (string, byte[])> { ["UploadedFile"] = (page, source) });
        // Files are also reachable directly under FilesPath at the user's folder path.
        Assert.Equal(source, await b.GetBytes("NetHardDisk/FilesPath/个人目录/admin/" + page));

        // Rename('F…') carries the file's path, which is posted as funcParam with the new name in
        // funcExtraParam.
        var path = Regex.Match(WebUtility.HtmlDecode(Row(b.Html, file)), @"Rename\('(F[^']*)'\)").Groups[1].Value;
        await b.Post(F("funcParam", path, "funcExtraParam", "改" + file, "btnRename", ""));
        Assert.Contains("改" + file, b.Html);

        // Collects the checkbox names inside spans whose Path ends in the new folder or the
        // renamed file. There must be exactly these two.
        var boxes = Regex.Matches(b.Html, "<span Path=\"[^\"]*/(?:" + folder + "|改" + file + ")\"[^>]*><input[^>]*name=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(2, boxes.Count);
        var delete = F("btnDelete", "删除选中");
        foreach (var box in boxes) delete[box] = "on";
        await b.Post(delete);
        Assert.DoesNotContain(folder, b.Html);
        Assert.DoesNotContain(file, b.Html);
    }

    [Fact]
    public async Task NetDrive_OwnFolderOnlyAndSharedFolderNeedsPermissions()
    {
        var admin = await As("admin", "admin");
        // Asking for the personal root lands on the signed-in user's own folder, so the upload
        // goes there.
        await admin.Get("NetHardDisk/BrowseFiles.aspx?Folder=" + Uri.EscapeDataString("/NetHardDisk/FilesPath/个人目录"));
        var secret = Unique("secret") + ".txt";
        await admin.PostFiles(F("btnUpload", "上传文件"), new Dictionary<string, (string, byte[])> { ["UploadedFile"] = (secret, new byte[] { 9 }) });

        var user = await NewUser(admin);
        var own = await user.B.Get("NetHardDisk/BrowseFiles.aspx?Folder=" + Uri.EscapeDataString("/NetHardDisk/FilesPath/个人目录"));
        Assert.Contains("/FilesPath/个人目录/" + user.Nick, own);
        Assert.DoesNotContain(secret, own);
        Assert.Contains("name=\"btnUpload\"", own);

        var shared = await user.B.Get("NetHardDisk/BrowseFiles.aspx?Folder=" + Uri.EscapeDataString("/NetHardDisk/FilesPath/共享目录"));
        Assert.DoesNotContain("name=\"btnUpload\"", shared);
        Assert.DoesNotContain("name=\"btnDelete\"", shared);
        Assert.DoesNotContain("name=\"btnCreateDir\"", shared);
        Assert.Contains("name=\"btnUpload\"", await admin.Get("NetHardDisk/BrowseFiles.aspx?Folder=" + Uri.EscapeDataString("/NetHardDisk/FilesPath/共享目录")));

        // A bare HttpClient without the login cookies asks for a file outside the drive; any
        // status but OK passes.
        var outside = await new HttpClient().GetAsync(Browser.Site + "NetHardDisk/Download.aspx?File=/web.config");
        Assert.NotEqual(System.Net.HttpStatusCode.OK, outside.StatusCode);
    }
}
