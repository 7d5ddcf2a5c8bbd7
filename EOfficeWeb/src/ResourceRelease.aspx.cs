/*
 * Publishes a resource entry with optional attachments. On first load, Page_Load seeds an empty
 * attachment list in Session["upattlist"] and fills ddlClassName with class nodes: all of the
 * units' nodes for a department manager, otherwise a set filtered by user. Each upload goes to its
 * own temporary folder and is appended to the session list. BindAttList mirrors that list into
 * listUp by position, and btnAttFileDel_Click trims both. btnSend_Click validates the form,
 * inserts the entry, copies each listed file into a new folder under AttachFiles, records it with
 * AttSend, then clears the form and the session list.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Web.Profile;
using System.Web.SessionState;

using EOffice.Common;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Resource_ResourceRelease : EOffice.Web.BasePage, IRequiresSessionState
{
    string units;
    Resource r;
    int userID;
    string dept;
    string realName;
    string nickName;
    public string SendToUnits = "";
    public string SendToRealName = "";
    /// <summary>
    /// Starts empty on every request. The list that persists across postbacks is the one in
    /// Session["upattlist"], which each handler reads back into a local of the same name.
    /// </summary>
    protected ArrayList upattlist = new ArrayList();

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)(object)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        string strScript = "imgupload.aspx";
        // Written straight into the response, ahead of the page output. It defines
        // TALVADOR_OpenUpload, which opens imgupload.aspx in a fixed 410×120 popup window.
        Response.Write("<script>" + "function TALVADOR_OpenUpload(what){" + "window.open(\"" + strScript + "\",\"upload\",\"width=410,height=120,left=0,top=0,scrollbars=0,status=0,resizable=0\");}");
        Response.Write("</script>");

        r = new Resource();
        base.GetPartUserMes();
        units = Units;
        dept = Dept;
        userID = UserID;
        realName = RealName;
        nickName = Context.User.Identity.Name;
        base.IsDeptManager();

        if (!IsPostBack)
        {
            // Seeded only on first load, because a postback must keep the files added by earlier
            // uploads.
            Session["upattlist"] = upattlist;
            if (base.IsDeptManager())
            {
                ddlClassName.DataSource = r.GetAllTreeNode(units);
            }
            else
            {
                ddlClassName.DataSource = r.GetAllTreeNode(units, userID);
            }
            ddlClassName.DataTextField = "ClassName";
            ddlClassName.DataValueField = "ChildID";
            ddlClassName.DataBind();
        }
    }
    /// <summary>
    /// 发送按钮保存
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        int resourceAutoID = 0;
        string title = tbTitle.Text.Trim();
        int classChildID = int.Parse(ddlClassName.SelectedValue.ToString());
        // Length limits are checked before emptiness. Each failing check registers its own alert
        // and stops; content has no length limit.
        if (title.Length > 300)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('标题不能大于300字符!');</script>");
            return;
        }
        string summary = txtSummary.Text.Trim();
        if (summary.Length > 300)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('摘要不能大于300字符!');</script>");
            return;
        }
        string content = txtContent.Text.Trim();

        if (string.IsNullOrEmpty(title))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('标题不能为空!');</script>");
        }
        else
        {
            if (string.IsNullOrEmpty(summary))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('摘要不能为空!');</script>");
            }
            else
            {
                if (string.IsNullOrEmpty(content))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('内容不能为空!');</script>");
                }
                else
                {
                    string sendPriv = "";
                    if (cbAll.Checked)
                    {
                        sendPriv = "all";
                    }
                    else
                    {
                        sendPriv = Request.Form["txtSendToUnits"].ToString();
                        if (string.IsNullOrEmpty(sendPriv))
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('至少选择一个可以查询人员!');</script>");
                            return;
                        }
                        // sendPriv is a comma-delimited ID list, and the sender is added to it
                        // when the search finds no match. Example for user 5: posted "3,7," has no
                        // ",5," and becomes ",3,7,5,"; posted "3,5,7," already contains it and
                        // becomes ",3,5,7,".
                        if (!sendPriv.Contains("," + userID + ","))
                        {
                            sendPriv = "," + sendPriv + userID.ToString() + ",";
                        }
                        else
                        {
                            sendPriv = "," + sendPriv;
                        }
                    }
                    resourceAutoID = r.InsertResourceMes(title, summary, content, classChildID, units, sendPriv, realName, userID);//插入资源库表
                    // A random number below 100000000 names a new folder under AttachFiles\<login
                    // name>, so attachments from separate sends land in separate folders.
                    Random random = new Random();
                    int rd = random.Next(100000000);
                    string radNum = rd.ToString();
                    //附件服务器目录
                    string path = Server.MapPath(".") + "\\AttachFiles\\" + nickName + "\\" + radNum;
                    Directory.CreateDirectory(path);
                    foreach (ResourceAttachFile resourceAttachFile in upattlist)
                    {
                        //拷贝title附件到附件目录下
                        if (!File.Exists(path + "\\" + resourceAttachFile.FileName))
                        {
                            File.Copy(Server.MapPath(".") + "\\" + resourceAttachFile.FileVisualPath, path + "\\" + resourceAttachFile.FileName, true);
                            System.Threading.Thread.Sleep(1000);
                            // Stripping the file name from the temporary virtual path gives that
                            // upload's folder, which is then deleted recursively. Example:
                            // \AttachFiles\tmp\123name\a.doc becomes \AttachFiles\tmp\123name\.
                            string delPath = Server.MapPath(".") + "\\" + resourceAttachFile.FileVisualPath.ToString().Replace(resourceAttachFile.FileName, "");
                            if (delPath.Length>40)
                            {
                                Directory.Delete(delPath, true);
                            }
                            System.Threading.Thread.Sleep(1000);
                            resourceAttachFile.FileVisualPath = "\\AttachFiles\\" + nickName + "\\" + radNum + "\\" + resourceAttachFile.FileName;
                        }
                        r.AttSend(resourceAutoID, resourceAttachFile);
                    }

                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('保存成功!');</script>");
                    // Clearing the inputs and storing a new empty list in Session lets the next
                    // entry start from a blank form without a redirect.
                    txtContent.Text = "";
                    tbTitle.Text = "";
                    txtSummary.Text = "";
                    cbAll.Checked = false;
                    listUp.Items.Clear();
                    Session["upattlist"] = new ArrayList();

                }
            }
        }
    }
    /// <summary>
    /// 上传附件
    /// </summary>
    protected void btnUploadAttFile_Click(object sender, EventArgs e)
    {
        // Each upload gets its own folder under AttachFiles\tmp, named by a random number plus the
        // login name. Files with the same name from separate uploads then go to different folders
        // unless the random number repeats.
        Random random = new Random();
        int num = random.Next(100000000);
        string strNum = num.ToString();
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        string fName = "";
        try
        {
            if (!Directory.Exists(Server.MapPath(".") + "\\AttachFiles\\tmp"))
            {
                Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp");
            }
            Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + strNum + nickName);

            long fSize = FileAttach.ContentLength;
            if (fSize > 0)
            {
                fName = Path.GetFileName(FileAttach.FileName);
                // The record keeps the temporary virtual path; btnSend_Click later copies from
                // that path and then rewrites it.
                ResourceAttachFile resourceAttachFile = new ResourceAttachFile { FileSize = Convert.ToInt32(fSize), FileName = fName, FileAuthor = realName, FileVisualPath = "\\AttachFiles\\tmp\\" + strNum + nickName + "\\" + fName };
                FileAttach.MoveTo(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + strNum + nickName + "\\" + fName, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);
                upattlist.Add(resourceAttachFile);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
                return;
            }
            Session["upattlist"] = upattlist;
            BindAttList();
            // The posted recipient values are copied into the public fields during this postback.
            // Any exception in this block, including a missing form field, is only logged through
            // Error.Log.
            SendToRealName = Request.Form["txtSendTo"].ToString();
            SendToUnits = Request.Form["txtSendToUnits"].ToString();
        }
        catch (Exception error)
        {
            Error appError = new Error();
            appError.Log(error.ToString());
        }
    }

    private void BindAttList()
    {
        listUp.Items.Clear();
        int idx = 0;
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        foreach (ResourceAttachFile resourceAttachFile in upattlist)
        {
            // Item values are 1-based positions. Deletion relies on the ListBox index equalling
            // the ArrayList index, which holds because both are built in the same order.
            idx++; listUp.Items.Add(new ListItem(resourceAttachFile.FileName.ToString(), idx.ToString()));
        }
    }

    protected void btnAttFileDel_Click(object sender, EventArgs e)
    {
        ArrayList upattlist = (ArrayList)Session["upattlist"];
        // Walking from the end keeps the lower indexes valid while items are removed from both
        // collections in step. Example: with three files and items 0 and 2 selected, index 2 is
        // removed first, then index 0, leaving the middle file.
        for (int i = listUp.Items.Count - 1; i >= 0; i--)
        {
            if (listUp.Items[i].Selected)
            {
                listUp.Items.RemoveAt(i); upattlist.RemoveAt(i);
            }
        }
        Session["upattlist"] = upattlist;
        SendToRealName = Request.Form["txtSendTo"].ToString();
    }

}
