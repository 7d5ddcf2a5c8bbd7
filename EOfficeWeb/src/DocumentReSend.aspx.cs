/*
 * Forwards a document to further recipients at the next workflow step, with a comment, an optional
 * deadline, signature, seal and notifications. Page_Load parses StyleID, DocID and StepID from the
 * query string and shows the title. On first load it fills the unit, department and account lists,
 * limiting units to the user's own unless the user holds the DisplayDep permission. The arrow
 * buttons move ListItems between listAccount and listSendTo. btnSend_Click checks the comment,
 * deadline and passwords, then posts to each entry in listSendTo, records the comment once and
 * optionally sends messages and SMS.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using EOffice.Web;
using EOffice.Components;
using Brettle.Web.NeatUpload;
using VBSDK;
using EOffice.Common;

/// <summary>
/// 再次发送
/// </summary>
public class Document_DocumentReSend : BasePage,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Passed to Utility.DecryptDES to recover the stored signature and seal passwords, which
    /// btnSend_Click compares with the user's input.
    /// </summary>
    private static readonly string DesKey = Utility.DesKey;

    private int userID;
    private int styleID;
    private int docID;
    /// <summary>
    /// The step being handled; recipients receive the document at stepID + 1.
    /// </summary>
    private int stepID;
    private EOffice.AccountsBLL.@Dept d;
    private EOffice.EOfficeBLL.Document dc;

    private string realName;
    private string units;

    protected Label lbTitle;
    protected DropDownList ddlUnits;
    protected DropDownList ddlDept;
    protected ListBox listAccount;
    protected Button btnAllToR;
    protected Button btnToR;
    protected Button btnToL;
    protected Button btnAllToL;
    protected ListBox listSendTo;
    protected TextBox txtAdvice;
    protected WebControlLibrary.InputCalendar txtExpireDate;
    protected CheckBox cbAlert;
    protected CheckBox cbMobile;
    protected Label Label1;
    protected System.Web.UI.WebControls.Image Image1;
    protected CheckBox cbSignature;
    protected Label lbPwd;
    protected TextBox txtPrivatePwd;
    protected DropDownList ddlSealName;
    protected LinkButton lbViewSeal;
    protected CheckBox cbSeal;
    protected Label Label2;
    protected TextBox txtPublicPwd;
    protected HtmlTable tbSeal;
    protected Button btnSend;
    protected Button Button2;
    protected HtmlForm Receiver;

    protected void Page_Load(object sender, EventArgs e)
    {

        GetPartUserMes();
        userID = UserID;
        realName = RealName;
        units = Units;

        //初始化基础服务类
        d = new EOffice.AccountsBLL.Dept();
        EOffice.AccountsBLL.User user = new EOffice.AccountsBLL.User();
        dc = new EOffice.EOfficeBLL.Document();

        //从QueryString得到参数
        styleID = (Request.QueryString["StyleID"] != null) ? int.Parse(Request.QueryString["StyleID"]) : 0;
        // Each ID defaults to 0 when its parameter is absent; a present value must be numeric for
        // int.Parse.
        docID = (Request.QueryString["DocID"] != null) ? int.Parse(Request.QueryString["DocID"]) : 0;
        stepID = (Request.QueryString["StepID"] != null) ? int.Parse(Request.QueryString["StepID"]) : 0;

        DataTable dt = new DataTable();
        // Runs on every request and expects at least one row for the DocID, taking the title from
        // column "a" of the first row.
        dt = dc.GetDocumentInfo(docID);
        lbTitle.Text = dt.Rows[0]["a"].ToString();

        if (!this.Page.IsPostBack)
        {
            // The permission result is compared with the flag itself. Only a user holding
            // DisplayDep sees every distinct unit, and others see only their own. In both cases
            // the first department and its accounts are bound next.
            if (user.GetUserPermission(userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();

                GetDeptData(ddlUnits.Text);
                GetReceiverData(ddlUnits.Text, ddlDept.Text);
            }
            else
            {
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue = units;
                GetDeptData(ddlUnits.Text);
                GetReceiverData(ddlUnits.Text, ddlDept.Text);
            }
        }

        // Evaluated on every request, so cbMobile stays hidden even on postback for users without
        // this permission.
        if (user.GetUserPermission(userID, (int)Enums.Document.AllowAlertByMobilePhone) == (int)Enums.Document.AllowAlertByMobilePhone)
        {
            cbMobile.Visible = true;
        }
        else
        {
            cbMobile.Visible = false;
        }

        //自动读取签名

        dc.GetSignaturePic(userID);
        // GetSignaturePic runs first so that dc.UserSetID reflects this user. A positive value
        // shows the image from DocumentShowImge.ashx along with the signature checkbox and
        // password; otherwise the no-signature label is shown.
        if (dc.UserSetID > 0)
        {
            this.Image1.ImageUrl = @"DocumentShowImge.ashx?UserID=" + userID;
            Image1.Visible = true;
            Label1.Visible = false;
            cbSignature.Visible = true;
            lbPwd.Visible = true;
            txtPrivatePwd.Visible = true;
        }
        else
        {
            Image1.ImageUrl = "";
            Image1.Visible = false;
            Label1.Visible = true;
            Label1.Text = "无签名";
            cbSignature.Visible = false;
            lbPwd.Visible = false;
            txtPrivatePwd.Visible = false;
        }

        // The reader becomes a table only so its seals can be counted. The dropdown is filled from
        // a separate DataSet call, and only on first load, so the chosen seal survives postbacks.
        SqlDataReader sr = dc.GetUserSealByUserID(userID);
        dt = DbTools.ConvertDataReaderToDataTable(sr);
        int count = dt.Rows.Count;

        if (count > 0)
        {
            tbSeal.Visible = true;
            if (!this.Page.IsPostBack)
            {
                DataSet ds = dc.GetUserSealByUserIDRetDs(userID);
                ddlSealName.DataTextField = "SealName";
                ddlSealName.DataValueField = "SealID";
                ddlSealName.DataSource = ds;
                ddlSealName.DataBind();
            }
        }
        else
        {
            tbSeal.Visible = false;
        }
    }

    /// <summary>
    /// 绑定部门
    /// </summary>
    /// <param name="dept">单位名称</param>
    private void GetDeptData(string dept)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(dept);
        ddlDept.DataBind();
    }

    /// <summary>
    /// 绑定接收人员
    /// </summary>
    private void GetReceiverData(string units, string dept)
    {
        // Rebinding replaces listAccount's items, so after a unit or department change the
        // accounts already in listSendTo can appear again here, while listSendTo keeps its own
        // items.
        listAccount.DataTextField = "RealName";
        listAccount.DataValueField = "UserID";
        listAccount.DataSource = d.GetUserMes(units, dept);
        listAccount.DataBind();
    }

    protected void btnAllToR_Click(object sender, EventArgs e)
    {
        // Always takes index 0, because each Remove shifts the remaining items up; n only counts
        // how many moves remain. Example: three items move in order first, second, third.
        int i = 0;
        int n = listAccount.Items.Count;
        while (n > 0)
        {
            listSendTo.Items.Add(listAccount.Items[i]);
            listAccount.Items.Remove(listAccount.Items[i]);
            n = n - 1;
        }
    }

    protected void btnToR_Click(object sender, EventArgs e)
    {
        // i advances only past unselected items, because removing a selected one shifts the next
        // item into slot i; n tracks the last valid index. Example: A (selected), B, C (selected)
        // moves A, skips B, moves C and stops with B left.
        int i = 0;
        int n = listAccount.Items.Count - 1;
        while (i <= n)
        {
            if (listAccount.Items[i].Selected == true)
            {
                listSendTo.Items.Add(listAccount.Items[i]);
                listAccount.Items.Remove(listAccount.Items[i]);
                // A moved item keeps its Selected flag, so it is cleared to stop the target list
                // inheriting the selection.
                listSendTo.Items[listSendTo.Items.Count - 1].Selected = false;
                n = n - 1;
            }
            else
            {
                i = i + 1;
            }
        }
    }

    protected void btnToL_Click(object sender, EventArgs e)
    {
        // Same scan as btnToR_Click, in the opposite direction.
        int i = 0;
        int n = listSendTo.Items.Count - 1;
        while (i <= n)
        {
            if (listSendTo.Items[i].Selected == true)
            {
                listAccount.Items.Add(listSendTo.Items[i]);
                listSendTo.Items.Remove(listSendTo.Items[i]);
                listAccount.Items[listAccount.Items.Count - 1].Selected = false;
                n--;
            }
            else
            {
                i = i + 1;
            }
        }
    }

    protected void btnAllToL_Click(object sender, EventArgs e)
    {
        // Same as btnAllToR_Click, emptying listSendTo back into listAccount.
        int i = 0;
        int n = listSendTo.Items.Count;
        while (n > 0)
        {
            listAccount.Items.Add(listSendTo.Items[i]);
            listSendTo.Items.Remove(listSendTo.Items[i]);
            n = n - 1;
        }
    }

    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Departments are rebound first, so that ddlDept.Text names the new unit's first
        // department before its accounts load.
        GetDeptData(ddlUnits.Text);
        GetReceiverData(ddlUnits.Text, ddlDept.Text);
    }

    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetReceiverData(ddlUnits.Text, ddlDept.Text);
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        // A non-blank comment is required before anything else is checked or posted.
        if (string.IsNullOrEmpty(txtAdvice.Text.Trim()))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请填写转发意见！');</script>");
            return;
        }

        //Begin 办理时限        

        string expireDateStr = txtExpireDate.Text.Trim();

        // The deadline may be today or later, and earlier dates are rejected; an empty field
        // becomes 1900-01-01, the value stored when no deadline is given.
        if (!string.IsNullOrEmpty(expireDateStr))
        {
            int a = System.DateTime.Compare(Convert.ToDateTime(expireDateStr), System.DateTime.Today);
            if (a < 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理时限必须大于当前日期!');</script>");
                return;
            }
        }
        else
        {
            expireDateStr = "1900-01-01";
        }
        //End 办理时限
        if (listSendTo.Items.Count > 0)
        {
            EOffice.EOfficeBLL.@EOfficer eOfficer = new EOffice.EOfficeBLL.@EOfficer();
            int i = 0;
            int n = listSendTo.Items.Count - 1;
            StringBuilder str = new StringBuilder();

            //Begin 提取个人签名
            byte[] SingnaturePic = new byte[1];
            // When signature or seal is not chosen, these one-byte arrays are passed to
            // PostilDocument in place of the images.
            byte[] SealImg = new byte[1];
            if (cbSignature.Checked == true)
            {
                // The image is read after this call and the stored password after a second
                // identical call. The decrypted password must equal the trimmed input, or the send
                // stops before any document is posted.
                dc.GetSignaturePic(userID);
                SingnaturePic = dc.SingnaturePic;

                dc.GetSignaturePic(userID);
                String pwd = Utility.DecryptDES(dc.UserSetPwd, DesKey);
                if (txtPrivatePwd.Text.Trim() != pwd)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名密码错误！');</script>");
                    return;
                }
            }
            if (cbSeal.Checked == true)
            {
                // The seal image comes from GetUnitsSealBySealIDRetVoid, while the password comes
                // from GetUserSealRetVoid for this user and seal. A password mismatch aborts
                // before posting.
                dc.GetUnitsSealBySealIDRetVoid(Convert.ToInt32(ddlSealName.SelectedItem.Value));
                SealImg = dc.SealImg;

                int sealID = Convert.ToInt32(ddlSealName.SelectedItem.Value);
                dc.GetUserSealRetVoid(sealID, userID);
                String pwd = Utility.DecryptDES(dc.UserSealPwd, DesKey);
                if (txtPublicPwd.Text.Trim() != pwd)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签章密码错误！');</script>");
                    return;
                }
            }
            //提取签名结束
            while (n >= 0)
            {
                // Each recipient gets the document at stepID + 1 with the same deadline, and its
                // ID is appended to str; example: recipients 12 and 15 give "12,15,".
                int receiverID = Convert.ToInt32(listSendTo.Items[i].Value);
                str.Append(receiverID.ToString() + ",");
                string receiverName = listSendTo.Items[i].Text;
                dc.PostDocument(docID, userID, receiverID, stepID + 1, 0, Convert.ToDateTime(expireDateStr));
                //是否发送消息
                if (cbAlert.Checked == true)
                {
                    // The message text is the recipient's name, a colon and the document title.
                    eOfficer.InsertMsg(receiverID, userID, receiverName + ":" + lbTitle.Text, "新工作");
                }
                n--;
                i++;
            }
            // The comment is recorded once for the current step, after all recipients are posted,
            // with whichever signature and seal bytes were prepared above.
            dc.PostilDocument(userID, docID, stepID, txtAdvice.Text.ToString(), 2, SingnaturePic, SealImg);

            //是否发送手机短信

            if (cbMobile.Checked == true)
            {
                SendMobileMes(str.ToString());
            }
            //清空list数据
            int j = listSendTo.Items.Count - 1;
            // Removes from the end, so each removal leaves the indices still to visit unchanged.
            while (j >= 0)
            {
                listSendTo.Items.Remove(listSendTo.Items[j]);
                j = j - 1;
            }

            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件发送成功！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择发送人员！');</script>");
            return;
        }
        // Reached only after a successful send, because the empty-list branch returns first.
        Response.Redirect("FinishedWork.aspx");
    }



    /// <summary>
    /// 取消发送
    /// </summary>

    protected void Button2_Click(object sender, EventArgs e)
    {
        // A selBack of "0" returns to the signature page with the step; any other value, including
        // none, goes to the draft page.
        if (Request.QueryString["selBack"] == "0")
        {
            Server.Transfer("DocumentSingnature.aspx?DocID=" + docID + "&StyleID=" + styleID
                + "&StepID=" + stepID);
        }
        else
        {
            Server.Transfer("DraftDocument.aspx?DocID=" + docID + "&StyleID=" + styleID);
        }

    }

    /// <summary>
    /// 发送手机信息
    /// </summary>
    private void SendMobileMes(string receiverIDs)
    {
        EOffice.EOfficeBLL.Sms sms = new EOffice.EOfficeBLL.Sms();
        EOffice.AccountsBLL.User user = new EOffice.AccountsBLL.User();

        VBSDK.ASPCom asc = new VBSDK.ASPComClass();

        // receiverIDs is the comma-terminated list built in btnSend_Click, and the contact string
        // returned for it has its trailing commas trimmed before sending.
        string registerCode = sms.GetRegisterCode();
        string receiverContactType = user.GetUserContactType(receiverIDs);

        if (receiverContactType.Length > 0)
        {
            receiverContactType = receiverContactType.TrimEnd(new char[] { ',' });
        }
        string designation = (lbTitle.Text == "") ? "无标题" : lbTitle.Text;
        // Titles longer than 40 characters are cut to 40 and given "..."; example: a 55-character
        // title becomes 43 characters.
        if (designation.Length > 40)
        {
            designation = designation.Substring(0, 40) + "...";
        }
        string content = "新工作：发送人," + this.realName + "。标题：" + designation;
        // The SMS is logged through insertSms only when SendSMS returns true.
        if (asc.SendSMS(registerCode, receiverContactType, content))
        {
            sms.insertSms(this.userID, this.realName, this.units, receiverContactType, content);
        }
    }
    protected void lbViewSeal_Command(object sender, CommandEventArgs e)
    {
        // Opens a popup that loads the selected seal from DocumentShowSealPic.ashx by its SealID.
        int SealID = Convert.ToInt32(ddlSealName.SelectedItem.Value);
        ClientScript.RegisterStartupScript(this.GetType(), "showWindow", "<script>"
            + "window.open('DocumentShowSealPic.ashx?SealID=" + SealID + "','newWindow','height=200,width=400,status=no')"
            + "</script>");
    }
}
