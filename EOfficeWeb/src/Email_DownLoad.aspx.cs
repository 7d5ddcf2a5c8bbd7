/*
 * Streams one file below this page's folder to the browser as a download, or shows an alert and
 * goes back when the path fails the IsInsideFolder check or no such file exists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.IO;

public partial class Email_DownLoad : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string destFileName = Request.QueryString["destFileName"] != null ? Request.QueryString["destFileName"] : "" ;
        // The query value is appended with no separator added, so it must begin with one; a
        // missing parameter leaves only the folder path, which File.Exists rejects.
        destFileName = Server.MapPath(".") + destFileName;
        if (EOffice.Components.Utility.IsInsideFolder(destFileName, Server.MapPath(".")) && File.Exists(destFileName))
        {
            FileInfo fileInfo = new FileInfo(destFileName);
            Response.Clear();
            string filename = HttpUtility.UrlEncode(fileInfo.Name);
            // UrlEncode turns spaces into "+", so "my report.doc" becomes "my+report.doc" and then
            // "my%20report.doc".
            filename = filename.Replace("+", "%20");
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename);
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(fileInfo.FullName);
            // Ending the response keeps the page from adding its own markup after the file bytes.
            Response.End();
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('文件不存在!');history.go(-1);</script>");
            Response.End();
        }
    }
}
