/*
 * Sends a document to chosen recipients. Page_Load shows the document's title and fills cascading
 * unit, department and person lists, and the move buttons shift people between the candidate list
 * and the send-to list. btnSend_Click checks the deadline, posts the document once per send-to
 * entry, can add an in-system message for each person and send one SMS batch, then empties the
 * list and redirects. The units and department dropdowns drive GetDeptData and GetReceiverData,
 * which rebind the dependent list from the current selection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using EOffice.Common;
using EOffice.EOfficeBLL;
using VBSDK;

public partial class Document_DocumentSend : EOffice.Web.BasePage
{
    private int userID;
    private int styleID;
    private int docID;
    EOffice.AccountsBLL.Dept d;
    EOffice.EOfficeBLL.Document dc;

    string realName;
    string units;

    DataTable dt;

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        this.userID = UserID;
        this.realName = RealName;
        this.units = this.Units;
        d = new EOffice.AccountsBLL.Dept();
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();
        dc = new EOffice.EOfficeBLL.Document();

        this.styleID = (Request.QueryString["StyleID"] != null) ? int.Parse(Request.QueryString["StyleID"]) : 0;
        this.docID = (Request.QueryString["DocID"] != null) ? int.Parse(Request.QueryString["DocID"]) : 0;
        DataTable dt = new DataTable();
        dt = dc.GetDocumentInfo(docID);
        // GetDocumentInfo must return at least one row here; this title is also used as the
        // message and SMS text when sending.
        lbTitle.Text = dt.Rows[0]["a"].ToString(); //文件标题


        if (!Page.IsPostBack)
        {
            // A returned value equal to the flag means the permission is held: such users may pick
            // any unit, while others see only their own unit.
            if (u.GetUserPermission(this.userID, (int)Enums.MailToOthers.DisplayDep) == (int)Enums.MailToOthers.DisplayDep)
            {
                //绑定单位数据
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
                //绑定部门数据
                GetDeptData(ddlUnits.Text);
                //绑定个人
                GetReceiverData(ddlUnits.Text, ddlDept.Text);
            }
            else
            {
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue = units;
                GetDeptData(ddlUnits.Text);
                //绑定个人
                GetReceiverData(ddlUnits.Text, ddlDept.Text);
            }
            
        }

        // This check runs on every request, so the SMS checkbox follows the current permission on
        // postbacks too.
        if (u.GetUserPermission(this.userID, (int)Enums.Document.AllowAlertByMobilePhone) == (int)Enums.Document.AllowAlertByMobilePhone)
        {
            this.cbMobile.Visible = true;
        }
        else
        {
            this.cbMobile.Visible = false;
        }

    }

    private void GetDeptData(string dept)
    {
        ddlDept.DataTextField = "Dept";
        ddlDept.DataSource = d.GetDept(dept);
        ddlDept.DataBind();
    }

    private void GetReceiverData(string units,string dept)
    {
        listAccount.DataTextField = "RealName";
        listAccount.DataValueField = "UserID";
        listAccount.DataSource = d.GetUserMes(units,dept);
        listAccount.DataBind();
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Server.Transfer("DraftDocument.aspx?DocID=" + docID + "&StyleID=" + styleID);
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        string expireDate = txtExpireDate.Text.Trim();
        if (!String.IsNullOrEmpty(expireDate))
        {
            // A date equal to today passes; only a date before today is rejected, and nothing is
            // posted.
            if (DateTime.Compare(Convert.ToDateTime(expireDate), System.DateTime.Today) < 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", 
                "<script>alert('办理时限必须大于当前日期!');</script>"); 
                return;
            }
        }
        else
        {
            // This value is stored when no deadline is entered; DocumentWatch shows it as the none
            // label.
            expireDate = "1900-01-01";
        }

        if (this.listSendTo.Items.Count > 0)
        {
            EOffice.EOfficeBLL.EOfficer eoffice = new EOffice.EOfficeBLL.EOfficer();
            // begin walks forward from 0 while length counts down from Count-1, so each send-to
            // entry is handled once; for example, 3 entries give begin values 0, 1 and 2.
            int begin = 0;
            int length = this.listSendTo.Items.Count - 1;
            int accountID;
            string receiverName;
            StringBuilder sbReceiverIDs = new StringBuilder();
            while (length >= 0)
            {
                accountID = System.Convert.ToInt32(this.listSendTo.Items[begin].Value);
                // IDs collect with a trailing comma, for example "12,15,", for the single SMS
                // lookup after the loop.
                sbReceiverIDs.Append(accountID.ToString() + ",");
                receiverName = listSendTo.Items[begin].Text;

                dc.PostDocument(this.docID, this.userID, accountID, 0, 0, System.Convert.ToDateTime(expireDate));

                if (cbAlert.Checked)
                {

                    eoffice.InsertMsg(accountID, this.userID, receiverName + ":" + lbTitle.Text, "新工作");
                }
                length--;
                begin++;
            }

            if (this.cbMobile.Checked)
            {
                //发送手机短信
                this.SendMobileMes(sbReceiverIDs.ToString());
            }

            // Items are removed from the last index down, so a removal never shifts the entries
            // still to be removed.
            int k = this.listSendTo.Items.Count - 1;
            while (k >= 0)
            {
                listSendTo.Items.Remove(listSendTo.Items[k]);
                k--;
            }

            Response.Redirect("MyDocument.aspx?id=0");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", 
                "<script>alert('请选择发送人员！');</script>"); 
        }

    }
    protected void btnAllToR_Click(object sender, EventArgs e)
    {
        // i stays 0 because each removal shifts the next item to index 0, so k iterations move
        // every item; for example, 3 items move as three takes of index 0.
        int i = 0;
        int k = this.listAccount.Items.Count;
        while (k > 0)
        {
            this.listSendTo.Items.Add(this.listAccount.Items[i]);
            this.listAccount.Items.Remove(this.listAccount.Items[i]);
            k -= 1;
        }
    }
    /// <summary>
    /// This mirrors btnAllToR_Click and moves every send-to entry back to the candidate list.
    /// </summary>
    protected void btnAllToL_Click(object sender, EventArgs e)
    {
        int i = 0;
        int k = this.listSendTo.Items.Count;
        while (k > 0)
        {
            this.listAccount.Items.Add(this.listSendTo.Items[i]);
            this.listSendTo.Items.Remove(this.listSendTo.Items[i]);
            k -= 1;
        }
    }
    protected void btnToR_Click(object sender, EventArgs e)
    {
        int i = 0;
        // i advances only past unselected items, because removing item i shifts the next one into
        // that index, and k shrinks with the list; for example, with A (selected), B, C
        // (selected), the loop moves A, steps past B, then moves C.
        int k = this.listAccount.Items.Count - 1;

        while (i <= k)
        {
            if (this.listAccount.Items[i].Selected)
            {
                this.listSendTo.Items.Add(this.listAccount.Items[i]);
                this.listAccount.Items.Remove(this.listAccount.Items[i]);
                // The moved item is deselected so it does not arrive selected in the target list.
                this.listSendTo.Items[this.listSendTo.Items.Count - 1].Selected = false;
                k -= 1;
            }
            else
            {
                i += 1;
            }
        }
    }
    /// <summary>
    /// Same walk as btnToR_Click, in the other direction.
    /// </summary>
    protected void btnToL_Click(object sender, EventArgs e)
    {
        int i = 0;
        int k = this.listSendTo.Items.Count - 1;
        while (i <= k)
        {
            if (this.listSendTo.Items[i].Selected)
            {
                this.listAccount.Items.Add(this.listSendTo.Items[i]);
                this.listSendTo.Items.Remove(this.listSendTo.Items[i]);
                this.listAccount.Items[this.listAccount.Items.Count - 1].Selected = false;
                k -= 1;
            }
            else
            {
                i += 1;
            }
        }
    }

    protected void ddlUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Departments are rebound first so that ddlDept.Text already holds a department of the new
        // unit when the people list is loaded.
        GetDeptData(ddlUnits.Text);
        GetReceiverData(ddlUnits.Text, ddlDept.Text);
    }

    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetReceiverData(ddlUnits.Text, ddlDept.Text);
    }

    /// <summary>
    /// 发送手机短信
    /// </summary>
    /// <param name="receiverIDs">接收人的ID</param>
    private void SendMobileMes(string receiverIDs)
    {
        EOffice.EOfficeBLL.Sms sms=new EOffice.EOfficeBLL.Sms();
        EOffice.AccountsBLL.User u =new EOffice.AccountsBLL.User();
        ASPCom myp = new ASPComClass();
        // GetUserContactType turns the comma-joined ID list into a number string, and a trailing
        // comma is trimmed from it before sending.
        string strCommand = sms.GetRegisterCode();
        string strNumber = u.GetUserContactType(receiverIDs);
        if (strNumber.Length > 0)
            strNumber = strNumber.TrimEnd(',');

        // An empty title falls back to a placeholder label, and titles over 40 characters are cut
        // to 40 plus "...", so a 50-character title is sent as 43 characters.
        string title = (lbTitle.Text ==  "")?"无标题":lbTitle.Text;
        if (title.Length > 40)
        {
            title = title.Substring(0, 40) + "...";
        }
        string strInfo = "新工作：发送人," + realName + "。标题：" + title;
 
        // The SMS is logged only when the send call reports success.
        if(myp.SendSMS(strCommand, strNumber, strInfo)==true)
        {
           sms.insertSms(userID, realName, units, strNumber, strInfo);
        }
    }

    
}
