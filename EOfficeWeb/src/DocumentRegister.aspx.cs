/*
 * Lets a user register received documents and then forward them. On every request Page_Load
 * fetches the user's received files and hides both the registration table and Panel1, so each one
 * shows only after the handler that opens it. Grid row commands pass a row index, which is looked
 * up in DataKeys to get the RecordID. Registering loads the document into the form, and the save
 * handler writes the edited fields back through DocumentFlow. Forwarding is refused until that
 * registration exists.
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
    /// DocumentRegister 的摘要说明。
    /// </summary>
    public partial class DocumentFlow_DocumentRegister : EOffice.Web.BasePage
    {
       
        
        private int userID;
        private string realName;
        private string units;
        private DocumentFlow df;
        
  
        protected void Page_Load(object sender, System.EventArgs e)
        {
            tabReg.Visible = false;
			Panel1.Visible = false;
            GetPartUserMes();
            userID = UserID;
            realName = RealName;
            units = Units;      
            df = new DocumentFlow();
            PageNavigation1.DataSource = df.GetReceiveFile(userID, '0', '2');
            

        }
        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            // RecordID and Subject are kept as data keys so the row commands can read them by row
            // index without another query.
            GridView1.DataKeyNames = new string[] { "RecordID", "Subject" };
            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();          
        }

        /// <summary>
        /// 公文内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbContent_Command(object sender, CommandEventArgs e)
        {
            // CommandArgument carries the grid row index, not the record ID; the ID comes from
            // DataKeys for that row.
            int index = Convert.ToInt32(e.CommandArgument);
            string id = Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
            // The ID is written into a startup script, which opens the document in a new window
            // once the page reloads.
            ClientScript.RegisterStartupScript(this.GetType(), "browse", "<script>window.open('DocumentBrowse.aspx?RecordID=" + id + "','_blank')</script>");
        
        }
        /// <summary>
        /// 公文登记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbRegister_Command(object sender, CommandEventArgs e)
        {
            int index = Convert.ToInt32(e.CommandArgument);
            string id = Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
            tabReg.Visible = true;
            // Fills df from the stored record so the form shows its current values. The ID also
            // goes into tb_RecordID so the save postback knows which record it is editing.
            df.LoadFromID(id);
            tb_RecordID.Text = id;
            tb_dw.Text = units;
            tb_subject.Text = df.Subject;
            tb_entitle.Text = df.ZhuTiCi;

            tb_zh.Text = df.FaWenZiHao;
            // tb_dw was first set to the user's units and is overwritten here, so it ends up
            // showing the record's DeptName.
            tb_dw.Text = df.DeptName;
            tb_ZsDanWei.Text = df.ZsDanWei;
            tb_CsDanWei.Text = df.CsDanWei;
            tb_YsFs.Text = df.YsFs;
            tb_ZhenWen.Text = df.ZhenWen;
            tb_FuJian.Text = df.FuJian;
            tb_XuHao.Text = df.FileXuHao;
            tb_FenLeiHao.Text = df.FileFenLeiHao;
            tb_zh.Text = df.FaWenZiHao;
        }
        /// <summary>
        /// 重新发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbReSend_Command(object sender, CommandEventArgs e)
        {
            int index = Convert.ToInt32(e.CommandArgument);
            string id = Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
            string subject=Convert.ToString(GridView1.DataKeys[index]["Subject"]);
            // Forwarding needs a registered file. The redirect passes sendType "2" and the
            // URL-encoded subject to the send page.
            if (df.FileIsRegister(id))
            {
                Response.Redirect("DocumentFlowSend.aspx?recordID=" + id + "&subject="
                                  + Server.UrlEncode(subject) + "&sendType=" + Server.UrlEncode("2"));
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件必须先登记才能转发！');</script>");
                
            }

        }
        /// <summary>
        /// 份数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbFp_Command(object sender, CommandEventArgs e)
        {
            int index = Convert.ToInt32(e.CommandArgument);
            string id = Convert.ToString(GridView1.DataKeys[index]["RecordID"]);
            // Hands the record to the Fp1 control and shows its panel, which Page_Load hides again
            // on the next request.
            Fp1.RecordID = id;
            Panel1.Visible = true;
        }


        /// <summary>
        /// 保存公文登记
        /// </summary>
        protected void btnRegister_Click(object sender, System.EventArgs e)
        {
            
            // Stays visible so the form remains on screen if saving fails.
            tabReg.Visible = true;
            df.FileXuHao = tb_XuHao.Text.Trim();
            df.FileFenLeiHao = tb_FenLeiHao.Text.Trim();
            df.FileMiJi = ddl_MiJi.Text;
            df.ZsDanWei = tb_ZsDanWei.Text.Trim();
            df.CsDanWei = tb_CsDanWei.Text.Trim();
            df.ZhenWen = tb_ZhenWen.Text.Trim();
            df.FuJian = tb_FuJian.Text.Trim();
            df.YsFs = tb_YsFs.Text.Trim();
            df.ZhuTiCi = tb_entitle.Text.Trim();
            df.FaWenZiHao = tb_zh.Text.Trim();
            // df is a new DocumentFlow on this postback, so the record ID has to come back from
            // tb_RecordID, which lbRegister_Command filled.
            df.RecordID = tb_RecordID.Text;
            df.UserID = userID;

            // A result above zero counts as saved. The redirect reloads the page with the form
            // hidden and the list refreshed.
            if (df.FileRegister() > 0)
            {
                Response.Redirect("DocumentRegister.aspx");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件登记发生错误！');</script>");
            }
        }

        /// <summary>
        /// 建立一个Word附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOpen_Click(object sender, System.EventArgs e)
        {
            // Opens the local editor on a new .doc file, passing the user's real name and units
            // URL-encoded; Button1_Click does the same for .xls.
            Response.Redirect("DocumentLocal.aspx?EditType=0&FileType=.doc&UserName=" + Server.UrlEncode(realName) + "&DepName=" + Server.UrlEncode(units));
        }
        /// <summary>
        /// 建立一个Excel附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("DocumentLocal.aspx?EditType=0&FileType=.xls&UserName=" + Server.UrlEncode(realName) + "&DepName=" + Server.UrlEncode(units));
        }

    }
