/*
 * Serves a web file manager over the folder tree found at the application path plus the
 * HardDiskPath setting. Page_Load turns the Folder parameter into folderPath and falls back to
 * that root for paths outside it. It steers a visit to the personal or shared top folder into the
 * user's own subfolder, creating that subfolder when absent, and sets which toolbar tables the
 * user's permissions show. FillFoldersAndFilesTable then rebuilds the listing tables on every
 * request, giving each entry a checkbox that carries its virtual path. The click handlers run
 * after Page_Load and act on folderPath, the checked rows and the funcParam/funcExtraParam values;
 * most redirect back to the folder on success and otherwise show the error in StatusMessage.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using EOffice.AccountsBLL;
using EOffice.Web;
using EOffice.Common;

public partial class NetHardDisk_BrowseFiles : BasePage
{
    /// <summary>
    /// Extensions that get an icon named after the extension; the file loop uses this list to pick
    /// the image, and any other extension gets unknown.gif.
    /// </summary>
    private string[] extensions = new string[] {".arj", ".asa", ".asax", ".ascx", ".asmx", 
													".asp", ".aspx", ".au", ".avi", ".bat",
													".bmp", ".cab", ".chm", ".com", ".config", 
													".cs", ".css", ".disco", ".dll", ".doc",
													".exe", ".gif", ".hlp", ".htm", ".html", 
													".jpg", ".inc", ".ini", ".log", ".mdb", 
													".mid", ".midi", ".mov", ".mp3", ".mpg", 
													".mpeg", ".pdf", ".ppt", ".sys", ".txt", 
													".tif", ".vb", ".vbs", ".vsdisco", ".wav", 
													".wri", ".xls", ".xml", ".zip"};
    private string[] textExtensions = new string[] {".asa", ".asax", ".ascx", ".asmx", ".asp", 
														 ".aspx", ".bat", ".config", ".cs", ".css", 
														 ".disco", ".htm", ".html", ".inc", ".ini", 
														 ".log", ".sys", ".txt", ".vb", ".vbs", ".vsdisco", 
														 ".xls", ".xml"};

    /// <summary>
    /// 共享文件路径
    /// </summary>
    private string url = ConfigurationManager.AppSettings["HardDiskPath"];
    /// <summary>
    /// Virtual path of the folder being shown and acted on. Page_Load sets it before any click
    /// handler runs, and it may end with "/", which is why every path join below tests for that.
    /// </summary>
    private string folderPath;

    /// <summary>
    /// Virtual root of the shared tree (application path + HardDiskPath); paths taken from the
    /// request are checked against it through InSharedRoot.
    /// </summary>
    private string sStr;

    private int userID;
    /// <summary>
    /// Used only for GetUserPermission lookups; a right counts as granted when the call returns the
    /// same Enums.NetHd value it was asked about.
    /// </summary>
    private User g;
    /// <summary>
    /// Login name from the request identity; it names the user's subfolder under "/个人目录".
    /// </summary>
    private string nickName;
    /// <summary>
    /// The user's unit, copied from the base page; it names the unit's subfolder under "/共享目录".
    /// </summary>
    private string units;
    /// <summary>
    /// Load the Page and get the data from the file system.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        g = new User();
        // Runs before UserID and Units are read just below.
        base.GetPartUserMes();
        userID = this.UserID;
        units = this.Units;
        sStr = Request.ApplicationPath.ToString() + url; 
        // Links built by this page URL-encode the path with Server.UrlEncode; the value is null
        // when the parameter is absent.
        folderPath = Server.UrlDecode(Request.Params["Folder"]);
        // No folder, or "/", shows the top level; there is nothing to upload into there, so the
        // upload table is hidden.
        if (folderPath == null || folderPath == "/")
        {
            folderPath = sStr;
            tabUp.Visible = false;
        }
        else if (folderPath.Length < sStr.Length || !InSharedRoot(folderPath))
        {
            // A path shorter than the root, or one resolving outside it, is replaced by the root
            // rather than rejected, so the page simply shows the top level.
            folderPath = sStr;
            tabUp.Visible = false;
        }
        else
        {
            nickName = Context.User.Identity.Name;

            // Positions of the shared and personal segments in the path; IndexOf gives -1 when a
            // segment is absent.
            int noShare = folderPath.IndexOf("/共享目录");
            int yourShare = folderPath.IndexOf("/个人目录");

            // The current folder's subfolders, used below to see whether the user's or the unit's
            // folder already exists.
            DirectoryInfo myFoldersinfo = new DirectoryInfo(Server.MapPath(folderPath));
            DirectoryInfo[] folderlis = myFoldersinfo.GetDirectories();


            //个人目录
            #region MyRegion
            if (yourShare > 0)
            {
                // The tail from the segment onward equals "/个人目录" only when the request points at
                // the personal top folder itself, not at a folder inside it.
                string str = folderPath.Substring(yourShare, folderPath.Length - yourShare);
                if (str == "/个人目录")
                {
                    // Counts subfolders whose name matches the login name; any count above zero
                    // means the user's folder exists.
                    int t = 0;
                    foreach (DirectoryInfo dii in folderlis)
                    {
                        if (dii.Name == nickName)
                            t++;
                    }

                    if (t > 0)
                    {
                        // The up link adds Sel=1, so arriving here from the user's own folder
                        // would only re-enter it. Instead the page redirects with no Folder
                        // parameter, which lands on the top level.
                        if (Request.QueryString["Sel"] != "1")
                        {
                            // In the user's own folder the upload, delete and new-folder tables
                            // are shown without the permission lookups that the shared branch
                            // uses.
                            tabUp.Visible = true;
                            tabDel.Visible = true;
                            tabCreatFolder.Visible = true;
                            // The appended segment is HTML-encoded, so a login such as "a&b"
                            // becomes "/a&amp;b" in the path.
                            folderPath += HttpUtility.HtmlEncode("/" + nickName);
                        }
                        else
                        {
                            (Response).Redirect("BrowseFiles.aspx?Sel=1");
                        }
                    }
                    else
                    {
                        // On the first visit the user's folder is created; the trailing "/" is
                        // stripped just below.
                        folderPath += HttpUtility.HtmlEncode("/" + nickName + "/");
                        Directory.CreateDirectory(Server.MapPath(folderPath));
                    }
                }
                // Keeps folderPath without a trailing slash in the personal branch, so the up
                // link's LastIndexOf("/") removes the last real segment.
                if (folderPath.EndsWith("/"))
                {
                    folderPath = folderPath.Substring(0, folderPath.Length - 1);
                }
            }
            #endregion

            //共享目录中权限判断
            if(noShare > 0)
            {
                // Each toolbar table shows only when GetUserPermission echoes back the flag it was
                // asked about. These checks run for any path that contains the shared segment, at
                // any depth.
                if (g.GetUserPermission(userID, (int)Enums.NetHd.isDel) != (int)Enums.NetHd.isDel)
                {
                    //删除
                    tabDel.Visible = false; 

                }
                else
                {
                    tabDel.Visible = true; 
                }

                if (g.GetUserPermission(userID, (int)Enums.NetHd.isUpload) != (int)Enums.NetHd.isUpload)
                {

                    tabUp.Visible = false; 
                }else
                {
                    tabUp.Visible = true; 
                }

                if (g.GetUserPermission(userID, (int)Enums.NetHd.isCreatFolder) != (int)Enums.NetHd.isCreatFolder)
                {
                    //新建文件夹
                    tabCreatFolder.Visible = false; 

                }
                else
                {
                    tabCreatFolder.Visible = true; 
                }


                // Same auto-descend as the personal branch, keyed on the user's unit name instead
                // of the login name.
                string str = folderPath.Substring(noShare, folderPath.Length - noShare);
                if (str == "/共享目录")
                {
                    int t = 0;
                    foreach (DirectoryInfo dii in folderlis)
                    {
                        if (dii.Name == units)    //----判断是否有文件夹的名字为自己的单位----
                            t++;
                    }
                    //如果没相同的单位文件夹,创建一个
                    if (t > 0)   //-----文件夹已经存在-----
                    {
                        // Sel=1 again marks the up link, which sends the user to the top level
                        // instead of back into the unit folder.
                        if (Request.QueryString["Sel"] != "1")
                        {
                            folderPath = folderPath + "/" + units; //---返回文件夹全名----
                        }
                        else
                        {
                            (Response).Redirect("BrowseFiles.aspx?Sel=1");
                        }
                    }
                    else
                    {
                        // Creates the unit folder on first visit. Unlike the personal branch, the
                        // trailing "/" is kept here, which the EndsWith("/") checks in later path
                        // joins allow for.
                        folderPath += HttpUtility.HtmlEncode("/" + units + "/");
                        Directory.CreateDirectory(Server.MapPath(folderPath));
                    }
                }
            }
        }

        //显示目录用
        int tmp1 = folderPath.IndexOf("/FilesPath");

        // The label shows folderPath from its first "/FilesPath" onward. The path must contain
        // that segment, because Substring rejects the -1 that IndexOf returns on a miss.
        lblPath.Text = folderPath.Substring(tmp1, folderPath.Length - tmp1);

        // Runs on every request, postbacks included; the click handlers run after Page_Load and
        // read the rows built here.
        FillFoldersAndFilesTable();
    }

    /// <summary>
    /// 文件列表显示
    /// </summary>
    private void FillFoldersAndFilesTable()
    {
        DirectoryInfo directoryRoot;
        DirectoryInfo[] folders;
        FileInfo[] files;

        try
        {
            // Get the information on this directory and its subdirectories and files
            directoryRoot = new DirectoryInfo(Server.MapPath(folderPath));
            folders = directoryRoot.GetDirectories();
            files = directoryRoot.GetFiles();
        }
        catch (Exception ex)
        {
            // Encountered a problem checking the directory!  Usually this is
            // a permissions problem for which the ASPNET user doesn't have
            // access to the folder (and the administrator didn't give the
            // ASPNET user access to that folder).
            StatusMessage.Text = ex.Message;
            // On failure only the error is shown and no rows are built, so the click handlers find
            // nothing checked.
            StatusMessage.Visible = true;
            return;
        }

        Style folderStyle = new Style();
        folderStyle.CssClass = FolderStyle.Text;
        Style fileStyle = new Style();
        fileStyle.CssClass = FileStyle.Text;
        Style linkStyle = new Style();
        linkStyle.CssClass = "GridLink";

        //如果存在共享文件顶层
        if (folderPath == Request.ApplicationPath.ToString() + url)
        {
            // At the top level only the folder list (tabFolder) is shown, with no checkboxes or
            // operations; each entry links one level down.
            tabOperator.Visible = false;
            FoldersAndFiles.Visible = false;
            tabFolder.Visible = true;
            tabSel.Visible = true;
            foreach (DirectoryInfo di in folders)
            {
                // Create arow that contains info about the folder
                TableRow folderRow = new TableRow();

                // Add the Folder name cell
                TableCell nameCell = new TableCell();
                HyperLink nameLink = new HyperLink();
                nameLink.Text = di.Name;
                // Joins with or without a separator because folderPath may already end in "/".
                string sPath = folderPath;
                if (sPath.EndsWith("/"))
                    sPath += di.Name;
                else
                    sPath = sPath + "/" + di.Name;
                // URL-encoded here and decoded again by Server.UrlDecode in Page_Load.
                nameLink.NavigateUrl = "BrowseFiles.aspx?Folder=" + Server.UrlEncode(sPath);
                nameLink.ApplyStyle(linkStyle);
                nameCell.Controls.Add(nameLink);

                // Add the Folder Type cell
                TableCell typeCell = new TableCell();
                System.Web.UI.WebControls.Image folderImage = new System.Web.UI.WebControls.Image();
                folderImage.ImageUrl = "./Images/ClosedFolder.gif";
                typeCell.Controls.Add(folderImage);
                typeCell.HorizontalAlign = HorizontalAlign.Right;


                // Add the Created Date cell
                TableCell createdCell = new TableCell();
                createdCell.Text = string.Format("{0:MM/dd/yy hh:mm tt}", di.CreationTime);

                // Add cells to the row
                folderRow.Cells.Add(typeCell);
                folderRow.Cells.Add(nameCell);
                folderRow.Cells.Add(createdCell);

                folderRow.ApplyStyle(folderStyle);

                // Add the row to the table
                tabFolder.Rows.Add(folderRow);
            }
        }
        //浏览各文件夹页面
        else if (folderPath != Request.ApplicationPath.ToString() + url)
        {

            // Any other folder gets the full table: an up row, then folders, then files, each row
            // seven cells wide.
            FoldersAndFiles.Visible = true;
            tabFolder.Visible = false;
            tabSel.Visible = false;

            // Add a one-level high directory navigational up link
            TableRow folderRow = new TableRow();

            TableCell typeCell = new TableCell();
            TableCell nameCell = new TableCell();
            HyperLink nameLink = new HyperLink();

            System.Web.UI.WebControls.Image folderImage = new System.Web.UI.WebControls.Image();
            folderImage.ImageUrl = "./Images/ParentFolder.gif";
            typeCell.Controls.Add(folderImage);
            typeCell.HorizontalAlign = HorizontalAlign.Right;


            nameLink.Text = " 向上一级 ";
            // Drops the last segment, so ".../个人目录/bob" becomes ".../个人目录"; an empty result (no
            // earlier "/") falls back to the root.
            int lastPos = folderPath.LastIndexOf("/");
            string tmpPath = folderPath.Substring(0, lastPos);
            if (tmpPath.Length == 0)
            {
                tmpPath = Request.ApplicationPath.ToString() + url;
            }
            // Sel=1 tells Page_Load not to auto-descend again into the user's or the unit's
            // folder.
            nameLink.NavigateUrl = "BrowseFiles.aspx?Sel=1&Folder=" + Server.UrlEncode(tmpPath); //返回上级目录
            nameLink.ApplyStyle(linkStyle);
            nameCell.Controls.Add(nameLink);

            folderRow.Cells.Add(typeCell);
            folderRow.Cells.Add(nameCell);

            // Five empty cells pad the up row to seven. Its first cell holds only the image, so
            // the delete and copy handlers, which need exactly two controls there, skip this row.
            folderRow.Cells.Add(new TableCell());
            folderRow.Cells.Add(new TableCell());
            folderRow.Cells.Add(new TableCell());
            folderRow.Cells.Add(new TableCell());
            folderRow.Cells.Add(new TableCell());

            folderRow.ApplyStyle(folderStyle);

            FoldersAndFiles.Rows.Add(folderRow);


            // Add a row for each folder
            foreach (DirectoryInfo di in folders)
            {
                // Create arow that contains info about the folder
                folderRow = new TableRow();

                // Add the Folder name cell
                nameCell = new TableCell();
                nameLink = new HyperLink();
                typeCell = new TableCell();
                CheckBox isSelected = new CheckBox();
                folderImage = new System.Web.UI.WebControls.Image();

                TableCell sizeCell = new TableCell();
                TableCell tablecell = new TableCell();
                HyperLink renameLink = new HyperLink();

                TableCell modifiedCell = new TableCell();
                TableCell attribsCell = new TableCell();
                Label attribsLabel = new Label();
                HyperLink attribsAlter = new HyperLink();

                nameLink.Text = di.Name;
                string sPath = folderPath;
                if (sPath.EndsWith("/"))
                {
                    sPath += di.Name;
                }
                else
                {
                    sPath = sPath + "/" + di.Name;
                }
                nameLink.NavigateUrl = "BrowseFiles.aspx?Folder=" + Server.UrlEncode(sPath);

                nameLink.ApplyStyle(linkStyle);
                nameCell.Controls.Add(nameLink);

                // For every listed folder, the size is summed recursively over its whole subtree
                // on each request.
                sizeCell.Text = FormatSize(GetDirectorySize(di.FullName)) + "&nbsp;&nbsp;";
                sizeCell.HorizontalAlign = HorizontalAlign.Right;

                // Add the Date Modified cell
                modifiedCell.Text = string.Format("{0:MM/dd/yy hh:mm tt}", di.LastWriteTime);

                // Path and IsFile are stored as attributes on the checkbox; Delete_Click and
                // CopyMove_Click read them back to know what to act on.
                isSelected.Attributes["Path"] = sPath;
                isSelected.Attributes["IsFile"] = "false";

                // Checkbox first, image second: the handlers cast Controls[0] to CheckBox after
                // checking that the count is two.
                typeCell.Controls.Add(isSelected);

                folderImage.ImageUrl = "./Images/ClosedFolder.gif";
                typeCell.Controls.Add(folderImage);
                typeCell.HorizontalAlign = HorizontalAlign.Right;


                // The icon always shows, but it only gets a link when the user has the rename
                // right.
                renameLink.Text = "<img src=\"./Images/Rename.gif\" border=\"0\" height=\"16\" width=\"16\" Alt=\"重命名\">";
                if (g.GetUserPermission(userID, (int)Enums.NetHd.isRename) == (int)Enums.NetHd.isRename)
                {
                    // A "D" prefix marks a directory for Rename_Click, which strips the first
                    // character. JsArg escapes the path for the single-quoted script literal.
                    renameLink.NavigateUrl = "javascript:Rename('D" + JsArg(sPath) + "');";
                }
                tablecell.Controls.Add(renameLink);

                // Add the Attributes cell
                attribsLabel.Text = GetAttributesDescription(di.Attributes);
                attribsLabel.Font.Name = "Courier";
                attribsAlter.Text = "<img src=\"./Images/Edit.gif\" border=\"0\" height=\"16\" width=\"16\" Alt=\"属性编辑\">";
                attribsAlter.NavigateUrl = "javascript:SetAttributes('" + JsArg(sPath) + "');";
                attribsCell.Controls.Add(attribsLabel);
                attribsCell.Controls.Add(attribsAlter);

                // Add cells to the row
                folderRow.Cells.Add(typeCell);
                // Cell order is relied on: cell 0 holds the checkbox, and cell 1 holds the name
                // link, whose Text CopyMove_Click uses as the target name.
                folderRow.Cells.Add(nameCell);
                // Folders have no download link, so the third cell stays empty and the columns
                // line up with the file rows.
                folderRow.Cells.Add(new TableCell());
                folderRow.Cells.Add(tablecell);
                folderRow.Cells.Add(attribsCell);
                folderRow.Cells.Add(sizeCell);
                folderRow.Cells.Add(modifiedCell);



                // Apply the CSS style for the file and add the new row to the table
                folderRow.ApplyStyle(folderStyle);
                FoldersAndFiles.Rows.Add(folderRow);
            }

            // Add a row for each file
            foreach (FileInfo fi in files)
            {
                // Create arow that contains info about the file
                TableRow fileRow = new TableRow();



                // Add the file name cell
                nameCell = new TableCell();
                nameLink = new HyperLink();


                // Add the File Type cell
                typeCell = new TableCell();
                CheckBox isSelected = new CheckBox();
                System.Web.UI.WebControls.Image fileImage = new System.Web.UI.WebControls.Image();


                // Add the View cell
                TableCell viewCell = new TableCell();
                HyperLink viewLink = new HyperLink();

                // Add the Size cell
                TableCell sizeCell = new TableCell();

                // Add the Date Modified cell
                TableCell createdCell = new TableCell();

                // Add the Edit cell
                TableCell editCell = new TableCell();
                HyperLink renameLink = new HyperLink();

                // Add the Attributes cell
                TableCell attribsCell = new TableCell();
                Label attribsLabel = new Label();
                HyperLink attribsAlter = new HyperLink();


                nameLink.Text = fi.Name;
                string sPath = folderPath;
                if (sPath.EndsWith("/"))
                {
                    sPath += fi.Name;
                }
                else
                {
                    sPath = sPath + "/" + fi.Name;
                }

                nameLink.ApplyStyle(linkStyle);
                nameCell.Controls.Add(nameLink);

                viewLink.Text = "<img src=\"./Images/Download.gif\" border=\"0\" height=\"16\" width=\"16\" Alt=\"文件下载\">";
                // Download.aspx checks again that the path lies inside the shared root before
                // sending the file.
                viewLink.NavigateUrl = "Download.aspx?File=" + Server.UrlEncode(sPath);
                viewCell.Controls.Add(viewLink);

                // Add the File Size cell
                sizeCell.Text = FormatSize(fi.Length) + "&nbsp;&nbsp;";
                sizeCell.HorizontalAlign = HorizontalAlign.Right;

                // Add the Date Modified cell
                createdCell.Text = string.Format("{0:MM/dd/yy hh:mm tt}", fi.LastWriteTime);

                // Add the Edit cell
                renameLink.Text = "<img src=\"./Images/Rename.gif\" border=\"0\" height=\"16\" width=\"16\" Alt=\"重命名\">";
                if (g.GetUserPermission(userID, (int)Enums.NetHd.isRename) == (int)Enums.NetHd.isRename)
                {
                    // An "F" prefix marks a file for Rename_Click.
                    renameLink.NavigateUrl = "javascript:Rename('F" + JsArg(sPath) + "');";
                }
                editCell.Controls.Add(renameLink);


                int i = Array.IndexOf(textExtensions, fi.Extension.ToLower());
                // The lookup uses the lower-cased extension. A hit picks the icon named after it,
                // so ".pdf" gives "./Images/pdf.gif"; files with an unlisted extension, or none,
                // get unknown.gif.
                i = Array.IndexOf(extensions, fi.Extension.ToLower());
                if (i > -1)
                    fileImage.ImageUrl = "./Images/" + fi.Extension.Substring(1) + ".gif";
                else
                    fileImage.ImageUrl = "./Images/unknown.gif";

                isSelected.Attributes["Path"] = sPath;
                isSelected.Attributes["IsFile"] = "true";

                typeCell.Controls.Add(isSelected);
                typeCell.Controls.Add(fileImage);
                typeCell.HorizontalAlign = HorizontalAlign.Right;


                // Add the Attributes cell
                attribsLabel.Text = GetAttributesDescription(fi.Attributes);
                attribsLabel.Font.Name = "Courier";
                attribsAlter.Text = "<img src=\"./Images/Edit.gif\" border=\"0\" height=\"16\" width=\"16\" Alt=\"属性编辑\">";

                attribsAlter.NavigateUrl = "javascript:SetAttributes('" + JsArg(sPath) + "');";
                attribsCell.Controls.Add(attribsLabel);
                attribsCell.Controls.Add(attribsAlter);

                // Add cells to the row
                fileRow.Cells.Add(typeCell);
                fileRow.Cells.Add(nameCell);
                fileRow.Cells.Add(viewCell);
                fileRow.Cells.Add(editCell);
                fileRow.Cells.Add(attribsCell);
                fileRow.Cells.Add(sizeCell);
                fileRow.Cells.Add(createdCell);


                // Apply the CSS style for the file and add the new row to the table
                fileRow.ApplyStyle(fileStyle);
                FoldersAndFiles.Rows.Add(fileRow);
            }
        }





    }

    /// <summary>
    /// 上传文件
    /// </summary>
    protected void Upload_Click(object sender, EventArgs e)
    {
        // Only work on the file if it has 1+ bytes of data.
        if (UploadedFile.ContentLength > 0)
        {
            try
            {
                // The target is the folder Page_Load resolved, not a posted value.
                string sPath = Server.MapPath(folderPath);
                string sFile = UploadedFile.FileName;
                // Keeps only the file name and drops any client-side directory part, so
                // "C:\docs\a.txt" gives "a.txt".
                string sFileName = Path.GetFileName(sFile);
                string strPath = Path.Combine(sPath, sFileName);

                // Overwrites any existing file of the same name.
                UploadedFile.MoveTo(strPath, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);


                // The redirect replaces the postback with a GET of the same folder, so a refresh
                // reloads the listing instead of posting the upload again.
                Response.Redirect("BrowseFiles.aspx?Folder=" + Server.UrlEncode(folderPath));
            }
            catch (Exception ex)
            {
                StatusMessage.Text = ex.Message;
                StatusMessage.Visible = true;
            }
        }
        else
        {
            StatusMessage.Text = "文件不能为空！";
            StatusMessage.Visible = true;
        }
    }

    /// <summary>
    /// 删除文件和目录
    /// </summary>
    protected void Delete_Click(object sender, EventArgs e)
    {
        // Stays true only if every checked entry was removed. One failure keeps the page up with
        // the last error shown instead of redirecting.
        bool tag = true;
        foreach (TableRow tr in FoldersAndFiles.Rows)
        {
            // Only entry rows have two controls in the first cell. The up row has just its image,
            // and top-level folder rows live in tabFolder, not in this table.
            if (tr.Cells[0].Controls.Count == 2)
            {
                CheckBox cb = (CheckBox)tr.Cells[0].Controls[0];
                if (cb.Checked)
                {
                    try
                    {
                        // The virtual path from the checkbox attribute is mapped to disk;
                        // directories are deleted together with their contents.
                        string sPath = Server.MapPath(cb.Attributes["Path"].ToString());
                        if (Convert.ToBoolean(cb.Attributes["IsFile"]))
                            File.Delete(sPath);
                        else
                            Directory.Delete(sPath, true);

                    }
                    catch (Exception ex)
                    {
                        StatusMessage.Text = ex.Message;
                        StatusMessage.Visible = true;
                        tag = false;
                    }
                }
            }
        }

        if (tag) Response.Redirect("BrowseFiles.aspx?Folder=" + Server.UrlEncode(folderPath));
    }

    /// <summary>
    /// 复制或移动文件和目录
    /// </summary>
    protected void CopyMove_Click(object sender, EventArgs e)
    {
        bool tag = true;
        // funcParam holds the target folder; funcExtraParam is "move" for a move, and any other
        // value copies.
        string targetPath = funcParam.Value;
        string extraParam = funcExtraParam.Value;

        // A relative target is resolved against the current folder, so "sub" from ".../共享目录/U"
        // gives ".../共享目录/U/sub".
        if (!targetPath.StartsWith("/"))
        {
            if (folderPath.EndsWith("/"))
                targetPath = folderPath + targetPath;
            else
                targetPath = folderPath + "/" + targetPath;
        }
        // The target must resolve inside the shared root; otherwise nothing is copied or moved.
        if (!InSharedRoot(targetPath))
        {
            StatusMessage.Text = "目标路径无效！";
            StatusMessage.Visible = true;
            return;
        }
        targetPath = Server.MapPath(targetPath);

        foreach (TableRow tr in FoldersAndFiles.Rows)
        {
            if (tr.Cells[0].Controls.Count == 2)
            {
                CheckBox cb = (CheckBox)tr.Cells[0].Controls[0];
                if (cb.Checked)
                {
                    // Each entry keeps its name under the target; the name comes from the link
                    // text in cell 1.
                    string toPath = Path.Combine(targetPath, ((HyperLink)tr.Cells[1].Controls[0]).Text);
                    string fromPath = Server.MapPath(cb.Attributes["Path"].ToString());

                    try
                    {
                        if (Convert.ToBoolean(cb.Attributes["IsFile"]))
                        {
                            // File copies overwrite, while File.Move throws if the target exists;
                            // the error is then shown and the redirect is skipped.
                            if (extraParam == "move")
                                File.Move(fromPath, toPath);
                            else
                                File.Copy(fromPath, toPath, true);
                        }
                        else
                        {
                            // Directory.Move needs the target to be absent, whereas CopyDirectory
                            // merges into an existing folder and overwrites its files.
                            if (extraParam == "move")
                                Directory.Move(fromPath, toPath);
                            else
                                CopyDirectory(fromPath, toPath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        StatusMessage.Text = ex.Message;
                        StatusMessage.Visible = true;
                        tag = false;
                    }
                }
            }
        }

        if (tag) Response.Redirect("BrowseFiles.aspx?Folder=" + Server.UrlEncode(folderPath));
    }

    /// <summary>
    /// 创建文件夹
    /// </summary>
    protected void CreateDir_Click(object sender, EventArgs e)
    {
        // The name from funcParam is appended to the current folder. CreateDirectory also creates
        // any missing intermediate folders and does nothing if the folder already exists.
        string sPath = folderPath;

        if (sPath.EndsWith("/"))
            sPath += funcParam.Value;
        else
            sPath = sPath + "/" + funcParam.Value;

        try
        {
            Directory.CreateDirectory(Server.MapPath(sPath));

            Response.Redirect("BrowseFiles.aspx?Folder=" + Server.UrlEncode(folderPath));
        }
        catch (Exception ex)
        {
            StatusMessage.Text = ex.Message;
            StatusMessage.Visible = true;
        }

    }

    /// <summary>
    /// 创建文本文件
    /// </summary>
    protected void CreateFile_Click(object sender, EventArgs e)
    {
        // Nothing is written here: a new name redirects to EditFile.aspx with CreateFile=true, and
        // an existing one only shows a message.
        string sPath = folderPath;

        if (sPath.EndsWith("/"))
            sPath += funcParam.Value;
        else
            sPath = sPath + "/" + funcParam.Value;

        if (File.Exists(Server.MapPath(sPath)))
        {
            StatusMessage.Text = "文件已经存在，请点击图标编辑内容！";
            StatusMessage.Visible = true;
        }
        else
            Response.Redirect("EditFile.aspx?File=" + Server.UrlEncode(sPath) + "&CreateFile=true");
    }

    /// <summary>
    /// 重命名文件和目录
    /// </summary>
    protected void Rename_Click(object sender, EventArgs e)
    {
        // funcParam is a kind letter followed by the virtual path, as built by the rename links;
        // "F" means a file, and anything else a directory.
        bool isFile = funcParam.Value.StartsWith("F");
        // Rejected unless the user has the rename right, the path lies in the shared root, and the
        // new name is valid. The name must have no invalid file-name characters, which include the
        // path separators, so it cannot leave the parent folder. It also cannot be empty or made
        // only of dots, such as "." or "..".
        if (g.GetUserPermission(userID, (int)Enums.NetHd.isRename) != (int)Enums.NetHd.isRename || !InSharedRoot(funcParam.Value.Substring(1))
            || funcExtraParam.Value.IndexOfAny(Path.GetInvalidFileNameChars()) > -1 || funcExtraParam.Value.Trim('.').Length == 0)
        {
            StatusMessage.Text = "操作无效！";
            StatusMessage.Visible = true;
            return;
        }
        string sPath = Server.MapPath(funcParam.Value.Substring(1));
        try
        {
            if (isFile)
            {
                FileInfo fi = new FileInfo(sPath);
                // The new name goes into the same parent folder, so this renames in place rather
                // than moving elsewhere.
                string tmpPath = Path.Combine(fi.Directory.FullName, funcExtraParam.Value);

                fi.MoveTo(tmpPath);
            }
            else
            {
                DirectoryInfo di = new DirectoryInfo(sPath);
                string tmpPath = Path.Combine(di.Parent.FullName, funcExtraParam.Value);

                di.MoveTo(tmpPath);
            }

            Response.Redirect("BrowseFiles.aspx?Folder=" + Server.UrlEncode(folderPath));
        }
        catch (Exception ex)
        {
            StatusMessage.Text = ex.Message;
            StatusMessage.Visible = true;
        }
    }

    /// <summary>
    /// 改变文件的属性
    /// </summary>
    protected void SetAttributes_Click(object sender, EventArgs e)
    {

        // funcParam is the bare virtual path, as built by the SetAttributes links.
        if (!InSharedRoot(funcParam.Value))
        {
            StatusMessage.Text = "操作无效！";
            StatusMessage.Visible = true;
            return;
        }
        string sPath = Server.MapPath(funcParam.Value);
        // The letters A (archive), R (read-only), H (hidden) and S (system) turn flags on, in any
        // case and in any position; other characters are ignored, so "rh" gives ReadOnly|Hidden on
        // top of Normal. The result replaces all existing attributes, so flags not listed are
        // cleared.
        string sTemp = funcExtraParam.Value.ToUpper();
        FileAttributes fa = FileAttributes.Normal;
        if (sTemp.IndexOf("A") > -1)
            fa |= FileAttributes.Archive;
        if (sTemp.IndexOf("R") > -1)
            fa |= FileAttributes.ReadOnly;
        if (sTemp.IndexOf("H") > -1)
            fa |= FileAttributes.Hidden;
        if (sTemp.IndexOf("S") > -1)
            fa |= FileAttributes.System;

        try
        {
            File.SetAttributes(sPath, fa);
            Response.Redirect("BrowseFiles.aspx?Folder=" + Server.UrlEncode(folderPath));
        }
        catch (Exception ex)
        {
            StatusMessage.Text = ex.Message;
            StatusMessage.Visible = true;
        }
    }

    /// <summary>
    /// 将文件属性的数字标志转换为简单字母表示形式
    /// </summary>
    protected string GetAttributesDescription(FileAttributes attribs)
    {
        // Four fixed positions in A, R, H, S order, each holding a letter or &nbsp;, so the
        // Courier labels line up; for example, Archive|Hidden gives "A&nbsp;H&nbsp;".
        string strAttribs = "";

        if ((attribs & FileAttributes.Archive) == FileAttributes.Archive)
            strAttribs += "A";
        else
            strAttribs += "&nbsp;";

        if ((attribs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            strAttribs += "R";
        else
            strAttribs += "&nbsp;";

        if ((attribs & FileAttributes.Hidden) == FileAttributes.Hidden)
            strAttribs += "H";
        else
            strAttribs += "&nbsp;";

        if ((attribs & FileAttributes.System) == FileAttributes.System)
            strAttribs += "S";
        else
            strAttribs += "&nbsp;";

        return strAttribs;
    }

    /// <summary>
    /// 计算文件夹大小（byte）
    /// </summary>
    protected long GetDirectorySize(string path)
    {
        // Adds up the file lengths in the folder and, recursively, in every subfolder; an empty
        // tree gives 0.
        long size = 0;

        DirectoryInfo info = new DirectoryInfo(path);
        FileInfo[] files = info.GetFiles();
        foreach (FileInfo tmp in files)
        {
            size += tmp.Length;
        }

        DirectoryInfo[] dirs = info.GetDirectories();
        foreach (DirectoryInfo tmp in dirs)
        {
            size += GetDirectorySize(tmp.FullName);
        }

        return size;
    }

    /// <summary>
    /// 字节格式化显示（多单位）
    /// </summary>
    protected string FormatSize(double fileSize)
    {
        // Thresholds are powers of 1024: under 1024 is shown in bytes, under 1048576 in KB, and
        // anything larger in MB, using the current culture's separators. For example, 1536 gives
        // "1.50 KB" and 3145728 gives "3.00 MB".
        if (fileSize < 1024)
            return String.Format("{0:N0} B", fileSize);
        else if (fileSize < 1048576)
            return String.Format("{0:N2} KB", fileSize / 1024);
        else
            return String.Format("{0:N2} MB", fileSize / 1048576);
    }

    private bool InSharedRoot(string virtualPath)
    {
        // Both paths are mapped to physical paths before the containment test, so differently
        // written virtual paths are compared by their location on disk.
        return EOffice.Components.Utility.IsInsideFolder(Server.MapPath(virtualPath), Server.MapPath(sStr));
    }

    private static string JsArg(string s)
    {
        // Escapes quotes and backslashes for a single-quoted script string. "%" becomes "%25"
        // because the browser percent-decodes a javascript: URL before running it, so "a%20b"
        // stays "a%20b" instead of turning into "a b".
        return HttpUtility.JavaScriptStringEncode(s).Replace("%", "%25");
    }

    /// <summary>
    /// 复制整个目录
    /// </summary>
    private void CopyDirectory(string sourcePath, string destPath, bool overwrite)
    {
        // Creates the destination if it is missing, copies each file (overwriting, or skipping
        // existing ones when overwrite is false) and recurses into every subfolder; a missing
        // source copies nothing.
        DirectoryInfo source = new DirectoryInfo(sourcePath);
        DirectoryInfo dest = new DirectoryInfo(destPath);

        if (source.Exists)
        {
            if (!dest.Parent.Exists)
                new DirectoryNotFoundException();

            // Check if the target directory exists, if not, create it.
            if (!dest.Exists)
                dest.Create();

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                if (overwrite == true)
                    fi.CopyTo(Path.Combine(dest.FullName, fi.Name), true);
                else
                {
                    if (!File.Exists(Path.Combine(dest.FullName, fi.Name)))
                        fi.CopyTo(Path.Combine(dest.FullName, fi.Name), false);
                }
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                CopyDirectory(diSourceSubDir.FullName, Path.Combine(dest.FullName, diSourceSubDir.Name), overwrite);
            }
        }
        else
            new DirectoryNotFoundException();
    }

}
