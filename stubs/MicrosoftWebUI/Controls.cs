// Stand-in for Microsoft.Web.UI, the early name of the ASP.NET AJAX controls: the pages' controls
// are those of System.Web.Extensions under their old names.
using System;
using System.Reflection;
using System.Web.UI;

namespace Microsoft.Web.UI
{
    public class ScriptManager : System.Web.UI.ScriptManager
    {
        // The early controls also sent, in a partial postback, the startup scripts that a page
        // registers through Page.ClientScript (the pages' alert messages); System.Web.Extensions
        // sends only those registered through ScriptManager, so they are handed on to it here.
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.PreRenderComplete += delegate
            {
                if (!IsInAsyncPostBack)
                    return;
                FieldInfo blocks = typeof(ClientScriptManager).GetField("startupScriptBlocks", BindingFlags.NonPublic | BindingFlags.Instance);
                for (object entry = blocks == null ? null : blocks.GetValue(Page.ClientScript); entry != null; entry = Field(entry, "Next"))
                    RegisterStartupScript(Page, (Type)Field(entry, "Type"), (string)Field(entry, "Key"), (string)Field(entry, "Script"), Convert.ToInt32(Field(entry, "Format")) == 1);
            };
        }

        private static object Field(object entry, string name)
        {
            return entry.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(entry);
        }
    }

    public class UpdatePanel : System.Web.UI.UpdatePanel { }
}
