/*
 * Looks up rows for the ddlOneName query value and writes the third column of each row to the
 * response as one comma-separated string, then ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;

public partial class Document_GetDDLTwoStr : EOffice.Web.BasePage
{
    string mystr;
    protected void Page_Load(object sender, EventArgs e)
    {
       Dept d = new Dept();
       DataTable dt= new DataTable ();
       string OneName = Request.QueryString["ddlOneName"];
       dt = d.GetDept(OneName).Tables[0];
       if (dt.Rows.Count != 0)
       {
           for (int i = 0; i < dt.Rows.Count; i++)
           {
               mystr = mystr + "," + dt.Rows[i][2].ToString();
           }
           // Each append puts a comma in front, so the first character is dropped: values A and B
           // build ",A,B" and leave "A,B".
           mystr = mystr.Substring(1);
       }
       Response.Write(mystr);
       Response.End();
    }
}
