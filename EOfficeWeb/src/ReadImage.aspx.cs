/*
 * Writes the stored photo of the user given by the userid query value as raw bytes, with no other
 * output in the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.EOfficeBLL;

public partial class Archives_ReadImage : System.Web.UI.Page
{
    private int userid;

    protected void Page_Load(object sender, EventArgs e)
    {
        Archives a = new Archives();

        if (Request.QueryString["userid"] == null)
        {
            return;
        }
        // The value is parsed before the try block, so a parse failure falls outside the
        // SqlException catch below.
        userid = Convert.ToInt32(Server.UrlDecode(Request.QueryString["userid"]));

        SqlDataReader dr = null;

        try
        {
            dr = a.GetImageMes(userid);

            Response.Clear();
            if (dr.Read())
            {
                // When there is no row, or Photo is NULL, nothing is written after Response.Clear,
                // leaving an empty body.
                if (!Convert.IsDBNull(dr["Photo"]))
                {
                    Response.BinaryWrite((byte[])dr["Photo"]);
                }
            }
        }
        catch (SqlException ex)
        {
            Error err = new Error();
            // Database errors are logged through Error.Log, and the response still ends normally.
            err.Log(ex.ToString());
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }

        // Ends the response so no page markup follows the image bytes.
        Response.End();
    }
}
