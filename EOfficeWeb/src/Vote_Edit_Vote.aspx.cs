/*
 * Edit-vote page that derives directly from Page and has an empty Page_Load, so it renders only
 * its markup.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebControlLibrary;
using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Vote_Edit_Vote : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
       
    }
}
