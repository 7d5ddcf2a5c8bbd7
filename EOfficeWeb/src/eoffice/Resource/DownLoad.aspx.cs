/*
 * Streams a file from this page's folder to the browser as a download. The query value
 * destFileName is appended to the mapped folder path with nothing inserted between them. The file
 * is sent only when it exists and IsInsideFolder accepts it for that folder. Otherwise the page
 * returns a script that shows an alert and sends the browser back one page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace eoffice.Resource
{
    public partial class Resource_DownLoad : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strFileName = Request.QueryString["destFileName"] != null ? Request.QueryString["destFileName"] : "";                                                                    //要下载的文件名
            strFileName = Server.MapPath(".") + strFileName;
            if (System.IO.File.Exists(strFileName) && EOffice.Components.Utility.IsInsideFolder(strFileName, Server.MapPath(".")))
            {
                FileInfo fileObj = new FileInfo(strFileName);
                Response.Clear();

                // Only the bare file name goes into the header, not the folder part of the path.
                string fileName = HttpUtility.UrlEncode(fileObj.Name);
                fileName = fileName.Replace("+", "%20");  //空格问题 HttpUtility.UrlEncode把空格转为"+"，浏览器有时因为解释问题无法识别
                Response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
                // The header length comes from FileInfo.Length, so it matches the bytes that
                // WriteFile sends.
                Response.AddHeader("Content-Length", fileObj.Length.ToString());
                Response.ContentType = "application/octet-stream";
                Response.WriteFile(fileObj.FullName);
                // Response.End stops the rest of the page, so no page markup is added after the
                // file bytes.
                Response.End();
            }
            else
            {
                Response.Write("<script langauge=javascript>alert('文件不存在!');history.go(-1);</script>");
                Response.End();
            }
        }
    }
}
