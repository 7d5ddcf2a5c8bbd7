/*
 * Shows one staff member's attendance for a date range taken from the query string: a detail grid
 * filtered by the SelID category and, on first load only, summary counts from the Wa object. Each
 * category link re-requests this same page through Server.Transfer with a new SelID and title,
 * carrying the user id and both dates forward. Page_Load rebuilds every field from the query
 * string on each request, and the grid binding and click handlers read those fields, so they
 * depend on it running first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;

public partial class WorkAttendance_PersonalWaDetails : EOffice.Web.BasePage, System.Web.SessionState.IRequiresSessionState
{
    private int staffid;
    string a;
    string b;
    DateTime begindate;
    DateTime enddate;
    string selid;
    Wa wa;
    User u;

    protected void Page_Load(object sender, EventArgs e)
    {
        lbltitle.Text = Server.HtmlEncode(Request.QueryString["TitleMes"]);
        // Convert.ToInt32 on a missing userid yields 0 rather than throwing.
        staffid = Convert.ToInt32(Request.QueryString["userid"]);
        selid = Request.QueryString["SelID"];
        a = Request.QueryString["a"];
        b = Request.QueryString["b"];
        // DateTime.Parse throws if a or b is missing or not a parsable date.
        begindate = DateTime.Parse(a);
        enddate = DateTime.Parse(b);
        wa = new Wa();
        u = new User();
        lblName.Text = u.GetRealNameByUserID(staffid);
        tabwa.Visible = true;
        // Bound on every request, postbacks included, so the grid always follows the current query
        // string.
        DbBindTwo(staffid, selid);
        if (!IsPostBack)
        {

            // Fills the Wa count properties read below, so it must run before them.
            wa.GetWaSumMes(staffid, begindate, enddate);
            //绑定总数
            lblTotal.Text = wa.TotalCount.ToString();
            lblCurrent.Text = wa.CurrentCount.ToString();
            lblLate.Text = wa.LateCount.ToString();
            lblLeave.Text = wa.LeaveCount.ToString();
            lblHoliday.Text = wa.HolidayCount.ToString();
            lblAbsent.Text = wa.AbsentCount.ToString();
        }
    }

    private void DbBindTwo(int userId, string type)
    {
        // Category 5, sent by the absent link, keeps only the first column: after binding, every
        // later cell is overwritten with "--", so the masking must come after DataBind.
        if (type == "5")
        {

            dgWaDetails.DataSource = wa.GetWAMesTwo(staffid, selid, begindate, enddate);

            dgWaDetails.DataBind();
            for (int i = 0; i <= dgWaDetails.Items.Count - 1; i++)
            {
                // j starts at 1 so column 0 stays intact; with a four-column grid, cells 1 to 3
                // become "--".
                for (int j = 1; j <= dgWaDetails.Columns.Count - 1; j++)
                {
                    dgWaDetails.Items[i].Cells[j].Text = "--";
                }
            }
        }
        else
        {
            dgWaDetails.DataSource = wa.GetWAMesTwo(staffid, selid, begindate, enddate);
            dgWaDetails.DataBind();
        }
    }
    protected void lbCurrent_Click(object sender, EventArgs e)
    {
        // Dates are written back as short date strings and URL-encoded so the transferred request
        // can parse them again in Page_Load.
        Server.Transfer("PersonalWaDetails.aspx?Type=0&SelID=1&TitleMes=实际考勤&userid=" + staffid + "&a=" + Server.UrlEncode(begindate.ToShortDateString()) + "&b=" + Server.UrlEncode(enddate.ToShortDateString()) + "");
    }
    protected void lblate_Click(object sender, EventArgs e)
    {
        Server.Transfer("PersonalWaDetails.aspx?Type=0&SelID=2&TitleMes=迟到&userid=" + staffid + "&a=" + Server.UrlEncode(begindate.ToShortDateString()) + "&b=" + Server.UrlEncode(enddate.ToShortDateString()) + "");
    }
    protected void lbleave_Click(object sender, EventArgs e)
    {
        Server.Transfer("PersonalWaDetails.aspx?Type=0&SelID=3&TitleMes=早退&userid=" + staffid + "&a=" + Server.UrlEncode(begindate.ToShortDateString()) + "&b=" + Server.UrlEncode(enddate.ToShortDateString()) + "");
    }
    protected void lbholiday_Click(object sender, EventArgs e)
    {
        Server.Transfer("PersonalWaDetails.aspx?Type=0&SelID=4&TitleMes=请假&userid=" + staffid + "&a=" + Server.UrlEncode(begindate.ToShortDateString()) + "&b=" + Server.UrlEncode(enddate.ToShortDateString()) + "");
    }
    protected void lbabsent_Click(object sender, EventArgs e)
    {
        Server.Transfer("PersonalWaDetails.aspx?Type=0&SelID=5&TitleMes=旷工&userid=" + staffid + "&a=" + Server.UrlEncode(begindate.ToShortDateString()) + "&b=" + Server.UrlEncode(enddate.ToShortDateString()) + "");
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Loads the viewed user's record first so u.Units is filled before the ShowDay query is
        // built.
        u.GetAllUserMes(staffid);//所查看人员的单位
        Server.Transfer("ShowDay.aspx?id=1&units=" + Server.UrlEncode(u.Units) + "&begintime=" + Server.UrlEncode(begindate.ToShortDateString()) + "&endtime=" + Server.UrlEncode(enddate.ToShortDateString()) + "");
    }
}
