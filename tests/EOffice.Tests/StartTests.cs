/*
 * Checks login and the start pages with fresh Browser sessions: correct credentials land on
 * Default.aspx with the left tree, a wrong password or check code stays on Login.aspx, and a page
 * based on BasePage sends anonymous visitors to login.
 */
namespace EOffice.Tests;

/// <summary>The start: logging in, the main frame, the navigation tree, the desktop and the menu.</summary>
public class StartTests
{
    [Fact]
    public async Task AdministratorLogsInAndSeesTheDesktop()
    {
        var b = new Browser();
        await b.Login("admin", "admin");
        Assert.EndsWith("/Default.aspx", b.Url.AbsolutePath);
        // The main frame must reference Left.aspx, whose tree shows the administrator and the
        // Switch.aspx menu links.
        Assert.Contains("Left.aspx", b.Html);
        var left = await b.Get("Left.aspx");
        Assert.Contains("系统管理员", left);
        Assert.Contains("Switch.aspx?Action=", left);
        await b.Get("Desktop.aspx");
    }

    [Fact]
    public async Task WrongPasswordOrCheckCodeIsRefused()
    {
        var b = new Browser();
        await b.Login("admin", "wrong");
        Assert.Contains("用户名或者密码错误", b.Html);
        Assert.DoesNotContain(FormFields(b.Html)["txtCheckCode"], b.Cookies.GetCookieHeader(new Uri(Site))); // the code stays on the server
        await b.Post(new Dictionary<string, string> { ["txtPassword"] = "admin", ["btnLogin"] = "登 录" }); // and is good for one try
        Assert.EndsWith("/Login.aspx", b.Url.AbsolutePath);
        // The third argument is the check code; a wrong one is refused before the password is
        // checked.
        await b.Login("admin", "admin", "?????");
        Assert.Contains("请输入正确的验证码", b.Html);
        Assert.EndsWith("/Login.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public async Task PagesOfBasePageSendAnonymousUsersToLogin()
    {
        var b = new Browser();
        await b.Get("Desktop.aspx");
        Assert.EndsWith("/Login.aspx", b.Url.AbsolutePath);
    }
}
