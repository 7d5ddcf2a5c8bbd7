using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>
/// A browser session against the running site: cookies kept, forms posted back with their hidden
/// fields, the way a Web Forms page expects them.
/// </summary>
public class Browser
{
    public static readonly string Site = Environment.GetEnvironmentVariable("EOFFICE_URL") ?? "http://127.0.0.1:8088/";
    public readonly CookieContainer Cookies = new CookieContainer();
    private readonly HttpClient client;
    public string Html { get; set; } = "";
    public Uri Url { get; private set; }

    public Browser()
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true })
        { BaseAddress = new Uri(Site), Timeout = TimeSpan.FromMinutes(3) };
    }

    public async Task<string> Get(string path)
    {
        var response = await client.GetAsync(path);
        return await Read(response);
    }

    public async Task<byte[]> GetBytes(string path) => await client.GetByteArrayAsync(path);

    /// <summary>Posts the current page's form back: its inputs and selects, changed by <paramref name="fields"/>.</summary>
    public async Task<string> Post(IDictionary<string, string> fields, string eventTarget = null)
    {
        var form = FormFields(Html);
        foreach (var f in fields) form[f.Key] = f.Value;
        if (eventTarget != null) form["__EVENTTARGET"] = eventTarget;
        var action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
        var target = new Uri(Url, WebUtility.HtmlDecode(action));
        var response = await client.PostAsync(target, new FormUrlEncodedContent(form));
        return await Read(response);
    }

    /// <summary>Posts the current page's form back as multipart/form-data, with files: field name -> (file name, bytes).</summary>
    public async Task<string> PostFiles(IDictionary<string, string> fields, IDictionary<string, (string Name, byte[] Bytes)> files)
    {
        var form = FormFields(Html);
        foreach (var f in fields) form[f.Key] = f.Value;
        var content = new MultipartFormDataContent();
        foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
        foreach (var f in files) content.Add(new ByteArrayContent(f.Value.Bytes), f.Key, f.Value.Name);
        var action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
        var response = await client.PostAsync(new Uri(Url, WebUtility.HtmlDecode(action)), content);
        return await Read(response);
    }

    /// <summary>A new browser logged in as the user, landed in the main frame.</summary>
    public static async Task<Browser> As(string name, string password)
    {
        var b = new Browser();
        await b.Login(name, password);
        Assert.EndsWith("/Default.aspx", b.Url.AbsolutePath);
        return b;
    }

    /// <summary>The page through which the tests read the check code that CheckCode.aspx keeps in their session, as a
    /// person reads its picture: put in the web root while the tests run, removed when they end.</summary>
    private static readonly Lazy<string> CheckCodePage = new Lazy<string>(() =>
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "EOfficeWeb", "web"))) dir = dir.Parent;
        var page = Path.Combine(dir.FullName, "EOfficeWeb", "web", "TestCheckCode.aspx");
        File.WriteAllText(page, "<%@ Page Language=\"C#\" %><%= Session[\"CheckCode\"] %>");
        AppDomain.CurrentDomain.ProcessExit += (_, _) => File.Delete(page);
        return "TestCheckCode.aspx";
    });

    /// <summary>Logs in through Login.aspx with the check code of the picture that CheckCode.aspx drew.</summary>
    public async Task<string> Login(string name, string password, string checkCode = null)
    {
        await Get("Login.aspx");
        var login = Html;
        await client.GetByteArrayAsync("CheckCode.aspx");
        Html = login;
        var code = checkCode ?? (await client.GetStringAsync(CheckCodePage.Value)).Trim();
        return await Post(new Dictionary<string, string>
        { ["txtName"] = name, ["txtPassword"] = password, ["txtCheckCode"] = code, ["btnLogin"] = "登 录" });
    }

    private async Task<string> Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri;
        Html = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode} at {Url}: {Html}");
        Assert.DoesNotContain("exceptionMessage", Html);
        return Html;
    }

    /// <summary>The pager's 第N页/共M页 (Controls/PageNavigation.ascx) and the grid GridView1 above it.</summary>
    public static (int Page, int Count, string Grid) Pager(string html)
    {
        var m = Regex.Match(html, @"第<span[^>]*>(\d+)</span>页/共<span[^>]*>(\d+)</span>页");
        Assert.True(m.Success, "no pager");
        return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value),
            Regex.Match(html, "<table[^>]*id=\"GridView1\".*?</table>", RegexOptions.Singleline).Value);
    }

    /// <summary>The values a browser would send for the form's inputs (checkboxes only when checked).</summary>
    public static Dictionary<string, string> FormFields(string html)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string Attr(string a) => WebUtility.HtmlDecode(Regex.Match(m.Value, a + "=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value);
            var type = Attr("type").ToLowerInvariant();
            var name = Attr("name");
            if (name == "" || type == "submit" || type == "button" || type == "image" || type == "file") continue;
            if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "checked", RegexOptions.IgnoreCase)) continue;
            var value = Attr("value");
            form[name] = value == "" && (type == "checkbox" || type == "radio") ? "on" : value;
        }
        foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            if (!selected.Success) selected = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            if (selected.Success) form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(selected.Groups[1].Value);
        }
        foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            form[WebUtility.HtmlDecode(m.Groups[1].Value)] = Regex.Replace(WebUtility.HtmlDecode(m.Groups[2].Value), "^\r?\n", ""); // as a browser, less the leading line break
        return form;
    }
}
