/*
 * Serves a user's signature image: the Document business object loads it by the UserID query value
 * into SingnaturePic, and the bytes are written as JPEG when present.
 */
using System;
using System.Web;

/// <summary>
/// 显示用户的签名图片（UserID）
/// </summary>
public class Document_DocumentShowImge : IHttpHandler, System.Web.SessionState.IRequiresSessionState
{
    public void ProcessRequest(HttpContext context)
    {
        EOffice.EOfficeBLL.Document dc = new EOffice.EOfficeBLL.Document();
        // A missing UserID becomes 0; a non-numeric one throws.
        dc.GetSignaturePic(Convert.ToInt32(context.Request.QueryString["UserID"]));
        context.Response.ContentType = "image/jpeg";
        if (dc.SingnaturePic != null)
            context.Response.BinaryWrite(dc.SingnaturePic);
    }

    public bool IsReusable
    {
        get { return false; }
    }
}
