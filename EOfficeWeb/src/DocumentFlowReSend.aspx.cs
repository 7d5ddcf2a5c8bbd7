/*
 * Forwards a document to the people of a later flow step and records the sender's opinion, with an
 * optional handwritten signature and seal. Page_Load reads the IDs from the query string and loads
 * the title. On first load it fills listAccount with the receivers of step stepID+2 and shows or
 * hides the signature, seal and mobile controls. The four move buttons shift items between
 * listAccount and listSendTo. btnSend_Click validates the input, posts the document to each chosen
 * receiver at step stepID+1, stores the opinion, and can raise alerts and text messages. The
 * shared Document object dc keeps the result of each Get call in properties, so each call must
 * come before reading its property.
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
using WebControlLibrary;
using EOffice;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Common;

public partial class Document_DocumentFlowReSend : EOffice.Web.BasePage
{
    /// <summary>
    /// Parsed from the query string on every request; each is 0 when its key is missing.
    /// </summary>
    private int userID, styleID, docID, stepID;
    protected int flowID;
    private EOffice.AccountsBLL.Dept d;
    private EOffice.EOfficeBLL.Document dc;
    private string realName, units;
    /// <summary>
    /// Nonzero only when the page is opened from a delegation; the posts and the opinion are then
    /// recorded under this delegator instead of the current user.
    /// </summary>
    private int senderID = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Fills the base page's UserID, RealName and Units, so it must run before they are copied.
        GetPartUserMes();             //获取用户完整信息
        userID = UserID;
        realName = RealName;
        units = Units;

        d = new EOffice.AccountsBLL.Dept();
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();             //获取用户信息
        dc = new EOffice.EOfficeBLL.Document();

        // A missing key gives 0, but a present non-numeric value makes int.Parse throw.
        styleID = Request.QueryString["StyleID"] != null ? int.Parse(Request.QueryString["StyleID"]) : 0;
        docID = Request.QueryString["DocID"] != null ? int.Parse(Request.QueryString["DocID"]) : 0;
        stepID = Request.QueryString["StepID"] != null ? int.Parse(Request.QueryString["StepID"]) : 0;
        flowID = Request.QueryString["FlowID"] != null ? int.Parse(Request.QueryString["FlowID"]) : 0;
        //获取窗口值来源
        string fromWhere=Request.QueryString["FromWhere"] != null ? Request.QueryString["FromWhere"] : "Others";
        //如果来自委托
        if (fromWhere == "delegate")
        {
            // Only the exact, case-sensitive value "delegate" sets senderID; any other value keeps
            // it 0.
            senderID = dc.GetDelegateName(Convert.ToInt32(flowID), userID);             //获取委托人
        }
        //获取文档标题
        DataTable titleTable = new DataTable();
        titleTable = dc.GetDocumentInfo(docID);
        // Takes column "a" of the first row; a document with no row makes Rows[0] throw.
        lbTitle.Text = titleTable.Rows[0]["a"].ToString();

        if (!IsPostBack)
        {
            // The label and receiver lookup use stepID+2, while btnSend posts with stepID+1; for
            // StepID=1 the label shows 3 and posts go to step 2.
            lbStep.Text = Convert.ToString(stepID + 2);
            // Leaves the receivers in dc.ReceiverIDs, which is read on the next line.
            dc.GetFlowStepMesByStepID(flowID, stepID + 2);             //取到下步骤的接收人

            // The last piece is skipped, which fits a list ending in a comma: "3,7," splits into
            // "3","7","" and only 3 and 7 are added.
            string[] cells = System.Text.RegularExpressions.Regex.Split(dc.ReceiverIDs, ",");
            for (int i = 0; i < cells.Length - 1; i++)
            {
                int userId = Convert.ToInt32(cells[i]);
                // Text is the real name and Value the user ID; btnSend reads the Value back as the
                // receiver ID.
                ListItem item = new ListItem(u.GetRealNameByUserID(userId), userId.ToString());
                listAccount.Items.Add(item);
            }
        }   

        // The permission call returns the flag's own value when the user holds it.
        if (u.GetUserPermission(userID, (int)Enums.Document.AllowAlertByMobilePhone) == (int)Enums.Document.AllowAlertByMobilePhone)
        {
            cbMobile.Visible = true;
        }
        else
        {
            cbMobile.Visible = false;
        }

        //判断是否设置手写签名
        dc.GetSignaturePic(userID); //获得手写签名实体数据
        // UserSetID was set by the call above; a value above 0 means a signature exists, so the
        // image, checkbox and password box are shown.
        if (dc.UserSetID > 0)   //存在
        {
            Image1.ImageUrl = "DocumentShowImge.ashx?UserID=" + userID;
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
        //判断是否设置签章
        DataTable sealTable = DbTools.ConvertDataReaderToDataTable(dc.GetUserSealByUserID(userID));
        // The reader is used only to count seals; the dropdown is filled from a separate DataSet
        // query.
        int reNum = sealTable.Rows.Count;
        //如果设置签章
        if (reNum > 0)
        {
            tbSeal.Visible = true;
            // Binding only on first load lets view state keep the user's seal choice across
            // postbacks.
            if (!IsPostBack)
            {
                DataSet ds = dc.GetUserSealByUserIDRetDs(userID);
                this.ddlSealName.DataTextField = "SealName";
                this.ddlSealName.DataValueField = "SealID";
                this.ddlSealName.DataSource = ds;
                this.ddlSealName.DataBind();
            }
        }
        else
        {
            tbSeal.Visible = false;
        }
    }
    //选择全部发送对象
    protected void btnAllToR_Click(object sender, EventArgs e)
    {
        // i stays 0 because each removal shifts the next item to the front; with 3 items, three
        // passes empty the list.
        int i = 0;
        int n = listAccount.Items.Count;
        while (n > 0)
        {
            listSendTo.Items.Add(listAccount.Items[i]);
            listAccount.Items.Remove(listAccount.Items[i]);
            n--;
        }
    }
    //选择一个或多个发送对象
    protected void btnToR_Click(object sender, EventArgs e)
    {
        int i = 0;
        int n = listAccount.Items.Count - 1;
        // After a move the next item slides into index i, so i is not advanced and n shrinks
        // instead. For A,B,C with only B selected: A skips to i=1, B moves, C lands at 1 with n=1,
        // C skips to i=2, stop.
        while (i <= n)
        {
            if (listAccount.Items[i].Selected)
            {
                listSendTo.Items.Add(listAccount.Items[i]);
                listAccount.Items.Remove(listAccount.Items[i]);
                // Clears the selection so the moved item is not preselected in the target list.
                listSendTo.Items[listSendTo.Items.Count - 1].Selected = false;
                n--;
            }
            else
                i++;
        }

    }
    //撤消一个或多个发送对象
    protected void btnToL_Click(object sender, EventArgs e)
    {
        int i = 0;
        int n = listSendTo.Items.Count - 1;
        while (i <= n)
        {
            if (listSendTo.Items[i].Selected)
            {
                // Same index handling as btnToR_Click, in the opposite direction.
                listAccount.Items.Add(listSendTo.Items[i]);
                listSendTo.Items.Remove(listSendTo.Items[i]);
                listAccount.Items[listAccount.Items.Count - 1].Selected = false;
                n--;
            }
            else
                i++;
        }
    }
    //撤消全部发送对象
    protected void btnAllToL_Click(object sender, EventArgs e)
    {
        int i = 0;
        int n = listSendTo.Items.Count;
        while (n > 0)
        {
            // Same front-removal loop as btnAllToR_Click, moving everything back.
            listAccount.Items.Add(listSendTo.Items[i]);
            listSendTo.Items.Remove(listSendTo.Items[i]);
            n--;
        }
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        // Checks run in this order: opinion, deadline, receivers, signature password, seal
        // password. Each failure alerts and returns before anything is written.
        if (String.IsNullOrEmpty(txtAdvice.Text.Trim()))   //转发意见为空 
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请填写转发意见！');</script>");
            return;
        }
        string expireDate = txtExpireDate.Text.Trim();           //取到办理时限
        //判断办理时限
        if (!string.IsNullOrEmpty(expireDate))
        {
            // Today is accepted, because only a negative comparison is rejected; unparseable text
            // makes Convert.ToDateTime throw.
            if (DateTime.Compare(Convert.ToDateTime(expireDate), DateTime.Today) < 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理时限必须大于当前日期!');</script>");
                return;
            }
        }
        else
        {
            // A fixed date keeps the Convert.ToDateTime calls in the loop fed with parseable text.
            expireDate = "1900-01-01";
        }
        if (listSendTo.Items.Count > 0)
        {
            EOffice.EOfficeBLL.EOfficer alert = new EOffice.EOfficeBLL.EOfficer();
            int pos = 0;
            // selCount counts down from the last index while pos counts up from 0, so each item is
            // visited once, in list order.
            int selCount = listSendTo.Items.Count - 1;
            StringBuilder builder = new StringBuilder();

            //判断是否有签名笔迹图，如果没有签名笔迹图，签名为空Bty[]数组
            byte[] sing = new byte[1];
            // One-byte arrays are what PostilDocument receives when the signature or seal box is
            // unchecked.
            byte[] sing1 = sing;
            //判断是否有印章文件，如果没有印章图，签章为为空Bty[]数组
            sing = new byte[1];
            byte[] sing2 = sing;
            //判断签名
            if (cbSignature.Checked == true)
            {
                // This fills SingnaturePic; the next call fills UserSetPwd, which is DES-decrypted
                // and compared with the trimmed input.
                dc.GetSignaturePic(userID);  //通过UserID获取签名图片
                sing1 = dc.SingnaturePic;
                dc.GetSignaturePic(userID);
                string str = Utility.DecryptDES(dc.UserSetPwd, Utility.DesKey);
                if (txtPrivatePwd.Text.Trim() != str)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名密码错误！');</script>");
                    return;
                }
            }

            //判断是否为签章
            if (cbSeal.Checked == true)
            {
                // The seal image comes from the unit seal record, but the password comes from this
                // user's link to the seal.
                dc.GetUnitsSealBySealIDRetVoid(Convert.ToInt32(this.ddlSealName.SelectedItem.Value));
                sing2 = dc.SealImg;
                int sealID = Convert.ToInt32(this.ddlSealName.SelectedItem.Value);
                dc.GetUserSealRetVoid(sealID, userID);
                string str = Utility.DecryptDES(dc.UserSealPwd, Utility.DesKey);
                if (txtPublicPwd.Text.Trim() != str)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签章密码错误！');</script>");
                    return;
                }
            }

            while (selCount >= 0)
            {
                int receiverID = Convert.ToInt32(listSendTo.Items[pos].Value);
                // Builds an ID list such as "3,7," for SendMobileMes.
                builder.Append(receiverID.ToString() + ",");
                string realname = listSendTo.Items[pos].Text;

                // Under delegation the delegator is the poster, but the alert below is still sent
                // from the current user.
                if (senderID > 0)
                {
                    //设定已经接收数为0
                    //公文认为最迟登录为1900年1月1日
                    dc.PostDocument(docID, senderID, receiverID, (stepID + 1), 0, Convert.ToDateTime(expireDate));
                }
                else
                {
                    //设定已经接收数为0
                    //公文认为最迟登录为1900年1月1日
                    dc.PostDocument(docID, userID, receiverID, (stepID + 1), 0, Convert.ToDateTime(expireDate));
                }
                if (cbAlert.Checked)
                {
                    alert.InsertMsg(receiverID, userID, realname + ":" + lbTitle.Text, "新工作");
                }
                selCount--;

                pos++;
            }
            //写入公文转发表
            if (senderID > 0)
            {
                // The opinion is tied to the current stepID, not the step posted to; under
                // delegation the current user's real name is appended.
                dc.PostilDocument(senderID, docID, stepID, txtAdvice.Text.ToString()+"  委托给:"+realName, 2, sing1, sing2);
            }
            else
            {
                dc.PostilDocument(userID, docID, stepID, txtAdvice.Text.ToString(), 2, sing1, sing2);
            }
            if (cbMobile.Checked)
            {
                SendMobileMes(builder.ToString());
            }
            // Removes from the end so the remaining indexes stay valid.
            int posEle = listSendTo.Items.Count - 1;
            while (posEle >= 0)
            {
                listSendTo.Items.Remove(listSendTo.Items[posEle]);
                posEle--;
            }
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件发送成功！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择发送人员！');</script>");
            return;
        }
        // Reached only after a successful send; every failure returns earlier.
        Response.Redirect("FinishedWork.aspx");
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
        string receiversMobile = u.GetUserContactType(receiverIDs);
        // Drops the trailing comma; an empty result is left as it is.
        if (receiversMobile.Length > 0)
        {
            receiversMobile = receiversMobile.TrimEnd(',');
        }

        //短信内容
        string title = (lbTitle.Text == "" ? "无标题" : lbTitle.Text);
        // A 50-character title becomes its first 40 characters plus "...", so 43 in all.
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
    //返回列表界面
    protected void Button2_Click(object sender, EventArgs e)
    {
        // selBack "0" goes back to the signature page with StepID; any other value goes to the
        // draft page without it.
        if (Request.QueryString["selBack"] == "0")      //如果从手写签名界面返回
        {
            Server.Transfer("DocumentSingnature.aspx?DocID=" + docID + "&StyleID=" + styleID + "&StepID=" + stepID);
        }
        else
        {
            Server.Transfer("DraftDocument.aspx?DocID=" + docID + "&StyleID=" + styleID);
        }
    }
    //查看印章
    protected void lbViewSeal_Command(object sender, CommandEventArgs e)
    {
        // Opens the selected seal's image from the handler in a small popup window.
        int sealID = Convert.ToInt32(this.ddlSealName.SelectedItem.Value);
        ClientScript.RegisterStartupScript(this.GetType(), "showWindow", "<script>window.open('DocumentShowSealPic.ashx?SealID=" +sealID+ "','newWindow','height=200,width=400,status=no')</script>");
    }
}
