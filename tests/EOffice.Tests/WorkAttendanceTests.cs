/*
 * Tests the WorkAttendance pages for the administrator's unit 总公司 and creates a fresh user in each
 * test. Duty times are set relative to the current clock through At, so the late, early and
 * out-of-range cases follow from the clock. Row and Click find postback links inside grid rows.
 * Because tests change shared unit settings such as times and rest days, they depend on running
 * one at a time, and the Sunday test marks the days back as work days in a finally block.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Work attendance: registering, the unit's settings, leave requests and the search.</summary>
public class WorkAttendanceTests
{
    /// <summary>
    /// Adds a random number from 100000 to 999999; two calls can return the same value.
    /// </summary>
    private static string Unique(string prefix) => prefix + Random.Shared.Next(100000, 999999);

    /// <summary>
    /// Today's date as text, such as "2024-01-05", the format the date fields take.
    /// </summary>
    private static string Today => DateTime.Now.ToString("yyyy-MM-dd");


    /// <summary>A new user of the administrator's unit made on Users/NewUser.aspx (password aaaaaa), logged in.</summary>
    private static async Task<(Browser B, string RealName)> NewUser(Browser admin)
    {
        var nick = Unique("wa");
        var realName = Unique("考勤");
        await admin.Get("Users/NewUser.aspx");
        // Posting the unit list as the postback target first, as the dropdown does itself, makes
        // the form reflect the chosen unit before the user is submitted.
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        await admin.Post(new Dictionary<string, string> { ["txtusername"] = nick, ["txtrealname"] = realName, ["btnsubmint"] = "提交" });
        Assert.Contains("用户注册成功", admin.Html);
        return (await As(nick, "aaaaaa"), realName);
    }

    /// <summary>A time of day some minutes from now, kept inside today.</summary>
    private static string At(int minutes)
    {
        // Clamps to the current day. At 0:05, At(-10) would fall on yesterday and becomes 0:00; at
        // 23:30, At(60) becomes 23:59. The result is formatted like "9:05".
        var t = DateTime.Now.AddMinutes(minutes);
        if (t.Date < DateTime.Today) t = DateTime.Today;
        if (t.Date > DateTime.Today) t = DateTime.Today.AddMinutes(23 * 60 + 59);
        return t.ToString("H:mm");
    }

    /// <summary>
    /// Minutes("9:05") is 545.
    /// </summary>
    private static int Minutes(string hm) => (int)TimeSpan.Parse(hm).TotalMinutes;

    /// <summary>Saves the unit's duty times on Set.aspx (registering limits of 30 minutes).</summary>
    private static async Task SetTimes(Browser admin, string onAM, string offAM, string onPM, string offPM)
    {
        await SetPage(admin);
        await admin.Post(new Dictionary<string, string>
        {
            ["tbx_OnDutyTime"] = onAM, ["tbx_OffDutyTime"] = offAM, ["txtOnDuty"] = onPM,
            ["txtOffDuty"] = offPM, ["txtOnDutyLimit"] = "30", ["txtOffDutyLimit"] = "30", ["btn_SetTime"] = "保存"
        });
        Assert.Contains("您的修改已经保存", admin.Html);
    }

    /// <summary>Set.aspx with the administrator's unit chosen, as the unit list's own postback does.</summary>
    private static async Task<string> SetPage(Browser admin)
    {
        await admin.Get("WorkAttendance/Set.aspx");
        return await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
    }

    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>Clicks the n-th postback link of the row that holds the text.</summary>
    private static async Task Click(Browser b, string text, int n = 0)
    {
        // Accepts both a raw quote and &#39; around the target, and [^'&]* stops at either one.
        // links[n] is the n-th link of the row.
        var links = Regex.Matches(Row(b.Html, text), "__doPostBack\\((?:'|&#39;)([^'&]*)(?:'|&#39;)");
        Assert.True(links.Count > n, "no link in the row of " + text);
        await b.Post(new Dictionary<string, string>(), links[n].Groups[1].Value);
    }

    private static async Task AskLeave(Browser b, string reason, string begin, string end)
    {
        await b.Get("WorkAttendance/Default.aspx?FolderType=2");
        // ddlName "1" selects the leave type whose value is 1.
        await b.Post(new Dictionary<string, string>
        { ["ddlName"] = "1", ["tbReason"] = reason, ["tbBeginDate"] = begin, ["tbEndDate"] = end, ["btnQj"] = "请假" });
    }

    [Fact]
    public async Task SignInLateAndOutEarlyByTheUnitsTimes_SecondSignInRefused()
    {
        var admin = await As("admin", "admin");
        // Morning start is 10 minutes ago, so signing in now is late, and afternoon end is 20
        // minutes ahead, so signing out now is early.
        string onAM = At(-10), offPM = At(20);
        await SetTimes(admin, onAM, At(60), At(-60), offPM);
        var (user, _) = await NewUser(admin);
        await user.Get("WorkAttendance/Default.aspx");
        Assert.Contains(">登记</a>", user.Html);

        await user.Post(new Dictionary<string, string>(), "lbOnAM");
        var late = Regex.Match(user.Html, "(\\d+:\\d\\d)\\( 迟到 (\\d+)分钟\\)");
        Assert.True(late.Success, "no late registration shown");
        // Late minutes equal the shown time minus the morning start; with a start of 9:00 and a
        // sign-in at 9:10, the page must say 10.
        Assert.Equal(Minutes(late.Groups[1].Value) - Minutes(onAM), int.Parse(late.Groups[2].Value));
        Assert.Contains("id=\"lbOnAM\" class=\"aspNetDisabled\"", user.Html);
        // A second click leaves the first registration shown unchanged.
        await user.Post(new Dictionary<string, string>(), "lbOnAM");
        Assert.Contains(late.Value, user.Html);

        await user.Post(new Dictionary<string, string>(), "lbOffPM");
        var early = Regex.Match(user.Html, "(\\d+:\\d\\d)\\( 早退 (\\d+)分钟\\)");
        Assert.True(early.Success, "no early leaving shown");
        // Early minutes are the afternoon end minus the shown time, with one minute allowed
        // between the two.
        Assert.InRange(Minutes(offPM) - Minutes(early.Groups[1].Value) - int.Parse(early.Groups[2].Value), 0, 1);
    }

    [Fact]
    public async Task SignInOutsideTheTimesIsRefused_BeforeTheOnTimeIsNotLate()
    {
        var admin = await As("admin", "admin");
        // Morning start is two hours ahead, beyond the 30-minute limit, so signing in is refused
        // and the button stays available.
        await SetTimes(admin, At(120), At(180), At(-60), At(60));
        var (user, _) = await NewUser(admin);
        await user.Get("WorkAttendance/Default.aspx");
        await user.Post(new Dictionary<string, string>(), "lbOnAM");
        Assert.Contains("不在考勤的时间范围内！", user.Html);
        Assert.Contains(">登记</a>", user.Html);

        // Morning start is 10 minutes ahead, inside the limit, so signing in is accepted and is
        // not marked late.
        await SetTimes(admin, At(10), At(60), At(-60), At(60));
        await user.Get("WorkAttendance/Default.aspx");
        await user.Post(new Dictionary<string, string>(), "lbOnAM");
        Assert.Contains("id=\"lbOnAM\" class=\"aspNetDisabled\"", user.Html);
        Assert.DoesNotContain("迟到 ", user.Html);
    }

    [Fact]
    public async Task SettingsSaveTheTimesAndTheLeaveTypes()
    {
        var admin = await As("admin", "admin");
        await SetTimes(admin, "8:15", "11:45", "13:15", "17:45");
        // Reading the page back must show the saved morning start.
        Assert.Equal("8:15", Browser.FormFields(await SetPage(admin))["tbx_OnDutyTime"]);
        // A start time that is not a time is rejected with the error text.
        await admin.Post(new Dictionary<string, string> { ["tbx_OnDutyTime"] = "8点", ["btn_SetTime"] = "保存" });
        Assert.Contains("您的修改发生错误!", admin.Html);

        var type = Unique("假");
        await admin.Post(new Dictionary<string, string> { ["tbName"] = type, ["btnAppend"] = "添加" });
        Assert.Contains(type, Row(admin.Html, type));
        // Adding the same type a second time is refused, and so is an empty name.
        await admin.Post(new Dictionary<string, string> { ["tbName"] = type, ["btnAppend"] = "添加" });
        Assert.Contains("请假类型已存在！", admin.Html);
        await admin.Post(new Dictionary<string, string> { ["tbName"] = "", ["btnAppend"] = "添加" });
        Assert.Contains("请假类型不能为空!", admin.Html);
        // The first link in the type's row deletes it.
        await Click(admin, type);
        Assert.DoesNotContain(type, admin.Html);
    }

    [Fact]
    public async Task LeaveIsAskedListedAndTakenBack()
    {
        var admin = await As("admin", "admin");
        var (user, _) = await NewUser(admin);
        var (kept, taken) = (Unique("事由"), Unique("事由"));
        await AskLeave(user, kept, Today, Today);
        // A successful request moves to the FolderType=3 list.
        Assert.Contains("FolderType=3", user.Url.Query);
        Assert.Contains("系统管理员", Row(user.Html, kept));
        await AskLeave(user, taken, Today, Today);
        // The request's first row link takes it back; the other request stays listed.
        await Click(user, taken);
        Assert.DoesNotContain(taken, await user.Get("WorkAttendance/Default.aspx?FolderType=3"));
        Assert.Contains(kept, user.Html);

        // An end date before the start date, a start date in the past, and an empty reason are
        // each refused with their own message.
        await AskLeave(user, Unique("事由"), Today, DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Assert.Contains("结束时间必须大于开始时间！", user.Html);
        await AskLeave(user, Unique("事由"), DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), Today);
        Assert.Contains("请假日期必须大于当前日期！", user.Html);
        await AskLeave(user, "", Today, Today);
        Assert.Contains("请假原因必须填写!", user.Html);
    }

    [Fact]
    public async Task ManagerAgrees_TheDayCountsAsLeave_ARefusalIsOnlyAnswered()
    {
        var admin = await As("admin", "admin");
        var (user, name) = await NewUser(admin);
        var (agreed, refused) = (Unique("同意的"), Unique("不同意的"));
        // The refused request is for tomorrow and is answered before the next one is asked, so the
        // user's row in MyWork is never ambiguous.
        await AskLeave(user, refused, DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
        await admin.Get("Document/MyWork.aspx");
        // Link 1 of the row refuses the request and link 0 agrees to it.
        await Click(admin, name, 1);
        await AskLeave(user, agreed, Today, Today);
        await admin.Get("Document/MyWork.aspx");
        await Click(admin, name, 0);

        await user.Get("WorkAttendance/Default.aspx?FolderType=4");
        Assert.Contains("同意", Row(user.Html, agreed));
        Assert.Contains("不同意", Row(user.Html, refused));
        await user.Get("WorkAttendance/Default.aspx");
        Assert.Contains("id=\"lbOnAM\" class=\"aspNetDisabled\"", user.Html);
        // The agreed leave for today leaves the sign-in disabled, shows two 请假 marks and counts
        // one leave day.
        Assert.Equal(2, Regex.Matches(user.Html, ">请假</span>").Count);
        Assert.Contains("id=\"lblHoliday\">1</span>", user.Html);
    }

    [Fact]
    public async Task SundaysMadeRestDaysOnShowDay_DropFromTheUsersCounts()
    {
        var admin = await As("admin", "admin");
        var (user, _) = await NewUser(admin);
        int Count(string html, string label) => int.Parse(Regex.Match(html, "id=\"" + label + "\">(\\d+)</span>").Groups[1].Value);
        var (total, absent) = (Count(await user.Get("WorkAttendance/Default.aspx"), "lblTotal"), Count(user.Html, "lblAbsent"));
        // Counts the Sundays from the 1st of this month through today; on the 10th, the offsets -9
        // through 0 cover the 1st to the 10th.
        var sundays = Enumerable.Range(1 - DateTime.Today.Day, DateTime.Today.Day).Select(d => DateTime.Today.AddDays(d)).Count(d => d.DayOfWeek == DayOfWeek.Sunday);

        await SetPage(admin);
        // Posting the this-month option fills the begin and end fields, which build the ShowDay
        // address.
        var month = Browser.FormFields(await admin.Post(new Dictionary<string, string> { ["month"] = "rbtnthismonth" }, "rbtnthismonth"));
        var showDay = $"WorkAttendance/ShowDay.aspx?units=总公司&begintime={month["txtbegintime"]}&endtime={month["txtendtime"]}";
        // Ticks the cbDay box of every row whose text contains day and then posts with the button,
        // such as btnRest, set.
        async Task Mark(string day, string button, string url = null)
        {
            var boxes = Regex.Matches(await admin.Get(url ?? showDay), "<tr>.*?</tr>", RegexOptions.Singleline).Where(r => r.Value.Contains(day))
                .ToDictionary(r => Regex.Match(r.Value, "name=\"([^\"]*cbDay)\"").Groups[1].Value, r => "on");
            boxes[button] = "x";
            await admin.Post(boxes);
        }
        try
        {
            await admin.Get(showDay);
            // Clicking rest with no day ticked is refused.
            Assert.Contains("请选择日期!", await admin.Post(new Dictionary<string, string> { ["btnRest"] = "x" }));
            await Mark("星期日", "btnRest");
            Assert.Equal(Regex.Matches(admin.Html, "星期日").Count, Regex.Matches(admin.Html, ">休息日<").Count);
            await user.Get("WorkAttendance/Default.aspx");
            Assert.Equal(total - sundays, Count(user.Html, "lblTotal"));
            // When today is a Sunday it is counted in sundays, so the expected absences drop by
            // one less than that count.
            Assert.Equal(absent - sundays + (DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 1 : 0), Count(user.Html, "lblAbsent"));
            await user.Post(new Dictionary<string, string>(), "LinkButton1");
            Assert.Equal(sundays > 0, user.Html.Contains(">休息日<"));
            Assert.DoesNotContain("btnRest", user.Html);
        }
        finally
        {
            // Every row contains 星期, so all days of the shared unit become work days again even
            // when an assertion failed.
            await Mark("星期", "btnWork");
        }

        // 应考勤 查看 on a user of another unit, whose Sundays are rest days, shows that unit's days
        var unit = await AccountsTests.NewUnit(admin);
        var nick = Unique("wa");
        var id = await AccountsTests.NewUser(admin, unit, nick);
        // Marks Sundays as rest days only in the new unit, from the start of the month through
        // today.
        await Mark("星期日", "btnRest", $"WorkAttendance/ShowDay.aspx?units={unit}&begintime={month["txtbegintime"]}&endtime={Today}");
        await admin.Get($"WorkAttendance/PersonalWaDetails.aspx?Type=0&SelID=1&TitleMes=应考勤&userid={id}&a={month["txtbegintime"]}&b={Today}");
        var shown = await admin.Post(new Dictionary<string, string>(), "LinkButton1");
        var own = await As(nick, "aaaaaa");
        await own.Get("WorkAttendance/Default.aspx");
        // The administrator's view and the user's own view must both show the new unit and exactly
        // one rest day per Sunday so far.
        foreach (var html in new[] { shown, await own.Post(new Dictionary<string, string>(), "LinkButton1") })
        {
            Assert.Contains(">" + unit + "<", html);
            Assert.Equal(sundays, Regex.Matches(html, ">休息日<").Count);
        }
    }

    [Fact]
    public async Task SearchSumsAUnitsAttendance_AndShowsOnePersonsDays()
    {
        var admin = await As("admin", "admin");
        await SetTimes(admin, At(-10), At(60), At(-60), At(60));
        var (user, name) = await NewUser(admin);
        await user.Get("WorkAttendance/Default.aspx");
        await user.Post(new Dictionary<string, string>(), "lbOnAM");

        // The first and last day of this month: on 2024-03-15 they are 2024-03-01 and 2024-03-31.
        var (first, last) = (DateTime.Today.AddDays(1 - DateTime.Today.Day), DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(-1));
        await admin.Get("WorkAttendance/SearchData.aspx");
        await admin.Post(new Dictionary<string, string> { ["ddlUnits"] = "总公司" }, "ddlUnits");
        // An end date before the begin date is refused.
        await admin.Post(new Dictionary<string, string> { ["txtbegintime"] = Today, ["txtendtime"] = first.AddDays(-1).ToString("yyyy-MM-dd"), ["btnSearch"] = "查询" });
        Assert.Contains("结束日期比开始日期小!", admin.Html);
        await admin.Post(new Dictionary<string, string>
        { ["ddlDept"] = "全部人员", ["txtbegintime"] = first.ToString("yyyy-MM-dd"), ["txtendtime"] = last.ToString("yyyy-MM-dd"), ["btnSearch"] = "查询" });
        var row = Row(admin.Html, name);
        var counts = Regex.Matches(row, ">(\\d+)</a>").Select(m => m.Groups[1].Value).ToList();
        // The single late sign-in must show as the first two counts 1 and 1, with the next two at
        // 0.
        Assert.Equal(new[] { "1", "1", "0", "0" }, counts.Take(4));

        // The second details link of the row is the one that opens the late days.
        var late = WebUtility.HtmlDecode(Regex.Matches(row, "href =(PersonalWaDetails.aspx[^>]*)>")[1].Groups[1].Value);
        await admin.Get("WorkAttendance/" + late);
        Assert.Contains(name, admin.Html);
        Assert.Contains(Today, Row(admin.Html, Today));
        Assert.Contains("id=\"lblLate\">1</span>", admin.Html);
    }
}
