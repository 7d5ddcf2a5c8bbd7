/*
 * Returns, as plain text, the users that GetUserMes finds for a ddlOneName and ddlTwoName pair.
 * Each user is written as its first two columns joined by "|", with commas between users, and the
 * response is then ended.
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


public partial class Msg_GetUserNameStr : System.Web.UI.Page
{
    string mystr;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only an empty value counts here. A missing query key gives null, which is not equal to
        // "", so it still reaches the lookup.
        if (Request.QueryString["ddlOneName"] == "" || Request.QueryString["ddlTwoName"] == "")
        {
            mystr = "";
        }
        else
        {
            EOffice.AccountsBLL.Dept d = new EOffice.AccountsBLL.Dept();
            DataTable dt = new DataTable();
            string ddlOneName = Request.QueryString["ddlOneName"];
            string ddlTwoName = Request.QueryString["ddlTwoName"];
            dt = d.GetUserMes(ddlOneName, ddlTwoName).Tables[0];
            if (dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Two rows (1, Li) and (2, Wang) build ",1|Li,2|Wang". The cut below turns
                    // this into "1|Li,2|Wang".
                    mystr += "," + dt.Rows[i][0].ToString() + "|" + dt.Rows[i][1].ToString();
                }
                mystr = mystr.Substring(1);
            }
        }
        Response.Write(mystr);
        Response.End();
    }
}
