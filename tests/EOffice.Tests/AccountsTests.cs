/*
 * Drives the running site through Browser sessions as the administrator, as unit managers and as
 * fresh users, covering departments, duties, users, own details, signature and seal passwords,
 * roles, online users, logs and the login picture. Each test makes its own unit with NewUnit and
 * its own users with NewUser, under names from Unique, so tests and repeated runs do not meet on
 * the same data. Browser.Post always posts the form of the page fetched last, so every Post
 * follows the Get or Post whose page holds that form. Row and Target find the row that shows a
 * text and the __doPostBack target of one of its link buttons, which a Post then raises. Pages
 * answer in Chinese, and the tests assert on those messages.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace EOffice.Tests;

/// <summary>Accounts: departments, duties, users, own details, roles and permissions, online users, logs, login picture.</summary>
public class AccountsTests
{
    /// <summary>
    /// Bytes of a small image file, posted as the login picture and compared byte for byte with
    /// what Login.aspx later links to.
    /// </summary>
    private static readonly byte[] Gif = Convert.FromHexString("47494638396101000100800000ffffff00000021f90401000000002c00000000010001000002024401003b");

    /// <summary>
    /// Takes the first 8 hex digits of a new GUID, so Unique("u") gives something like "u3f9a0c1d",
    /// and names stay apart across tests and runs.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);


    /// <summary>
    /// Builds form fields from alternating names and values: F("a", "1", "b", "2") gives a=1 and
    /// b=2, and a repeated name keeps its last value. An odd count throws at kv[i + 1]. F() is
    /// empty, so the page's own form is posted back unchanged.
    /// </summary>
    private static Dictionary<string, string> F(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    /// <summary>
    /// The non-greedy match with Singleline takes each &lt;tr&gt; through the first &lt;/tr&gt;
    /// after it, across line breaks. Of the rows that contain the text, the last one is returned,
    /// or "" when there is none.
    /// </summary>
    private static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).LastOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>The __doPostBack target of the link button <paramref name="linkId"/> in the row that shows <paramref name="text"/>.</summary>
    private static string Target(string html, string text, string linkId) =>
        Regex.Match(WebUtility.HtmlDecode(Row(html, text)), @"__doPostBack\('([^']*" + linkId + ")'").Groups[1].Value;

    /// <summary>A new unit with the department 一部 and the duty 职员, made by the administrator; its name sorts
    /// after 总公司, which unit lists show first and other tests pick.</summary>
    internal static async Task<string> NewUnit(Browser admin)
    {
        // The same form adds a unit's department on page 608 and its duty on page 609: txtName
        // carries the unit and txtDept the name, as the two success messages show.
        var unit = Unique("试验单位");
        await admin.Get("Switch.aspx?Action=Departments&ClassID=608");
        Assert.Contains("单位部门添加成功", await admin.Post(F("txtName", unit, "txtDept", "一部", "btnSubmint", "添 加")));
        await admin.Get("Switch.aspx?Action=Departments&ClassID=609");
        Assert.Contains("单位职务添加成功", await admin.Post(F("txtName", unit, "txtDept", "职员", "btnSubmint", "添 加")));
        return unit;
    }

    /// <summary>Registers a user in the unit's 一部 as 职员 (password aaaaaa) and returns the user's ID.</summary>
    internal static async Task<string> NewUser(Browser admin, string unit, string nick)
    {
        // Posting with ddlUnits as the event target raises the unit list's postback, which reloads
        // the page for the chosen unit before registering. FormFields then sends the first option
        // of any select left unselected, and a unit from NewUnit has only 一部 and 职员.
        await admin.Get("Switch.aspx?Action=Users&ClassID=3");
        await admin.Post(F("ddlUnits", unit), "ddlUnits");
        Assert.Contains("用户注册成功", await admin.Post(F("txtusername", nick, "txtrealname", "名" + nick, "btnsubmint", "注 册")));
        var list = await admin.Get("Users/UsersManage.aspx?sel=1&sunits=" + WebUtility.UrlEncode(unit) + "&sdept=" + WebUtility.UrlEncode("一部"));
        // Looks in the unit's 一部 list for the row that shows the nick followed by " |". The digits
        // after userid= are returned, or "" when no row matches.
        return Regex.Match(Row(list, nick + " |"), @"userid=(\d+)").Groups[1].Value;
    }

    /// <summary>
    /// Returns the page answering the button, so callers can check its message.
    /// </summary>
    private static async Task<string> MakeUnitManager(Browser admin, string userId)
    {
        await admin.Get("Users/UserMesCommModify.aspx?userid=" + userId);
        return await admin.Post(F("btnDept", "设为单位管理员"));
    }

    [Fact]
    public async Task Departments_AddListDelete_DuplicateAndOccupiedRefused()
    {
        var admin = await As("admin", "admin");
        var unit = await NewUnit(admin);
        var page = await admin.Get("Switch.aspx?Action=Departments&ClassID=608");
        Assert.Contains(unit + " / 一部", page);
        // Adding the same department to the same unit a second time is refused.
        Assert.Contains("单位部门已经存在", await admin.Post(F("txtName", unit, "txtDept", "一部", "btnSubmint", "添 加")));
        await admin.Post(F("txtName", unit, "txtDept", "二部", "btnSubmint", "添 加"));
        // The unit search lists the new 二部, and its lbdel link is taken from that result page.
        page = await admin.Post(F("ddlUnits", unit, "btnSearch", "查 询"));
        Assert.Contains(unit + " / 二部", page);
        page = await admin.Post(F(), Target(page, unit + " / 二部", "lbdel"));
        Assert.DoesNotContain(unit + " / 二部", page);

        // With a user now in 一部, deleting that department is refused, and the answer counts the
        // users that belong to it.
        await NewUser(admin, unit, Unique("d"));
        page = await admin.Get("Users/NewDept.aspx");
        Assert.Contains("1 位用户属于此部门", await admin.Post(F(), Target(page, unit + " / 一部", "lbdel")));
    }

    [Fact]
    public async Task Duties_AddListDelete()
    {
        var admin = await As("admin", "admin");
        var unit = await NewUnit(admin);
        var page = await admin.Get("Switch.aspx?Action=Departments&ClassID=609");
        await admin.Post(F("txtName", unit, "txtDept", "科长", "btnSubmint", "添 加"));
        // As with departments, a duty name already in the unit is refused.
        Assert.Contains("单位职务已经存在", await admin.Post(F("txtName", unit, "txtDept", "科长", "btnSubmint", "添 加")));
        page = await admin.Post(F("ddlUnits", unit, "btnSearch", "查 询"));
        Assert.Contains(unit + " / 科长", page);
        page = await admin.Post(F(), Target(page, unit + " / 科长", "lbdel"));
        Assert.DoesNotContain(unit + " / 科长", page);
        // Deleting 科长 leaves the unit's other duty, 职员, in the list.
        Assert.Contains(unit + " / 职员", page);
    }

    [Fact]
    public async Task Users_CreateListEditLogInDelete()
    {
        var admin = await As("admin", "admin");
        var unit = await NewUnit(admin);
        var nick = Unique("u");
        var id = await NewUser(admin, unit, nick);
        await admin.Get("Users/NewUser.aspx");
        // A second registration with the same nick is refused, even with a different real name.
        Assert.Contains("昵称重复", await admin.Post(F("txtusername", nick, "txtrealname", "另一个", "btnsubmint", "注 册")));

        await admin.Get("Users/UserMesCommModify.aspx?userid=" + id);
        // Sets gender and birthday on the modify page. Row 602 then shows the unit, and ">女<"
        // checks that the gender is a whole cell text.
        await admin.Post(F("DropDownList1", "女", "InputCalendar1", "1990-02-03", "btnModify", "修 改"));
        var row = Row(await admin.Get("Switch.aspx?Action=Users&ClassID=602"), nick + " |");
        Assert.Contains(unit, row);
        Assert.Contains(">女<", row);

        // The user logs in with the password that NewUser states, and the left frame shows the
        // real name.
        var user = await As(nick, "aaaaaa");
        Assert.Contains("名" + nick, await user.Get("Left.aspx"));

        // The 全部人员 filter lists the whole unit, so the row can be found without naming the
        // department.
        var list = await admin.Get("Users/UsersManage.aspx?sel=1&sunits=" + WebUtility.UrlEncode(unit) + "&sdept=" + WebUtility.UrlEncode("全部人员"));
        Assert.DoesNotContain(nick, await admin.Post(F(), Target(list, nick + " |", "lbdel")));
        // The login uses a fresh Browser with no session, and it fails once the user is deleted.
        Assert.Contains("用户名或者密码错误", await new Browser().Login(nick, "aaaaaa"));
    }

    [Fact]
    public async Task Managers_UnitManagerCannotDeleteSelf_SuperManagerCannotBeDeleted()
    {
        var admin = await As("admin", "admin");
        var unit = await NewUnit(admin);
        var nick = Unique("m");
        Assert.Contains("单位管理员设置成功", await MakeUnitManager(admin, await NewUser(admin, unit, nick)));

        var manager = await As(nick, "aaaaaa");
        // Being made unit manager gives the user the 系统管理 menu in the left frame.
        Assert.Contains(">系统管理</span>", await manager.Get("Left.aspx"));
        var list = await manager.Get("Switch.aspx?Action=Users&ClassID=602");
        // A manager's own row still has an lbdel link, but clicking it is refused.
        Assert.Contains("不能删除用户自己", await manager.Post(F(), Target(list, nick + " |", "lbdel")));

        list = await admin.Get("Users/UsersManage.aspx");
        // The pager is moved to its last page before the admin row is looked for, and deleting the
        // super manager is refused.
        list = await admin.Post(F(), "PageNavigation1$PageEnd");
        Assert.Contains("不能删除超级管理员", await admin.Post(F(), Target(list, "admin |", "lbdel")));
    }

    [Fact]
    public async Task OwnDetails_OldPasswordChecked_NewPasswordLogsIn()
    {
        var admin = await As("admin", "admin");
        var nick = Unique("p");
        await NewUser(admin, await NewUnit(admin), nick);
        var user = await As(nick, "aaaaaa");
        await user.Get("Switch.aspx?Action=Users&ClassID=1201");
        // A wrong old password is rejected before anything else on the form is stored.
        Assert.Contains("原密码错误", await user.Post(F("txtPassword", "wrong", "txtEmail", "a@b.cn", "btnModify", "修 改")));
        Assert.Contains("新密码不一致", await user.Post(F("txtPassword", "aaaaaa", "txtNewPassword", "n1", "txtCheckPassword", "n2", "btnModify", "修 改")));
        // This post changes the phone and the password together. The next login with n1, and the
        // phone shown there, prove that both were stored.
        Assert.Contains("用户更新信息成功", await user.Post(F("txtPassword", "aaaaaa", "txtPhone", "12345", "txtNewPassword", "n1", "txtCheckPassword", "n1", "btnModify", "修 改")));
        var again = await As(nick, "n1");
        Assert.Contains("12345", await again.Get("Users/UserMesPersonalModify.aspx"));
    }

    [Fact]
    public async Task SignatureAndSealPasswords_SetByDocumentPages_OldPasswordChecked()
    {
        var admin = await As("admin", "admin");
        var nick = Unique("s");
        var id = await NewUser(admin, await NewUnit(admin), nick);
        // Bytes of a small bitmap, used as both the signature picture and the seal picture.
        var bmp = Convert.FromHexString("424d46000000000000003600000028000000020000000200000001001800000000001000000000000000000000000000000000000000ff0000ff00000000ff0000ff00000000");
        await admin.Get("Document/DocumentSignaturePicSet.aspx?userid=" + id);
        Assert.Contains("签名保存成功", await admin.PostFiles(F("btnSubmint", "保 存"), new Dictionary<string, (string, byte[])> { ["File1"] = ("s.bmp", bmp) }));
        await admin.Get("Switch.aspx?Action=Document&ClassID=13066");
        // The seal is given to the user through txtUserID, as the user ID followed by a comma.
        await admin.PostFiles(F("txtSealName", "章" + nick, "txtUserID", id + ",", "btnSubmint", "添加印章"), new Dictionary<string, (string, byte[])> { ["File1"] = ("s.bmp", bmp) });

        var user = await As(nick, "aaaaaa");
        await user.Get("Switch.aspx?Action=Users&ClassID=1202");
        Assert.Contains("原密码不正确", await user.Post(F("txtOldPwd", "bad", "txtNewPwd", "q1", "txtCompPwd", "q1", "btnSubmint", "修 改")));
        // The signature password starts as aaaaaa, the login password. The change from q1 to q2
        // then shows that the new value really replaced it.
        Assert.Contains("密码更新成功", await user.Post(F("txtOldPwd", "aaaaaa", "txtNewPwd", "q1", "txtCompPwd", "q1", "btnSubmint", "修 改")));
        Assert.Contains("密码更新成功", await user.Post(F("txtOldPwd", "q1", "txtNewPwd", "q2", "txtCompPwd", "q2", "btnSubmint", "修 改")));

        var seals = await user.Get("Switch.aspx?Action=Users&ClassID=1203");
        // lbUpdate opens the password form of the seal named 章 plus the nick. The old password
        // aaaaaa is still accepted there after the signature password became q2, so the seal keeps
        // a password of its own.
        await user.Post(F(), Target(seals, "章" + nick, "lbUpdate"));
        Assert.Contains("原密码不正确", await user.Post(F("txtOldPwd", "bad", "txtNewPwd", "q1", "txtCompPwd", "q1", "btnSubmint", "修 改")));
        Assert.Contains("密码更新成功", await user.Post(F("txtOldPwd", "aaaaaa", "txtNewPwd", "q1", "txtCompPwd", "q1", "btnSubmint", "修 改")));
    }

    [Fact]
    public async Task Roles_PermissionsAndTreeNodesOfARole_LimitItsUsersTree()
    {
        var admin = await As("admin", "admin");
        var unit = await NewUnit(admin);
        var managerNick = Unique("m");
        await MakeUnitManager(admin, await NewUser(admin, unit, managerNick));
        var nick = Unique("r");
        await NewUser(admin, unit, nick);
        var role = Unique("角色");

        var m = await As(managerNick, "aaaaaa");
        await m.Get("Switch.aspx?Action=Users&ClassID=603");
        // The role is added by the unit manager and not by the administrator, so it belongs to
        // that manager's unit.
        var page = await m.Post(F("txtRole", role, "btnAppendRole", "添加角色"));
        Assert.Contains("角色已经存在", await m.Post(F("txtRole", role, "btnAppendRole", "添加角色")));
        Assert.Single(Regex.Matches(m.Html, ">" + unit + "</option>")); // the unit stands once after postbacks
        // page is the result from adding the role, so the role's lbAppendXk link comes from that
        // page. The permission is then added with type 4 and permission 240.
        await m.Post(F(), Target(page, role, "lbAppendXk"));
        page = await m.Post(F("ddlRoleType", "4", "ddlPermision", "240", "btnRoleAppend", "添加许可"));
        // Only the part after lbRolePermission is searched, so the option must stand in the role's
        // permission list and not in the dropdown it was picked from.
        Assert.Contains(">查询他人考勤</option>", page.Substring(page.IndexOf("lbRolePermission")));
        Assert.Contains("许可已经存在", await m.Post(F("ddlPermision", "240", "btnRoleAppend", "添加许可")));

        page = await m.Get("Switch.aspx?Action=Users&ClassID=604");
        // The user is picked by the name of the chkSelect checkbox in their row. The first post
        // shows the chosen users, with the real name, and btnAdd confirms.
        var check = Regex.Match(Row(page, nick), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
        page = await m.Post(F(check, "on", "btnAddToRole", "加入角色"));
        Assert.Contains("名" + nick, page);
        await m.Post(F("btnAdd", "加入角色"));
        Assert.Contains(role, Row(await m.Get("Roles/RoleManage.aspx"), nick));

        await m.Get("Switch.aspx?Action=Users&ClassID=610");
        // SetRole$0 is the command of the gvRole grid's first row, which the tree of role nodes
        // then shows for editing.
        page = await m.Post(F("__EVENTARGUMENT", "SetRole$0"), "gvRole");
        // Finds the name of the TreeView checkbox whose label is exactly the node text, so that
        // box can be posted as "on".
        string Box(string node) => Regex.Match(page, "<input name=\"(TreeView1_cs_[0-9_]+)\" type=\"checkbox\"[^>]*/><a[^>]*><span[^>]*>" + node + "</span>").Groups[1].Value;
        await m.Post(F(Box("个人办公"), "on", Box("考勤登记"), "on", Box("网络硬盘"), "on", "Button1", "保 存"));

        var user = await As(nick, "aaaaaa");
        var tree = await user.Get("Left.aspx");
        foreach (var node in new[] { "个人办公", "考勤登记", "网络硬盘" }) Assert.Contains(">" + node + "</span>", tree);
        // Nodes the role did not check stay hidden from the user's left frame.
        foreach (var node in new[] { "考勤查询", "电子邮件", "系统管理" }) Assert.DoesNotContain(">" + node + "</span>", tree);

        page = await m.Get("Roles/RoleSet.aspx");
        Assert.DoesNotContain(role, await m.Post(F(), Target(page, role, "lbdel")));
        // Deleting the role lifts the limit, and 考勤查询 comes back into the same session's tree.
        Assert.Contains(">考勤查询</span>", await user.Get("Left.aspx"));
    }

    [Fact]
    public async Task OnlineUsersAndLog_SearchByUnitAndDate_ExportAndDeleteADay()
    {
        var admin = await As("admin", "admin");
        var unit = await NewUnit(admin);
        var nick = Unique("l");
        await NewUser(admin, unit, nick);
        var user = await As(nick, "aaaaaa");
        // The user logged in just before, so the online list shows the real name.
        Assert.Contains("名" + nick, await user.Get("OnlineUsers.aspx"));

        var today = DateTime.Now.ToString("yyyy-MM-dd");
        await admin.Get("Switch.aspx?Action=Users&ClassID=607");
        var page = await admin.Post(F("ddlUnits", unit, "begindate", today, "enddate", today, "btnSearch", "查 询"));
        Assert.Contains("名" + nick, Row(page, "登陆"));
        // Only the part from GridView1 on is searched, so the unit filter is checked against the
        // grid alone and not the rest of the page.
        Assert.DoesNotContain("系统管理员", page.Substring(page.IndexOf("GridView1")));
        // No unit is posted here, so the form keeps the one chosen on the previous search.
        Assert.Contains("开始日期不能大于结束日期", await admin.Post(F("begindate", today, "enddate", "2000-01-01", "btnSearch", "查 询")));
        // The export answer replaces Browser.Html, so Log.aspx is fetched again before its form is
        // posted.
        Assert.Contains(nick, await admin.Post(F("btnExport", "导出Excel")));

        await admin.Get("Log.aspx?id=0");
        Assert.Contains("请输入一个日期段", await admin.Post(F("ddlUnits", unit, "btnDel", "删 除")));
        // Deleting needs a date range, and removes that day's entries of the unit, so the next
        // search no longer shows the login.
        await admin.Post(F("ddlUnits", unit, "begindate", today, "enddate", today, "btnDel", "删 除"));
        page = await admin.Post(F("ddlUnits", unit, "begindate", today, "enddate", today, "btnSearch", "查 询"));
        Assert.DoesNotContain("名" + nick, page);
    }

    [Fact]
    public async Task LoginPicture_SetForToday_ShownByLoginPage()
    {
        var admin = await As("admin", "admin");
        // Month and day go without leading zeros, such as "3" and "7".
        var month = DateTime.Now.Month.ToString();
        var day = DateTime.Now.Day.ToString();
        await admin.Get("Switch.aspx?Action=Users&ClassID=613");
        // Each month list posts back on change, which reloads the day lists before the days and
        // the file are posted.
        await admin.Post(F("ddlMonthBegin", month), "ddlMonthBegin");
        await admin.Post(F("ddlMonthEnd", month), "ddlMonthEnd");
        var fields = F("ddlDayBegin", day, "ddlDayEnd", day, "btnSubmint", "设 置");
        Assert.Contains("文件类型为GIF,JPG,BMP", await admin.PostFiles(fields, new Dictionary<string, (string, byte[])> { ["File1"] = ("a.txt", Gif) }));
        var name = Unique("p") + ".gif";
        var page = await admin.PostFiles(fields, new Dictionary<string, (string, byte[])> { ["File1"] = (name, Gif) });
        // The finally block deletes the picture even when an assertion fails. Otherwise Login.aspx
        // would keep showing it, and a later run would find the date taken.
        try
        {
            Assert.Contains(name, page);
            Assert.Contains("此日期已经设置图片", await admin.PostFiles(fields, new Dictionary<string, (string, byte[])> { ["File1"] = (name, Gif) }));
            // A fresh Browser reads the login page as a visitor would, and today's picture is the
            // one linked there.
            var src = Regex.Match(await new Browser().Get("Login.aspx"), "<img src=\"(images/LoginPic/[^\"]*)\"").Groups[1].Value;
            Assert.EndsWith(name, src);
            Assert.Equal(Gif, await admin.GetBytes(src));
        }
        finally
        {
            page = await admin.Get("LoginPicSet.aspx");
            await admin.Post(F(), Target(page, name, "lbDel"));
        }
        Assert.DoesNotContain(name, await new Browser().Get("Login.aspx"));
    }
}
