/*
 * A page whose load handler does nothing. It derives straight from Page and exposes the request's
 * profile and application instance through typed properties that hide the inherited ones.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using EOffice.Common;
public class Reference : System.Web.UI.Page
{
    protected HtmlForm form1;

    /// <summary>
    /// 获取强类型的个性化配置信息。
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        // The cast throws InvalidCastException if the context's profile is some other type.
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    new protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
