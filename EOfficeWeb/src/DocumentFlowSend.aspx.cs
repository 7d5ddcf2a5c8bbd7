/*
 * Sends a document to the recipients of its next flow step. Page_Load reads DocID, FlowID and
 * StyleID from the query string and shows the document title. It offers the mobile-alert box only
 * to users holding that permission, and on first load fills listAccount with the receivers set for
 * the step after the document's highest step. Four buttons move users between listAccount and
 * listSendTo. btnSend_Click posts the document to each user in listSendTo with an optional
 * deadline, can add an in-system message for each and one text message for all, then goes to
 * MyDocument.aspx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice;
using EOffice.EOfficeBLL;
using EOffice.Common;


public partial class Document_DocumentFlowSend : EOffice.Web.BasePage
{
    private int userID,styleID,docID;
    protected int flowID;
    private EOffice.AccountsBLL.Dept d;
    private EOffice.EOfficeBLL.Document dc;
    private string realName,units;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();             //获取用户完整信息
        userID = UserID;
        realName = RealName;
        units = Units;

        d = new EOffice.AccountsBLL.Dept();
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User(); 
        dc = new EOffice.EOfficeBLL.Document();

        // A missing query value becomes 0; a value that is present must parse as an integer, or
        // int.Parse throws.
        styleID = Request.QueryString["StyleID"] != null ? int.Parse(Request.QueryString["StyleID"]) : 0;
        docID = Request.QueryString["DocID"] != null ? int.Parse(Request.QueryString["DocID"]) : 0;
        flowID = Request.QueryString["FlowID"] != null ? int.Parse(Request.QueryString["FlowID"]) : 0;
        //获取文档标题
        DataTable titleTable = new DataTable();
        titleTable = dc.GetDocumentInfo(docID);
        // The info table must hold at least one row; its column "a" supplies the title used on
        // screen and in both kinds of alert.
        lbTitle.Text = titleTable.Rows[0]["a"].ToString();

        // GetUserPermission is compared with the permission's own value, so the checkbox shows
        // only when it returns exactly that value.
        if (u.GetUserPermission(userID, (int)Enums.Document.AllowAlertByMobilePhone) == (int)Enums.Document.AllowAlertByMobilePhone)
        {
            cbMobile.Visible = true;
        }
        else
        {
            cbMobile.Visible = false;
        }


        if (!IsPostBack)
        {
            // The next step is one past the highest step already recorded: a document at step 2
            // shows 3 and loads step 3's receivers.
            int currStep = dc.GetDocumentMaxStep(docID);        //取到当前步骤
            lbStep.Text = Convert.ToString(currStep + 1);
            // This call fills dc.ReceiverIDs, which the split below reads, so it must come first.
            dc.GetFlowStepMesByStepID(flowID, currStep + 1);        //取到下步骤的接收人

            string[] cells=System.Text.RegularExpressions.Regex.Split(dc.ReceiverIDs, ",");
            // The loop stops one short of the last piece, which skips the empty piece after a
            // trailing comma; "5,8," yields users 5 and 8. Each item shows the real name and keeps
            // the user ID as its value.
            for (int i = 0; i < cells.Length - 1; i++)                     
            {
                int userId = Convert.ToInt32(cells[i]);              
                ListItem item = new ListItem(u.GetRealNameByUserID(userId), userId.ToString());
                listAccount.Items.Add(item);        
            }
        }
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        string expireDate = txtExpireDate.Text.Trim();
        if (!string.IsNullOrEmpty(expireDate))
        {
            // A past date is rejected, while today's date compares as 0 and is accepted.
            if (DateTime.Compare(Convert.ToDateTime(expireDate), DateTime.Today) < 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理时限必须大于当前日期!');</script>");
                return;
            }
        }
        else
        {
            expireDate = "1900-01-01";
        }

        if (listSendTo.Items.Count > 0)
        {
            EOffice.EOfficeBLL.EOfficer alert = new EOffice.EOfficeBLL.EOfficer();
            int pos = 0;
            // selCount counts down from the last index while pos counts up from 0, so the loop
            // visits each item once, in list order.
            int selCount = listSendTo.Items.Count - 1;

            StringBuilder builder = new StringBuilder();      

            while (selCount >= 0)
            {
                int receiverID = Convert.ToInt32(listSendTo.Items[pos].Value);
                // Each ID is followed by a comma, so for users 5 and 8 the text message receives
                // "5,8,".
                builder.Append(receiverID.ToString() + ",");
                string realname = listSendTo.Items[pos].Text;
                //最小步骤为0
                //设定已经接收数为0
                //公文认为最迟登录为1900年1月1日
                dc.PostDocument(docID, userID, receiverID, 0, 0, Convert.ToDateTime(expireDate));
                if (cbAlert.Checked)
                {
                    // The in-system message goes to the receiver from the sender, carrying the
                    // receiver's name and the document title.
                    alert.InsertMsg(receiverID, userID, realname + ":" + lbTitle.Text, "新工作");
                }
                selCount--;
                
                pos++;
            }
            // One text message covers all receivers and is sent after every post has been made.
            if (cbMobile.Checked)
            {
                SendMobileMes(builder.ToString()); 
            }
            // Clearing from the last index down keeps the remaining indexes valid while items are
            // removed.
            int posEle = listSendTo.Items.Count - 1;
            while (posEle >=0)
            {
                listSendTo.Items.Remove(listSendTo.Items[posEle]);
                posEle--;
            }
            Response.Redirect("MyDocument.aspx?id=0");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择发送人员！');</script>");
        }
    }

    //选择全部发送对象
    protected void btnAllToR_Click(object sender, EventArgs e)
    {
        int pos = 0;
        int selCount = listAccount.Items.Count;
        // Index 0 is always used because each removal shifts the next item to the front, so every
        // item moves across in its original order.
        while (selCount > 0)
        {
            listSendTo.Items.Add(listAccount.Items[pos]);
            listAccount.Items.Remove(listAccount.Items[pos]);
            selCount--;
        }
    }

    //撤消全部发送对象
    protected void btnAllToL_Click(object sender, EventArgs e)
    {
        // Works like btnAllToR_Click in the other direction, moving every item from listSendTo
        // back to listAccount in order.
        int pos =0;
        int selCount = listSendTo.Items.Count;
        while (selCount > 0)
        {
            listAccount.Items.Add(listSendTo.Items[pos]);
            listSendTo.Items.Remove(listSendTo.Items[pos]);
            selCount--;
        }

    }

    //选择一个或多个发送对象    
    protected void btnToR_Click(object sender, EventArgs e)
    {
        int pos = 0;
        int selCount = listAccount.Items.Count - 1;
        while (pos <= selCount)
        {
            // When a selected item is removed, the next one slides into pos. So pos advances only
            // past unselected items, and selCount shrinks with the list.
            if (listAccount.Items[pos].Selected)   //已经被选中
            {
                listSendTo.Items.Add(listAccount.Items[pos]);
                listAccount.Items.Remove(listAccount.Items[pos]);
                // Clearing the selection on the moved item stops btnToL_Click from carrying it
                // straight back.
                listSendTo.Items[listSendTo.Items.Count-1].Selected=false;  //撤消选择
                selCount--;
            }
            else
                pos++;
        }

    }

    //撤消一个或多个发送对象
    protected void btnToL_Click(object sender, EventArgs e)
    {
        int pos = 0;
        int selCount = listSendTo.Items.Count - 1;
        while (pos <= selCount)
        {
            if (listSendTo.Items[pos].Selected)
            {
                listAccount.Items.Add(listSendTo.Items[pos]);
                listSendTo.Items.Remove(listSendTo.Items[pos]);
                listAccount.Items[listAccount.Items.Count-1].Selected=false;//撤消选择
                selCount--;
            }
            else
                pos++;
        }

    }

    /// <summary>
    /// 发送手机短信
    /// </summary>
    /// <param name="receiverIDs">要接收短信的人员UserID集合</param>
    private void SendMobileMes(string receiverIDs)
    {
        EOffice.EOfficeBLL.Sms sms = new EOffice.EOfficeBLL.Sms();
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();
        VBSDK.ASPCom sendMobileMes = new VBSDK.ASPComClass();

        string registerCode = sms.GetRegisterCode();
        // GetUserContactType receives the comma-ended ID list from btnSend_Click, and any trailing
        // comma in the returned numbers is trimmed before sending.
        string receiversMobile = u.GetUserContactType(receiverIDs);
        if (receiversMobile.Length > 0)
        {
            receiversMobile = receiversMobile.TrimEnd(',');
        }

        //短信内容
        string title = (lbTitle.Text == "" ? "无标题" : lbTitle.Text);
        // Titles longer than 40 characters are cut to 40 plus "...", so a 50-character title
        // becomes 43 characters.
        if (title.Length > 40)
        {
            title = title.Substring(0, 40) + "...";
        }
        string sendMes = "新工作：发送人," + realName + "。标题：" + title;
        // The message is logged only when SendSMS reports success.
        if (sendMobileMes.SendSMS(registerCode, receiversMobile, sendMes))
        {
            sms.insertSms(userID, realName, units, receiversMobile, sendMes);
        }

    }

    /// <summary>
    /// Server.Transfer hands the request to the draft page with the same DocID, StyleID and FlowID
    /// this page received.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        //返回编辑界面
        Server.Transfer("DraftDocument.aspx?DocID=" + docID + "&StyleID=" + styleID + "&FlowID=" + flowID);
    }
}
