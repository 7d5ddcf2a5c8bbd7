// Stand-in for Microsoft.Web.UI, the early name of the ASP.NET AJAX controls: the pages' controls
// are those of System.Web.Extensions under their old names.
namespace Microsoft.Web.UI
{
    public class ScriptManager : System.Web.UI.ScriptManager { }

    public class UpdatePanel : System.Web.UI.UpdatePanel { }
}
