/*
 * Renders a hidden form field that browser script fills with the client's local time as
 * comma-separated year, zero-based month, day, hour, minute and second, and on postback Value
 * parses those six parts back into a DateTime.
 */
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
            // Name and id both use the control's ID, so Value can read the posted field under that
            // same key.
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
                string[] parts = base.Page.Request.Form[this.ID].Split(new char[] { ',' });
                try
                {
                    int year = int.Parse(parts[0]);
                    // For example, 124 becomes 2024, while a four-digit year is kept as is.
                    if (year < 1000)
                    {
                        // getYear() may report years since 1900
                        year += 1900;
                    }
                    // getMonth() is zero-based
                    now = new DateTime(year, int.Parse(parts[1]) + 1, int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    // A missing part, non-numeric text or an impossible date falls back to the
                    // server's current time instead.
                    now = DateTime.Now;
                    ProjectData.ClearProjectError();
                }
                return now;
            }
        }
    }
}
