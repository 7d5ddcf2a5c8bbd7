/*
 * Drives internal mail through the pages. NewUser makes a receiver and records the unit and
 * department that the page selected, and PickByDept finds that user's ID in the receiver picker.
 * Send posts the compose form with comma-ended name and ID lists. Row picks the list row that
 * holds a subject, and CheckAndPress and Read act on that row. Folder types 1, 2 and 3 are where
 * the tests find received, sent and deleted mail.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Internal mail: compose and send, the mailbox folders, search and mail groups.</summary>
public class MailTests
{
    /// <summary>
    /// Unit and department are the names the registration page selected, kept so the picker can be
    /// led to the same department.
    /// </summary>
    private record User(string Nick, string RealName, string Units, string Dept);

    private static string Unique(string prefix) => prefix + Random.Shared.Next(100000, 999999);


    /// <summary>
    /// The form field's value, HTML-decoded, or "" when the field is absent.
    /// </summary>
    private static string Selected(string html, string name) =>
        WebUtility.HtmlDecode(Browser.FormFields(html).GetValueOrDefault(name, ""));

    /// <summary>A new user (password aaaaaa) made by the administrator on Users/NewUser.aspx.</summary>
    private static async Task<User> NewUser(Browser admin)
    {
        var user = new User(Unique("mail"), Unique("收件人"), "", "");
        await admin.Get("Users/NewUser.aspx");
        // After the unit postback, the unit and the department the page then selects are read back
        // rather than assumed, and the user is registered into them.
        var html = await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        user = user with { Units = Selected(html, "ddlUnits"), Dept = Selected(html, "ddlDept") };
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = user.Nick, ["txtrealname"] = user.RealName, ["btnsubmint"] = "注 册" });
        Assert.Contains("用户注册成功", admin.Html);
        return user;
    }

    /// <summary>The receiver list of SelectReceiver1.aspx: real name -> user id.</summary>
    private static Dictionary<string, string> Accounts(string html)
    {
        // Only options inside the listAccount select are read; the decoded option text becomes the
        // key and its value the ID. Two options with the same text would make ToDictionary throw.
        var list = Regex.Match(html, "<select[^>]*name=\"listAccount\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        return Regex.Matches(list, "<option[^>]*value=\"([^\"]*)\"[^>]*>([^<]*)</option>")
            .ToDictionary(m => WebUtility.HtmlDecode(m.Groups[2].Value), m => m.Groups[1].Value);
    }

    /// <summary>The receiver picker opened on the unit, as a user picks it there.</summary>
    private static async Task OpenPicker(Browser b, string units)
    {
        await b.Get("Email/SelectReceiver1.aspx");
        await b.Post(new Dictionary<string, string> { ["ddlUnits"] = units }, "ddlUnits");
    }

    /// <summary>The id of the user, picked by unit and department in SelectReceiver1.aspx.</summary>
    private static async Task<string> PickByDept(Browser b, User user)
    {
        await OpenPicker(b, user.Units);
        await b.Post(new Dictionary<string, string> { ["ddlDept"] = user.Dept }, "ddlDept");
        // The real name is unique by Unique and must be in the department's list; its ID is
        // returned.
        Assert.True(Accounts(b.Html).TryGetValue(user.RealName, out var id), user.RealName + " is not in the department's list");
        return id;
    }

    private static async Task Upload(Browser b, string fileName, byte[] bytes)
    {
        await b.PostFiles(new Dictionary<string, string> { ["btnUpload"] = "上传附件" },
            new Dictionary<string, (string, byte[])> { ["FileAttach"] = (fileName, bytes) });
        Assert.Contains(fileName, b.Html);
    }

    /// <summary>Sends from the compose page as it stands (attachments already uploaded stay on it).</summary>
    private static async Task Send(Browser b, string names, string ids, string subject)
    {
        // The compose page is loaded only when the browser is elsewhere, so attachments uploaded
        // there stay on the mail. Names and IDs go as comma-ended lists such as "收件人123456," and
        // "57,". The body's CRLF lets a test check the line break on the read page.
        if (!b.Url.AbsolutePath.EndsWith("/Email/Compose.aspx")) await b.Get("Email/Compose.aspx");
        await b.Post(new Dictionary<string, string>
        { ["txtSendTo"] = names, ["txtSendToUnits"] = ids, ["txtSubject"] = subject, ["txtBody"] = "正文\r\n第二行", ["btnSendMail"] = "发送" });
    }

    /// <summary>The row of a mail list that holds the subject, or "" when there is none.</summary>
    private static string Row(string html, string subject) =>
        Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(subject)) ?? "";

    /// <summary>Checks the mail of the subject in the list and presses the button.</summary>
    private static async Task CheckAndPress(Browser b, string subject, string button, string text)
    {
        // The name of the checkbox ending in chkSelect is taken from the mail's own row, so only
        // that mail is checked when the button is posted.
        var check = Regex.Match(Row(b.Html, subject), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
        Assert.NotEqual("", check);
        await b.Post(new Dictionary<string, string> { [check] = "on", [button] = text });
    }

    private static async Task<string> Read(Browser b, string subject, string folderType)
    {
        // The mail ID comes from the row in the given folder's list, and ReadEmail.aspx is opened
        // with the same folder type.
        var id = Regex.Match(Row(await b.Get("Email/Default.aspx?FolderType=" + folderType), subject), "mailid=(\\d+)").Groups[1].Value;
        return await b.Get($"Email/ReadEmail.aspx?mailid={id}&folderType={folderType}");
    }

    /// <summary>
    /// After the user is picked by department, the picker's by-role view must list the
    /// administrator. The sent row must name the receiver and end in a cell whose number has no
    /// leading zero, so it is not 0.
    /// </summary>
    [Fact]
    public async Task ComposePicksReceiversAttachesAFileAndSends()
    {
        var admin = await As("admin", "admin");
        var user = await NewUser(admin);
        var id = await PickByDept(admin, user);
        await admin.Post(new Dictionary<string, string> { ["btnRole"] = "按角色" });
        Assert.Contains("系统管理员", Accounts(admin.Html).Keys);

        var subject = Unique("附件邮件");
        await admin.Get("Email/Compose.aspx");
        await Upload(admin, "note.txt", "附件内容"u8.ToArray());
        await Send(admin, user.RealName + ",", id + ",", subject);
        Assert.Contains("邮件发送成功", admin.Html);
        var sent = Row(await admin.Get("Email/Default.aspx?FolderType=2"), subject);
        Assert.Contains(user.RealName, sent);
        Assert.Matches("<td>[1-9]\\d*</td>\\s*</tr>", sent);
    }

    /// <summary>
    /// Empty names and IDs are refused with a message, and nothing reaches the sent list.
    /// </summary>
    [Fact]
    public async Task MailWithoutReceiverIsRefused()
    {
        var admin = await As("admin", "admin");
        var subject = Unique("无收件人");
        await Send(admin, "", "", subject);
        Assert.Contains("请选择接收人员", admin.Html);
        Assert.DoesNotContain("邮件发送成功", admin.Html);
        Assert.DoesNotContain(subject, await admin.Get("Email/Default.aspx?FolderType=2"));
    }

    /// <summary>
    /// Unread mail shows 未读 in the list and appears on the desktop. Reading turns it to 已读 and
    /// takes it off the desktop, and the body's CRLF shows as &lt;br/&gt;. Deleting moves it to
    /// folder 3, deleting there removes it for good, and the sender's copy stays.
    /// </summary>
    [Fact]
    public async Task ReceiverReadsMailThenDeletesItForGood()
    {
        var admin = await As("admin", "admin");
        var user = await NewUser(admin);
        var subject = Unique("收件测试");
        await Send(admin, user.RealName + ",", await PickByDept(admin, user) + ",", subject);

        var b = await As(user.Nick, "aaaaaa");
        Assert.Contains("未读", Row(await b.Get("Email/Default.aspx"), subject));
        Assert.Contains(subject, await b.Get("Desktop.aspx"));
        var mail = await Read(b, subject, "1");
        Assert.Contains("系统管理员", mail);
        Assert.Contains("正文<br/>第二行", mail);
        Assert.Contains("已读", Row(await b.Get("Email/Default.aspx"), subject));
        Assert.DoesNotContain(subject, await b.Get("Desktop.aspx"));

        await b.Get("Email/Default.aspx?FolderType=1");
        await CheckAndPress(b, subject, "btnDelete", "删除");
        Assert.DoesNotContain(subject, b.Html);
        await b.Get("Email/Default.aspx?FolderType=3");
        await CheckAndPress(b, subject, "Button1", "彻底删除");
        Assert.DoesNotContain(subject, b.Html);
        Assert.Contains(subject, await admin.Get("Email/Default.aspx?FolderType=2"));
    }

    /// <summary>
    /// The sender opening its own sent copy leaves it 未读; only the receiver's read turns the
    /// sender's row to 已读.
    /// </summary>
    [Fact]
    public async Task OnlyTheReceiverReadingMarksMailReadAndTheAttachmentComesBackIntact()
    {
        var admin = await As("admin", "admin");
        var user = await NewUser(admin);
        var id = await PickByDept(admin, user);
        var subject = Unique("附件完整");
        // 3000 bytes of i*7 cut to one byte, e.g. i=37 gives 259, stored as 3. Because 7 is odd,
        // all 256 byte values occur.
        var bytes = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
        await admin.Get("Email/Compose.aspx");
        await Upload(admin, "data file.bin", bytes);
        await Send(admin, user.RealName + ",", id + ",", subject);

        await Read(admin, subject, "2");
        Assert.Contains("未读", Row(await admin.Get("Email/Default.aspx?FolderType=2"), subject));

        var b = await As(user.Nick, "aaaaaa");
        // The link must be the numbered one before the name with the space; its href is
        // HTML-decoded before the download.
        var link = Regex.Match(await Read(b, subject, "1"), "href='(Download\\.aspx\\?[^']*)'><font[^>]*>\\d+、</font>data file\\.bin").Groups[1].Value;
        Assert.Equal(bytes, await b.GetBytes("Email/" + WebUtility.HtmlDecode(link)));
        Assert.Contains("已读", Row(await admin.Get("Email/Default.aspx?FolderType=2"), subject));
    }

    [Fact]
    public async Task SearchFindsMailBySubjectSenderAndDate()
    {
        var admin = await As("admin", "admin");
        var subject = Unique("查询邮件");
        // Mail to user 1 under 系统管理员 comes back to the sender, so the search of box 1 can find it.
        await Send(admin, "系统管理员,", "1,", subject);
        var today = DateTime.Now.ToString("yyyy-MM-dd");

        await admin.Get("Email/EmailSearch.aspx");
        await admin.Post(new Dictionary<string, string>
        { ["ddlBox"] = "1", ["txtTitle"] = subject, ["txtSend"] = "管理员", ["txtBeginDate"] = today, ["txtEndDate"] = today, ["btnSearch"] = "查询" });
        Assert.Contains(">" + subject + "</a>", admin.Html);
        // Each later search posts only the fields it changes: an unknown sender, then a range
        // before today; each must leave the mail out.
        await admin.Post(new Dictionary<string, string> { ["txtSend"] = "没有这个人", ["btnSearch"] = "查询" });
        Assert.DoesNotContain(">" + subject + "</a>", admin.Html);
        await admin.Post(new Dictionary<string, string> { ["txtSend"] = "", ["txtBeginDate"] = "2000-01-01", ["txtEndDate"] = "2000-01-02", ["btnSearch"] = "查询" });
        Assert.DoesNotContain(">" + subject + "</a>", admin.Html);

        // A start date after the end date is refused with a message.
        await admin.Post(new Dictionary<string, string> { ["txtBeginDate"] = today, ["txtEndDate"] = "2000-01-01", ["btnSearch"] = "查询" });
        Assert.Contains("开始日期不能大于结束日期", admin.Html);
    }

    /// <summary>
    /// A group is added once, and its duplicate name is refused. It gets the new user and the
    /// administrator, then loses the administrator. The picker lists only the new user for it, and
    /// mail sent that way arrives. A user of another unit sees the group on neither page.
    /// </summary>
    [Fact]
    public async Task MailGroupGetsUsersAddedAndRemovedAndIsSentTo()
    {
        var admin = await As("admin", "admin");
        var user = await NewUser(admin);
        var id = await PickByDept(admin, user);
        var group = Unique("群组");
        var html = await admin.Get("Email/EmailGroup.aspx");
        var units = Selected(html, "ddlUnitsName");
        await admin.Post(new Dictionary<string, string> { ["txtGroupName"] = group, ["btnAppend"] = "添加" });
        Assert.Contains(group, admin.Html);
        await admin.Post(new Dictionary<string, string> { ["txtGroupName"] = group, ["btnAppend"] = "添加" });
        Assert.Contains("已经存在分组名称", admin.Html);

        // The members link is taken from the group's own row, matched by its exact cell text.
        var members = Regex.Match(Row(admin.Html, "<td>" + group + "</td>"), "__doPostBack\\(&#39;([^&]*lbAppend)&#39;").Groups[1].Value;
        await admin.Post(new Dictionary<string, string>(), members);
        // txtUserID takes comma-ended IDs, here user 1 and the new user.
        await admin.Post(new Dictionary<string, string> { ["txtUserID"] = "1," + id + ",", ["btnSubmint"] = "确定" });
        Assert.Contains(user.RealName, admin.Html);
        var remove = Regex.Match(Row(admin.Html, "<td>系统管理员</td>"), "__doPostBack\\(&#39;([^&]*lbDel)&#39;").Groups[1].Value;
        await admin.Post(new Dictionary<string, string>(), remove);
        Assert.DoesNotContain("<td>系统管理员</td>", admin.Html);

        await OpenPicker(admin, units);
        await admin.Post(new Dictionary<string, string> { ["btnGroup"] = "按群组" });
        // The group's option value is its ID, used to choose it here and in the other user's URLs
        // below.
        var groupId = Regex.Match(admin.Html, "<option[^>]*value=\"(\\d+)\">" + group + "<").Groups[1].Value;
        await admin.Post(new Dictionary<string, string> { ["ddlGroup"] = groupId }, "ddlGroup");
        var picked = Accounts(admin.Html);
        // By group, the picker lists exactly the one remaining member.
        Assert.Equal(new[] { user.RealName }, picked.Keys);

        var subject = Unique("群组邮件");
        await Send(admin, user.RealName + ",", picked[user.RealName] + ",", subject);
        var b = await As(user.Nick, "aaaaaa");
        Assert.Contains(subject, await b.Get("Email/Default.aspx"));

        var nick = Unique("mg"); // a user of another unit neither renames the group nor edits its users
        await AccountsTests.NewUser(admin, await AccountsTests.NewUnit(admin), nick);
        var other = await As(nick, "aaaaaa");
        Assert.DoesNotContain(group, await other.Get("Email/EmailGroup.aspx?groupId=" + groupId));
        Assert.DoesNotContain(group, await other.Get("Email/EmailGroupUsers.aspx?groupId=" + groupId));
    }
}
