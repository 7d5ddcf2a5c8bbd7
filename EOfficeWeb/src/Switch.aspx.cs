/*
 * Turns a menu request into a redirect: Page_Load reads the Action and ClassID query values and
 * sends the browser to a page chosen by that pair. Action picks a section and ClassID picks an
 * entry inside it, so one ClassID can lead to different pages under different actions. Every
 * target is a relative URL resolved against the folder of this page, and a few carry fixed query
 * values such as Sel, SelID or selID. A pair that matches nothing ends the handler with no
 * redirect. The Profile and ApplicationInstance properties read the current HttpContext and take
 * no part in the routing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using EOffice.Web;

public class Switch : BasePage
{
    protected HtmlForm form1;

    /// <summary>
    /// Nothing checks IsPostBack, so the same routing applies to postbacks. The outcome depends
    /// only on the query string: Action and ClassID, plus UserID on one path.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both Action and ClassID must be present. QueryString returns null for an absent key, and
        // calling ToString on null throws NullReferenceException before any redirect happens.
        string topIndex = Request.QueryString["Action"].ToString();
        // ClassID stays a string and is compared as text, so "0602" or " 602" would not match case
        // "602".
        string classID = Request.QueryString["ClassID"].ToString();
        // A switch on a string uses ordinal, case-sensitive equality, so Action=users matches no
        // section and the handler returns without redirecting.
        switch (topIndex)
        {
            // Example: Action=Users&ClassID=602 enters this branch, matches case "602" below and
            // redirects to Users/UsersManage.aspx in the folder that holds this page.
            case "Users":
                switch (classID)
                {
                    case "602":
                        // Response.Redirect with one argument ends the response by throwing
                        // ThreadAbortException, so the break after it is not reached at run time.
                        // It is still needed because C# does not let a case section fall through.
                        Response.Redirect("Users/UsersManage.aspx");
                        break;
                    case "2":
                        // UserID is required only on this path; without it the ToString call
                        // throws. Its value is appended unchanged, so UserID=15 gives
                        // ../Users/UpdateUser.aspx?UserID=15, resolved one folder above this page.
                        Response.Redirect("../Users/UpdateUser.aspx?UserID=" + Request.QueryString["UserID"].ToString() + "");
                        break;
                    case "1201":
                        Response.Redirect("Users/UserMesPersonalModify.aspx");
                        break;
                    case "1202":
                        Response.Redirect("Users/UserSignaturePicModify.aspx");
                        break;
                    case "1203":
                        Response.Redirect("Users/UserSealPwdModify.aspx");
                        break;
                    case "3":
                        // The ../ prefix makes this resolve from the parent folder, unlike the
                        // Users/ and Roles/ targets in this section, which resolve inside the
                        // folder holding this page.
                        Response.Redirect("../Users/NewUser.aspx");
                        break;
                    case "603":
                        Response.Redirect("Roles/RoleSet.aspx");
                        break;
                    case "604":
                        Response.Redirect("Roles/RoleManage.aspx");
                        break;
                    case "610":
                        Response.Redirect("Roles/TreeNodeSet.aspx");
                        break;
                    case "607":
                        Response.Redirect("Log.aspx?id=0");
                        break;
                    case "613":
                        Response.Redirect("LoginPicSet.aspx");
                        break;
                }
                // A ClassID not listed for Users leaves the inner switch with no redirect, and
                // this break ends Page_Load. The same holds in every section below.
                break;

            case "Personal":
                switch (classID)
                {
                    case "4":
                        // This is the only parent-folder target in the Personal section.
                        Response.Redirect("../Personal/PersonalMesUpdate.aspx");
                        break;
                    case "137":
                        Response.Redirect("NetHardDisk/BrowseFiles.aspx");
                        break;
                    case "502":
                        Response.Redirect("Msg/MsgList.aspx");
                        break;
                    case "403":
                        Response.Redirect("Resource/PersonalWeb.aspx");
                        break;
                    case "404":
                        Response.Redirect("Resource/ShareWeb.aspx");
                        break;
                    case "411":
                        Response.Redirect("Resource/AddressListPersonal.aspx?id=0");
                        break;
                    case "412":
                        Response.Redirect("Resource/AddressListComm.aspx");
                        break;
                    // The 503x ClassIDs all lead into Msg/MobileMsg. Their order in the switch has
                    // no effect, because each case is an exact match.
                    case "5031":
                        Response.Redirect("Msg/MobileMsg/Register.aspx");
                        break;
                    case "5032":
                        Response.Redirect("Msg/MobileMsg/Default.aspx");
                        break;
                    case "5034":
                        Response.Redirect("Msg/MobileMsg/pwdChange.aspx");
                        break;
                    case "5033":
                        Response.Redirect("Msg/MobileMsg/SmsReceive.aspx");
                        break;
                    case "5035":
                        Response.Redirect("Msg/MobileMsg/SmsManage.aspx");
                        break;
                }
                break;

            case "News":
                switch (classID)
                {
                    case "2023":
                        Response.Redirect("News/Release.aspx?Type=1");
                        break;
                    case "2022":
                        // 2022 and 2021 open the same NewsBrowse.aspx and differ only in Sel=0
                        // versus Sel=1.
                        Response.Redirect("News/NewsBrowse.aspx?Sel=0");
                        break;
                    case "2021":
                        Response.Redirect("News/NewsBrowse.aspx?Sel=1");
                        break;
                    case "2024":
                        Response.Redirect("News/NewsManage.aspx");
                        break;
                }
                break;

            // Department and duty pages sit under the Users folder, so the section name does not
            // match the target folder.
            case "Departments":
                switch (classID)
                {
                    case "608":
                        Response.Redirect("Users/NewDept.aspx");
                        break;
                    case "609":
                        Response.Redirect("Users/NewDuty.aspx");
                        break;
                }
                break;

            case "Resource":
                switch (classID)
                {
                    case "4201":
                        // Some Resource targets are static .html files rather than .aspx pages;
                        // the redirect handles both alike.
                        Response.Redirect("Resource/calendar.html");
                        break;
                    case "4202":
                        Response.Redirect("Resource/worldtime.html");
                        break;
                    case "4311":
                        Response.Redirect("Resource/ResourceTypeSet.aspx");
                        break;
                    case "4312":
                        Response.Redirect("Resource/ResourceRelease.aspx");
                        break;
                    case "4313":
                        Response.Redirect("Resource/ResourceSearch.aspx");
                        break;
                    case "4314":
                        Response.Redirect("Resource/ResourceManage.aspx");
                        break;
                    case "4203":
                        Response.Redirect("Resource/Dhqh.html");
                        break;
                    case "4204":
                        Response.Redirect("Resource/News.html");
                        break;
                    case "4205":
                        Response.Redirect("Resource/WeatherReport.html");
                        break;
                    case "4206":
                        Response.Redirect("Resource/TranSearch.html");
                        break;
                    case "4315":
                        Response.Redirect("Resource/ResourceUserSet.aspx");
                        break;
                }
                break;

            case "Email":
                switch (classID)
                {
                    case "1151":
                        Response.Redirect("Email/Default.aspx");
                        break;
                    case "117":
                        Response.Redirect("Email/ExtEmail/Default.aspx");
                        break;
                    case "1152":
                        Response.Redirect("Email/EmailGroup.aspx");
                        break;
                }
                break;

            // Bbs is a recognized Action with no entries, so any ClassID under it ends Page_Load
            // without a redirect.
            case "Bbs":
                break;

            case "Document":
                // Document ClassIDs mix three-, four- and five-digit values. Each is matched
                // whole, so 1302 and 13032 are unrelated cases.
                switch ( classID )
                {
                    case "134":
                        Response.Redirect( "Document/NewFile.aspx" );
                        break;
                    case "13061":
                        Response.Redirect( "Document/ManageStyle.aspx" );
                        break;
                    case "135":
                        Response.Redirect( "Document/DraftList.aspx" );
                        break;
                    case "133":
                        Response.Redirect( "Document/MyDocument.aspx?id=0" );
                        break;
                    case "131":
                        Response.Redirect( "Document/MyWork.aspx" );
                        break;
                    case "132":
                        Response.Redirect( "Document/FinishedWork.aspx" );
                        break;
                    case "13062":
                        Response.Redirect( "Document/DocumentFlowDescription.aspx" );
                        break;
                    case "13063":
                        Response.Redirect( "Document/DocumentDelegate.aspx" );
                        break;
                    case "1302":
                        Response.Redirect( "Document/DocumentMyDelegate.aspx" );
                        break;
                    case "13032":
                        Response.Redirect( "Document/DocumentWatch.aspx" );
                        break;
                    case "13031":
                        Response.Redirect( "Document/DocumentUserWatch.aspx" );
                        break;
                    case "13064":
                        Response.Redirect( "Document/DocumentStyleType.aspx" );
                        break;
                    case "13065":
                        Response.Redirect( "Document/DocumentSignatureSet.aspx" );
                        break;
                    case "13066":
                        Response.Redirect( "Document/DocumentSealSet.aspx" );
                        break;
                    case "13067":
                        Response.Redirect( "Document/DocumentViewSet.aspx" );
                        break;
                    case "1204":
                        Response.Redirect( "Document/DocumentWatchUsers.aspx" );
                        break;
                }


                break;

            case "Archives":
                switch (classID)
                {
                    case "302":
                        Response.Redirect("Archives/Index.aspx");
                        break;
                    // ClassID 2 also appears under Users, where it opens ../Users/UpdateUser.aspx.
                    // Here Action=Archives sends it to Archives/NewArchives.aspx instead.
                    case "2":
                        Response.Redirect("Archives/NewArchives.aspx");
                        break;
                }
                break;

            case "WA":
                switch (classID)
                {
                    // Cases 1 and 606 both redirect to WorkAttendance/SearchData.aspx, so either
                    // value reaches that page.
                    case "1":
                        Response.Redirect("WorkAttendance/SearchData.aspx");
                        break;
                    case "102":
                        Response.Redirect("WorkAttendance/Default.aspx");
                        break;
                    case "605":
                        Response.Redirect("WorkAttendance/Set.aspx");
                        break;
                    case "606":
                        Response.Redirect("WorkAttendance/SearchData.aspx");
                        break;
                }
                break;

            case "FileFlow":
                switch (classID)
                {
                    // Entries in this section point into the DocumentFlow folder, not a folder
                    // named after the section.
                    case "144":
                        Response.Redirect("DocumentFlow/NiGao.aspx");
                        break;
                    // 145, 142 and 143 share NiGaoAreadySend.aspx and differ only in SelID 1, 2
                    // and 3.
                    case "145":
                        Response.Redirect("DocumentFlow/NiGaoAreadySend.aspx?SelID=1");
                        break;
                    case "142":
                        Response.Redirect("DocumentFlow/NiGaoAreadySend.aspx?SelID=2");
                        break;
                    case "143":
                        Response.Redirect("DocumentFlow/NiGaoAreadySend.aspx?SelID=3");
                        break;
                    case "146":
                        Response.Redirect("DocumentFlow/DocumentRegister.aspx");
                        break;
                    case "147":
                        Response.Redirect("DocumentFlow/DocumentAreadySend.aspx");
                        break;
                }
                break;

            case "ChuanYue":
                switch (classID)
                {
                    case "152":
                        // 152 sends selID=1 and 153 sends selID=2 to the same
                        // DocumentChuanYue.aspx.
                        Response.Redirect("DocumentFlow/DocumentChuanYue.aspx?selID=1");
                        break;
                    case "153":
                        Response.Redirect("DocumentFlow/DocumentChuanYue.aspx?selID=2");
                        break;
                }
                break;

            case "GuiDang":
                switch (classID)
                {
                    // GuiDang entries also point into DocumentFlow; the other three pass a fixed
                    // selID=2.
                    case "162":
                        Response.Redirect("DocumentFlow/GuiDangSet.aspx");
                        break;
                    case "163":
                        Response.Redirect("DocumentFlow/DocumentGuiDang.aspx?selID=2");
                        break;
                    case "164":
                        Response.Redirect("DocumentFlow/GuiDangSearch.aspx?selID=2");
                        break;
                    case "165":
                        Response.Redirect("DocumentFlow/DocumentSearch.aspx?selID=2");
                        break;
                }
                break;

            case "Vote":
                switch (classID)
                {
                    case "2031":
                        Response.Redirect("Vote/All_Vote.aspx");
                        break;
                    case "2032":
                        Response.Redirect("Vote/Add_Vote.aspx");
                        break;
                    case "2033":
                        Response.Redirect("Vote/Management_Vote.aspx");
                        break;
                }
                break;

            // The Action value is matched in upper case here, so Action=Rss would not reach the
            // section, while its targets sit in the Rss folder.
            case "RSS":
                switch (classID)
                {
                    case "4401":
                        Response.Redirect("Rss/RsseSearch.aspx");
                        break;
                    case "4402":
                        Response.Redirect("Rss/Rss_Management.aspx");
                        break;
                    case "4403":
                        Response.Redirect("Rss/RssTypeSet.aspx");
                        break;
                    case "4404":
                        Response.Redirect("Rss/Rss_Details.aspx");
                        break;
                    case "4405":
                        Response.Redirect("Rss/Rss_ManagementCategory.aspx");
                        break;
                    case "4406":
                        Response.Redirect("Rss/Add_Html.aspx");
                        break;
                    case "4407":
                        Response.Redirect("Rss/Rss_Update.aspx");
                        break;
                }
                // When Action is unknown, control leaves the outer switch and the page finishes
                // its normal life cycle with no redirect sent.
                break;
        }
    }

    /// <summary>
    /// 获取强类型的个性化配置信息。
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        // Hides Page.Profile with a view of the same context profile. The cast throws
        // InvalidCastException when the configured profile is some other type.
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    new protected System.Web.HttpApplication ApplicationInstance
    {
        // Hides the inherited member but returns the same Context.ApplicationInstance, which is
        // the HttpApplication serving this request.
        get { return this.Context.ApplicationInstance; }
    }
}
