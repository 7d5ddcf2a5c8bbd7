/*
 * Exercises the top-frame reminders by reading GetReferenceNum.aspx as a comma-separated list and
 * checking fields by index. Each test first creates a fresh unit and two fresh users, so the
 * counts start from a known state. One test sends a short message and checks that field 6 goes
 * from 0 to 1. Another sends mail and compares field 3 with the mailbox and field 4 with the
 * online list. The third backdates one user's ActiveTime in the database, polls the online list
 * until that user disappears, and then looks up the matching log row.
 */
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Reminders in the top frame (GetReferenceNum.aspx) and the sweep of idle online users.</summary>
public class ReminderTests
{
    /// <summary>
    /// The real name is the one NewUser builds, and the id is the one AccountsTests.NewUser
    /// returns; tests send both as the recipient fields of messages and mail.
    /// </summary>
    private record User(Browser B, string RealName, string Id);

    /// <summary>
    /// Appends the first 8 hex digits of a new GUID, so names stay distinct across runs that share
    /// one database; Unique("rem") yields "rem" followed by 8 characters.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Pairs alternating arguments into form fields: F("a", "1", "b", "2") gives {a: 1, b: 2}. A
    /// repeated key keeps its last value, and an odd count throws IndexOutOfRangeException on the
    /// unpaired key.
    /// </summary>
    private static Dictionary<string, string> F(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        // Steps two at a time, so each even index is a key and the next index is its value.
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    /// <summary>
    /// Returns the first table row that contains the text. The match is non-greedy with Singleline
    /// so that rows spanning several lines still match. It returns "" when no row matches, so a
    /// later Assert.Contains fails instead of hitting a null.
    /// </summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>A new user of the unit (password aaaaaa), logged in.</summary>
    private static async Task<User> NewUser(Browser admin, string unit)
    {
        var nick = Unique("rem");
        var id = await AccountsTests.NewUser(admin, unit, nick);
        // The site is expected to show the real name as 名 followed by the nick; the tests search
        // pages for exactly that string.
        return new User(await As(nick, "aaaaaa"), "名" + nick, id);
    }

    /// <summary>What the top frame's script reads: 公文,主办,传阅,邮件,在线人数,投票,新短信,isClose.</summary>
    private static async Task<string[]> Reference(Browser b) => (await b.Get("GetReferenceNum.aspx")).Split(',');

    [Fact]
    public async Task NewShortMessage_TopFrameShowsAndOpensIt()
    {
        var admin = await As("admin", "admin");
        var unit = await AccountsTests.NewUnit(admin);
        var a = await NewUser(admin, unit);
        var b = await NewUser(admin, unit);
        var top = await a.B.Get("MainLeft.aspx");
        Assert.Contains("x.open(\"GET\", \"GetReferenceNum.aspx?t=\"", top);
        Assert.Contains("setInterval(getReferenceNum, 30000)", top);
        Assert.Contains("window.open(\"Msg/MsgDetails.aspx\", \"main\")", top);
        // With no message received yet, field 6 reads "0".
        Assert.Equal("0", (await Reference(a.B))[6]);

        var text = Unique("新短信");
        // Loaded first so that the following Post has this page's form to submit to.
        await b.B.Get("Msg/MsgList.aspx?FolderType=3");
        // Recipients go in as comma-terminated lists, one of real names and one of ids.
        Assert.Contains("短信发送成功", await b.B.Post(F("txtSendTo", a.RealName + ",", "txtSendToUnits", a.Id + ",", "txtContent", text, "btnSend", "发送")));
        var f = await Reference(a.B);
        // All 8 fields listed in the Reference summary must be present after a message arrives.
        Assert.Equal(8, f.Length);
        Assert.Equal("1", f[6]);
        Assert.Equal("no", f[7]);
        Assert.Contains(text, await a.B.Get("Msg/MsgDetails.aspx"));
    }

    [Fact]
    public async Task Counts_MatchTheMailboxAndOnlineUsers()
    {
        var admin = await As("admin", "admin");
        var unit = await AccountsTests.NewUnit(admin);
        var a = await NewUser(admin, unit);
        var b = await NewUser(admin, unit);
        await b.B.Get("Email/Compose.aspx");
        await b.B.Post(F("txtSendTo", a.RealName + ",", "txtSendToUnits", a.Id + ",", "txtSubject", Unique("提醒邮件"), "txtBody", "正文", "btnSendMail", "发送"));
        Assert.Contains("邮件发送成功", b.B.Html);

        var top = await a.B.Get("MainLeft.aspx");
        Assert.Contains("href=\"Email/Default.aspx\" target=\"main\"", top);
        Assert.Contains("href=\"OnlineUsers.aspx\" target=\"main\"", top);
        var f = await Reference(a.B);
        // Field 3 must be the same number that the mailbox page prints inside its red unread
        // count.
        Assert.Equal("1", f[3]);
        Assert.Contains("未读<font color='red'>" + f[3] + "</font>封", await a.B.Get("Email/Default.aspx"));
        Assert.Equal("2", f[4]);
        var online = await a.B.Get("OnlineUsers.aspx");
        Assert.Equal(2, Regex.Matches(online, ">发短信<").Count);
        Assert.Contains(b.RealName, online);
    }

    [Fact]
    public async Task IdleOnlineUser_IsSweptWithAForcedOfflineLog()
    {
        var admin = await As("admin", "admin");
        var unit = await AccountsTests.NewUnit(admin);
        var idle = await NewUser(admin, unit);
        var watcher = await NewUser(admin, unit);
        Assert.Contains(idle.RealName, await watcher.B.Get("OnlineUsers.aspx"));
        // Moves the idle user's ActiveTime 31 minutes into the past and reads it back as hour
        // without padding, minutes and seconds, such as 9:05:07. That string is expected later in
        // the forced-offline log row.
        var leave = DocumentsTests.Sql($"UPDATE EOffice_OnlineUsers SET ActiveTime = NOW() - INTERVAL 31 MINUTE WHERE UserID = {idle.Id};"
            + $" SELECT DATE_FORMAT(ActiveTime, '%k:%i:%s') FROM EOffice_OnlineUsers WHERE UserID = {idle.Id}");

        // The site sweeps at most once a minute, at the start of a request.
        var deadline = DateTime.Now.AddSeconds(90);
        while ((await watcher.B.Get("OnlineUsers.aspx")).Contains(idle.RealName) && DateTime.Now < deadline) await Task.Delay(3000);
        // The loop ends either when the name is gone or when the deadline passes; this assertion
        // on the last fetched page tells which happened.
        Assert.DoesNotContain(idle.RealName, watcher.B.Html);
        // The watcher has been active, so it must still be listed; this shows the sweep removes
        // only idle users.
        Assert.Contains(watcher.RealName, watcher.B.Html);

        await admin.Get("Log.aspx?id=0");
        // Searches the log by the idle user's name and keeps the first row that carries the
        // forced-offline text.
        var row = Row(await admin.Post(F("txtName", idle.RealName, "btnSearch", "查 询")), "强制下线");
        Assert.Contains(idle.RealName, row);
        Assert.Contains(leave, row);
    }
}
