/*
 * Shows today's attendance state for the signed-in user, lets them register a morning clock-in and
 * an afternoon clock-out, lists their attendance statistics and details, and handles leave
 * requests from submission through the pending and processed lists. Page_Load runs on every
 * request, postbacks included: it picks one of four panels from FolderType, reads duty-time
 * settings and today's morning and afternoon records from one Wa instance into fields, builds the
 * four scheduled timestamps, and then sets each register link by the record's absence code. The
 * click handlers run after Page_Load, so they depend on those fields and on that Wa instance
 * already being filled. The two leave grids are given data sources at the end of Page_Load and are
 * bound in Page_LoadComplete, after the event handlers.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.Common;
using System.Web.Services;

/// <summary>
/// 考勤、请假页面
/// </summary>
public class WorkAttendance_Default : EOffice.Web.BasePage
{
    //页面控件
    protected Label lblOn;
    protected Label lblOff;
    protected Label lblDutyMessage;
    protected Label lbl_Time;
    protected Label lbl_Hour;
    protected Label lbl_Minute;
    protected Label lbl_Second;
    protected Label lblMes;
    protected Label lblOnAM;
    protected Label lblOnRegisterAM;
    protected Label lblMemoOnAM;
    protected LinkButton lbOnAM;
    protected Label lblOffPM;
    protected Label lblOffRegisterPM;
    protected Label lblMemoOffPM;
    protected LinkButton lbOffPM;
    protected HtmlTable tabOnDutyTwo;
    protected Label Label2;
    protected HyperLink HyperLink3;
    protected Label Label1;
    protected HyperLink HyperLink4;
    protected Label Label3;
    protected HyperLink HyperLink5;
    protected Label Label4;
    protected HyperLink HyperLink6;
    protected HtmlTableCell TD1;
    protected HtmlTable tabOnDutyFour;
    protected Label lblTotal;
    protected LinkButton LinkButton1;
    protected Label lblCurrent;
    protected LinkButton lbCurrent;
    protected Label lblLate;
    protected LinkButton lblate;
    protected Label lblLeave;
    protected LinkButton lbleave;
    protected Label lblHoliday;
    protected LinkButton lbholiday;
    protected Label lblAbsent;
    protected LinkButton lbabsent;
    protected Label lbltitle;
    protected DataGrid dgWaDetails;
    protected HtmlTable tabwa;
    protected Panel pWa;
    protected DropDownList ddlName;
    protected DropDownList ddlType;
    protected TextBox tbReason;
    protected WebControlLibrary.InputCalendar tbBeginDate;
    protected RadioButton rb1;
    protected RadioButton rbm;
    protected WebControlLibrary.InputCalendar tbEndDate;
    protected RadioButton rba;
    protected RadioButton rb2;
    protected Button btnQj;
    protected Panel pHoliday;
    protected DataGrid dgWANoBanLi;
    protected Controls_PageNavigation PageNavigation1;
    protected Panel pNoBl;
    protected DataGrid dgWAAreadyBanli;
    protected Controls_PageNavigation PageNavigation2;
    protected Panel pAreadyBl;
    protected HtmlForm form1;
    /// <summary>
    /// File names of the four tab images, protected so the page markup can read them. The selected
    /// tab gets maillistbutton2.gif and the other three get maillistbutton1.gif.
    /// </summary>
    protected string img1, img2, img3, img4;
    //定义变量
    private Wa wa;
    private string folderType;
    private int staffid;
    private string units;
    private bool isSel;
    /// <summary>
    /// Configured duty times as raw strings. Each is appended to today's date to build the
    /// on/offGenerate strings.
    /// </summary>
    private string onDutyAM,offDutyAM,onDutyPM,offDutyPM;
    /// <summary>
    /// Tolerance values converted from OnDutyLimit and OffDutyLimit. They are shown in lblOn and
    /// lblOff and passed to IsAllowOnDutyAM.
    /// </summary>
    private int onLimit,offLimit;
    private string waDateAM, onDutyTimeAM, offDutyTimeAM;
    private bool isLateAM;
    private string lateTimeAM;
    private bool isLeaveAM;
    private string leaveTimeAM;
    /// <summary>
    /// Absence code for the morning record. Page_Load tests it against "0", null, "1", "2" and "3";
    /// the click handlers pass it through Convert.ToInt32, which turns null into 0.
    /// </summary>
    private string isAbsentAM;
    private string cMemoAM;
    private string waDatePM, onDutyTimePM, offDutyTimePM;
    private bool isLatePM;
    private string lateTimePM;
    private bool isLeavePM;
    private string leaveTimePM;
    private string isAbsentPM;
    private string cMemoPM;
    /// <summary>
    /// Today's short date, a space, then the configured time. For a morning start of 08:30 this is
    /// the date string followed by " 08:30". The morning and afternoon click handlers send these
    /// strings as the registered time.
    /// </summary>
    private string onGenerateAM, offGenerateAM, onGeneratePM, offGeneratePM;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Fills the clock labels from the server's current hour, minute and second.
        lbl_Hour.Text = System.DateTime.Now.Hour.ToString();
        lbl_Minute.Text = System.DateTime.Now.Minute.ToString();
        lbl_Second.Text = System.DateTime.Now.Second.ToString();

        //检查查询字段
        folderType = Request.QueryString["FolderType"] != null ? Request.QueryString["FolderType"] : "1";
        // Runs before Units and UserID are read into units and staffid.
        GetPartUserMes();
        //初始化变量
        units = Units;
        staffid = UserID;
        wa = new Wa();
        //过程判定Div层显示
        switch (folderType)
        {
            // FolderType "1" shows the attendance panel pWa. "2" shows the leave form pHoliday.
            // "3" shows pNoBl, whose grid lists GetHolidayDetails(staffid, "0") and allows
            // withdrawal. "4" shows pAreadyBl with the "1" list.
            case "1":
                img1 = "maillistbutton2.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton1.gif";
                img4 = "maillistbutton1.gif";
                pWa.Visible = true;
                pHoliday.Visible = false;
                pNoBl.Visible = false;
                pAreadyBl.Visible = false;
                break;
            case "2":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton2.gif";
                img3 = "maillistbutton1.gif";
                img4 = "maillistbutton1.gif";
                pWa.Visible = false;
                pHoliday.Visible = true;
                pNoBl.Visible = false;
                pAreadyBl.Visible = false;
                break;
            case "3":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton2.gif";
                img4 = "maillistbutton1.gif";
                pWa.Visible = false;
                pHoliday.Visible = false;
                pNoBl.Visible = true;
                pAreadyBl.Visible = false;
                break;
            case "4":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton1.gif";
                img4 = "maillistbutton2.gif";
                pWa.Visible = false;
                pHoliday.Visible = false;
                pNoBl.Visible = false;
                pAreadyBl.Visible = true;
                break;
            // A missing FolderType already defaults to "1"; any unknown value also falls back to
            // the attendance panel.
            default:
                img1 = "maillistbutton2.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton1.gif";
                img4 = "maillistbutton1.gif";
                pWa.Visible = true;
                pHoliday.Visible = false;
                pNoBl.Visible = false;
                pAreadyBl.Visible = false;
                break;
        }
        lbl_Hour.Text = System.DateTime.Now.Hour.ToString();
        lbl_Minute.Text = System.DateTime.Now.Minute.ToString();
        lbl_Second.Text = System.DateTime.Now.Second.ToString();
        //获取工作时间设置情况
        wa.GetDutyTimeSetMes(units);
        onDutyAM = wa.OnMorning;
        offDutyAM = wa.OffMoring;
        onDutyPM = wa.OnAfternoon;
        offDutyPM = wa.OffAfternoon;
        // A null limit becomes 0. A non-numeric string throws FormatException and stops the page.
        onLimit = Convert.ToInt32(wa.OnDutyLimit);
        offLimit = Convert.ToInt32(wa.OffDutyLimit);
        // When WaType is false, the two-register layout is used with all of the logic below. When
        // it is true, only tabOnDutyFour is shown, and this file fills none of it.
        isSel = wa.WaType;
        lblOn.Text = onLimit.ToString();
        lblOff.Text = offLimit.ToString();
        lblOnAM.Text = onDutyAM;
        lblOffPM.Text = offDutyPM;
        //获取本人某天考勤情况[上下午]
        wa.GetWaDetails(staffid, Convert.ToDateTime(System.DateTime.Now.ToShortDateString()), 0);
        // The morning values are copied out before the second call, which reads the same
        // properties again.
        waDateAM = wa.WaDate;
        onDutyTimeAM = wa.OnDutyTime;
        offDutyTimeAM = wa.OffDutyTime;
        isLateAM = wa.IsLate;
        lateTimeAM = wa.LateTime;
        isLeaveAM = wa.IsLeave;
        leaveTimeAM = wa.LeaveTime;
        isAbsentAM = wa.IsAbsent;
        cMemoAM = wa.CMemo;
        //获取本人某天考勤情况[上下午]
        wa.GetWaDetails(staffid, Convert.ToDateTime(System.DateTime.Now.ToShortDateString()), 1);
        waDatePM = wa.WaDate;
        onDutyTimePM = wa.OnDutyTime;
        offDutyTimePM = wa.OffDutyTime;
        isLatePM = wa.IsLate;
        lateTimePM = wa.LateTime;
        isLeavePM = wa.IsLeave;
        leaveTimePM = wa.LeaveTime;
        isAbsentPM = wa.IsAbsent;
        cMemoPM = wa.CMemo;
        //生成考勤时间
        DateTime dt1 = DateTime.Parse(System.DateTime.Now.ToString());
        string todayDate = dt1.ToShortDateString();
        onGenerateAM = "";
        onGenerateAM += todayDate;
        onGenerateAM +=" "+ onDutyAM;
        offGenerateAM = "";
        offGenerateAM += todayDate;
        offGenerateAM +=" "+ offDutyAM;
        onGeneratePM = "";
        onGeneratePM += todayDate;
        onGeneratePM +=" "+ onDutyPM;
        offGeneratePM = "";
        offGeneratePM += todayDate;
        offGeneratePM +=" "+ offDutyPM;
        //工作时间统计提示判断
        if (!isSel)
        {
            tabOnDutyTwo.Visible = true;
            tabOnDutyFour.Visible = false;

            // On a non-working day for units, every slot shows "--", and no further label or link
            // logic runs for the slots.
            if (!wa.IsAttendence(units))
            {
                lblOnRegisterAM.Text = "--";
                lblOffRegisterPM.Text = "--";
                lblMemoOnAM.Text = "--";
                lblMemoOffPM.Text = "--";
                lbOnAM.Text = "--";
                lbOffPM.Text = "--";
                lblMes.Text = "非工作日不能考勤！";
            }
            else
            {
                // Code "0" is an ordinary morning. With no clock-in time the link offers 登记
                // (register). Otherwise the link is disabled and the time is shown, with late
                // minutes appended when IsLate is set. For example, LateTime "11" adds "( 迟到
                // 11分钟)" after the short time.
                if (isAbsentAM == "0")
                {
                    if ((onDutyTimeAM == null) || (onDutyTimeAM == ""))
                    {
                        lbOnAM.Text = "登记";
                    }
                    else
                    {
                        lbOnAM.Enabled = false;
                        if (isLateAM == false)
                        {
                            lblOnRegisterAM.Text = DateTime.Parse(onDutyTimeAM).ToShortTimeString();
                        }
                        else
                        {
                            lblOnRegisterAM.Text = DateTime.Parse(onDutyTimeAM).ToShortTimeString() + "( 迟到 " + lateTimeAM + "分钟)";
                        }
                    }
                }
                else if (isAbsentAM == null)
                {
                    lbOnAM.Text = "登记";
                }
                else
                {
                    // Code "1" marks both slots as leave and disables both links. Code "2" treats
                    // the morning normally and puts the afternoon on leave. Code "3" puts the
                    // morning on leave and treats the afternoon clock-out normally. Any other code
                    // changes nothing, so the markup defaults remain.
                    switch (isAbsentAM)
                    {
                        case "1": lblMemoOnAM.Text = "请假";
                                  lbOnAM.Enabled = false;
                                  lblMemoOffPM.Text = "请假";
                                  lbOffPM.Enabled = false;
                            break;
                       
                        case "2":
                            {
                                if (onDutyTimeAM == null || onDutyTimeAM == "")
                                {
                                    lbOnAM.Text = "登记";
                                }
                                else
                                {
                                    lbOnAM.Enabled = false;
                                    if (isLateAM == false)
                                    {
                                        lblOnRegisterAM.Text = DateTime.Parse(onDutyTimeAM).ToShortTimeString();
                                    }
                                    else
                                    {
                                        lblOnRegisterAM.Text = DateTime.Parse(onDutyTimeAM).ToShortTimeString() + "( 迟到 " + lateTimeAM + "分钟)";
                                    }
                                }
                                lblMemoOffPM.Text = "请假";
                                lbOffPM.Enabled = false;
                                break;
                            }
                        case "3":
                            lblMemoOnAM.Text = "请假";
                            lbOnAM.Enabled = false;
                            if (offDutyTimePM == null || offDutyTimePM == "")
                            {
                                lbOffPM.Text = "登记";
                            }
                            else
                            {
                                lbOffPM.Enabled = false;
                                if (isLeavePM == false)
                                {
                                    lblOffRegisterPM.Text = DateTime.Parse(offDutyTimePM).ToShortTimeString();
                                }
                                else
                                {
                                    lblOffRegisterPM.Text = DateTime.Parse(offDutyTimePM).ToShortTimeString() + "( 早退 " + leaveTimePM + "分钟)";
                                }
                            }
                            
                            break;
                    }
                }

                // The afternoon record goes through the same code table, driven by isAbsentPM.
                // Because this block runs second, it wins on any label or link both blocks set.
                // For example, AM "0" with a clock-in time and PM "1" still ends with both memos
                // reading 请假 and both links disabled, while the morning time stays in
                // lblOnRegisterAM.
                if (isAbsentPM == "0")
                {
                    if ((offDutyTimePM == null) || (offDutyTimePM == ""))
                    {
                        lbOffPM.Text = "登记";
                    }
                    else
                    {
                        lbOffPM.Enabled = false;
                        if (isLeavePM == false)
                        {
                            lblOffRegisterPM.Text = DateTime.Parse(offDutyTimePM).ToShortTimeString();
                        }
                        else
                        {
                            lblOffRegisterPM.Text = DateTime.Parse(offDutyTimePM).ToShortTimeString() + "( 早退 " + leaveTimePM + "分钟)";
                        }
                    }
                }
                else if (isAbsentPM == null)
                {
                    lbOffPM.Text = "登记";
                }
                else
                {
                    switch (isAbsentPM)
                    {
                        case "1": lblMemoOnAM.Text = "请假";
                            lbOnAM.Enabled = false;
                            lblMemoOffPM.Text = "请假";
                            lbOffPM.Enabled = false;
                            break;
                        case "2":
                            {
                                if (onDutyTimeAM == null || onDutyTimeAM == "")
                                {
                                    lbOnAM.Text = "登记";
                                }
                                else
                                {
                                    lbOnAM.Enabled = false;
                                    if (isLateAM == false)
                                    {
                                        lblOnRegisterAM.Text = DateTime.Parse(onDutyTimeAM).ToShortTimeString();
                                    }
                                    else
                                    {
                                        lblOnRegisterAM.Text = DateTime.Parse(onDutyTimeAM).ToShortTimeString() + "( 迟到 " + lateTimeAM + "分钟)";
                                    }
                                }
                                lblMemoOffPM.Text = "请假";
                                lbOffPM.Enabled = false;
                                break;
                            }
                        case "3":
                            lblMemoOnAM.Text = "请假";
                            lbOnAM.Enabled = false;
                            if (offDutyTimePM == null || offDutyTimePM == "")
                            {
                                lbOffPM.Text = "登记";
                            }
                            else
                            {
                                lbOffPM.Enabled = false;
                                if (isLeavePM == false)
                                {
                                    lblOffRegisterPM.Text = DateTime.Parse(offDutyTimePM).ToShortTimeString();
                                }
                                else
                                {
                                    lblOffRegisterPM.Text = DateTime.Parse(offDutyTimePM).ToShortTimeString() + "( 早退 " + leaveTimePM + "分钟)";
                                }
                            }
                            break;
                    }
                }
            }
            // Totals are fetched only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                wa.GetWaSumMes(staffid);
                lblTotal.Text = wa.TotalCount.ToString();
                lblCurrent.Text = wa.CurrentCount.ToString();
                lblLate.Text = wa.LateCount.ToString();
                lblLeave.Text = wa.LeaveCount.ToString();
                lblHoliday.Text = wa.HolidayCount.ToString();
                lblAbsent.Text = wa.AbsentCount.ToString();
            }
        }
        else
        {
            tabOnDutyTwo.Visible = false;
            tabOnDutyFour.Visible = true;
        }
        //工作统计明细绑定
        if (!IsPostBack)
        {
            // The detail table appears when Type is "0" and TitleMes is not the empty string. A
            // missing TitleMes is null, which also passes this check. The title is HTML-encoded
            // before display.
            if (Request.QueryString["TitleMes"] != "" && Request.QueryString["Type"] == "0")
            {
                tabwa.Visible = true;
                lbltitle.Text = HttpUtility.HtmlEncode(Request.QueryString["TitleMes"]);
                // SelID is passed along, but DbBindTwo reads SelID from the query string again and
                // uses the staffid field.
                DbBindTwo(staffid,Request.QueryString["SelID"]);
            }
            else
            {
                tabwa.Visible = false;
                tabwa.Border = 0;
                tabwa.BorderColor = "ffffff";
            }
        }
        //假期审批绑定
       if (!IsPostBack)
        {
            SetHolidayBind();
            HolidayTypeBind();
        }
        
        // Set on every request, postbacks included, so that Page_LoadComplete always has a source
        // to page.
        PageNavigation1.DataSource = wa.GetHolidayDetails(staffid, "0");
        PageNavigation2.DataSource = wa.GetHolidayDetails(staffid, "1");
    }

    /// <summary>
    /// 工作统计明细绑定
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="type"></param>
    private void DbBindTwo(int userId,string type)
    {

        // SelID "5" is the link that lbabsent sends. After binding, every cell except column 0 is
        // overwritten with "--". For example, 3 rows and 4 columns leave column 0 intact and set 9
        // cells to "--".
        if (Request.QueryString["SelID"] == "5")
        {
             //获取数据
             DataSet ds = wa.GetWAMesTwo(staffid, Request.QueryString["SelID"]);
             //绑定数据
             dgWaDetails.DataSource = ds;
             dgWaDetails.DataBind();
             //设置显示数值
             for (int i = 0;i<=dgWaDetails.Items.Count-1;i++)
                { 
                      for (int j = 1;j<=dgWaDetails.Columns.Count-1;j++)
                    { 
                          dgWaDetails.Items[i].Cells[j].Text ="--";
                          

                    } 
                
                }
        }
        else
        {
            //获取数据
            DataSet ds = wa.GetWAMesTwo(staffid, Request.QueryString["SelID"]);
            //绑定数据
            dgWaDetails.DataSource = ds;
            // Every other SelID binds the grid exactly as returned.
            dgWaDetails.DataBind();
        
        }
    }

    /// <summary>
    /// 绑定批假人员
    /// </summary>
    private void  SetHolidayBind()
    {
        //获取批假人员
        DataSet ds = wa.GetHolidaySetPermission(units);
        // Shows RealName and posts UserID. btnQj_Click converts that value with Convert.ToInt32.
        ddlName.DataTextField = "RealName";
        ddlName.DataValueField = "UserID";
        ddlName.DataSource = ds;
        ddlName.DataBind();
    }

    /// <summary>
    /// 绑定休假类型
    /// </summary>
    private void HolidayTypeBind()
    {
        DataSet ds = wa.GetDistinctHolidayType(units);
        // Text and value are the same column, so the leave type is submitted by its sType name.
        ddlType.DataTextField = "sType";
        ddlType.DataValueField = "sType";
        ddlType.DataSource = ds;
        ddlType.DataBind();
    }

    /// <summary>
    /// 分页数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Binding here runs after the control events, so each grid reflects any change a handler
        // made in the same request.
        dgWANoBanLi.DataSource = PageNavigation1.GetPage();
        dgWANoBanLi.DataBind();
        dgWAAreadyBanli.DataSource = PageNavigation2.GetPage();
        dgWAAreadyBanli.DataBind();
    }
    /// <summary>
    /// 休假按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQj_Click(object sender, EventArgs e)
    {
        // Checks run in order, and only the first failure registers its alert under the key "msg".
        // A reason is accepted only if its trimmed length is 1 to 29 characters; exactly 30 is
        // rejected.
        if (String.IsNullOrEmpty(ddlName.Text))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('批假人员必须设置!');</script>");
        }
        else if (String.IsNullOrEmpty(ddlType.Text))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('假期类型必须设置!');</script>");
        }
        else if (tbReason.Text.Trim().Length <= 0)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请假原因必须填写!');</script>");
        }
        else if (tbReason.Text.Trim().Length >= 30)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请假原因必须小于30个汉字');</script>");
        }
        else if (tbBeginDate.Text == "" || tbEndDate.Text == "")
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请假时间必须完全!');</script>");
        }
         
        else
        {
            // Both dates are read again from the posted form fields tbBeginDate and tbEndDate and
            // compared as DateTime. An end date equal to the begin date passes.
            string str1 = Request.Form["tbBeginDate"].ToString();
            string str2 = Request.Form["tbEndDate"].ToString();
            if (str1 == "" || str2 == "")
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请假时间必须完全！');</script>");
            }
            else if (Convert.ToDateTime(str2) < Convert.ToDateTime(str1))
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('结束时间必须大于开始时间！');</script>");
            }
            else
            {
                // The start must be today or later, compared against today at midnight.
                if (Convert.ToDateTime(str1) >= Convert.ToDateTime(DateTime.Now.ToShortDateString()))
                {
                    int hours, time;
                    // rbm selects 2 and anything else 1 for hours; rba selects 3 and anything else
                    // 1 for time. Both raw codes go to HolidaySend.
                    if (rbm.Checked == true)
                    {
                        hours = 2;
                    }
                    else
                    {
                        hours = 1;
                    }
                    if (rba.Checked == true)
                    {
                        time = 3;
                    }
                    else
                    {
                        time = 1;
                    }
                    //执行保存
                    if (wa.HolidaySend(staffid, Convert.ToInt32(ddlName.SelectedValue.ToString()), ddlType.SelectedValue.ToString(), tbReason.Text.Trim(), tbBeginDate.Text,tbEndDate.Text,0, hours, time) > 0)

                        Response.Redirect("Default.aspx?FolderType=3");
                }
                else
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请假日期必须大于当前日期！');</script>");
                }
            }
      }
    }

    protected void lbOnAM_Click(object sender, EventArgs e)
    {
        
        // A true result means the click is outside the allowed window, so only the alert is
        // registered. Otherwise the scheduled start string onGenerateAM, not the current time, is
        // sent with flag '0' and the morning absence code. A null code becomes 0.
        if (wa.IsAllowOnDutyAM(onGenerateAM,offGenerateAM,onLimit,'0'))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('不在考勤的时间范围内！')</script>");
        }
        else
        {
            if (wa.Attendence(staffid, onGenerateAM, '0',Convert.ToInt32(isAbsentAM)) > 0)
            {
                // A successful registration reloads the page so Page_Load shows the new state.
                Response.Redirect("Default.aspx");
            }
        }
    }
    protected void lbOffPM_Click(object sender, EventArgs e)
    {
        
        // The same window check is used for the afternoon, with offLimit and flag '1'.
        if (wa.IsAllowOnDutyAM(onGeneratePM, offGeneratePM, offLimit,'1'))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('不在考勤时间范围内！')</script>");
        }
        else
        {
            // With no morning clock-in recorded, the clock-out is sent with flag '2'; otherwise it
            // is sent with '1'. Both send offGeneratePM and the afternoon absence code.
            if (onDutyTimeAM == null || onDutyTimeAM == "")
            {
                if (wa.Attendence(staffid, offGeneratePM, '2', Convert.ToInt32(isAbsentPM)) > 0)
                {
                    Server.Transfer("Default.aspx");
                }
            }
            else
            {
                if (wa.Attendence(staffid,offGeneratePM,'1',Convert.ToInt32(isAbsentPM))>0)
                {
                    Server.Transfer("Default.aspx");
                }
            }
        }
    }
    /// <summary>
    /// Transfers to ShowDay.aspx with id=1.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Server.Transfer("ShowDay.aspx?id=1");
    }
    /// <summary>
    /// These links transfer back to this page with Type=0, a SelID from 1 to 5 and a TitleMes.
    /// Page_Load uses those values to show the detail table, and DbBindTwo masks SelID 5.
    /// </summary>
    protected void lbCurrent_Click(object sender, EventArgs e)
    {
        Server.Transfer("Default.aspx?Type=0&SelID=1&TitleMes=实际考勤");
    }
    protected void lblate_Click(object sender, EventArgs e)
    {
        Server.Transfer("Default.aspx?Type=0&SelID=2&TitleMes=迟到");
    }
    protected void lbleave_Click(object sender, EventArgs e)
    {
        Server.Transfer("Default.aspx?Type=0&SelID=3&TitleMes=早退");
    }
    protected void lbholiday_Click(object sender, EventArgs e)
    {
        Server.Transfer("Default.aspx?Type=0&SelID=4&TitleMes=请假");
    }
    protected void lbabsent_Click(object sender, EventArgs e)
    {
        Server.Transfer("Default.aspx?Type=0&SelID=5&TitleMes=旷工");
    }
    protected void dgWANoBanLi_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1 and are skipped. Each data row's cell 7 gets a
        // confirm, so declining cancels the withdrawal postback.
        if (e.Item.ItemIndex != -1)
        {
            e.Item.Cells[7].Attributes.Add("onclick", "return confirm('收回将删除此次请假！')");
        }
    }
    protected void dgWANoBanLi_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        // The leave record id is read from the text of cell 0. After deleting it, the page
        // transfers to Default.aspx to rebuild both lists.
        if (e.CommandName == "reback")
        {
            wa.HolidayDetailsDel(Convert.ToInt32(e.Item.Cells[0].Text));
            Server.Transfer("Default.aspx");
        }
    }
}
