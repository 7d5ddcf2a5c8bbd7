/*
 * Returns, as plain text, comma-separated "first|second" column pairs from GetUserMes for the
 * query values ddlOneName and ddlTwoName. If either value is an empty string, the lookup is
 * skipped and the response stays empty.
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
namespace eoffice.Resource
{
    public partial class Resource_GetUserNameStr : EOffice.Web.BasePage
    {
        private string mystr;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only an empty string stops the lookup here. A missing key gives null, which is not
            // equal to "", so it goes on to GetUserMes.
            if (Request.QueryString["ddlOneName"] == "" || Request.QueryString["ddlTwoName"] == "")
            {
                mystr = "";
            }
            else
            {
                EOffice.AccountsBLL.Dept d = new EOffice.AccountsBLL.Dept();
                DataTable dt = new DataTable();
                string OneName = Request.QueryString["ddlOneName"];
                string TwoName = Request.QueryString["ddlTwoName"];
                dt = d.GetUserMes(OneName, TwoName).Tables[0];
                if (dt.Rows.Count != 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        this.mystr = this.mystr + "," + dt.Rows[i][0].ToString() + "|" + dt.Rows[i][1].ToString();
                    }
                    // For example, rows (1, "a") and (2, "b") build ",1|a,2|b", and removing the
                    // first character gives "1|a,2|b".
                    this.mystr = this.mystr.Substring(1);
                }
            }
            Response.Write(this.mystr);
            Response.End();
        }
    }
}
