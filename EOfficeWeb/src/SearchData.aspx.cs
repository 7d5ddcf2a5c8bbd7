/*
 * Builds an attendance summary table for the people of a unit and department over a date range. On
 * first load super managers can pick any unit while others are fixed to their own, and DeptBind
 * fills the department list for the chosen unit and appends an all-staff entry. The search handler
 * checks the dates, asks Wa for a comma-separated list of user ids, and for each id reads one
 * record of counts. Each id becomes a row whose count cells link to PersonalWaDetails with the
 * user, a category number and the range.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;
using EOffice.Web;

public partial class WorkAttendance_SearchData : BasePage
{
    private int userID;
    private string units;
    Dept d;
    Wa wa;

    protected void Page_Load(object sender, EventArgs e)
    {        
        // 在此处放置用户代码以初始化页面
        GetPartUserMes();
        
        userID = this.UserID;
        units  = this.Units;
        wa   = new Wa();
        d = new Dept();
     
        // Unit and department lists are filled only on first load so selections survive postbacks.
        if (!IsPostBack)
        {
            if (this.IsSuperManager())
            {
                // Super managers get every distinct unit, and the department list follows
                // whichever unit ends up selected after binding.
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataTextField = "units";
                ddlUnits.DataValueField = "units";
                ddlUnits.DataBind();
                DeptBind();
            }

            else
            {
                // Other users get a single item, their own unit, so their searches stay within it.
                ddlUnits.Items.Clear();
                ddlUnits.Items.Add(units);
                ddlUnits.Text = units;
                DeptBind();
            }
        }
    }


    private void DeptBind()
    {
        // Departments are looked up by the unit text currently selected, so this must run after
        // the unit list is set.
        ddlDept.DataSource = d.GetDept(ddlUnits.Text);
        ddlDept.DataTextField = "Dept";
        ddlDept.DataValueField = "Dept";
        ddlDept.DataBind();
        // The all-staff entry is appended after the bound departments and preselected; its text is
        // what GetUserIDs receives as the department.
        ddlDept.Items.Add("全部人员");
        ddlDept.Text = "全部人员";
    }



    /// <summary>
    /// Fills the range with the whole current month, unpadded: in a 30-day month the end is day 30,
    /// and DaysInMonth gives 28 or 29 for February.
    /// </summary>
    protected void rbtnthismonth_CheckedChanged(object sender, EventArgs e)
    {
        txtbegintime.Text = DateTime.Now.Year + "-" + DateTime.Now.Month + "-1";
        txtendtime.Text = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + System.Convert.ToString(DateTime.DaysInMonth(System.Convert.ToInt32(DateTime.Now.Year), System.Convert.ToInt32(DateTime.Now.Month)));
    }


    /// <summary>
    /// The six header cells follow the same order as the data cells added per user in
    /// btnSearch_Click1.
    /// </summary>
    private void AddHeadlin()
    {
        TableRow trHead = new TableRow();
        trHead.BackColor = System.Drawing.Color.BurlyWood;

        TableCell tc1 = new TableCell();
        TableCell tc2 = new TableCell();
        TableCell tc3 = new TableCell();
        TableCell tc4 = new TableCell();
        TableCell tc5 = new TableCell();
        TableCell tc6 = new TableCell();

        tc1.Text = "姓名";
        tc2.Text = "实际考勤(次)";
        tc3.Text = "迟到(次)";
        tc4.Text = "早退(次)";
        tc5.Text = "请假(次)";
        tc6.Text = "旷工(次)";

        trHead.Controls.Add(tc1);
        trHead.Controls.Add(tc2);
        trHead.Controls.Add(tc3);
        trHead.Controls.Add(tc4);
        trHead.Controls.Add(tc5);
        trHead.Controls.Add(tc6);

        WaTable.Controls.Add(trHead);
    }


    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        DeptBind();
    }


    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        // Reads the values the browser posted for the two boxes, looked up by their UniqueID.
        string begintime = Request.Form[txtbegintime.UniqueID].ToString();
        string endtime = Request.Form[txtendtime.UniqueID].ToString();

        // Either date missing shows an alert and stops before any query runs.
        if (string.IsNullOrEmpty(begintime) || string.IsNullOrEmpty(endtime))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个查询日期!')</script>");
            return;
        }

        // A start after the end is rejected; text that Convert.ToDateTime cannot parse throws
        // here.
        if (Convert.ToDateTime(begintime) > Convert.ToDateTime(endtime))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('结束日期比开始日期小!')</script>");
            return;
        }
        DateTime bt = Convert.ToDateTime(begintime);
        DateTime et = Convert.ToDateTime(endtime);
        
        // An empty string means no one matched the unit and department.
        string ids = wa.GetUserIDs(ddlUnits.Text,ddlDept.Text);

        if (ids != "")
        {
            // The header is added once, only when there is at least one id, before the user rows.
            AddHeadlin();
            string[] idArry = ids.Split(',');

            // Each id costs one query and yields one table row.
            for (int i = 0;i<=idArry.Length-1;i++)
            {
                int currentId = System.Convert.ToInt32(idArry[i]);
                SqlDataReader dr=wa.GetAllUserWaMes(currentId, bt, et);
                TableRow tr = new TableRow();
                
                TableCell tc1 = new TableCell();
                TableCell tc2 = new TableCell();
                TableCell tc3 = new TableCell();
                TableCell tc4 = new TableCell();
                TableCell tc5 = new TableCell();
                TableCell tc6 = new TableCell();

                try
                {
                    // Only the first record is read; with none, the row is still added with empty
                    // cells.
                    if (dr.Read())
                    {
                        tc1.Text = (string)dr["RealName"];
                        // Each count links to the detail page; SelID 1 to 5 picks actual
                        // attendance, late, early leave, leave and absence, matching the header
                        // order, and a and b carry the range as URL-encoded DateTime.ToString
                        // text.
                        tc2.Text = "<a href =PersonalWaDetails.aspx?UserId=" + currentId + "&Type=0&SelID=1&TitleMes=" + Server.UrlEncode("实际考勤") + "&a=" + Server.UrlEncode(bt.ToString()) + "&b=" + Server.UrlEncode(et.ToString()) + ">" + System.Convert.ToString(dr["CurrentCount"]) + "</a>";
                        tc3.Text = "<a href =PersonalWaDetails.aspx?UserId=" + currentId + "&Type=0&SelID=2&TitleMes=" + Server.UrlEncode("迟到") + "&a=" + Server.UrlEncode(bt.ToString()) + "&b=" + Server.UrlEncode(et.ToString()) + ">" + System.Convert.ToString(dr["LateCount"]) + "</a>";
                        tc4.Text = "<a href =PersonalWaDetails.aspx?UserId=" + currentId + "&Type=0&SelID=3&TitleMes=" + Server.UrlEncode("早退") + "&a=" + Server.UrlEncode(bt.ToString()) + "&b=" + Server.UrlEncode(et.ToString()) + ">" + System.Convert.ToString(dr["LeaveCount"]) + "</a>";
                        tc5.Text = "<a href =PersonalWaDetails.aspx?UserId=" + currentId + "&Type=0&SelID=4&TitleMes=" + Server.UrlEncode("请假") + "&a=" + Server.UrlEncode(bt.ToString()) + "&b=" + Server.UrlEncode(et.ToString()) + ">" + System.Convert.ToString(dr["HolidayCount"]) + "</a>";
                        tc6.Text = "<a href =PersonalWaDetails.aspx?UserId=" + currentId + "&Type=0&SelID=5&TitleMes=" + Server.UrlEncode("旷工") + "&a=" + Server.UrlEncode(bt.ToString()) + "&b=" + Server.UrlEncode(et.ToString()) + ">" + System.Convert.ToString(dr["AbsentCount"]) + "</a>";
                    }
                }
                finally {
                    // The finally block closes the reader even when reading or building the cells
                    // throws.
                    dr.Close();
                }

                // Cells are added in header order so the columns line up.
                tr.Controls.Add(tc1);
                tr.Controls.Add(tc2);
                tr.Controls.Add(tc3);
                tr.Controls.Add(tc4);
                tr.Controls.Add(tc5);
                tr.Controls.Add(tc6);

                WaTable.Controls.Add(tr);
                WaTable.CssClass = "GBText";
            }
        }
        else
        {
            // Shown instead of a table when no user ids were found.
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('没有符合条件的记录！');</script>");
        }
    }
}
