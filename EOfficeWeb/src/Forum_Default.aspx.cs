/*
 * Page code-behind that declares only its form field; the load handler has no statements, so any
 * output comes from the markup and the base Page class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;


public partial class Forum_Default : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
