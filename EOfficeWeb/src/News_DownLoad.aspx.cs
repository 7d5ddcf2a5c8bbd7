/*
 * Sends a file from beneath this page's folder as a download, using the destFileName query value
 * as a path relative to that folder. When Utility.IsInsideFolder rejects the path or the file does
 * not exist, the browser shows an alert and goes back.
 */
using System;
using System.IO;
using EOffice.Components;

public partial class News_DownLoad : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string fileName = Request.QueryString["destFileName"] != null ? Request.QueryString["destFileName"] : "";

        string basePath = Server.MapPath(".");
        fileName = basePath + fileName;
        if (Utility.IsInsideFolder(fileName, basePath) && System.IO.File.Exists(fileName) == true)
        {
            System.IO.FileInfo f = new System.IO.FileInfo(fileName);
            Response.Clear();
            string destFileName = System.Web.HttpUtility.UrlEncode(f.Name);
            // UrlEncode writes spaces as '+', and these become %20, so a name like 'my file.doc'
            // is sent as my%20file.doc.
            destFileName = destFileName.Replace("+", "%20");
            Response.AddHeader("Content-Disposition", "attachment; filename=" + destFileName);
            Response.AddHeader("Content-Length", f.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(f.FullName);
            Response.End();
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('文件不存在!');history.go(-1);</script>");
            Response.End();
        }
    }
}
