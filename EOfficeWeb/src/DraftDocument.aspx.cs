/*
 * Renders and saves a document draft form whose input fields come from a style template. Every
 * page load rebuilds a table of text boxes from the style's field rows, records their field names
 * in order in al and FieldNum, and fills the boxes from the stored draft when a DocID is given.
 * Saving checks the optional signature and seal passwords, builds an insert or update statement
 * from the recorded field names and the posted box values, stores any uploaded attachment under a
 * random folder, and transfers back to this page. The click handlers rely on Page_Load having
 * rebuilt the dynamic controls and the field list earlier in the same request.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EOffice.Web;
using Brettle.Web.NeatUpload;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;
using EOffice.Components;
using System.IO;



public partial class Document_DraftDocument : BasePage, IRequiresSessionState
{
    /// <summary>
    /// Field names in the order their text boxes were built; the insert and update statements pair
    /// al[i] with the box whose ID is "txt" + al[i], for i below FieldNum.
    /// </summary>
    ArrayList al = new ArrayList();//定义收集字段的数组
    private int StyleID;
    private int DocID;
    /// <summary>
    /// Set by Bangding: true when DocID &gt; 0, which makes cmdSave_Click update the existing row
    /// instead of inserting a new one.
    /// </summary>
    private bool bEditMode;
    /// <summary>
    /// Counts the fields built in Bangding; while it is still 0 it also marks the first field,
    /// which always gets a required validator.
    /// </summary>
    private int FieldNum = 0;
    private string nickName;
    private int userID;
    private string units;
    private User u;
    private Document dc;
    private DataTable dt;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        units = Units;
        nickName = Context.User.Identity.Name;
        u = new User();
        dc = new Document();

        // A missing query value defaults to 0, and a non-numeric value makes int.Parse throw; a
        // DocID of 0 means a new draft.
        StyleID = Request.QueryString["StyleID"] != null ? int.Parse(Request.QueryString["StyleID"]) : 0;
        DocID =  Request.QueryString["DocID"] != null ?  int.Parse(Request.QueryString["DocID"]) : 0;
        // Redirects away when DocID is not among the current user's drafts, filtering the draft
        // table with an expression such as "Doc_ID=12".
        if (DocID > 0 && dc.GetDraftList(userID).Tables[0].Select("Doc_ID=" + DocID).Length == 0)
            Response.Redirect("DraftList.aspx");//只能编辑自己的草稿
        // Runs on postbacks too, because the dynamic text boxes must exist again before the click
        // handlers read their posted values.
        Bangding(DocID);//数据绑定

        //签名
        dc.GetSignaturePic(userID);
        //显示签名图片
        if (dc.UserSetID > 0)
        {
            // Reached only when GetSignaturePic found signature settings (UserSetID > 0); the
            // signature checkbox and password box are shown only in that case.
            Image1.ImageUrl = "DocumentShowImge.ashx?UserID=" + userID ;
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

        //处理签章按钮及下拉框是否显示
        dt = DbTools.ConvertDataReaderToDataTable(dc.GetUserSealByUserID(userID));
        // The seal panel shows only when the user has at least one seal; the dropdown is bound
        // only on the first request, so a postback keeps the chosen seal instead of rebinding.
        int rowcont = dt.Rows.Count;
        if (rowcont > 0)
        {
            tbSeal.Visible = true;
            //载入按钮下拉列表 
            if (!IsPostBack)
            {
                // The seals are read a second time, as a DataSet, because the reader above was
                // only used to count rows.
                DataSet myds = dc.GetUserSealByUserIDRetDs(userID);
                ddlSealName.DataTextField = "SealName";
                ddlSealName.DataValueField = "SealID";
                ddlSealName.DataSource = myds;
                ddlSealName.DataBind();
            }
        }
        else
        {
            tbSeal.Visible = false;
        }
    }
    private void Bangding(int DocID)
    {
        // Send and delete work only on a saved draft; the delete-attachment button starts hidden
        // in both cases, and AddAttach shows it when attachments exist.
        if (DocID > 0)
        {
            cmdSend.Enabled = true;
            cmdDelete.Enabled = true;
            btnDelAttach.Visible = false;
            bEditMode = true;
        }
        else
        {
            cmdSend.Enabled = false;
            cmdDelete.Enabled = false;
            btnDelAttach.Visible = false;
            bEditMode = false;
        }

        // Clears the list so that it holds only the fields built in this pass.
        al.Clear();

        DataTable dt_Document = null;
        // The table is built in this order: heading row, one row per style field, existing
        // attachment rows, then the upload row.
        AddHeadlin();
        //设置样式模板
        SqlDataReader dr = dc.GetStyleDescription(StyleID);
        if (DocID > 0)
        {
            dt_Document = dc.GetDocumentInfo(DocID);
        }
        // Each reader row is one field: a Field_Name of "Title" produces a box with ID "txtTitle"
        // and adds "Title" to al.
        while (dr.Read())
        {
            TextBox txt = new TextBox();
            txt.ID = "txt" + dr["Field_Name"].ToString(); 
            al.Add(dr["Field_Name"].ToString());


            // Only the exact string "False" keeps a single line; any other value, including an
            // empty one, makes the box multiline.
            if (dr["MultiLine"].ToString() != "False")
            {
                txt.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            }
            txt.Height = Convert.ToInt32(dr["Height"]);
            txt.Width = Convert.ToInt32(dr["Width"]);
            txt.CssClass = "InputCss";
            if (DocID > 0)
            {
                // If the document record is missing, every box shows placeholder text; otherwise
                // each box reads the document column named after its field.
                if (dt_Document.Rows.Count > 0)
                {
                    txt.Text = dt_Document.Rows[0][(string)dr["Field_Name"]].ToString();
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

            TableRow tr = new TableRow();
            TableCell td1 = new TableCell();
            TableCell td2 = new TableCell();
            //例子
            System.Web.UI.WebControls.Literal ttip = new System.Web.UI.WebControls.Literal();
            ttip.Text = dr["Example"].ToString();
            td2.Controls.Add(txt);
    

            //判断是否必填写
            if (FieldNum == 0 || dr["judged"].ToString() == "True")
            {
                RequiredFieldValidator reqName = new RequiredFieldValidator();
                reqName.ControlToValidate = txt.ID;
                reqName.ErrorMessage = " (必须填写) ";
                reqName.Display = ValidatorDisplay.Dynamic;
                //设置峰会的那个验证控件的错误信息在客户端显示还是服务器端显示
                reqName.EnableClientScript = true;
                td2.Controls.Add(reqName);
            }
            td2.Controls.Add(ttip);
            
            
            
            // The label is aligned with the top of a multiline box and centred vertically beside a
            // single-line box.
            td1.Text = dr["Field_Description"] + ":";
            if (dr["MultiLine"].ToString() != "False")
                td1.VerticalAlign = VerticalAlign.Top;
            else
                td1.VerticalAlign = VerticalAlign.Middle;
            td1.HorizontalAlign = HorizontalAlign.Right;
            tr.Cells.Add(td1);
            tr.Cells.Add(td2);
            ht.Rows.Add(tr);
            ht.CellPadding = 2;
            td2 = null;
            td1 = null;
            tr = null;
            FieldNum++;
        }
        dr.Close();
        dr = null;
        // Existing attachments are listed only for a saved draft, while the upload row is added
        // whenever the style record is found.
        if (DocID > 0)
        {
            //添加附件名
            AddAttach(DocID);
        }
        this.AddAttachControl();//添加附件
    }
    /// <summary>
    /// Adds the title row, spanning three columns with a background image; it is called before the
    /// field rows so that it sits at the top.
    /// </summary>
    private void AddHeadlin()
    {
        TableRow tr = new TableRow();
        TableCell td = new TableCell();
        td.Text = "拟 稿 模 板";
        td.ColumnSpan = 3;
        td.Height = (Unit)28;
        tr.Cells.Add(td);
        tr.HorizontalAlign = HorizontalAlign.Center;
        td.Attributes["background"] = "../images/pageImages/treetopbg.jpg";
        ht.Rows.Add(tr);
        td = null;
        tr = null;
    }
    /// <summary>
    /// Lists each attachment as a DownLoad.aspx link whose path is URL-encoded and whose name is
    /// HTML-encoded, and shows the delete button when at least one attachment exists.
    /// </summary>
    private void AddAttach(int DocID)
    {
        DataTable dt=new DataTable();
        dt = DbTools.ConvertDataReaderToDataTable(dc.GetDocumentAttach(DocID));
        int rowcont=dt.Rows.Count;
        if (rowcont>0)
        {
           btnDelAttach.Visible=true;
            for(int i=0;i<rowcont;i++)
            {
                TableRow tr = new TableRow();
                TableCell td1 = new TableCell();
                TableCell td2 = new TableCell();
                td1.Text = "附件:";
                td1.HorizontalAlign=HorizontalAlign.Right;
                // For example, "\AttachFiles\<nick>\123\" + "a.doc" gives
                // "\AttachFiles\<nick>\123\a.doc", the same layout that UploadFile writes.
                String destFileName = dt.Rows[i]["FileVisualPath"].ToString() + dt.Rows[i]["FileName"].ToString();
                td2.Text = "<a href='DownLoad.aspx?destFileName=" + Server.UrlEncode(destFileName) + "'>" + Server.HtmlEncode(dt.Rows[i]["FileName"].ToString()) + "</a>";
                td2.HorizontalAlign=HorizontalAlign.Left;
                tr.Cells.Add(td1);
                tr.Cells.Add(td2);  
                tr.Height=22;
                tr.HorizontalAlign= HorizontalAlign.Center;
                ht.Rows.Add(tr);
            }
         }
        dt=null;
    }
    //添加附件选择框
    private void AddAttachControl()
    {        
        // Only the first style row is used; the finally block closes the reader even if one of the
        // string casts throws on a null column.
        SqlDataReader dr = dc.GetStyle(StyleID, units, "1");
        try
        {
            if (dr.Read())
            {
                String Template = (string)dr["Template"];
                String FileVisualPath = (string)dr["FileVisualPath"];
                TableRow tr = new TableRow();
                TableCell td1 = new TableCell();
                TableCell td2 = new TableCell();
             


                // A non-empty Template turns the label into a download link to the style's
                // FileVisualPath.
                if (Template != "")
                {
                    td1.Text = "<a href='DownLoad.aspx?destFileName=" + Server.UrlEncode(FileVisualPath) + "'>附件:</a>";
                }
                else
                {
                    td1.Text = "添加附件:";
                }

                td1.HorizontalAlign=HorizontalAlign.Right;
                tr.Cells.Add(td1);
                InputFile file = new InputFile();
                // cmdSave_Click and UploadFile find the upload control through the form by this
                // ID.
                file.ID = "fileSource";
                file.Style["width"] = "450px";
                file.Style["Class"] = "InputCss";
                td2.Controls.Add(file);  
                tr.Cells.Add(td2);
                ht.Rows.Add(tr);  
                td1 = null;
                tr = null;
            }
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }
    }
    /// <summary>
    /// Recursively deletes the draft's attachment directory under the page folder, then its
    /// attachment records, but only when the stored path is longer than 23 characters. Any
    /// exception is swallowed, so a failed directory delete also skips DeleteAttach.
    /// </summary>
    private void DelAttachFile(int DocID)
    {
        String destDir = dc.GetAttachFileVisualPath(DocID);
        if (destDir.Length > 23)
        {
             // The stored path begins with a backslash, so it is appended directly to the mapped
             // page folder.
             destDir = Server.MapPath(@".") + destDir;
            try
            {
                if (Directory.Exists(destDir))
                {
                    Directory.Delete(destDir, true);
                }
                dc.DeleteAttach(DocID);
            }
            catch
            {
            }
        }
    
    }
    
    protected void cmdReturn_Click(object sender, EventArgs e)
    {
        // Goes back to the draft list when an existing draft is open, and to the new-file page
        // otherwise.
        if (DocID > 0)
            Server.Transfer("DraftList.aspx");
        else
            Server.Transfer("NewFile.aspx");
    }
    protected void cmdDelete_Click(object sender, EventArgs e)
    {
        // Files are removed only when DeleteDraft returns a positive value; otherwise an alert
        // script is registered.
        if (dc.DeleteDraft(userID, DocID) > 0)
        {
            this.DelAttachFile(DocID);
            Response.Redirect("DraftList.aspx");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除草稿发生错误！');</script>");
        }
    }
    /// <summary>
    /// 保存公文草稿
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void cmdSave_Click(object sender, EventArgs e)
    {
        // The dynamic boxes live in the table inside the form "insertDocument", so lookups start
        // from that form.
        HtmlForm defineStyle = (HtmlForm)this.Page.FindControl("insertDocument");


        //文件上传
        InputFile FileSource = (InputFile)defineStyle.FindControl("fileSource");


        // Both image arrays start as one-byte arrays, so AddDocument always receives non-null
        // arrays when no signature or seal is chosen.
        byte[] b = new byte[1];
        byte[] DocSignaturePic = b;
        b = new byte[1];
        byte[] DocUserseal = b;

        
 

        if (cbSignature.Checked == true)//是否判断密码比较
        {
            // GetSignaturePic loads the image and the encrypted password onto dc; the trimmed
            // input is compared with the DES-decrypted password, and a mismatch alerts and returns
            // before anything is saved.
            dc.GetSignaturePic(userID);
            DocSignaturePic = dc.SingnaturePic;
            dc.GetSignaturePic(userID);
            string userpwd = Utility.DecryptDES(dc.UserSetPwd, Utility.DesKey);
            if (txtPrivatePwd.Text.Trim() != userpwd)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名密码错误！');</script>");

                return;
            }
        }
        if (cbSeal.Checked == true)
        {
            // The seal image comes from the seal record, while its password comes from the user's
            // assignment of that seal and is checked against txtPublicPwd.
            dc.GetUnitsSealBySealIDRetVoid(Convert.ToInt32(ddlSealName.SelectedItem.Value));
            DocUserseal = dc.SealImg;
            int SealID = Convert.ToInt32(ddlSealName.SelectedItem.Value);
            dc.GetUserSealRetVoid(SealID, userID);

            string userpwd = Utility.DecryptDES(dc.UserSealPwd, Utility.DesKey);
            if (txtPublicPwd.Text.Trim() != userpwd)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签章密码错误！');</script>");
                 return;
            }
        }
        String SQLString;
        // For a new draft, DocID takes the inserted ID; upload failures are swallowed, and the
        // transfer passes the new DocID so that the reloaded page opens in edit mode.
        if (bEditMode == false)
        {
            SQLString = this.GetStyleInsertData();
            DocID = dc.AddDocument(userID, Convert.ToInt32(StyleID), SQLString, DocSignaturePic, DocUserseal);
            try
            {
                if (FileSource.FileName.Trim() != "")
                {
                        this.UploadFile(DocID);
                }   
            }
            catch
            {

            }
            Server.Transfer("DraftDocument.aspx?DocID=" + DocID + "&StyleID=" + StyleID);
        }
        else
        {
            // A newly chosen file replaces the draft's attachments: the old directory and records
            // are deleted before the upload.
            SQLString = this.UpdateStyleData(DocID);
            dc.UpdateDocument(SQLString);
            try
            {
                if (FileSource.FileName.Trim() != "")
                {
                        this.DelAttachFile(DocID);//删除附件
                        this.UploadFile(DocID);//上传文件
                }
            }
            catch
            {

            }
            Server.Transfer("DraftDocument.aspx?DocID=" + DocID + "&StyleID=" + StyleID);
        }
    }
    
     /// <summary>
     /// Example: with al = ["Title","Body"] and texts "a'b" and "c", this returns insert into
     /// Document_StyleDetails (Title,Body) values ('a''b','c'); single quotes are doubled.
     /// </summary>
     private string GetStyleInsertData()
    {
        string lst_SQL = "";
        HtmlForm defineStyle = (HtmlForm)this.Page.FindControl("insertDocument");
        lst_SQL += "insert into Document_StyleDetails (";
        for (int i = 0; i < FieldNum; i++)
        {
            lst_SQL += al[i] + ",";
        }
        //最后一个“,”
        lst_SQL = lst_SQL.Substring(0, lst_SQL.Length - 1);
        lst_SQL += ") values (";


        //指定文本框[.文本框：specify lst_txtField] 
        //动态赋值[. dynamic specify lst_value]

        for (int i = 0; i < FieldNum; i++)
        {
            lst_SQL += "'" + ((TextBox)defineStyle.FindControl("txt" + al[i])).Text.Replace("'","''") + "',";
        }
        // Drops the trailing comma and closes the values list.
        lst_SQL = lst_SQL.Substring(0, lst_SQL.Length - 1) + ")";
        return lst_SQL;
    }
    /// <summary>
    /// Example: fields Title and Body with DocID 7 give update Document_StyleDetails set
    /// Title='a',Body='c' where Doc_ID = 7; with no fields it returns "Select 1", so UpdateDocument
    /// runs a query that changes nothing.
    /// </summary>
    private string UpdateStyleData(int DocID)
    {
        string lst_SQL = "";
        HtmlForm defineStyle = (HtmlForm)this.Page.FindControl("insertDocument");
        if (FieldNum > 0)
        {
            lst_SQL += "update Document_StyleDetails set ";
           //指定文本框[.文本框：specify lst_txtField] 
           //动态赋值[. dynamic specify lst_value]
            for (int i = 0; i < FieldNum; i++)
            {
                lst_SQL += al[i] + "='" + ((TextBox)defineStyle.FindControl("txt" + al[i] as string)).Text.Replace("'", "''") + "'";
                if (i != FieldNum - 1)
                    lst_SQL += ",";
            }
            lst_SQL += " where Doc_ID = " + DocID;
            return lst_SQL;
        }
        else
        {
            return "Select 1";
        }
    }
    /// <summary>
    /// Makes sure AttachFiles\&lt;nick&gt;\&lt;random number&gt; exists under the page folder,
    /// moves the upload there with overwrite, and records the attachment with the relative path;
    /// any exception is logged through Error.Log rather than thrown.
    /// </summary>
    private void UploadFile(int DocID)
    {
        String strFileName="";
        HtmlForm defineStyle = (HtmlForm)this.Page.FindControl("insertDocument");

        if(!Directory.Exists(Server.MapPath(@".") + "\\AttachFiles"))
        {
            Directory.CreateDirectory(Server.MapPath(@".") + "\\AttachFiles");
        }
     
        try
        {

            InputFile FileSource = (InputFile)defineStyle.FindControl("fileSource");

            

            if (FileSource.FileName != null)
            {
                if (FileSource.FileName.Trim() != "")
                {
                    // Path.GetFileName keeps only the file name, dropping any directory part the
                    // client sent.
                    strFileName = Path.GetFileName(FileSource.FileName);
                    if (!Directory.Exists(Server.MapPath(@".") + "\\AttachFiles\\" + nickName))
                    {
                        Directory.CreateDirectory(Server.MapPath(@".") + "\\AttachFiles\\" + nickName);
                    }

            
                    //在随机生成的目录下创 [.开始创建随机的目录]
                    Random random = new Random();
                    // Next(100000000) yields 0 through 99,999,999; a separate folder per upload
                    // keeps files with the same name apart.
                    int i = random.Next(100000000);
                    string SaveFolder = i.ToString();

                    if (!Directory.Exists(Server.MapPath(@".") + "\\AttachFiles\\" + nickName + "\\" + SaveFolder))
                    {
                        Directory.CreateDirectory(Server.MapPath(@".") + "\\AttachFiles\\" + nickName + "\\" + SaveFolder);
                    }
                   
                    random = null;

                    InputFile file1 = FileSource;
                    file1.MoveTo(Server.MapPath(@".") + "\\AttachFiles\\" + nickName + "\\" + SaveFolder + "\\" + strFileName, MoveToOptions.Overwrite);
                    
                    DocAttachFile attachfile = new DocAttachFile();
                    attachfile.FileAttribute = 0;
                    // The upload length is stored as an int in the attachment record.
                    attachfile.FileSize = Convert.ToInt32(FileSource.ContentLength);
                    attachfile.FileName = strFileName;//添加文件名
                    attachfile.FileAuthor = userID.ToString(); //文件上传者
                    attachfile.FileCatlog = "公文"; //文件类别
                    attachfile.FileVisualPath = "\\AttachFiles\\" + nickName + "\\" + SaveFolder +"\\";//存储路径
                    attachfile.FileAddedDate = System.DateTime.Now.ToString();//文件上载日期
                    dc.AddAttach(DocID, attachfile);    //添加附件记录
                    attachfile = null;
                }
                FileSource = null;
            }
        }
        catch (Exception ex)
        {
            Error et = new Error();
            et.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Transfers back to this page after deleting, so the rebuilt table no longer lists the removed
    /// attachments.
    /// </summary>
    protected void btnDelAttach_Click(object sender, EventArgs e)
    {
            this.DelAttachFile(DocID);//删除附件
        Server.Transfer("DraftDocument.aspx?DocID=" + DocID + "&StyleID=" + StyleID);
    }
    protected void cmdSend_Click(object sender, EventArgs e)
    {
        // A style with a FlowID above 0 goes to the flow send page with that FlowID; any other
        // style goes to the plain send page.
        int FlowID = dc.GetFlowIDAttachIDFromDocumentStyleList(StyleID);
        if (FlowID > 0)
        {
            Server.Transfer("DocumentFlowSend.aspx?DocID=" + DocID + "&StyleID=" + StyleID + "&FlowID=" + FlowID);
        }
        else
        {
            Server.Transfer("DocumentSend.aspx?DocID=" + DocID + "&StyleID=" + StyleID);
        }

    }
    protected void lbViewSeal_Command(object sender, CommandEventArgs e)
    {
        // Opens a small popup showing the image of the selected seal through the seal image
        // handler.
        int SealId = Convert.ToInt32(ddlSealName.SelectedItem.Value);

        this.ClientScript.RegisterStartupScript(this.GetType(), "showWindow", "<script>window.open('DocumentShowSealPic.ashx?SealID=" + SealId + "','newWindow','height=200,width=400,status=no')</script>");


    }



    /// <summary>
    /// Typed accessor over Context.Profile; the cast throws if the profile is of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// Returns the HttpApplication instance that is serving the current request.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
