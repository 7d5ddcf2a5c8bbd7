/*
 * Drives the short-message and SMS pages end to end through Browser sessions and asserts on the
 * HTML each request returns. NewUser gives each test fresh logged-in users. Click and Row search
 * the page the last request left current, so each step relies on the page the step before it
 * loaded. GUID-based unique names keep the tests from matching each other's rows. The SMS tests
 * register a serial number first, then send, page, search and finally receive, the last by
 * appending a line to an inbox text file under the site's App_Data.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Msg + SMS: short messages between users, and text messages through the SMS modem (its stand-in).</summary>
public class MsgTests
{
    /// <summary>
    /// One test user: its own Browser session, the real name pages display, the numeric id the
    /// receiver fields take, the mobile number, and the unit and department values the new-user
    /// form held when it was loaded.
    /// </summary>
    private record User(Browser B, string RealName, string Id, string Mobile, string Units, string Dept);

    /// <summary>
    /// Adds the first eight hex digits of a new GUID, e.g. prefix msg gives msg3f9a0c12, so a
    /// Contains assertion cannot match a row left by another test or run.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Always eleven digits: 139 and then a number from 10000000 to 99999998, because the upper
    /// bound of Next is exclusive.
    /// </summary>
    private static string Number() => "139" + Random.Shared.Next(10000000, 99999999);


    /// <summary>A new user with a mobile number (password aaaaaa) made on Users/NewUser.aspx, logged in; the id as the receiver picker gets it.</summary>
    private static async Task<User> NewUser(Browser admin)
    {
        var nick = Unique("msg");
        var real = Unique("短信");
        var mobile = Number();
        // The form is read before posting because its unit and department values are needed for
        // the user-list lookup below and are returned in the record.
        var form = Browser.FormFields(await admin.Get("Users/NewUser.aspx"));
        // No password field is posted; the login below uses aaaaaa.
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = nick, ["txtrealname"] = real, ["txtmobile"] = mobile, ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        // The list has entries like 42|name for the form's unit and department, and the regex
        // takes the digits just before |real. If the name is missing, the id is an empty string.
        var list = await admin.Get("Msg/GetUserNameStr.aspx?ddlOneName=" + Uri.EscapeDataString(form["ddlUnits"]) + "&ddlTwoName=" + Uri.EscapeDataString(form["ddlDept"]));
        // A separate Browser keeps this user's session and current page apart from admin's.
        var b = new Browser();
        await b.Login(nick, "aaaaaa");
        return new User(b, real, Regex.Match(list, @"(\d+)\|" + real).Groups[1].Value, mobile, form["ddlUnits"], form["ddlDept"]);
    }

    /// <summary>Clicks the link button <paramref name="id"/> that follows the text on the current page.</summary>
    private static Task<string> Click(Browser b, string text, string id)
    {
        // Takes the first __doPostBack after the text, with the quote either plain or encoded as
        // &#39;, and captures the full control name whose last segment is id. Singleline lets .*?
        // cross lines, and the lazy match picks the nearest such button after the text, so the
        // text must come before that button in the page.
        var target = Regex.Match(b.Html, Regex.Escape(text) + @".*?__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")", RegexOptions.Singleline).Groups[1].Value;
        // An empty target means no such button followed the text, and the failure message names
        // both of them.
        Assert.True(target != "", id + " of " + text);
        return b.Post(new Dictionary<string, string>(), target);
    }

    /// <summary>
    /// Returns the first row containing the text, or "" rather than null, so Contains assertions
    /// fail instead of throwing.
    /// </summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>Sends a short message from the send tab of Msg/MsgList.aspx, the receivers as SelectReceiver.aspx fills them in.</summary>
    private static async Task<string> Send(Browser b, string names, string ids, string content)
    {
        // The send tab is loaded first, so the post goes out from that page.
        await b.Get("Msg/MsgList.aspx?FolderType=3");
        // Names and ids are comma-terminated lists in the same order, e.g. name, and 42, for one
        // receiver.
        return await b.Post(new Dictionary<string, string> { ["txtSendTo"] = names, ["txtSendToUnits"] = ids, ["txtContent"] = content, ["btnSend"] = "发送" });
    }

    [Fact]
    public async Task ShortMessage_SendReadReplyDelete()
    {
        var admin = await As("admin", "admin");
        var a = await NewUser(admin);
        var r = await NewUser(admin);
        var text = Unique("你好");
        Assert.Contains("短信发送成功", await Send(a.B, r.RealName + ",", r.Id + ",", text));

        // 未读 in the receiver's row marks the message unread.
        Assert.Contains("未读", Row(await r.B.Get("Msg/MsgList.aspx"), text));
        // Click then searches this details page for the LinkButton1 that follows the text.
        await r.B.Get("Msg/MsgDetails.aspx");
        Assert.DoesNotContain(text, await Click(r.B, text, "LinkButton1"));
        // Opening the message turns its inbox row to 已读.
        Assert.Contains("已读", Row(await r.B.Get("Msg/MsgList.aspx"), text));

        // lbRepaly is searched in the inbox HTML that the previous Get left current.
        await Click(r.B, text, "lbRepaly");
        Assert.EndsWith("/MsgReplay.aspx", r.B.Url.AbsolutePath);
        // The reply form comes back with the original sender's name in TextBox1.
        Assert.Equal(a.RealName, Browser.FormFields(r.B.Html)["TextBox1"]);
        var reply = Unique("回复");
        Assert.Contains("短信发送成功", await r.B.Post(new Dictionary<string, string> { ["txtContent"] = reply, ["btnSend"] = "确定" }));
        // The reply reaches the first sender, and its row names the replier.
        Assert.Contains(r.RealName, Row(await a.B.Get("Msg/MsgList.aspx"), reply));

        // Deleting from the inbox leaves the sender's copy in its sent list.
        await r.B.Get("Msg/MsgList.aspx");
        // Click searches the inbox just loaded.
        Assert.DoesNotContain(text, await Click(r.B, text, "lblDel"));
        // FolderType=2 lists the sender's sent copies.
        Assert.Contains(text, await a.B.Get("Msg/MsgList.aspx?FolderType=2"));
        Assert.DoesNotContain(text, await Click(a.B, text, "lblDel"));

        // Deleting the sent copy before it is read leaves the receiver's copy unread.
        var unread = Unique("未看");
        await Send(a.B, r.RealName + ",", r.Id + ",", unread);
        // The sent list must be the current page for Click to find lblDel in it.
        await a.B.Get("Msg/MsgList.aspx?FolderType=2");
        await Click(a.B, unread, "lblDel");
        Assert.Contains("未读", Row(await r.B.Get("Msg/MsgList.aspx"), unread));
    }

    [Fact]
    public async Task ShortMessage_ToAnOnlineUser()
    {
        var admin = await As("admin", "admin");
        var r = await NewUser(admin);
        // where the 发短信 link of OnlineUsers.aspx leads
        await admin.Get("Msg/msgSend.aspx?sel=1&receiverid=" + r.Id);
        // sel=1 with receiverid fills the receiver's real name into TextBox1.
        Assert.Equal(r.RealName, Browser.FormFields(admin.Html)["TextBox1"]);
        // The next post goes out from the page this refusal left current.
        Assert.Contains("短信内容不能为空", await admin.Post(new Dictionary<string, string> { ["txtContent"] = "", ["btnSend"] = "确定" }));
        var text = Unique("在线");
        Assert.Contains("短信发送成功", await admin.Post(new Dictionary<string, string> { ["txtContent"] = text, ["btnSend"] = "确定" }));
        Assert.Contains(text, await r.B.Get("Msg/MsgList.aspx"));
        // 返回 returns to the online-users page.
        await admin.Post(new Dictionary<string, string> { ["btnReturn"] = "返回" });
        Assert.EndsWith("/OnlineUsers.aspx", admin.Url.AbsolutePath);
    }

    [Fact]
    public async Task ShortMessage_RefusesMissingReceiverOrContentOrSelection()
    {
        var admin = await As("admin", "admin");
        var r = await NewUser(admin);
        // Empty receivers with some content give one error, and a valid receiver with empty
        // content gives the other.
        Assert.Contains("请选择接收人员", await Send(admin, "", "", Unique("无人")));
        Assert.Contains("短信内容不能为空", await Send(admin, r.RealName + ",", r.Id + ",", ""));
        // Neither refused message reached the new user, whose inbox shows no sender 系统管理员.
        Assert.DoesNotContain("系统管理员", await r.B.Get("Msg/MsgList.aspx"));
        // 删除所选 with no message ticked posts back on the inbox left current by the previous Get.
        Assert.Contains("最少选择一条信息", await r.B.Post(new Dictionary<string, string> { ["btnDelete"] = "删除所选" }));
    }

    // ---- SMS through the modem ----

    private static async Task<string> Register(Browser b, string snh, string pwd)
    {
        await b.Get("Msg/MobileMsg/Register.aspx");
        // A fresh random mobile number each call; the serial number and password come from the
        // caller.
        return await b.Post(new Dictionary<string, string> { ["Snh"] = snh, ["Pwd"] = pwd, ["Entname"] = "测试单位", ["Mobile"] = Number(), ["btnsubmint"] = "注册" });
    }

    private static async Task<string> SendSms(Browser b, string numbers, string content)
    {
        await b.Get("Msg/MobileMsg/Default.aspx");
        return await b.Post(new Dictionary<string, string> { ["Text1"] = numbers, ["content"] = content, ["btnSend"] = "发送" });
    }

    /// <summary>
    /// Inner HTML of the select with that name, or "" if there is none, searched for an option
    /// value.
    /// </summary>
    private static string Options(string html, string select) =>
        Regex.Match(html, "<select[^>]*name=\"" + select + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>The modem's inbox (of its stand-in, under the site's App_Data), where a device would put received messages.</summary>
    private static string Inbox()
    {
        // Climbs up from the test output folder until one holds EOfficeWeb/web. Reaching the root
        // first leaves dir null and throws.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "EOfficeWeb", "web"))) dir = dir.Parent;
        var folder = Path.Combine(dir.FullName, "EOfficeWeb", "web", "App_Data", "VBSDK");
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(folder);
        return Path.Combine(folder, "inbox.txt");
    }

    [Fact]
    public async Task Sms_RegisterChangePasswordSendReceiveManage()
    {
        var admin = await As("admin", "admin");
        var snh = Unique("SN");
        Assert.Contains("注册成功", await Register(admin, snh, "pw1"));
        await admin.Get("Msg/MobileMsg/pwdChange.aspx");
        // The password change names the serial number registered just above.
        Assert.Contains("用户密码更改成功", await admin.Post(new Dictionary<string, string> { ["Snh"] = snh, ["txtNewPwd"] = "pw2", ["btnPwdChange"] = "修改密码" }));

        // Numbers picked from the department and from the common address list.
        var u = await NewUser(admin);
        await admin.Get("Msg/MobileMsg/GetPhoneNumFromDw.aspx");
        // Each dropdown change is posted with that dropdown as the event target, unit before
        // department, and ListBox1 then holds the department's mobile numbers.
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = u.Units }, "ddlUnits");
        await admin.Post(new Dictionary<string, string> { ["ddlDept"] = u.Dept }, "ddlDept");
        Assert.Contains("value=\"" + u.Mobile + "\"", Options(admin.Html, "ListBox1"));
        var contact = Unique("联系");
        var contactMobile = Number();
        await admin.Get("Resource/NewCommcontacter.aspx");
        await admin.Post(new Dictionary<string, string> { ["txtName"] = contact, ["txtMobilePhone"] = contactMobile, ["btnSave"] = "保 存" });
        // Sharing the saved contact puts it in the common address list that
        // GetPhoneNumFromTxl.aspx reads.
        await Click(admin, contact, "lbShare");
        Assert.Contains("value=\"" + contactMobile + "\"", Options(await admin.Get("Msg/MobileMsg/GetPhoneNumFromTxl.aspx"), "ListBox1"));

        var text = Unique("会议通知");
        Assert.Contains("短信发送成功", await SendSms(admin, u.Mobile + "," + contactMobile + ",", text));
        // After this send the remaining-message counter reads 0.
        Assert.Contains("剩余短信：&nbsp;<font color = 'red'>0</font>", admin.Html);
        var sent = Row(await admin.Get("Msg/MobileMsg/SmsManage.aspx"), text);
        // The sent row shows the numbers as typed, without the trailing comma, plus the sender's
        // name.
        Assert.Contains(u.Mobile + "," + contactMobile, sent);
        Assert.Contains("系统管理员", sent);
        // A search for unit 总公司 and part of the sender's name finds the message, and a unique
        // unknown name finds nothing.
        Assert.Contains(text, await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司", ["txtName"] = "系统管理", ["btnSearch"] = "查询" }));
        Assert.DoesNotContain(text, await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司", ["txtName"] = Unique("无人"), ["btnSearch"] = "查询" }));

        // more sent messages than a page of 16 holds: the pager's postbacks go to page 2 and back
        while (Browser.Pager(await admin.Get("Msg/MobileMsg/SmsManage.aspx")).Count < 2)
            Assert.Contains("短信发送成功", await SendSms(admin, Number() + ",", Unique("分页")));
        // Page 1's grid is kept to compare with page 2 and with the page reached after going back.
        var first = Browser.Pager(admin.Html).Grid;
        var second = Browser.Pager(await admin.Post(new Dictionary<string, string>(), "PageNavigation1$PageNext"));
        Assert.Equal(2, second.Page);
        Assert.NotEqual(first, second.Grid);
        var back = Browser.Pager(await admin.Post(new Dictionary<string, string>(), "PageNavigation1$PageFirst"));
        // Going back must restore both the page number 1 and the same grid.
        Assert.Equal((1, first), (back.Page, back.Grid));

        var answer = Unique("收到");
        // Appends one line of four tab-separated fields ending in the new user's mobile, the
        // answer and the local time. 接收短信 then shows a row with that mobile.
        File.AppendAllText(Inbox(), "10657\t" + u.Mobile + "\t" + answer + "\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine);
        await admin.Get("Msg/MobileMsg/SmsReceive.aspx");
        Assert.Contains(u.Mobile, Row(await admin.Post(new Dictionary<string, string> { ["Button1"] = "接收短信" }), answer));
    }

    [Fact]
    public async Task Sms_RefusesWithoutNumberOrRegistration()
    {
        var admin = await As("admin", "admin");
        // An empty serial number makes registration fail.
        Assert.Contains("注册失败", await Register(admin, "", "pw"));
        await admin.Get("Msg/MobileMsg/pwdChange.aspx");
        // A serial number that was never registered cannot have its password changed.
        Assert.Contains("用户密码更改失败", await admin.Post(new Dictionary<string, string> { ["Snh"] = Unique("未注册"), ["txtNewPwd"] = "x", ["btnPwdChange"] = "修改密码" }));

        var snh = Unique("SN");
        Assert.Contains("注册成功", await Register(admin, snh, "pw"));
        var text = Unique("无号码");
        // A registered serial with an empty number list still refuses to send.
        Assert.Contains("短信发送失败", await SendSms(admin, "", text));
        await admin.Get("Msg/MobileMsg/Register.aspx");
        // 注销 without a serial number asks for one, and with the registered one deregisters it.
        Assert.Contains("请填写序列号", await admin.Post(new Dictionary<string, string> { ["btnCancel"] = "注销" }));
        Assert.Contains("注销成功", await admin.Post(new Dictionary<string, string> { ["Snh"] = snh, ["btnCancel"] = "注销" }));
        // After deregistering, sending fails to reach the SMS server, and SmsManage logs no such
        // message.
        Assert.Contains("连接短信服务器失败", await SendSms(admin, Number() + ",", text));
        Assert.DoesNotContain(text, await admin.Get("Msg/MobileMsg/SmsManage.aspx"));
    }
}
