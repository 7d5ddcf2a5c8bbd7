/*
 * Answers a request for the users matching two drop-down values by writing a plain string of
 * id|name pairs and then ending the response.
 */
using System;using System.Collections.Generic;using System.Web;
using System.Text;using System.Data;

public class Document_GetUserNameStr : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    string mystr;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing parameter is null rather than empty, so it still reaches the lookup.
        if (Request.QueryString["ddlOneName"] == "" || Request.QueryString["ddlTwoName"] == "")
        {
            mystr = "";
        }
        else
        {
            EOffice.AccountsBLL.@Dept dept = new EOffice.AccountsBLL.@Dept();
            DataTable mytable = new DataTable();

            string str_ddlOne = Request.QueryString["ddlOneName"];
            string str_ddlTwo = Request.QueryString["ddlTwoName"];

            mytable = dept.GetUserMes(str_ddlOne, str_ddlTwo).Tables[0];


            if (mytable.Rows.Count != 0)
            {
                for (int i = 0; i < mytable.Rows.Count; i++)
                {
                    // The first two columns of each row are joined as "col0|col1", and the leading
                    // comma is cut after the loop; for example, rows (5,A) and (8,B) give
                    // "5|A,8|B".
                    mystr += "," + mytable.Rows[i][0] + "|" + mytable.Rows[i][1];
                }
                mystr = mystr.Substring(1);
            }
        }
        Response.Write(mystr);
        Response.End();

    }
}
