/*
 * Page class whose load handler is empty; the only behaviour it has comes from BasePage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Web;
using EOffice.Common;
using EOffice.EOfficeBLL;

public partial class Rss_RsseSearch : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
