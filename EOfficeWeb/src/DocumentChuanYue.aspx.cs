/*
 * Shows one of two circulation boxes for the current user, chosen by the selID query value, and
 * handles actions on their rows. Page_Load hides all three panels and picks the GetReceiveFile
 * call for "1" or "2". Any other selID leaves the navigator without a data source.
 * Page_LoadComplete binds the grid after the command handlers have run, so a panel that a handler
 * shows stays visible for that response. lbBanLi_Command puts the row's record id into tb_id, and
 * btn_bl_Click later uses it to record one opinion of the chosen kind.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;

public partial class DocumentFlow_DocumentChuanYue : EOffice.Web.BasePage
{
    private string selID;//页面元素，用于确定收文相应是那个收文箱里的文件
    private string realName;//登陆的用户名
    private int userID;
    private string units;
    private DocumentFlow df;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        realName = this.RealName;
        userID = this.UserID;
        units = this.Units;
        this.panelResult.Visible = false;
        this.panelAdcive.Visible = false;
        this.panelFp.Visible = false;
        df = new DocumentFlow();
        selID = Request.QueryString["selID"];
        if (selID == "1")
        {
            lbTitle.Text = "传阅收件箱";
            this.PageNavigation1.DataSource = df.GetReceiveFile(userID, '0', '3');
        }
        else if (selID == "2")
        {
            lbTitle.Text = "传阅箱已办理文件";
            this.PageNavigation1.DataSource = df.GetReceiveFile(userID, '1', '3');
        }
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        this.GridView1.DataKeyNames = new string[] { "RecordID", "Subject" };
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
        // In the "2" box three columns are hidden by fixed position. Reordering the grid's columns
        // in the markup changes which ones disappear.
        if (this.selID == "2")
        {
            this.GridView1.Columns[4].Visible = false;
            this.GridView1.Columns[5].Visible = false;
            this.GridView1.Columns[8].Visible = false;
        }

    }
    protected void btn_bl_Click(object sender, EventArgs e)
    {
        // A blank opinion reopens the entry panel, which Page_Load hid, and stops before anything
        // is written.
        if(string.IsNullOrEmpty(tb_advice.Text.Trim()))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请输入办理意见！');</script>");
            this.panelResult.Visible = true;
            return;
        }
        // Each dropdown value maps to a kind code from '1' to '4', passed to both FileIsBanLi and
        // FileBanLi. If FileIsBanLi returns true for that kind, an "already exists" alert is shown
        // and FileBanLi is not called. Success is reported only when FileBanLi returns true, and a
        // value outside these four cases writes nothing.
        switch (ddlType.SelectedValue.ToString())
        {
            case "bgs":
                if (df.FileIsBanLi(this.tb_id.Text, '1'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('已存在办公室意见！');</script>");
                    break;
                }
                if (df.FileBanLi(this.tb_id.Text, this.realName, this.tb_advice.Text.Trim(), '1'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理完毕！');</script>");
                }
                break;
            case "ld":
                if (df.FileIsBanLi(this.tb_id.Text, '2'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('已存在领导批示！');</script>");
                    break;
                }
                if (df.FileBanLi(this.tb_id.Text, this.realName, this.tb_advice.Text.Trim(), '2'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理完毕！');</script>");
                }
                break;
            case "jg":
                if (df.FileIsBanLi(this.tb_id.Text, '3'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('已存在办理结果！');</script>");
                    break;
                }
                
                if (df.FileBanLi(this.tb_id.Text, this.realName, this.tb_advice.Text.Trim(), '3'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理完毕！');</script>");
                }
                break;
            case "dw":
                if (df.FileIsBanLi(this.tb_id.Text, '4'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('已存在承办单位意见！');</script>");
                    break;
                }

                if (df.FileBanLi(this.tb_id.Text, this.realName, this.tb_advice.Text.Trim(), '4'))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('办理完毕！');</script>");
                }
                break;
        }
        

        // The box is cleared on every path past the blank check, even when nothing was written.
        // Because the panel stays hidden, the form closes after a submit.
        this.tb_advice.Text = "";
    }
    protected void lbFp_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        this.FpAdvice1.RecordID = recordID;
        this.panelFp.Visible = true;
    }
    protected void lbContent_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        this.ClientScript.RegisterStartupScript(this.GetType(), "browse", "<script>window.open('DocumentBrowse.aspx?RecordID=" + recordID + "','_blank')</script>");
    }
    protected void lbReSend_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        string subject = Convert.ToString(GridView1.DataKeys[index]["Subject"]);//文件主题
        // Sends this record to the sending page with sendType "3". NiGao uses "0" for the same
        // target.
        Response.Redirect("DocumentFlowSend.aspx?recordID=" + recordID + "&subject=" + Server.UrlEncode(subject) + "&sendType=" + Server.UrlEncode("3"));
    }
    protected void lbResult_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        this.Advice1.RecordID = recordID;
        this.panelAdcive.Visible = true;
    }
    protected void lbAreadyBl_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        // After ChangeBox moves the record for this user, the redirect reloads the inbox. The
        // redirect ends the request, so the grid is not rebound here.
        df.ChangeBox(recordID, userID, '3');
        Response.Redirect("DocumentChuanYue.aspx?selID=1");
    }
    protected void lbBanLi_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string recordID = Convert.ToString(this.GridView1.DataKeys[index]["RecordID"]);
        // The hidden panel carries the record id in tb_id. btn_bl_Click reads it on the next
        // postback.
        this.tb_name.Text = this.realName;
        this.tb_id.Text = recordID;
        this.panelResult.Visible = true;
    }
}
