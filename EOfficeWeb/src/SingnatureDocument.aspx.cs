/*
 * Shows a document for sign-off at one step of a flow. Page_Load reads the document, style and
 * step from the query string and sets which buttons show from the flow type, step and user
 * permissions. Through Bangding it also rebuilds, on every request, the read-only field table, the
 * attachment rows and an upload control. btnSingnature_Click records the opinion with optional
 * signature and seal images through PostilDocument, then leaves for the finished-work page.
 * Button2_Click replaces or adds an attachment through DelAttachFile and UploadFile, and
 * cmdSend_Click passes the document to a resend page chosen by flow type. State set during load,
 * such as flowIDAttach and iRow, is read later by these click handlers.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeBLL;
using Brettle.Web.NeatUpload;

public partial class Document_DocumentSingnature : EOffice.Web.BasePage
{
    /// <summary>
    /// Holds the style's field names, rebuilt by Bangding on each request.
    /// </summary>
    private ArrayList al = new ArrayList();
    private int FieldNum = 0;
    private int StyleID;
    private int DocID;
    /// <summary>
    /// This is 0 when the style has no fixed flow; otherwise it is the flow ID, used to pick
    /// buttons and the resend page.
    /// </summary>
    protected int flowIDAttach;
    private string fromWhere;
    protected string showName;
    private string realName;
    private int userID;
    private int StepID;
    private string units;
    private string nickName;
    EOffice.EOfficeBLL.Document dc;
    private EOffice.AccountsBLL.User u;

    /// <summary>
    /// Attachment count, set by AddAttach during Page_Load and read by Button2_Click; it stays 0
    /// for a new document.
    /// </summary>
    int iRow;
    DataTable dt;

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        this.userID = UserID;
        this.realName = RealName;
        this.nickName = this.Context.User.Identity.Name;
        this.units = this.Units;
        u = new EOffice.AccountsBLL.User();
        dc = new EOffice.EOfficeBLL.Document();

        // Missing IDs default to 0, and a value that is present but not numeric makes int.Parse
        // throw.
        if (Request.QueryString["StyleID"] != null)
            StyleID = int.Parse(Request.QueryString["StyleID"]);
        else StyleID = 0;

        if (Request.QueryString["DocID"] != null)
            DocID = int.Parse(Request.QueryString["DocID"]);
        else DocID = 0;

        if (Request.QueryString["StepID"] != null)
            StepID = int.Parse(Request.QueryString["StepID"]);
        else StepID = 0;

        // fromWhere decides whether the sign-off is recorded under a delegate's ID, and
        // cmdSend_Click passes it on only for fixed flows.
        if (Request.QueryString["FromWhere"] != null)
        {
            fromWhere = Request.QueryString["FromWhere"];
        }
        else
        {
            fromWhere = "Others";
        }

        this.flowIDAttach = dc.GetFlowIDAttachIDFromDocumentStyleList(StyleID);
        if (flowIDAttach == 0)
        {
            cmdSend.Visible = true;
            showName = "自由流程";
        }
        else
        {
            showName = "固定流程";
            int maxStep = dc.GetFlowMaxStep(flowIDAttach);

            // StepID + 1 equal to the flow's maximum step marks the last step (for example,
            // maxStep 3 and StepID 2), where sending on and uploading are hidden.
            if (StepID + 1 == maxStep)
            {
                cmdSend.Visible = false;
                Button2.Visible = false;
            }
            else
            {
                cmdSend.Visible = true;
                Button2.Visible = true;
            }
        }

        //判断当前环节是否已经办理
        if (dc.IsHaveFlowID(flowIDAttach, userID, 1)) 
        {
            // This check runs after the flow checks, so it can hide buttons that those checks have
            // just shown.
            cmdSend.Visible = false;
            Button2.Visible = false;
            btnSinature.Visible = false;

        }

        //判断是否文件转存
        if (u.GetUserPermission(UserID, (int)Enums.ReceiveFile.AllowTerminate) != (int)Enums.ReceiveFile.AllowTerminate)
        {
            cbSel.Visible = false;
        }
        else
        {
            cbSel.Visible = true;
        }

        // Dynamic rows, including the fileSource upload control, are rebuilt on every request so
        // that Button2_Click and UploadFile can find them on postback.
        Bangding(DocID);
        // The panel is hidden on each load; btnSinature_Click and btnSingnature_Click run after
        // Page_Load and show it again.
        tab_Singnature.Visible = false;

        //检查文档是否签名
        if (dc.IsSingnature(userID, DocID, StepID))
        {
            // When IsSingnature returns true for this user, document and step, sending and signing
            // are disabled but stay visible.
            cmdSend.Enabled = false;
            btnSinature.Enabled = false;
        }

        // This call sets dc.UserSetID, read next; a value above 0 shows the signature image from
        // the image handler along with the signature and password inputs.
        dc.GetSignaturePic(userID);

        if (dc.UserSetID > 0)
        {
            Image1.ImageUrl = "DocumentShowImge.ashx?UserID=" + userID; 
            Image1.Visible = true;
            Label1.Visible = false;
            cbSignature.Visible = true;
            lbPwd.Visible = true;
            txtPwd.Visible = true;
        }
        else 
        {
            //未设定签名
            Image1.ImageUrl = "";
            Image1.Visible = false;
            Label1.Visible = true;
            Label1.Text = "无签名";
            cbSignature.Visible = false;
            lbPwd.Visible = false;
            txtPwd.Visible = false;
        }

        dt = DbTools.ConvertDataReaderToDataTable(dc.GetUserSealByUserID(userID));
        int dtrows = dt.Rows.Count;
        if (dtrows > 0)
        {
            tbSeal.Visible = true;
            // The seal list is bound only on first load, so the chosen seal survives postbacks.
            if (!IsPostBack)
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
            //没有印章
            tbSeal.Visible = false;
        }

    }

    #region 动态显示数据
    /// <summary>
    /// 根据文档模板动态建立文档结构
    /// </summary>
    /// <param name="DocID">文档ID,等于0为新建</param>
    private void Bangding(int DocID)
    {
        // The list is cleared first so the field names match only this request's style.
        al.Clear();

        DataTable dt = null;
        this.AddHeadlin();
        HtmlForm frmF = (HtmlForm)this.Page.FindControl("DefineStyle");

        SqlDataReader myReader = dc.GetStyleDescription(StyleID);

        if (DocID > 0)
        {
            dt = dc.GetDocumentInfo(DocID);
        }

        // Each style field becomes a label cell and a read-only text box whose ID is "txt" plus
        // the field name and whose text comes from the document column of the same name.
        while (myReader.Read())
        {
            TextBox txt = new TextBox();
            txt.ID = "txt" + myReader["Field_Name"].ToString();
            al.Add(myReader["Field_Name"].ToString());
            string s=myReader["Field_Name"].ToString();


            // Any MultiLine value other than the text False makes the box multi-line and
            // top-aligns its label.
            if (myReader["MultiLine"].ToString() != "False")
            {
                txt.TextMode = TextBoxMode.MultiLine;
            }

            txt.Height = Convert.ToInt32(myReader["Height"]);
            txt.Width = Convert.ToInt32(myReader["Width"]);

            txt.CssClass = "InputCss";
            txt.ReadOnly = true;

            if (DocID > 0)
            {
                // An existing DocID with no document row shows a not-found label instead of
                // values, while a DocID of 0 leaves the boxes empty.
                if (dt.Rows.Count > 0)
                {
                    txt.Text = dt.Rows[0][(string)myReader["Field_Name"]].ToString();
                }
                else
                {
                    txt.Text = "不存在";
                }
            }
            else
            {
                txt.Text = "";
            }
            TableRow trow = new TableRow();
            TableCell tcel0 = new TableCell();
            TableCell tcel = new TableCell();
            Literal ltr = new Literal();
            tcel.Controls.Add(txt);
            tcel.Controls.Add(ltr);
            tcel.HorizontalAlign = HorizontalAlign.Left;


            tcel0.Text = myReader["Field_Description"].ToString() + ":";
            if (myReader["MultiLine"].ToString() != "False")
            {
                tcel0.VerticalAlign = VerticalAlign.Top;
            }
            else
            {
                tcel0.VerticalAlign = VerticalAlign.Middle;
            }

            tcel0.HorizontalAlign = HorizontalAlign.Right;
            trow.Cells.Add(tcel0);
            trow.Cells.Add(tcel);

            ht.Rows.Add(trow);
            ht.CellPadding = 2;

            tcel = null;
            tcel0 = null;
            trow = null;

            this.FieldNum++;
        }
        myReader.Close();
        myReader = null;

        // Existing attachments are listed only for a saved document, while the upload row is added
        // in both cases.
        if (DocID > 0)
        {
            this.AddAttach(DocID);
        }
        this.AddAttachControl();
    }

    /// <summary>
    /// AddHeadlin用于显示文档标题
    /// </summary>
    private void AddHeadlin()
    {

        TableRow trow1 = new TableRow();
        TableCell tcel1 = new TableCell();

        tcel1.Text = "文 件 签 收";
        // The header spans 3 columns, more than the 2 cells each field row uses.
        tcel1.ColumnSpan = 3;
        tcel1.Height = Unit.Pixel(28);
        trow1.Cells.Add(tcel1);
        trow1.HorizontalAlign = HorizontalAlign.Center;

        tcel1.Attributes["background"] = "../images/pageImages/treetopbg.jpg";

        ht.Rows.Add(trow1);
        tcel1 = null; trow1 = null;

    }

    /// <summary>
    /// 显示附件
    /// </summary>
    /// <param name="DocID"></param>
    private void AddAttach(int DocID)
    {
        DataTable dt = new DataTable();
        dt = DbTools.ConvertDataReaderToDataTable(dc.GetDocumentAttach(DocID));

        // The count is saved in the field so that Button2_Click later knows whether old
        // attachments must be removed first.
        iRow = dt.Rows.Count;
        if (iRow > 0)
        {
            for (int i = 0; i < iRow; i++)
            {
                TableRow trow = new TableRow();
                TableCell tcel0 = new TableCell();
                TableCell tcel = new TableCell();

                tcel0.Text = "附件:";
                tcel0.HorizontalAlign = HorizontalAlign.Right;

                // The download link carries the URL-encoded stored folder plus file name, and the
                // shown name is HTML-encoded.
                string fileName = dt.Rows[i]["FileVisualPath"].ToString() + dt.Rows[i]["FileName"].ToString();
 
                tcel.Text = "<a href='DownLoad.aspx?destFileName=" + Server.UrlEncode(fileName) + "'>" + Server.HtmlEncode(dt.Rows[i]["FileName"].ToString()) + "</a>&nbsp;&nbsp;(最后编辑:<font color='red'>" + u.GetRealNameByUserID(Convert.ToInt32(dt.Rows[i]["FileAuthor"])) + "</font>)";
                
                tcel.HorizontalAlign = HorizontalAlign.Left;

                trow.Cells.Add(tcel0);
                trow.Cells.Add(tcel);
                trow.Height = Unit.Pixel(22);
                trow.HorizontalAlign = HorizontalAlign.Center;

                ht.Rows.Add(trow);
            }
        }

        dt = null;
    }

    /// <summary>
    /// 动态添加附件处理代码
    /// </summary>
    private void AddAttachControl()
    {
        // Only the first returned style row is used; with no row, no upload control is added.
        SqlDataReader myReader = dc.GetStyle(StyleID, this.units, "1");

        //创建控件
        try
        {
            if (myReader.Read())
            {
                string tempID = (string)myReader["Template"];
                string visualPath = (string)myReader["FileVisualPath"];

                TableRow trow = new TableRow();
                TableCell tcel = new TableCell();
                TableCell tcel0 = new TableCell();
                // A non-empty template links to the sample file at the style's visual path;
                // otherwise the cell just asks for an attachment.
                if (tempID != "")
                {
                    tcel.Text = "<a href='DownLoad.aspx?destFileName=" + Server.UrlEncode(visualPath) + "'>附件示例:</a>";
                }
                else
                {
                    tcel.Text = "添加附件:";
                }

                tcel.HorizontalAlign = HorizontalAlign.Right;

                trow.Cells.Add(tcel);

                InputFile input = new InputFile();
                // Button2_Click and UploadFile look up the control by this ID with FindControl.
                input.ID = "fileSource";
                input.Style["width"] = "450px";
                input.Style["Class"] = "InputCss";
                tcel0.Controls.Add(input);
                tcel0.HorizontalAlign = HorizontalAlign.Left;
                trow.Cells.Add(tcel0);
                ht.Rows.Add(trow);

                tcel = null;
                trow = null;
            }
        }
        finally
        {
            // The reader is closed even if reading a column throws.
            if (myReader != null) myReader.Close();
        }
    }


    #endregion

    protected void btnSinature_Click(object sender, EventArgs e)
    {
        tab_Singnature.Visible = true;

 
    }

    //签收签名

    protected void cmdReturn_Click(object sender, EventArgs e)
    {
        Response.Redirect("MyWork.aspx?DocID=" + DocID + "&StyleID=" +StyleID); 
    }
    protected void btnSingnature_Click(object sender, EventArgs e)
    {
        tab_Singnature.Visible = true;
     
        // An empty or whitespace-only opinion stops the handler before anything is recorded.
        if (String.IsNullOrEmpty(TextBox1.Text.Trim()))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg",
                   "<script>alert('请填写签署意见！')</script>");
            return;
        }

        
        // PostilDocument receives these one-byte arrays when the signature or seal box is
        // unchecked.
        byte[] picBytes = new byte[1];
        byte[] sealBytes = new byte[1];
       
        //需要使用签名
        if (cbSignature.Checked)
        {
            dc.GetSignaturePic(userID);
            picBytes = dc.SingnaturePic;
        }

        //需要使用印章
        if (cbSeal.Checked)
        {
            // The seal comes from the dropdown selection, which Page_Load binds only when the user
            // has seals.
            int sealID = Convert.ToInt32(ddlSealName.SelectedItem.Value);
            dc.GetUnitsSealBySealIDRetVoid(sealID);
            sealBytes = dc.SealImg;
        }

        if (cbSel.Checked)
        {

            // Flag 1 is passed only when cbSel is checked, and that box is shown only to users
            // holding the AllowTerminate permission; both other branches pass 0.
            int i = dc.PostilDocument(userID, DocID, StepID,
                                    TextBox1.Text.ToString(), 1,picBytes, sealBytes);
            if (i > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert(文档已强制结束！')</script>");

            }
        }
        else
        {
            if (fromWhere == "delegate")
            {
                String remark;
                remark = TextBox1.Text.ToString() + "    委托给：" + realName;

                // For delegated work the record is written under the ID that GetDelegateName
                // returns for this flow and user, and the remark appends this user's name after
                // the opinion.
                int j = dc.GetDelegateName(Convert.ToInt32(flowIDAttach), userID);
                int i = dc.PostilDocument(j, DocID, StepID, remark, 0, picBytes, sealBytes);
                if (i > 0)

                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert(文档签收完毕！')</script>");
            }
            else
            {
                int i = dc.PostilDocument(userID, DocID, StepID, TextBox1.Text.ToString(), 0, picBytes, sealBytes);
                if (i > 0)

                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert(文档签收完毕！')</script>");
            }
        }
        // The redirect runs after every branch, including when PostilDocument returns 0 or less.
        Response.Redirect("FinishedWork.aspx");
    }
 
  
    protected void Button2_Click(object sender, EventArgs e)
    {
        //iRow:有多少行附件
        //DocID:文档Id

        if (iRow > 0)
        {
            // With existing attachments the new file is checked first, because the old attachments
            // are deleted before uploading.
            InputFile newFile = (InputFile)this.Page.FindControl("SingnatureDocument").FindControl("fileSource");
            // A missing control, an empty name or a script-type extension stops the handler here,
            // before any deletion.
            if (newFile == null || newFile.FileName == null || newFile.FileName.Trim() == "" || IsScriptFile(newFile.FileName))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg",
                    "<script>alert('请选择一个文件！')</script>");
                return;
            }
            //删除原里文件
            try
            {
                // Deletion comes before upload, and any exception from either is swallowed, so the
                // page reloads even if one of them fails.
                DelAttachFile(DocID);
                UploadFile(DocID);
            }
            catch
            {
            }
        }
        else
        {
            try
            {
                // Only exceptions that escape UploadFile reach this catch; those inside its own
                // try are logged there instead.
                UploadFile(DocID);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", 
                    "<script>alert('上传文件出错！')</script>"); 
                return;
            }
        }
        // Reloads this page with the same IDs so that the new attachment list is built.
        Response.Redirect("DocumentSingnature.aspx?DocID=" + DocID + "&StyleId=" + StyleID + "&StepID=" + StepID);
    }

    /// <summary>
    /// 删除对应文档所属的文件(附件)
    /// </summary>
    /// <param name="DocId">文档的编号</param>
    private void DelAttachFile(int DocID)
    {
        //查要删除的文件目录
        //查文件目录
        string filePath = dc.GetAttachFileVisualPath(DocID);
        // Paths of 23 characters or fewer are left alone, so neither the folder nor the attachment
        // rows are removed.
        if (filePath.Length > 23)
        {
            string filePath0 = this.Server.MapPath(".") + filePath;
            try
            {
                if (Directory.Exists(filePath0))
                {
                    // The whole folder is deleted recursively; if that throws, DeleteAttach below
                    // is skipped because both share one try.
                    Directory.Delete(filePath0, true);
                }

                //删除共用表中的附件(该文档的附件全部删除)
                dc.DeleteAttach(DocID);
            }
            catch { }
        }
    }

    /// <summary>
    /// 上传文件
    /// </summary>
    /// <param name="DocID"></param>
    private void UploadFile(int DocID)
    {
        //获取上传文件的文件名
        string s = "";
        HtmlForm frmF = (HtmlForm)this.Page.FindControl("SingnatureDocument"); //取得页面上的Form控件
        //1. 建立附件文件夹

        //如果文件夹不存在，则创建文件夹
        if (!Directory.Exists(this.Server.MapPath(".") + "\\AttachFiles"))
        {
            // This folder is created outside the try below, so a failure here propagates to the
            // caller.
            Directory.CreateDirectory(this.Server.MapPath(".") + "\\AttachFiles");
        }

        //2. 用NewUpload法将文件上传到先前在服务器端建立的暂存文件夹之中
        try
        {
            InputFile yourFile = (InputFile)frmF.FindControl("fileSource");

            if (yourFile.FileName != null)
            {
                //判断文件名是否有实际内容
                if (yourFile.FileName.Trim() != "")
                {
                    // Path.GetFileName drops any client-side folder part from the uploaded name.
                    s = Path.GetFileName(yourFile.FileName);  //取只有文件名的部分
                    if (IsScriptFile(s))
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg",
                        "<script>alert('不允许上传此类型文件！')</script>");
                        return;
                    }

                    //生成所属文档文件的目录
                    //生成用户的附件目录
                    if (!Directory.Exists(this.Server.MapPath(".") + "\\AttachFiles\\" + nickName))
                    {
                        Directory.CreateDirectory(this.Server.MapPath(".") + "\\AttachFiles\\" + nickName);
                    }

                    //生成一个临时随机数(以他为物理目录)
                    Random r = new Random();
                    // Each upload lands in its own folder under the user's login name, numbered
                    // from 0 to 99,999,999, so same-named files from separate uploads only meet
                    // when the number repeats.
                    int num = r.Next(100000000);
                    string tString = num.ToString();

                    if (!Directory.Exists(this.Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + tString))
                    {
                        Directory.CreateDirectory(this.Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + tString);
                    }

                    r = null;

                    // Overwrite only matters when the random folder already holds a file of the
                    // same name.
                    yourFile.MoveTo(Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + tString + "\\" + s, MoveToOptions.Overwrite);

                    //在文件附件表插入数据
                    DocAttachFile at = new DocAttachFile();
                    at.FileAttribute = 0;
                    at.FileSize = Convert.ToInt32(yourFile.ContentLength);
                    at.FileName = s;

                    at.FileAuthor = userID.ToString();
                    at.FileCatlog = "公文";
                    // The stored visual path ends in a backslash, and AddAttach relies on that
                    // when it joins the path with FileName for the download link.
                    at.FileVisualPath = "\\AttachFiles\\" + nickName + "\\" + tString + "\\";
                    at.FileAddedDate = DateTime.Now.ToString();
                    dc.AddAttach(DocID, at);
                    at = null;
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", 
                    "<script>alert('请选择一个文件！')</script>"); 
                    return;
                }
                yourFile = null;


            }
        }
        catch (Exception ex)
        {
            // Errors here are logged and not rethrown, so callers continue as if the upload had
            // succeeded.
            Error er = new Error();
            er.Log(ex.ToString());
        }
    }


    private bool IsScriptFile(string fileName)
    {
        // Trailing dots and spaces are trimmed and case is ignored, so "page.ASPX. " yields .aspx
        // and is rejected, while "report.doc" passes.
        string ext = Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLower();
        return Array.IndexOf(new string[] { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".axd", ".asa", ".cer", ".cdx", ".config", ".cshtml", ".vbhtml", ".svc", ".rem", ".soap", ".shtm", ".shtml", ".stm" }, ext) >= 0;
    }

    protected void cmdSend_Click(object sender, EventArgs e)
    {
        // Fixed flows go to the flow resend page with FlowID and FromWhere; free flows go to the
        // plain resend page with FlowID 0.
        if (flowIDAttach > 0)
        {
            Response.Redirect("DocumentFlowReSend.aspx?DocID=" + DocID + "&StyleID=" + StyleID + "&StepID=" + StepID + "&selBack=0&FlowID="+flowIDAttach+"&FromWhere="+fromWhere);
        }
        else
        {
            Response.Redirect("DocumentReSend.aspx?DocID=" + DocID + "&StyleID=" + StyleID + "&StepID=" + StepID + "&selBack=0&FlowID=" + flowIDAttach);
        }
    }
   
    protected void lbViewSeal_Command(object sender, CommandEventArgs e)
    {
        // Opens a popup that shows the image of the seal selected in the dropdown.
        int SealID = Convert.ToInt32(ddlSealName.SelectedItem.Value);
        ClientScript.RegisterStartupScript(this.GetType(), "showWindow",
                    "<script>window.open('DocumentShowSealPic.ashx?SealID=" + SealID + "','newWindow','height=200,width=400,status=no')</script>");
    }
}
