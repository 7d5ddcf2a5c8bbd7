/*
 * Maintains per-unit attendance settings: the leave types shown in gvHoliday and the morning and
 * afternoon duty times with their limits. ddlUnits picks the unit; super managers choose among all
 * distinct units, while other users see only their own. Every data call goes through the Wa
 * instance created in Page_Load, and the grid and the time boxes are both reloaded when the unit
 * changes. The grid is rebound after each successful insert or delete.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using EOffice;
using EOffice.Common;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;

public partial class WorkAttendance_Set : EOffice.Web.BasePage
{
    string units;
    Boolean isManager;
    Wa wa;
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        this.GetPartUserMes();
        this.units = this.Units;
        this.isManager = this.IsSuperManager();
        this.wa = new Wa();
        // Cleared on every request, so the saved-changes message appears only on the response to
        // the save that produced it.
        Literal1.Text = "";

        if (!IsPostBack)
        {
            if (isManager)
            {
                Dept dt = new Dept();
                ddlUnits.DataSource = dt.GetDistinctUnits();
                this.ddlUnits.DataTextField = "Units";
                this.ddlUnits.DataValueField = "Units";
                this.ddlUnits.DataBind();
            }
            else
            {
                this.ddlUnits.Items.Add(this.units);
                this.ddlUnits.Text = this.units;
            }
        }

        if (!IsPostBack)
        {
            // On first load a manager's list shows its first unit, so both settings load for that
            // unit; after that, ddlUnits_SelectedIndexChanged reloads them.
            GetHolidaySetDataBind(this.ddlUnits.Text);//绑定请假类型
            GetDutyTimeSetDataBind(this.ddlUnits.Text);//绑定上下班时间
        }
    }

    private void GetDutyTimeSetDataBind(string units)
    {
        // GetDutyTimeSetMes fills properties on wa, so it must run before they are read below.
        this.wa.GetDutyTimeSetMes(this.ddlUnits.Text);
        tbx_OnDutyTime.Text = wa.OnMorning;
        tbx_OffDutyTime.Text = wa.OffMoring;
        txtOnDuty.Text = wa.OnAfternoon;
        txtOffDuty.Text = wa.OffAfternoon;
        txtOnDutyLimit.Text = wa.OnDutyLimit;
        txtOffDutyLimit.Text = wa.OffDutyLimit;
    }

    private void GetHolidaySetDataBind(string units)
    {
        // Making AutoID the data key lets lbDel_Command map a row index back to the record's ID.
        this.gvHoliday.DataKeyNames = new string[] { "AutoID" };
        this.gvHoliday.DataSource = this.wa.GetHolidayType(units);
        this.gvHoliday.DataBind();
    }

    protected void btnAppend_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(this.tbName.Text.Trim()))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请假类型不能为空!')</script>");
            return;
        }
        else
        {
            string dept = this.ddlUnits.Text;
            string holidayType = this.tbName.Text.Trim();
            // A count above zero means the unit already has this leave type, so the duplicate is
            // refused with a message and not inserted.
            if (this.wa.GetIsHaveType(dept, holidayType) > 0)
            {
                this.lbMes.Text = "请假类型已存在！";
                return;
            }
            else
            {
                if (this.wa.SetHolidyType(dept, holidayType) > 0)
                {
                    GetHolidaySetDataBind(dept);
                    // The box is cleared only after a successful insert, so the text stays in
                    // place otherwise.
                    this.tbName.Text = "";
                }
            }
        }
    }

    protected void rbtnthismonth_CheckedChanged(object sender, EventArgs e)
    {
        txtbegintime.Text = System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-1";
        // The last day comes from DaysInMonth, so for month 2 of a leap year the range ends on the
        // 29th; the parts are not zero-padded, for example Y-2-1.
        txtendtime.Text = System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + Convert.ToString(DateTime.DaysInMonth(Convert.ToInt32(System.DateTime.Now.Year), Convert.ToInt32(System.DateTime.Now.Month)));
    }
    protected void rbbtnnextmonth_CheckedChanged(object sender, EventArgs e)
    {

        // December is handled apart because Month + 1 would give 13; in month 12 the range rolls
        // over to January 1 through January 31 of the next year.
        if (Convert.ToString(Convert.ToInt32(System.DateTime.Now.Month)) != "12")
        {
            txtbegintime.Text = System.DateTime.Now.Year + "-" + Convert.ToString(Convert.ToInt32(System.DateTime.Now.Month + 1)) + "-1";
            txtendtime.Text = System.DateTime.Now.Year + "-" + Convert.ToString(Convert.ToInt32(System.DateTime.Now.Month + 1)) + "-" + Convert.ToString(DateTime.DaysInMonth(Convert.ToInt32(System.DateTime.Now.Year), Convert.ToInt32(System.DateTime.Now.Month + 1)));
        }
        else
        {
            txtbegintime.Text = System.DateTime.Now.Year + 1 + "-1-1";
            txtendtime.Text = System.DateTime.Now.Year + 1 + "-1-" + Convert.ToString(DateTime.DaysInMonth(Convert.ToInt32(System.DateTime.Now.Year + 1), 1));
        }
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the grid row index, not the record ID.
        int rowIndex = Convert.ToInt32(e.CommandArgument);
        int autoID = Convert.ToInt32(this.gvHoliday.DataKeys[rowIndex]["AutoID"]);
        if (this.wa.DelHolidyType(autoID) > 0)
        {
            GetHolidaySetDataBind(this.ddlUnits.Text);
        }
    }
    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetHolidaySetDataBind(this.ddlUnits.Text);
        GetDutyTimeSetDataBind(this.ddlUnits.Text);
    }

    protected void btn_SetTime_Click(object sender, EventArgs e)
    {
        byte sign;
        // The checkbox is stored as a byte flag: 1 when checked and 0 otherwise.
        if (cbWA.Checked)
        {
            sign = (byte)1;
        }
        else
        {
            sign = (byte)0;
        }

        try
        {
            // The four times must parse as DateTime and the two limits as integers. A text that
            // fails to parse lands in the FormatException alert below, and a zero result from the
            // update shows the same alert.
            if (wa.UpdateDutyTimeSet(DateTime.Parse(tbx_OnDutyTime.Text.Trim()), DateTime.Parse(tbx_OffDutyTime.Text.Trim()), DateTime.Parse(txtOnDuty.Text.Trim()), DateTime.Parse(txtOffDuty.Text.Trim()), int.Parse(txtOnDutyLimit.Text.Trim()), int.Parse(txtOffDutyLimit.Text.Trim()), this.ddlUnits.Text, sign) > 0)
            {
                Literal1.Text = "<font color='red'>您的修改已经保存</font>";
            }
            else
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('您的修改发生错误!')</script>");
            }
        }
        catch (FormatException)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('您的修改发生错误!')</script>");
        }
    }
}
