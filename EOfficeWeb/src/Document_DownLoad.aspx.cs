/*
 * Sends a file under the page's folder to the browser as a download. If the path is outside that
 * folder or no such file exists, it shows an alert and goes back instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;
using EOffice.Web;

//文件下载
public class Document_DownLoad : BasePage,System.Web.SessionState.IRequiresSessionState
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The query value is appended to the mapped folder with no separator added, so it must
        // start with one to name a file inside.
        string destFileName = (Request.QueryString["destFileName"] != null) ? Request.QueryString["destFileName"] : "";
        //拼成附件的附件绝对地址
        destFileName = Server.MapPath(".") + destFileName;

        if (EOffice.Components.Utility.IsInsideFolder(destFileName, Server.MapPath(".")) && File.Exists(destFileName))
        {
            FileInfo fi = new FileInfo(destFileName);
            Response.Clear();
            string EncodedFileName = HttpUtility.UrlEncode(fi.Name);
            // UrlEncode writes spaces as "+", which would show up literally in the saved name, so
            // they are turned into %20.
            EncodedFileName = EncodedFileName.Replace("+", "%20");
            Response.AddHeader("Content-Disposition", "attachment; filename=" + EncodedFileName);
            Response.AddHeader("Content-Length", fi.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(fi.FullName);
            Response.End();
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('文件不存在!');history.go(-1);</script>");
            Response.End();
        }
    }
}
