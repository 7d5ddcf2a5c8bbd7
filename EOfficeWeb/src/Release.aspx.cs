/*
 * Creates or edits a news item together with its file attachments. Page_Load fills the user data
 * and uses a permission check to decide whether the recipient picker is shown. It switches between
 * release mode and edit mode (sel=2), filling the form from the stored article on the first edit
 * request. Pending attachments live in the ArrayList under Session["upattlist"]. Uploads add to
 * it, deletions remove from it by list position, and the send and modify handlers copy each file
 * out of its temporary folder, record it against the article and clear the form. BindAttList
 * rebuilds the list box from that session list.
 */
using System;
using System.Threading;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;
public partial class News_Release : BasePage
{
    /// <summary>
    /// Recipient text kept across postbacks; the send, upload and delete handlers copy the posted
    /// txtSendTo value back into it.
    /// </summary>
    public string SendToRealName = "";
    public string SendToDeptName = "";

   
    protected TextBox tbTitle;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList ddlType;
    protected DropDownList ddlImportance;
    protected TextBox TextBox1;
    
    protected System.Web.UI.WebControls.TextBox txtArea;
   
    /// <summary>
    /// A fresh list is created per request and stored in Session only on the first request. The
    /// event handlers read the session list into locals of the same name instead.
    /// </summary>
    protected ArrayList upattlist = new ArrayList();
    protected SoldeBex.TALVADOR txtContent;
    protected Brettle.Web.NeatUpload.ProgressBar pbProgressBar;
    protected Brettle.Web.NeatUpload.InputFile FileAttach;
    protected Button btnUploadAttFile;
    protected CheckBox cbComment;
    protected Label lblSel;
    protected ListBox listUp;
    protected Button btnSend;
    protected Button btnModify;
    protected Button btnAttFileDel;
    protected System.Web.UI.HtmlControls.HtmlForm mRelease;
    protected TextBox TextBox4;
    protected TextBox TextBox6;
 /// <summary>
 /// Set from the ArticleID query value on every request in edit mode, so btnModify_Click can use it
 /// on postback.
 /// </summary>
 private int articleID;
    int userID;
    /// <summary>
    /// Either "hidden" or "visible", chosen by the permission check in Page_Load.
    /// </summary>
    protected string isVisible;
    string realName;
    string nickName;
    string units;
    EOffice.AccountsBLL.User g;
    EOffice.EOfficeBLL.News n;
   
    /// <summary>
    /// 1 when comments are allowed, 0 otherwise; set from cbComment just before saving.
    /// </summary>
    byte iscomment;
   

    protected void Page_Load(object sender, EventArgs e)
    {

        string upurl = "imgupload.aspx";
        // Writes a script function at the start of the response, on every request including
        // postbacks. It opens imgupload.aspx in a 410 by 120 window named upload.
        Response.Write("<script>function TALVADOR_OpenUpload(what){window.open(\""+upurl+"\",\"upload\",\"width=410,height=120,left=0,top=0,scrollbars=0,status=0,resizable=0\");}</script>");




        GetPartUserMes();
        userID = UserID;
        realName = RealName;
        units = Units;
        nickName = HttpContext.Current.User.Identity.Name;
        g = new EOffice.AccountsBLL.User();
        n = new EOffice.EOfficeBLL.News();

        if (!IsPostBack)
        {
            // The same ArrayList object is put in Session, so attachments added to upattlist later
            // in this request are seen by BindAttList.
            Session["upattlist"] = upattlist;
         
        }
        // Permission holds only when GetUserPermission returns the DisplayDep value itself. Any
        // other result hides the recipient picker and fixes the recipients to the user's units
        // followed by a comma.
        if (g.GetUserPermission(userID, (int)Enums.ReleaseToOthers.DisplayDep) != (int)Enums.ReleaseToOthers.DisplayDep)//不具有全厂范围新闻发布权限则显示前设定发送范围
        {
           isVisible = "hidden";
          
            this.SendToRealName = units + ",";
            
        }
        else
            isVisible = "visible";

        // Any sel value other than "2", including none, is release mode.
        if (Request.QueryString["sel"] != "2")
        {
            btnSend.Visible = true;
            btnModify.Visible = false;
        }
        else
        {
            btnSend.Visible = false;
            btnModify.Visible = true;
            // Convert.ToInt32 returns 0 for a missing ArticleID and throws on non-numeric text.
            this.articleID = Convert.ToInt32(Request.QueryString["ArticleID"]);
            // Fields are filled only on the first request, so edits posted back are not
            // overwritten by the stored values.
            if(!IsPostBack)
            {
                
                n.GetNewsDetails(articleID);
                this.tbTitle.Text = n.Title;  
                this.txtContent.Text = n.Content;
                this.SendToRealName = n.Units;
                // TextBox1 keeps the stored recipients, so btnModify_Click can fall back to them
                // when the picker is left blank.
                this.TextBox1.Text = n.Units;
                ddlType.SelectedValue = n.SType;
                ddlImportance.SelectedValue = n.Importance;
                if (n.IsComment == 1)
                    this.cbComment.Checked = true;
                else
                    this.cbComment.Checked = false;
                SqlDataReader reader = n.GetNewsAttachFile(articleID);
                try
                {
                    // Each stored attachment row becomes a NewsAttachFile in the session list, so
                    // the edit form starts with the article's existing files.
                    while (reader.Read())
                    {
                        EOffice.EOfficeBLL.NewsAttachFile att = new EOffice.EOfficeBLL.NewsAttachFile();
                        att.FileSize = (int)reader["FileSize"];
                        att.FileName = (string)reader["FileName"];
                        att.FileAuthor = (string)reader["FileAuthor"];
                        att.FileVisualPath = (string)reader["FileVisualPath"];
                        upattlist.Add(att);
                    }
                   
                    BindAttList();
                }
                finally
                {
                    reader.Close();
                }
            }
            
        }
    }
    /// <summary>
    /// 发布按钮
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {

        // This local shadows the field. If the session has lost the key, it is null and the
        // foreach below throws inside the try, which leads to the failure alert.
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        int articleID = 0;
        // Importance and type are taken as the items' display text.
        string Importance = ddlImportance.SelectedItem.Text;
        string SType=ddlType.SelectedItem.Text;
        // Needs a txtSendTo field in the posted form; without it ToString throws before any
        // validation.
        this.SendToRealName = Request.Form["txtSendTo"].ToString();
        if (tbTitle.Text.Trim() != "" && txtContent.Text.Trim() != "")
        {
            // Recipients gain a leading comma, e.g. "A,B," becomes ",A,B,". An empty value stops
            // the release before anything is written.
            string sendToRealName;
            if (SendToRealName != "")
                sendToRealName = "," +SendToRealName
                    
                    ;
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择发送范围！');</script>");
                return;
            }
            try
            {
                
                if (cbComment.Checked == true)
                    this.iscomment = 1;
                else
                    this.iscomment = 0;
                //插入新闻表。
                articleID = n.IssueNews(tbTitle.Text.Trim(), txtContent.Text, SType, sendToRealName, units, nickName, realName, Importance, iscomment);


                //插入附件并复制文件
                Random ran = new Random();
                int intRan = ran.Next(100000000);
                string fileid = intRan.ToString();
                string filepath = Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + fileid;
                Directory.CreateDirectory(filepath);

                foreach (EOffice.EOfficeBLL.NewsAttachFile att in upattlist)
                {
                    // A name already copied into this folder is not copied again. That attachment
                    // keeps its old path and is still recorded by AttSend.
                    if (!System.IO.File.Exists(filepath + "\\" + att.FileName))
                    {
                        // FileVisualPath begins with a backslash and is relative to this page's
                        // folder, so it is appended to MapPath(".").
                        System.IO.File.Copy(Server.MapPath(".") + "\\" + att.FileVisualPath, filepath + "\\" + att.FileName, true);
                        // Each copied attachment spends about two seconds in the two Sleep calls.
                        System.Threading.Thread.Sleep(1000);
                        // Removing the file name leaves the temporary folder, e.g.
                        // \AttachFiles\tmp\4821u1\ from \AttachFiles\tmp\4821u1\a.doc. Replace
                        // removes every occurrence of the name.
                        string tmppath = Server.MapPath(".") + "\\" + att.FileVisualPath.ToString().Replace(att.FileName, "");

                        // The folder and its contents are deleted only when the full path is
                        // longer than 40 characters, so a path of 40 characters or fewer is never
                        // removed.
                        if (tmppath.Length > 40)
                            System.IO.Directory.Delete(tmppath, true);
                        System.Threading.Thread.Sleep(1000);
                        // From here on the attachment points at its permanent copy, which is the
                        // path AttSend stores.
                        att.FileVisualPath = @"\AttachFiles\" + nickName + "\\" + fileid + "\\" + att.FileName;
                    }
                    // AttSend runs for every attachment, copied or not, with the id returned by
                    // IssueNews.
                    n.AttSend(articleID, att);
                }


                this.tbTitle.Text = "";
                this.txtContent.Text = "";
                this.listUp.Items.Clear();
                // A new empty list replaces the session list so the next release starts without
                // attachments.
                Session["upattlist"] = new ArrayList();
                Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('信息发布成功!!')</script>");
            }
            catch (Exception exc)
            {
                // Any exception after validation, including from copying, is logged through
                // Error.Log. Nothing written before the exception is undone here; only the alert
                // reports failure.
                Error err = new Error();
                err.Log(exc.ToString());
                Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('信息发布失败！');</script>");
            }
          
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('标题和内容不能为空!')</script>");
        }
    }
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // The same session list the upload and delete handlers maintain; in edit mode it starts
        // with the article's stored attachments.
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        // Like btnSend_Click, this needs a posted txtSendTo field, or ToString throws.
        string sendToDeptName = Request.Form["txtSendTo"].ToString();
        // A non-blank value gets a leading comma if it lacks one, matching the release format. A
        // blank value falls back to the stored recipients in TextBox1.
        if (sendToDeptName.Trim().Length > 0)
        {
            if (!sendToDeptName.StartsWith(","))
            {
                sendToDeptName = "," + sendToDeptName;
            }
        }
        else
        {
            sendToDeptName = TextBox1.Text.Trim();
        }
        if (tbTitle.Text.Trim() != "" && txtContent.Text.Trim() != "")
        {
            string title = tbTitle.Text.Trim();
            string content = txtContent.Text.Trim();
            // Type is sent as display text, while ddlImportance.Text yields the selected value.
            string stype = ddlType.Items[ddlType.SelectedIndex].Text;
            string importance = ddlImportance.Text;
           
            if (cbComment.Checked == true)
                this.iscomment = 1;
            else
                this.iscomment = 0;

            // A positive result counts as saved. Otherwise no file is touched and no message is
            // shown.
            if (n.UpdateNews(title, content, stype, sendToDeptName, importance, articleID, iscomment) > 0)
            {
                //删除相关附件
                n.DelAttachFile(articleID);
                // Stored attachment records were deleted just above, so every file in the session
                // list, old or new, is copied into a fresh random folder and recorded again.
                Random ran = new Random();
                int intRan = ran.Next(100000000);
                string fileid = intRan.ToString();
                string filepath = Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + fileid;
                Directory.CreateDirectory(filepath);

                foreach (EOffice.EOfficeBLL.NewsAttachFile att in upattlist)
                {
                    if (!System.IO.File.Exists(filepath + "\\" + att.FileName))
                    {
                        System.IO.File.Copy(Server.MapPath(".") + "\\" + att.FileVisualPath, filepath + "\\" + att.FileName, true);
                        System.Threading.Thread.Sleep(1000);
                        string tmppath = Server.MapPath(".") + "\\" + att.FileVisualPath.ToString().Replace(att.FileName, "");
                        System.Threading.Thread.Sleep(1000);
                        att.FileVisualPath = @"\AttachFiles\" + nickName + "\\" + fileid + "\\" + att.FileName;
                    }
                    // Uses the articleID that Page_Load parsed from the query string on this
                    // postback.
                    n.AttSend(this.articleID, att);
                }



                this.tbTitle.Text = "";
                this.txtContent.Text = "";

                // Switches the buttons back to release mode for this response only; Page_Load
                // reapplies edit mode from the query string on the next request.
                this.btnSend.Visible = true;
                this.btnModify.Visible = false;
                Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('信息修改成功!')</script>");
            }
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('标题和内容不能为空!')</script>");
        }
    }
    private void BindAttList()
    {
        // Items are rebuilt from the session list with 1-based positions as values, e.g. three
        // files get "1", "2", "3". btnAttFileDel_Click relies on item i matching session entry i.
        this.listUp.Items.Clear();
        int num = 0;
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        foreach (EOffice.EOfficeBLL.NewsAttachFile att in upattlist)
        {
            num += 1;
            this.listUp.Items.Add(new ListItem(att.FileName.ToString(), num.ToString()));
        }
    }
    #region 文件上传
    /// <summary>
    /// 上传附件交流区
    /// </summary>
    protected void btnUploadAttFile_Click(object sender, EventArgs e)
    {
        Random ran = new Random();
        int intRan = ran.Next(100000000);
        string ranstr = intRan.ToString();
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        string filename = "";
        try
        {
            // Creates AttachFiles\tmp on first use, then a folder for this upload named by a
            // random number followed by the nickname, e.g. tmp\4821u1.
            if (!System.IO.Directory.Exists(Server.MapPath(".") + "\\AttachFiles\\tmp"))
                System.IO.Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp");
            System.IO.Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp" + "\\" + ranstr + nickName);
            long filetotalsize = FileAttach.ContentLength;
            // A zero-length upload counts as no file. The alert is shown and the method returns,
            // leaving the folder created above empty.
            if (filetotalsize > 0)
            {
                // GetFileName drops any client-side directory part from the posted name.
                filename = System.IO.Path.GetFileName(this.FileAttach.FileName);
                EOffice.EOfficeBLL.NewsAttachFile attachFile = new EOffice.EOfficeBLL.NewsAttachFile();
                attachFile.FileSize = Convert.ToInt32(filetotalsize);
                attachFile.FileName = filename;
                attachFile.FileAuthor = realName;
                // Path relative to the page folder; the send and modify handlers later copy from
                // it.
                attachFile.FileVisualPath = @"\AttachFiles\tmp\" + ranstr + nickName + "\\" + filename;

                // Overwrite replaces a file of the same name in this folder.
                FileAttach.MoveTo(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + ranstr + nickName + "\\" + filename, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);
                upattlist.Add(attachFile);
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
                return;
            }

            // Storing the list back keeps Session current, and BindAttList then refreshes the list
            // box from it.
            Session["upattlist"] = upattlist;
            BindAttList();
            // Restores the recipients the user had chosen, so the picker keeps them after the
            // postback.
            this.SendToRealName = Request.Form["txtSendTo"].ToString();

        }
        catch (Exception exc1)
        {
            // Errors are only logged; the user gets no message.
            Error err = new Error();
            err.Log(exc1.ToString());
        }
    }
    #endregion
    #region 删除附件
    /// <summary>
    /// 删除工作交流区附件
    /// </summary>
    protected void btnAttFileDel_Click(object sender, EventArgs e)
    {
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        // Walks backwards so removing item i does not shift the indices still to be visited.
        for (int i = listUp.Items.Count - 1; i >= 0; i--)
        {
            if (listUp.Items[i].Selected == true)
            {
                listUp.Items.RemoveAt(i);
                // The same index is removed from the session list, which matches because
                // BindAttList built the items in list order. Files in the temporary folder stay on
                // disk.
                upattlist.RemoveAt(i);
            }
        }
        Session["upattlist"] = upattlist;
        // Restores the chosen recipients after the postback, as the upload handler does.
        this.SendToRealName = Request.Form["txtSendTo"].ToString();

    }
    #endregion
}
