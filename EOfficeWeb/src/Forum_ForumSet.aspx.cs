/*
 * Page class for a forum settings form, derived from BasePage. It declares three text boxes, each
 * paired with a RequiredFieldValidator, plus a drop-down list, two buttons, two HTML tables and a
 * data list. It wires a load handler and a btnSubmint click handler. Both handlers have empty
 * bodies, so no posted value is read or stored here.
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
public partial class Forum_ForumSet : BasePage
{
    protected System.Web.UI.WebControls.TextBox txtBigClass;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox txtSmallClass;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected System.Web.UI.WebControls.TextBox txtIntroduce;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected System.Web.UI.WebControls.Button btnSubmint;
    protected System.Web.UI.HtmlControls.HtmlTable Table2;
    protected System.Web.UI.WebControls.DropDownList ddlBigClass;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected System.Web.UI.HtmlControls.HtmlTable tbSearch;
    protected System.Web.UI.WebControls.DataList dlDept;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected void Page_Load(object sender, EventArgs e)
    {
       
        
    }
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        
    }
}
