/*
 * Query values set the unit, date range and view-only mode. On first load, outside view-only mode,
 * missing days are generated before binding the grid. The change buttons send the ticked day keys
 * and rebind.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using EOffice.EOfficeBLL;

/// <summary>
/// 单位的工作日：时间段（默认本月）内每天的考勤状态。从“应考勤 查看”(id=1)只查看；从考勤设置打开时
/// 先生成时间段内没有设置的天，再把所选的天设为工作日或休息日
/// </summary>
public partial class WorkAttendance_ShowDay : EOffice.Web.BasePage
{
    string units;
    DateTime begindate;
    DateTime enddate;
    Wa wa;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.GetPartUserMes();
        // Only a super manager can switch units through the query string; everyone else gets
        // this.Units.
        this.units = this.IsSuperManager() && !string.IsNullOrEmpty(Request.QueryString["units"]) ? Request.QueryString["units"] : this.Units;
        if (!DateTime.TryParse(Request.QueryString["begintime"], out begindate))
        {
            begindate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        }
        if (!DateTime.TryParse(Request.QueryString["endtime"], out enddate))
        {
            // The end defaults to one month after begindate minus a day: a begintime on the 10th
            // with no endtime ends on the 9th of the next month.
            enddate = begindate.AddMonths(1).AddDays(-1);
        }
        this.wa = new Wa();
        lblUnits.Text = Server.HtmlEncode(units);
        lblDate.Text = begindate.ToString("yyyy-MM-dd") + " 至 " + enddate.ToString("yyyy-MM-dd");
        // Any id other than "1", including none, shows the settings panel.
        pSet.Visible = Request.QueryString["id"] != "1";

        if (!IsPostBack)
        {
            if (pSet.Visible)
            {
                wa.SetUnitsDayData(begindate, enddate, units);//生成没有设置的天
            }
            DayDataBind();
        }
    }

    private void DayDataBind()
    {
        SqlDataReader dr = wa.GetUnitsDayData(begindate, enddate, units);
        try
        {
            gvDay.DataSource = dr;
            gvDay.DataBind();
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }
    }

    protected void btnChange_Command(object sender, CommandEventArgs e)
    {
        string ids = "";
        foreach (GridViewRow row in gvDay.Rows)
        {
            if (((CheckBox)row.FindControl("cbDay")).Checked)
            {
                // Each ticked row appends its key and a comma, so keys 12 and 15 give "12,15,".
                ids += gvDay.DataKeys[row.RowIndex].Value + ",";
            }
        }
        if (ids == "")
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择日期!')</script>");
            return;
        }
        // The clicked button's CommandArgument becomes the day-type byte.
        wa.ChangeDaySetting(ids, Convert.ToByte(e.CommandArgument));
        DayDataBind();
    }
}
