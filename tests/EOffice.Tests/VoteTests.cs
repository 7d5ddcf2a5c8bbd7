/*
 * Tests the vote module as the administrator: creating votes on Add_Vote.aspx, voting, reading
 * counts on Result.aspx, and managing votes through the grid link buttons of Management_Vote.aspx.
 * Create adds options in separate postbacks before publishing, and OpenVoteId finds an id only
 * while the user can still vote on it, so an empty id means the vote is not offered. Themes get
 * unique suffixes because the server refuses a theme that already exists.
 */
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Votes: create, vote once and see the counts, manage (edit, delete, who voted).</summary>
public class VoteTests
{
    /// <summary>
    /// Eight hex digits of a new GUID after the prefix.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    private static async Task<Browser> Admin()
    {
        var b = new Browser();
        await b.Login("admin", "admin");
        return b;
    }

    /// <summary>Fills Vote/Add_Vote.aspx the way a user does: options one by one, then the rest.</summary>
    private static async Task<string> Create(Browser b, string theme, string[] options, Dictionary<string, string> fields)
    {
        await b.Get("Vote/Add_Vote.aspx");
        foreach (var option in options)
            await b.Post(new Dictionary<string, string> { ["Item_text"] = option, ["Button1"] = "增加选项", ["ListBox1"] = "" });
        var all = new Dictionary<string, string> { ["Theme_text"] = theme, ["ListBox1"] = "", ["Add_bt"] = "发布投票" };
        // Caller fields are applied last and override the defaults.
        foreach (var f in fields) all[f.Key] = f.Value;
        return await b.Post(all);
    }

    /// <summary>
    /// cbAll opens the vote to everyone and CheckBox1 is the no-end-date choice; without options
    /// the vote gets theme+甲 and theme+乙.
    /// </summary>
    private static Task<string> CreateOpen(Browser b, string theme, string pattern = "单选模式", params string[] options) =>
        Create(b, theme, options.Length > 0 ? options : new[] { theme + "甲", theme + "乙" },
            new Dictionary<string, string> { ["cbAll"] = "on", ["CheckBox1"] = "on", ["DropDownList1"] = pattern });

    /// <summary>The vote's id, from its link in the list of votes the user may still vote on.</summary>
    private static async Task<string> OpenVoteId(Browser b, string theme)
    {
        var html = await b.Get("Vote/All_Vote.aspx");
        var row = Row(html, theme);
        // "" when the theme is not listed or its row has no vote link, e.g. after the user has
        // voted.
        return Regex.Match(row, @"Vote\.aspx\?Vote_ID=(\d+)").Groups[1].Value;
    }

    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>The __doPostBack target of a grid's link button in the row that shows <paramref name="text"/>.</summary>
    private static string Target(string html, string text, string linkId) =>
        Regex.Match(System.Net.WebUtility.HtmlDecode(Row(html, text)), @"__doPostBack\('([^']*" + linkId + ")'").Groups[1].Value;

    /// <summary>
    /// The first number before 票 after the option's cell: "甲&lt;/td&gt;&lt;td&gt;1票" gives 1.
    /// int.Parse throws when nothing matches.
    /// </summary>
    private static int Count(string result, string option) =>
        int.Parse(Regex.Match(result, Regex.Escape(option) + @"</td>.*?(\d+)票", RegexOptions.Singleline).Groups[1].Value);

    [Fact]
    public async Task CreateVote_ShowsInManagementList()
    {
        var b = await Admin();
        var theme = Unique("投票");
        Assert.Contains("添加成功", await CreateOpen(b, theme));
        Assert.Contains(theme, await b.Get("Vote/Management_Vote.aspx"));
        // Publishing the same theme again is refused.
        Assert.Contains("此主题投票已经有人发布了", await CreateOpen(b, theme));
    }

    [Fact]
    public async Task CreateVote_RefusesEmptySubjectMissingOptionsAndPastEndDate()
    {
        var b = await Admin();
        var noTheme = await Create(b, "", new[] { "甲" }, new Dictionary<string, string> { ["cbAll"] = "on", ["CheckBox1"] = "on" });
        Assert.Contains("投票主题不能为空", noTheme);
        var theme = Unique("日期");
        // A date from yesterday is refused; leaving out both the date and CheckBox1 is refused
        // too.
        var past = await Create(b, theme, new[] { "甲" }, new Dictionary<string, string> { ["cbAll"] = "on", ["date_txt"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") });
        Assert.Contains("结束日期必须晚于当前日期", past);
        var noDate = await Create(b, theme, new[] { "甲" }, new Dictionary<string, string> { ["cbAll"] = "on" });
        Assert.Contains("日期限制和不限制必须选择一个", noDate);
        var noOptions = await Create(b, theme, new string[0], new Dictionary<string, string> { ["cbAll"] = "on", ["CheckBox1"] = "on" });
        Assert.Contains("投票选择项不能为空", noOptions);
        // None of the refused attempts is stored.
        Assert.DoesNotContain(theme, await b.Get("Vote/Management_Vote.aspx"));
    }

    [Fact]
    public async Task Vote_OnceOnly_AndResultCountsIt()
    {
        var b = await Admin();
        var theme = Unique("单选");
        await CreateOpen(b, theme);
        var id = await OpenVoteId(b, theme);
        Assert.NotEqual("", id);
        await b.Get("Vote/Vote.aspx?Vote_ID=" + id);
        Assert.Contains("投票成功", await b.Post(new Dictionary<string, string> { ["RadioButtonList1"] = theme + "甲", ["Button1"] = "投票" }));
        Assert.Contains("该主题您已经投过票", await b.Post(new Dictionary<string, string> { ["RadioButtonList1"] = theme + "乙", ["Button1"] = "投票" }));
        var result = await b.Get("Vote/Result.aspx?Vote_ID=" + id);
        Assert.Equal(1, Count(result, theme + "甲"));
        Assert.Equal(0, Count(result, theme + "乙"));
        var list = await b.Get("Vote/All_Vote.aspx");
        // After voting, the vote link is gone but the theme is still listed.
        Assert.DoesNotContain("Vote.aspx?Vote_ID=" + id + "'", list);
        Assert.Contains(theme, list);
    }

    [Fact]
    public async Task MultipleChoice_CountsEachChosenOption()
    {
        var b = await Admin();
        var theme = Unique("多选");
        await CreateOpen(b, theme, "多选模式", theme + "甲", theme + "乙", theme + "丙");
        var id = await OpenVoteId(b, theme);
        await b.Get("Vote/Vote.aspx?Vote_ID=" + id);
        // $0 and $2 are the first and third items of the check box list.
        Assert.Contains("投票成功", await b.Post(new Dictionary<string, string> { ["CheckBoxList1$0"] = theme + "甲", ["CheckBoxList1$2"] = theme + "丙", ["Button1"] = "投票" }));
        var result = await b.Get("Vote/Result.aspx?Vote_ID=" + id);
        Assert.Equal(1, Count(result, theme + "甲"));
        Assert.Equal(0, Count(result, theme + "乙"));
        Assert.Equal(1, Count(result, theme + "丙"));
        // Spaces are stripped so that the total of 2 matches as a cell of its own.
        Assert.Contains(">2<", result.Replace(" ", ""));
    }

    [Fact]
    public async Task VoteForOtherUsers_IsNotOfferedToTheAdministrator()
    {
        var b = await Admin();
        var theme = Unique("限定");
        // Only user 999999 may vote, so the administrator sees the vote in management but not
        // among the votes to take.
        var html = await Create(b, theme, new[] { "甲" }, new Dictionary<string, string> { ["CheckBox1"] = "on", ["txtUserID"] = ",999999,", ["txtUserName"] = "别人," });
        Assert.Contains("添加成功", html);
        Assert.DoesNotContain(theme, await b.Get("Vote/All_Vote.aspx"));
        Assert.Contains(theme, await b.Get("Vote/Management_Vote.aspx"));
    }

    [Fact]
    public async Task Manage_EditShowVotersAndDelete()
    {
        var b = await Admin();
        var theme = Unique("管理");
        await CreateOpen(b, theme);
        var id = await OpenVoteId(b, theme);
        await b.Get("Vote/Vote.aspx?Vote_ID=" + id);
        await b.Post(new Dictionary<string, string> { ["RadioButtonList1"] = theme + "乙", ["Button1"] = "投票" });
        var result = await b.Get("Vote/Result.aspx?Vote_ID=" + id);
        var item = Regex.Match(result, @"Vote_People\.aspx\?ItemID=(\d+)").Groups[1].Value;
        Assert.Contains("系统管理员", await b.Get("Vote/Vote_People.aspx?ItemID=" + item));

        var manage = await b.Get("Vote/Management_Vote.aspx");
        // LinkButton2 opens the vote for editing.
        var edit = await b.Post(new Dictionary<string, string>(), Target(manage, theme, "LinkButton2"));
        Assert.Contains("value=\"" + theme + "\"", edit);
        var renamed = theme + "改";
        Assert.Contains("更新成功", await b.Post(new Dictionary<string, string> { ["Theme_text"] = renamed, ["ListBox1"] = "", ["CheckBox1"] = "on", ["Update_bt"] = "更新投票" }));
        Assert.Contains(renamed, await b.Get("Vote/All_Vote.aspx"));
        DocumentsTests.Sql($"UPDATE Vote_Item SET IS_Expired='是' WHERE Vote_Theme='{renamed}'"); // ended, with no end date
        manage = await b.Get("Vote/Management_Vote.aspx");
        // LinkButton1 opens the ended vote; its update succeeds without a date choice.
        await b.Post(new Dictionary<string, string>(), Target(manage, renamed, "LinkButton1"));
        Assert.Contains("更新成功", await b.Post(new Dictionary<string, string> { ["ListBox1"] = "", ["Update_bt"] = "更新投票" }));

        manage = await b.Get("Vote/Management_Vote.aspx");
        // LinkButton3 deletes the vote.
        Assert.Contains("删除成功", await b.Post(new Dictionary<string, string>(), Target(manage, renamed, "LinkButton3")));
        Assert.DoesNotContain(renamed, await b.Get("Vote/Management_Vote.aspx"));
    }

    [Fact]
    public async Task Voters_AreRecordedUnderTheOptionOfTheirOwnVote()
    {
        var b = await Admin();
        var shared = Unique("同意");
        var first = Unique("同名甲");
        var second = Unique("同名乙");
        // Both votes have an option with the same text; the voter must be recorded under the item
        // of the vote they took part in.
        await CreateOpen(b, first, "单选模式", shared, "反对");
        await CreateOpen(b, second, "单选模式", shared, "反对");
        var id = await OpenVoteId(b, second);
        await b.Get("Vote/Vote.aspx?Vote_ID=" + id);
        await b.Post(new Dictionary<string, string> { ["RadioButtonList1"] = shared, ["Button1"] = "投票" });
        var item = Regex.Match(await b.Get("Vote/Result.aspx?Vote_ID=" + id), @"Vote_People\.aspx\?ItemID=(\d+)").Groups[1].Value;
        Assert.Contains("系统管理员", await b.Get("Vote/Vote_People.aspx?ItemID=" + item));
    }

    [Fact]
    public async Task Manage_EditKeepsWhoMayVote()
    {
        var b = await Admin();
        var theme = Unique("对象");
        // Only user id 1, the administrator, may vote.
        await Create(b, theme, new[] { "甲" }, new Dictionary<string, string> { ["CheckBox1"] = "on", ["txtUserID"] = ",1,", ["txtUserName"] = "系统管理员," });
        Assert.NotEqual("", await OpenVoteId(b, theme));
        var manage = await b.Get("Vote/Management_Vote.aspx");
        await b.Post(new Dictionary<string, string>(), Target(manage, theme, "LinkButton2"));
        // An option is added during editing before the update.
        await b.Post(new Dictionary<string, string> { ["Item_text"] = "乙", ["ListBox1"] = "", ["CheckBox1"] = "on", ["Button1"] = "增加选项" });
        Assert.Contains("更新成功", await b.Post(new Dictionary<string, string> { ["ListBox1"] = "", ["CheckBox1"] = "on", ["Update_bt"] = "更新投票" }));
        // After the update the administrator may still vote.
        Assert.NotEqual("", await OpenVoteId(b, theme));
    }
}
