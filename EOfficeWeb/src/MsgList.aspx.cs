/*
 * Shows a user's short messages and sends new ones, switched by the FolderType query value. Values
 * 1 and 2 are list views with different grid columns; value 3 hides the grid and shows the compose
 * form. Page_Load sets the tab images and column visibility, and for the list views it sets the
 * paged data source. Page_LoadComplete binds the grid after any row or button handler has
 * refreshed that source. Row commands find a message's AutoID through the grid's data keys by row
 * index.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using System.Text;
using EOffice.Components;
using System.Data.SqlClient;
using EOffice.Web;
using System.Text.RegularExpressions;
using EOffice.AccountsBLL;

public partial class Msg_MsgList : EOffice.Web.BasePage
{
    protected string SendToUnits = "";
    protected string SendToRealName = "";
    /// <summary>
    /// The img fields hold the tab images: the active tab gets maillistbutton2.gif and the other
    /// two get maillistbutton1.gif.
    /// </summary>
    protected string img1;
    protected string img2;
    protected string img3;
    string folderType;
    int userID;
    string units;
    EOfficer er;
    /// <summary>
    /// Set to button on the list views and hidden on the compose view.
    /// </summary>
    protected string visibleType;

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = UserID;
        units = Units;
        er = new EOfficer();
        // A missing FolderType defaults to 1. Any value other than 1, 2 or 3 sets nothing here and
        // leaves the grid unbound.
        folderType = Request.QueryString["FolderType"] != null ? Request.QueryString["FolderType"] : "1";
        switch (folderType)
        {
            //全部消息
            case "1":
                img1 = "maillistbutton2.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton1.gif";
                // Indexes follow the grid's column order. View 1 shows columns 2, 7 and 8 and
                // hides 3; view 2 does the reverse.
                GridView1.Columns[2].Visible = true;
                GridView1.Columns[3].Visible = false;
                GridView1.Columns[7].Visible = true;
                GridView1.Columns[8].Visible = true;
                GridView1.Visible = true;
                this.msgSendTab.Visible = false;
                this.navTab.Visible = true;
                Gv1DataBind();
                btnDelete.Visible = true;
                this.visibleType = "button";
                break;
            //已发送
            case "2":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton2.gif";
                img3 = "maillistbutton1.gif";
                GridView1.Columns[2].Visible = false;
                GridView1.Columns[3].Visible = true;
                GridView1.Columns[7].Visible = false;
                GridView1.Columns[8].Visible = false;
                GridView1.Visible = true;
                this.msgSendTab.Visible = false;
                this.navTab.Visible = true;
                Gv1DataBind();
                btnDelete.Visible = true;
                this.visibleType = "button";
                break;
            //发送短信
            case "3":
                img1 = "maillistbutton1.gif";
                img2 = "maillistbutton1.gif";
                img3 = "maillistbutton2.gif";
                GridView1.Visible = false;
                this.msgSendTab.Visible = true;
                this.navTab.Visible = false;
                this.btnDelete.Visible = false;
                this.visibleType = "hidden";
                break;
        }
    }
    private void Gv1DataBind()
    {
        // Only the source is set here. Binding happens in Page_LoadComplete, so handlers that call
        // this refresh what the grid shows on the same request.
        this.PageNavigation1.PageSize = 16;
        this.PageNavigation1.DataSource = er.GetMsgList(userID, folderType);
    }
    private void Gv2DataBind()
    {
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();
        this.PageNavigation1.PageSize = 16;
        this.PageNavigation1.DataSource = u.GetUsersMes(units);
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        switch (folderType)
        {
            case "1":
                // Both list views key rows by AutoID and SenderID, which the row commands and bulk
                // delete read back. View 3 binds nothing.
                GridView1.DataKeyNames = new string[] {"AutoID","SenderID"};
                GridView1.DataSource = this.PageNavigation1.GetPage();
                GridView1.DataBind();
                break;
            case "2":
                GridView1.DataKeyNames = new string[] { "AutoID", "SenderID" };
                GridView1.DataSource = this.PageNavigation1.GetPage();
                GridView1.DataBind();
                break;
        }
    }

    protected void lbKnow_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int autoID = System.Convert.ToInt32(this.GridView1.DataKeys[index]["AutoID"]);
        // A positive result from ModifyMsg reloads the source; otherwise the failure notice shows
        // and the list is left as it was.
        if (er.ModifyMsg(autoID) > 0)
        {
            Gv1DataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('操作失败！');</script>");
        }
    }
    protected void lbRepaly_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int autoID = System.Convert.ToInt32(this.GridView1.DataKeys[index]["AutoID"]);
        Response.Redirect("../MsgReplay.aspx?sel=1&autoID=" + autoID);
    }
    protected void lblDel_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int autoID = System.Convert.ToInt32(this.GridView1.DataKeys[index]["AutoID"]);
        // DelMsg gets the current folderType along with the ID. A positive result reloads the
        // source.
        if (er.DelMsg(autoID, folderType) > 0)
        {
            Gv1DataBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('删除失败！');</script>");
        }
    }
    /// <summary>
    /// 根据UserID获取RealName
    /// </summary>
    /// <param name="userID"></param>
    /// <returns></returns>
    protected string GetRealName(int userID)
    {
        EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();

        return u.GetRealNameByUserID(userID);

    }
    /// <summary>
    /// 删除选中列
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        StringBuilder tmpID = new StringBuilder();
        // DataKeys shares its row index with Rows, so a checked row's AutoID is read at the same
        // index.
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow gvr = GridView1.Rows[i];
            bool isChecked = ((CheckBox)gvr.FindControl("chkSelect")).Checked;
            if (isChecked)
            {
                // IDs are joined with a trailing comma, giving for example 12,15,.
                tmpID.Append(this.GridView1.DataKeys[i]["AutoID"].ToString() + ",");
            }
        }
        string tmpStr = tmpID.ToString();
        if (string.IsNullOrEmpty(tmpStr))
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('最少选择一条信息！');</script>");
            return;
        }
        else
        {
            string[] numID = Regex.Split(tmpStr, ",");
            // Splitting 12,15, gives 12, 15 and an empty last element. The loop stops before that
            // element and deletes 12 and 15; DelMsg results are not checked here.
            for (int i = 0; i < numID.Length - 1; i++)
            {
                er.DelMsg(System.Convert.ToInt32(numID[i]), folderType);
            }
            Gv1DataBind();
        }
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        // Recipients come from raw form fields, not server controls. txtSendTo is only checked for
        // emptiness, while the IDs actually sent to come from txtSendToUnits.
        string receiveID = Request.Form["txtSendTo"].ToString();
        string receiveUnits = Request.Form["txtSendToUnits"].ToString();
        string[] receive = Regex.Split(receiveUnits, ",");
        string msgSendContent = this.txtContent.Text;
        if (string.IsNullOrEmpty(receiveID))
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请选择接收人员！');</script>");
            return;
        }
        if (string.IsNullOrEmpty(msgSendContent))
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('短信内容不能为空！');</script>");
            return;
        }
        EOfficer sendEr = new EOfficer();
        //编码转义等
        msgSendContent = StringTools.HtmlEnc(msgSendContent);
        //短信插入
        try
        {
            // The loop stops at Length - 1, so the ID list is expected to end with a comma: 7,9,
            // sends to users 7 and 9. Each message carries the current userID as sender.
            for (int i = 0; i < receive.Length - 1; i++)
            {
                int userid = System.Convert.ToInt32(receive[i]);
                sendEr.InsertMsg(userid, userID, msgSendContent, "站内短信");
            }
            this.txtContent.Text = "";
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('短信发送成功！');</script>");
        }
        catch
        {
            // Any exception, such as a non-numeric ID, shows the failure notice. Messages inserted
            // by earlier iterations are not undone here.
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('短信发送失败！');</script>");
        }
    }
}
