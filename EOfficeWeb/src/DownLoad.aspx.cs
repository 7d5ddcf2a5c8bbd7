/*
 * Streams one file from the shared tree as an attachment, and answers 404 when the File path falls
 * outside the configured root.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;


public partial class NetHardDisk_DownLoad : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // GetFullPath collapses any ".." segments before the containment test.
        string sPath = Path.GetFullPath(Server.MapPath(Request.Params["File"]));
        if (!EOffice.Components.Utility.IsInsideFolder(sPath, Server.MapPath(Request.ApplicationPath.ToString() + ConfigurationManager.AppSettings["HardDiskPath"])))
        {
            Response.Clear();
            Response.StatusCode = 404;
            Response.End();
            return;
        }
        FileInfo fi = new FileInfo(sPath);
        Response.Clear();

        //----UrlEncode--------
        string filenames = System.Web.HttpUtility.UrlEncode(fi.Name);
        // UrlEncode turns spaces into "+", so they are rewritten as "%20"; for example, "a b.txt"
        // gives "a%20b.txt".
        filenames = filenames.Replace("+", "%20");

        Response.AddHeader("Content-Disposition", "attachment; filename=" + filenames);
        Response.AddHeader("Content-Length", fi.Length.ToString());
        Response.ContentType = "application/octet-stream";
        Response.WriteFile(fi.FullName);
        Response.End();
    }
}
