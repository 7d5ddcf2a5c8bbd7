/*
 * Answers a plain-text request with the third column of each row that GetDept returns for the
 * ddlOneName query value. The values are joined by commas, written out, and the response is then
 * ended so no page markup follows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.Web;


public partial class Msg_GetDDLTwoStr : BasePage
{
    string mystr;
    protected void Page_Load(object sender, EventArgs e)
    {
        EOffice.AccountsBLL.Dept dp = new EOffice.AccountsBLL.Dept();
        DataTable dt = new DataTable();

        string ddlOneName = Request.QueryString["ddlOneName"];

        dt = dp.GetDept(ddlOneName).Tables[0];
        if (dt.Rows.Count != 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                mystr += "," + dt.Rows[i][2].ToString();
            }
            // Each pass adds a leading comma, so the first character is cut: rows A and B build
            // ",A,B", which becomes "A,B". With no rows, mystr stays null and the body is empty.
            mystr = mystr.Substring(1);
        }

        Response.Write(mystr);
        Response.End();
    }
}
