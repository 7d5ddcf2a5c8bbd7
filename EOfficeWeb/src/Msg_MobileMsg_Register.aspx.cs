/*
 * Registers or unregisters a serial number with the VBSDK message service. On the first load only,
 * the Province list is filled from execSqlReturnDs and the City list for the chosen province is
 * filled. Later requests keep both lists in view state, and changing the province refills only
 * City. A registration that succeeds stores the serial number and password with
 * InsertRegisterCode, so that Sms.GetRegisterCode can later return a code for the sending and
 * receiving pages. It also clears the form. Unregistering reads its input through getParam and
 * first requires a serial number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using VBSDK;
using EOffice.Web;

public partial class Msg_MobileMsg_Register : BasePage
{
    EOffice.EOfficeBLL.Sms sms;
    VBSDK.ASPCom aspCom;
    public bool result;
    public string RegisterNo;
    public string MobileNo;
    public string PassWord;
    protected void Page_Load(object sender, EventArgs e)
    {
        sms = new Sms();
        aspCom = new VBSDK.ASPCom();
        if (!IsPostBack)
        {
            Province.DataTextField = "Province";
            Province.DataSource = sms.execSqlReturnDs ();
            Province.DataBind();

            bindDate();
        }
    }

    protected void Province_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindDate();
    }
    /// <summary>
    /// City is bound from the province's text, so it must run after Province has been bound or its
    /// value restored.
    /// </summary>
    private void bindDate() {
        City.DataTextField = "City";
        City.DataSource = sms.GetCity(Province.Text);
        City.DataBind();
    }
    protected void btnsubmint_Click(object sender, EventArgs e)
    {
        string strRegisterNo = Snh.Text.Trim();
        string strPwd = Pwd.Text.Trim();
        string strEntName = Entname.Text.Trim();
        string strLiknMan = Linkman.Text.Trim();
        string strMobile = Mobile.Text.Trim();
        string strPhone = Phone.Text.Trim();
        string strFax = Fax.Text.Trim();
        string strPostcode = PostCode.Text.Trim();
        string strEmail = Email.Text.Trim();
        string strAddress = Address.Text.Trim();
        string strSheng = Province.Text;
        string strShi = City.Text;
        string strTrade = trade.Text;

        // The values are passed by position, so their order must match the Register parameter
        // order.
        if (aspCom.Register(strRegisterNo, strPwd, strSheng, strShi, strTrade, strEntName, strLiknMan, strPhone, strMobile, strMobile, strFax, strAddress, strPostcode) == true)
        {
            sms.InsertRegisterCode(strRegisterNo, strPwd);
            Snh.Text = "";
            Pwd.Text = "";
            Entname.Text = "";
            Linkman.Text = "";
            Mobile.Text = "";
            Phone.Text = "";
            Fax.Text = "";
            PostCode.Text = "";
            Email.Text = "";
            Address.Text = "";
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('注册成功！');</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('注册失败！');</script>");
        }     
    }
    /// <summary>
    /// Copies the trimmed form values into the public fields and resets result before each
    /// unregister attempt.
    /// </summary>
    private void getParam() {
        result = true;
        RegisterNo = Snh.Text.Trim();
        PassWord = Pwd.Text.Trim();
        MobileNo = Mobile.Text.Trim();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        getParam();

        // An empty serial number stops the handler before anything is sent to the service.
        if (string.IsNullOrEmpty(RegisterNo))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请填写序列号！');</script>");
            return;
        }

        result = aspCom.UnRegister(RegisterNo);
        if (result == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('注销成功！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('注销失败！');</script>");
        }

    }
}
