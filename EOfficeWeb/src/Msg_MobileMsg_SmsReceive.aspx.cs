/*
 * Shows received message replies page by page and fetches new replies when the button is clicked.
 * Page_Load gives PageNavigation1 the stored replies, and Page_LoadComplete binds the current page
 * to GridView1 after any click handler has run. Button1_Click calls ReceiveSMS repeatedly and
 * stores each reply with insertSmsReplay.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VBSDK;
using EOffice;
using EOffice.Web;


public partial class Msg_MobileMsg_SmsReceive : BasePage
{
    VBSDK.ASPCom aspCom;
    EOffice.EOfficeBLL.Sms s;
    protected void Page_Load(object sender, EventArgs e)
    {
        aspCom = new VBSDK.ASPCom();
        s = new EOffice.EOfficeBLL.Sms();
        this.PageNavigation1.DataSource = s.GetSmsReplay();
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        bool result = true;
        object pReceivedTotal = null;
        object pReceivedCount = null;
        object pRepliedContent = null;
        bool mRun = true;
        string strRegisterNo = s.GetRegisterCode();

        // Each call returns a batch. The loop continues while the total waiting is larger than
        // this batch's count, and stops after a failed call.
        while (mRun == true)
        {
            result = aspCom.ReceiveSMS(strRegisterNo, ref pReceivedTotal, ref pReceivedCount, ref pRepliedContent);
            if (result == true)
            {
                object[,] aa = (object[,])pRepliedContent;
                for (int i = 0; i < int.Parse(pReceivedCount.ToString()); i++)
                {
                  // Each row of the returned two-dimensional array holds three text values,
                  // followed by a date in column 3.
                  s.insertSmsReplay(aa[i,0].ToString (), aa[i,1].ToString (),aa[i,2].ToString (),Convert.ToDateTime (aa[i,3]));
                }

                if (int.Parse(pReceivedTotal.ToString()) > int.Parse(pReceivedCount.ToString()))
                {
                    mRun = true;
                }
                else {
                    mRun = false;
                }

            }
            else
            {
                mRun = false;
            }
         

        }
        // The source is reset so that Page_LoadComplete shows the replies just stored.
        this.PageNavigation1.DataSource = s.GetSmsReplay();
    }
}
