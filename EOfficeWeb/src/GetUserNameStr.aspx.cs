/*
 * Writes, as plain text, the users that Dept.GetUserMes finds for the ddlOneName and ddlTwoName
 * query values, as comma-separated first-column|second-column pairs. An empty parameter or an
 * empty result writes nothing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.AccountsBLL;
using EOffice.Web;

public partial class Email_GetUserNameStr : BasePage
{
    private string mystr;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["ddlOneName"] == "" || Request.QueryString["ddlTwoName"] == "")
        {
            mystr = "";
        }
        else
        {
            Dept d = new Dept();
            DataTable mydt = new DataTable();
            string ddlOneName = Request.QueryString["ddlOneName"];
            string ddlTwoName = Request.QueryString["ddlTwoName"];
            mydt = d.GetUserMes(ddlOneName, ddlTwoName).Tables[0];
            if (mydt.Rows.Count != 0)
            {
                for (int i = 0; i < mydt.Rows.Count; i++)
                {
                    mystr += "," + mydt.Rows[i][0].ToString() + "|" + mydt.Rows[i][1].ToString();

                }
                // Drops the leading comma, so rows (1, Ann) and (2, Bo) give "1|Ann,2|Bo".
                mystr = mystr.Substring(1);

            }
        }

        Response.Write(mystr);
        // Ends the response so that no page markup follows the list.
        Response.End();
    }
}
