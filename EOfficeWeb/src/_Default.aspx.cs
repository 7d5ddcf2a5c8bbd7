/*
 * A page derived from BasePage whose load handler does nothing. It adds typed access to the
 * context profile and to the HttpApplication handling the request.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EOffice;
using EOffice.Web;
using EOffice.Common;

public class _Default : EOffice.Web.BasePage
{
    protected HtmlForm form1;

    protected void Page_Load( object sender, EventArgs e )
    {

    }

    /// <summary>
    /// 获取强类型的个性化配置信息。
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        // The cast throws InvalidCastException if the context's profile is some other type.
        get { return ( System.Web.Profile.DefaultProfile )this.Context.Profile; }
    }

    new protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
}
