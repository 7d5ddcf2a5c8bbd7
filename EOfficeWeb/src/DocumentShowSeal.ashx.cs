/*
 * Serves a signature or seal image from a reader row: the base handler fetches the row by DocID,
 * the subclass overrides GetSeal to fetch it by Postil_ID, and the shared ProcessRequest picks the
 * column by Sel and closes the reader.
 */
using System;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// 显示公文拟稿时的签名（Sel=0）或印章（Sel=1）图片（DocID）；
/// DocumentShowSignatureSeal.ashx 显示签批时的签名或印章（Postil_ID）
/// </summary>
public class Document_DocumentShowSeal : IHttpHandler, System.Web.SessionState.IRequiresSessionState
{
    public void ProcessRequest(HttpContext context)
    {
        EOffice.EOfficeBLL.Document dc = new EOffice.EOfficeBLL.Document();
        SqlDataReader dr = GetSeal(dc, context.Request);
        try
        {
            context.Response.ContentType = "image/gif";
            // Any Sel other than "1", including none, selects PrivateSeal.
            string column = context.Request.QueryString["Sel"] == "1" ? "PublicSeal" : "PrivateSeal";
            // No row or a DB null column leaves an empty image/gif response.
            if (dr.Read() && !Convert.IsDBNull(dr[column]))
                context.Response.BinaryWrite((byte[])dr[column]);
        }
        finally
        {
            dr.Close();
        }
    }

    protected virtual SqlDataReader GetSeal(EOffice.EOfficeBLL.Document dc, HttpRequest request)
    {
        return dc.GetNiGaoSignatureMes(Convert.ToInt32(request.QueryString["DocID"]));
    }

    public bool IsReusable
    {
        get { return false; }
    }
}

public class Document_DocumentShowSignatureSeal : Document_DocumentShowSeal
{
    protected override SqlDataReader GetSeal(EOffice.EOfficeBLL.Document dc, HttpRequest request)
    {
        return dc.GetSignatureSealMes(Convert.ToInt32(request.QueryString["Postil_ID"]));
    }
}
