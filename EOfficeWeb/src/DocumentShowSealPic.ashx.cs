/*
 * Serves a unit seal image: the Document business object loads it by the SealID query value into
 * SealImg, and the bytes are written as GIF when present.
 */
using System;
using System.Web;

/// <summary>
/// 显示单位印章图片（SealID）
/// </summary>
public class Document_DocumentShowSealPic : IHttpHandler, System.Web.SessionState.IRequiresSessionState
{
    public void ProcessRequest(HttpContext context)
    {
        EOffice.EOfficeBLL.Document dc = new EOffice.EOfficeBLL.Document();
        dc.GetUnitsSealBySealIDRetVoid(Convert.ToInt32(context.Request.QueryString["SealID"]));
        context.Response.ContentType = "image/gif";
        if (dc.SealImg != null)
            context.Response.BinaryWrite(dc.SealImg);
    }

    public bool IsReusable
    {
        get { return false; }
    }
}
