/*
 * Shows or records one handling step of a document in a small window, with the step chosen by the
 * "stype" query value. Page_Load first looks for a stage "4" entry. If that exists, or if the
 * stage named by stype already has content, the saved name and text are shown read-only and the
 * save button is disabled. Otherwise the name defaults to the user's RealName. Button1_Click
 * writes the entry for the matching stage and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;

    /// <summary>
    /// DocumentTansact 的摘要说明。
    /// </summary>
    public partial class DocumentFlow_DocumentTansact : EOffice.Web.BasePage
    {
        private string stype;
        private string recordID;
        private string tName;
        private string tContent;
        private DocumentFlow df;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            GetPartUserMes();
            df = new DocumentFlow();
            stype = Request.QueryString["stype"];
            recordID = Request.QueryString["RecordID"];
            // stype comes from the query string, so it is HTML-encoded before it goes into the
            // labels.
            lblTitle.Text = "文件" + HttpUtility.HtmlEncode(stype);
            lblAdvice.Text = HttpUtility.HtmlEncode(stype) + "意见";
            // A stage "4" entry locks the page for every stype, not only for 签发.
            df.IsTransact(recordID, "4");            
            if (df.TransactContent != "")
            {
                tbName.Text = df.TransactName;
                tbContent.Text = df.TransactContent;
                tbContent.ReadOnly = true;
                Button1.Enabled = false;
            }
            else
            {
                // 校对, 核稿 and 审核 map to stages "1" to "3". For 签发 or any other value the lookup is
                // skipped, so TransactContent stays empty from the stage "4" check and the form
                // opens editable.
                switch (stype)
                {

                    case ("校对"):
                        df.IsTransact(recordID, "1");
                        break;

                    case ("核稿"):
                        df.IsTransact(recordID, "2");
                        break;

                    case ("审核"):
                        df.IsTransact(recordID, "3");
                        break;

                    default:
                        break;
                }
                if (df.TransactContent != "")
                {
                    tbName.Text = df.TransactName;
                    tbContent.Text = df.TransactContent;
                    tbContent.ReadOnly = true;
                    Button1.Enabled = false;
                }
                else
                {
                    tbName.Text = RealName;

                }


            }

        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            // Empty or whitespace-only content is rejected with an alert, and nothing is saved.
            if (tbContent.Text.Trim() == "")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理内容必须填写');</script>");

            }
            else
            {

                // Page_Load has already run on this postback, so stype, recordID and df are set
                // before they are used here.
                tName = tbName.Text.Trim();
                tContent = tbContent.Text.Trim();
                // UpdateTransact takes the stage as a char, while IsTransact takes a string. An
                // stype outside the four names saves nothing, yet the window still closes.
                switch (stype)
                {

                    case ("校对"):
                        df.UpdateTransact(recordID, tName, tContent, '1');
                        break;

                    case ("核稿"):
                        df.UpdateTransact(recordID, tName, tContent, '2');
                        break;

                    case ("审核"):
                        df.UpdateTransact(recordID, tName, tContent, '3');
                        break;

                    case ("签发"):
                        df.UpdateTransact(recordID, tName, tContent, '4');
                        break;

                    default:
                        break;
                }
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>javascript:window.close();</script>");


            }
        }

    }
