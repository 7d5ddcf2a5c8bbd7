/*
 * Tests external mail accounts against the local mail server. Accounts are made, edited and used
 * through the account pages with Browser posts. Mail reaches the mailbox over SMTP with
 * SmtpClient, and the mailbox is read raw over a hand-written POP3 dialog to see what the
 * application sent or deleted. NewAccount and AccountCommand carry an account from its creation to
 * the list's login, edit and delete links. The receive tests deliver first and fetch afterwards,
 * so mail is already waiting at login.
 */
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>
/// External mail: mail accounts, receiving over POP3 and sending over SMTP, against the
/// local mail server that `start.sh --mail` starts (mailbox eofficetest@eoffice.test).
/// </summary>
public class ExtMailTests
{
    /// <summary>
    /// Both servers are on the loopback host; the box's user name and password are the same string,
    /// and every account here uses them.
    /// </summary>
    private const string MailHost = "127.0.0.1", Box = "eofficetest", BoxPassword = "eofficetest", BoxAddress = "eofficetest@eoffice.test";

    /// <summary>
    /// A random six-digit suffix keeps the names and subjects of one run apart from those of
    /// others.
    /// </summary>
    private static string Unique(string prefix) => prefix + Random.Shared.Next(100000, 999999);


    private static string Alert(string html) => Regex.Match(html, @"alert\('([^']*)'\)").Groups[1].Value;

    /// <summary>The form of NewEmailList.aspx for an account of the local mailbox (any address of it logs in as the box).</summary>
    private static Dictionary<string, string> AccountForm(string address, bool deleteFromServer)
    {
        // POP3 on 110 and SMTP on 25 both point at the local server. The password goes in twice
        // for the page's match check.
        var form = new Dictionary<string, string>
        {
            ["txtEmailName"] = address, ["txtpop"] = MailHost, ["txtPopPort"] = "110", ["txtsmtp"] = MailHost, ["txtSmtpPort"] = "25",
            ["txtSender"] = "外部发件人", ["txtPwd"] = BoxPassword, ["txtComparePwd"] = BoxPassword, ["btnsubmint"] = "确定"
        };
        // A real form post omits an unchecked box, so the key is only added when fetched mail
        // should be deleted from the server.
        if (deleteFromServer) form["cbIsDel"] = "on";
        return form;
    }

    private static async Task<string> NewAccount(Browser b, bool deleteFromServer = false)
    {
        // Each account gets its own random domain part, e.g. "@a123456", so the page's
        // duplicate-address check never meets an account left by an earlier run.
        var address = Unique(Box + "@a") + ".eoffice.test";
        await b.Get("Email/ExtEmail/NewEmailList.aspx");
        await b.Post(AccountForm(address, deleteFromServer));
        Assert.Equal("添加帐户成功！", Alert(b.Html));
        return address;
    }

    /// <summary>Presses a link button (登录/修改/删除) in the account list, in the row of the address.</summary>
    private static async Task AccountCommand(Browser b, string address, string button)
    {
        await b.Get("Email/ExtEmail/EmailListExt.aspx");
        // First throws when no row holds the address. Here the __doPostBack quotes are matched
        // only in their &#39; form.
        var row = Regex.Matches(b.Html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(address)).Value;
        await b.Post(new Dictionary<string, string>(), Regex.Match(row, @"__doPostBack\(&#39;([^&]*\$" + button + ")&#39;").Groups[1].Value);
    }

    /// <summary>Mail put into the local mailbox through the local SMTP server, with one attachment.</summary>
    private static void Deliver(string subject, string attachmentName, byte[] attachment)
    {
        // One message with a plain body and one attachment read from memory, sent synchronously to
        // port 25.
        using var message = new MailMessage("张三 <zhangsan@ext.eoffice.test>", BoxAddress, subject, "外部来信正文");
        message.Attachments.Add(new Attachment(new MemoryStream(attachment), attachmentName));
        using var smtp = new SmtpClient(MailHost, 25);
        smtp.Send(message);
    }

    /// <summary>Every message in the local mailbox as its raw text, read over POP3 (nothing is deleted).</summary>
    private static string Mailbox()
    {
        // Latin1 maps every byte to one char and back, so 8-bit content cannot fail to decode. The
        // writer ends lines with the CRLF that POP3 needs and flushes each command before its
        // reply is read.
        using var tcp = new TcpClient(MailHost, 110);
        using var reader = new StreamReader(tcp.GetStream(), Encoding.Latin1);
        var writer = new StreamWriter(tcp.GetStream(), Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
        // Sends a line (none for the greeting), reads one reply line and requires +OK, so any
        // refused step fails the test.
        string Command(string line) { if (line != null) writer.WriteLine(line); var r = reader.ReadLine(); Assert.StartsWith("+OK", r); return r; }
        Command(null); Command("USER " + Box); Command("PASS " + BoxPassword);
        var all = new StringBuilder();
        // STAT answers "+OK count size", so the second word is the message count; "+OK 3 4120"
        // retrieves messages 1 to 3.
        for (int i = 1, n = int.Parse(Command("STAT").Split(' ')[1]); i <= n; i++)
        {
            Command("RETR " + i);
            // A multi-line reply ends at a line holding only "."; lines are kept as sent, so
            // dot-stuffed lines keep their extra leading dot.
            for (var line = reader.ReadLine(); line != "."; line = reader.ReadLine()) all.AppendLine(line);
        }
        // No DELE was sent, so QUIT leaves every message on the server.
        Command("QUIT");
        return all.ToString();
    }

    /// <summary>
    /// Regex.Escape makes the text match literally, so the result is the number of times it appears
    /// in the page.
    /// </summary>
    private static int Count(string html, string text) => Regex.Matches(html, Regex.Escape(text)).Count;

    /// <summary>
    /// An empty address is refused. A valid account is listed, then updated only after its original
    /// password is given. It stays hidden at another user's edit URL and is finally deleted.
    /// </summary>
    [Fact]
    public async Task Accounts_AddEditDelete()
    {
        var b = await As("admin", "admin");
        await b.Get("Email/ExtEmail/NewEmailList.aspx");
        await b.Post(AccountForm("", false));
        Assert.Equal("不是有效的电子邮件！", Alert(b.Html));

        var address = await NewAccount(b);
        await b.Get("Email/ExtEmail/EmailListExt.aspx");
        Assert.Contains(address, b.Html);

        await AccountCommand(b, address, "lbEdit");
        Assert.Contains("UpdateEmailList.aspx", b.Url.AbsolutePath);
        Assert.Equal(address, Browser.FormFields(b.Html)["txtEmailName"]);
        // The edit page's path and query are kept so another user can request the same URL.
        var editPath = b.Url.PathAndQuery.TrimStart('/');
        var edit = new Dictionary<string, string>
        { ["txtSender"] = "改过的发件人", ["txtPwd"] = "wrong", ["txtNewPwd"] = "new-pass", ["txtCompareNewPwd"] = "new-pass", ["btnsubmint"] = "确定" };
        await b.Post(edit);
        Assert.Equal("原密码错误！", Alert(b.Html));
        edit["txtPwd"] = BoxPassword;
        await b.Post(edit);
        Assert.Equal("帐户更新成功！", Alert(b.Html));
        await b.Get("Email/ExtEmail/EmailListExt.aspx");
        Assert.Contains("改过的发件人", b.Html);
        var nick = Unique("em"); // another user does not open the account
        await AccountsTests.NewUser(b, "总公司", nick);
        Assert.DoesNotContain(address, await (await As(nick, "aaaaaa")).Get(editPath));
        await b.Get("Email/ExtEmail/EmailListExt.aspx");

        await AccountCommand(b, address, "lbDel");
        Assert.DoesNotContain(address, b.Html);
    }

    [Fact]
    public async Task Accounts_RefuseDuplicateAddressBadPortAndPasswordMismatch()
    {
        var b = await As("admin", "admin");
        var address = await NewAccount(b);
        // The browser is still on the new-account page after NewAccount, so the same address is
        // posted again and refused.
        await b.Post(AccountForm(address, false));
        Assert.Equal("邮箱重复！", Alert(b.Html));

        // A fresh address, so only the bad port and then the password mismatch can cause the
        // refusals. The final list check shows that no refused form created an account.
        var form = AccountForm(Unique(Box + "@b") + ".eoffice.test", false);
        form["txtPopPort"] = "11x";
        await b.Post(form);
        Assert.Equal("不是有效的端口号！", Alert(b.Html));
        form["txtPopPort"] = "110";
        form["txtComparePwd"] = "other";
        await b.Post(form);
        Assert.Equal("邮件密码不一致！", Alert(b.Html));
        await b.Get("Email/ExtEmail/EmailListExt.aspx");
        Assert.DoesNotContain(form["txtEmailName"], b.Html);
    }

    /// <summary>
    /// Mail is delivered before the account exists and is fetched at login. A second fetch through
    /// btnNewMail must neither list it twice nor change the total, and the attachment must download
    /// intact. Another user can open neither the mail nor a reply to it.
    /// </summary>
    [Fact]
    public async Task Receive_FetchesStoresOnceAndReadsAttachment()
    {
        var subject = Unique("外部来信");
        var content = Encoding.UTF8.GetBytes("附件内容 " + subject);
        Deliver(subject, "说明.txt", content);
        var b = await As("admin", "admin");
        var address = await NewAccount(b);

        await AccountCommand(b, address, "lbLogin");
        Assert.Contains(address, b.Html);
        await b.Post(new Dictionary<string, string> { ["txtPwd"] = BoxPassword, ["btnsubmint"] = "登录" });
        Assert.EndsWith("/Email/ExtEmail/Default.aspx", b.Url.AbsolutePath);
        Assert.Equal(1, Count(b.Html, subject));
        // The total in 共n封 is kept to compare after the second fetch.
        var total = Regex.Match(b.Html, "共<font color='red'>(\\d+)</font>封").Groups[1].Value;

        await b.Post(new Dictionary<string, string> { ["ddlEmailList"] = address, ["btnNewMail"] = "收取邮件" });
        Assert.Equal(1, Count(b.Html, subject));
        Assert.Contains("共<font color='red'>" + total + "</font>封", b.Html);

        var mailId = Regex.Match(b.Html, "ReadMail.aspx\\?mailid=(\\d+)'>" + subject).Groups[1].Value;
        await b.Get("Email/ExtEmail/ReadMail.aspx?mailid=" + mailId);
        Assert.Contains("外部来信正文", b.Html);
        Assert.Contains("zhangsan@ext.eoffice.test", b.Html);
        // The href holds &amp;-encoded parameters, so it is decoded before being requested
        // relative to Email/ExtEmail/.
        var link = WebUtility.HtmlDecode(Regex.Match(b.Html, "href='(Download.aspx[^']*)'>.*?说明.txt").Groups[1].Value);
        Assert.Equal(content, await b.GetBytes("Email/ExtEmail/" + link));
        var nick = Unique("em"); // another user does not read or reply to the mail
        await AccountsTests.NewUser(b, "总公司", nick);
        var other = await As(nick, "aaaaaa");
        Assert.DoesNotContain("外部来信正文", await other.Get("Email/ExtEmail/ReadMail.aspx?mailid=" + mailId));
        Assert.DoesNotContain(subject, await other.Get("Email/ExtEmail/Compose.aspx?action=1&mailID=" + mailId));
    }

    /// <summary>
    /// With cbIsDel set, fetching removes the message: the raw POP3 read sees it before login and
    /// not after. The subject is ASCII, so its Subject header appears as-is in the raw text.
    /// </summary>
    [Fact]
    public async Task Receive_DeletesFromServerWhenTheAccountSaysSo()
    {
        var subject = Unique("FetchAndDelete");
        Deliver(subject, "a.txt", new byte[] { 1, 2, 3 });
        Assert.Contains("Subject: " + subject, Mailbox());
        var b = await As("admin", "admin");
        var address = await NewAccount(b, deleteFromServer: true);
        await AccountCommand(b, address, "lbLogin");
        await b.Post(new Dictionary<string, string> { ["txtPwd"] = BoxPassword, ["btnsubmint"] = "登录" });
        Assert.Equal(1, Count(b.Html, subject));
        Assert.DoesNotContain(subject, Mailbox());
    }

    [Fact]
    public async Task Receive_WrongMailboxPasswordFetchesNothing()
    {
        var b = await As("admin", "admin");
        var address = await NewAccount(b);
        await AccountCommand(b, address, "lbLogin");
        await b.Post(new Dictionary<string, string> { ["txtPwd"] = "not-the-password", ["btnsubmint"] = "登录" });
        // The server's error text follows the page's prefix, and the browser stays on the login
        // page.
        Assert.Equal("收取邮件失败：Authentication failed.", Alert(b.Html));
        Assert.EndsWith("/Email/ExtEmail/Login.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public async Task Send_WithAttachmentArrivesInTheLocalMailbox()
    {
        var b = await As("admin", "admin");
        var address = await NewAccount(b);
        var subject = Unique("ExtSend");
        var file = subject + ".txt";
        await b.Get("Email/ExtEmail/Compose.aspx");
        await b.PostFiles(new Dictionary<string, string> { ["ddlEmailList"] = address, ["btnUpload"] = "上传附件" },
            new Dictionary<string, (string, byte[])> { ["FileAttach"] = (file, Encoding.UTF8.GetBytes("发送的附件")) });
        Assert.Contains(file, b.Html);

        await b.Post(new Dictionary<string, string> { ["ddlEmailList"] = address, ["txtSendTo"] = "not an address", ["btnSendMail"] = "发送" });
        Assert.Equal("电子邮件格式不对！", Alert(b.Html));
        await b.Post(new Dictionary<string, string>
        { ["ddlEmailList"] = address, ["txtSendTo"] = BoxAddress, ["txtSubject"] = subject, ["txtBody"] = "外发正文", ["btnSendMail"] = "发送" });
        Assert.Equal("邮件发送成功！", Alert(b.Html));

        string box = "";
        // The mailbox is read up to 20 times, once at once and then after each 500 ms pause, about
        // 10 s in all. Subject and file name are ASCII, so they appear unencoded in the raw
        // message.
        for (var i = 0; i < 20 && !box.Contains(subject); i++, await Task.Delay(500)) box = Mailbox();
        Assert.Contains("Subject: " + subject, box);
        Assert.Contains(file, box);
        await b.Get("Email/ExtEmail/Default.aspx?FolderType=2");
        Assert.Equal(1, Count(b.Html, subject));
    }
}
