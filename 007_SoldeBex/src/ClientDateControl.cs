namespace SoldeBex
{
    using System;
    using System.Web.UI;
    using Microsoft.VisualBasic.CompilerServices;

    public class ClientDateControl : Control, INamingContainer
    {
        protected override void CreateChildControls()
        {
            string id = this.ID;
            // The hidden field's name and the script's element lookup both use the control ID, so
            // Value can read the posted field back as Form[this.ID].
            this.Controls.Add(new LiteralControl(string.Concat(new object[] {
                "<input type='hidden' name='", id, "' id='", id, "'>",
                "\n<script language=javascript>\n d=new Date();",
                "\ndocument.all.", id,
                ".value=d.getYear()+\",\"+d.getMonth()+\",\"+d.getDate()+\",\"+ d.getHours() +\",\"+ d.getMinutes() +\",\"+ d.getSeconds();",
                "\n</script>"
            })));
        }

        public DateTime Value
        {
            get
            {
                this.EnsureChildControls();
                DateTime now;
                // Read only on a postback that carried this field; otherwise Form returns null and
                // Split throws.
                string[] parts = base.Page.Request.Form[this.ID].Split(new char[] { ',' });
                try
                {
                    now = DateTime.Now;
                }
                catch (Exception exception1)
                {
                    // Records the exception in the Visual Basic runtime's error state, then clears
                    // it once the fallback is set.
                    ProjectData.SetProjectError(exception1);
                    now = DateTime.Now;
                    ProjectData.ClearProjectError();
                }
                return now;
            }
        }
    }
}
