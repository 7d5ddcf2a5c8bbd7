/*
 * Serves a file from under the page's own folder as a download. The relative path comes from the
 * destFileName query value and is joined onto that folder. The file is sent only when
 * EOffice.Components.Utility.IsInsideFolder accepts the path against the folder and the file
 * exists. Otherwise the browser gets an alert and is sent back one page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
public partial class Email_ExtEmail_DownLoad : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string destFileName = Request.QueryString["destFileName"] != null ? Request.QueryString["destFileName"] : "";
        string basePath = Server.MapPath(".");
        // The value is concatenated with no separator, so "\a.doc" yields "<folder>\a.doc".
        destFileName = Server.MapPath(".") + destFileName;
        if (EOffice.Components.Utility.IsInsideFolder(destFileName, basePath) && File.Exists(destFileName))
        {
            FileInfo fi = new FileInfo(destFileName);
            Response.Clear();
            string filename = HttpUtility.UrlEncode(fi.Name);
            // UrlEncode turns "my file.doc" into "my+file.doc", and this swap makes it
            // "my%20file.doc" so the space survives.
            filename = filename.Replace("+", "%20");
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename);
            Response.AddHeader("Content-Length", fi.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(fi.FullName);
            // Ends the response here, so only the file bytes reach the client.
            Response.End();
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('文件不存在!');history.go(-1);</script>");
            Response.End();
        }
    }
}
