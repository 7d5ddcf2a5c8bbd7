// Stand-in for the NeatUpload upload control: only the members the pages call. It renders a plain
// file input and saves the file that the browser posts with the form.
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Brettle.Web.NeatUpload
{
    public enum MoveToOptions { None, Overwrite }

    public class InputFile : WebControl
    {
        public InputFile() : base(HtmlTextWriterTag.Input) { }

        private HttpPostedFile PostedFile
        {
            get
            {
                HttpPostedFile file = Context == null ? null : Context.Request.Files[UniqueID];
                return file != null && file.FileName != "" ? file : null;
            }
        }

        /// <summary>The name of the posted file, or "" when none was posted.</summary>
        public string FileName { get { return PostedFile == null ? "" : Path.GetFileName(PostedFile.FileName.Replace('\\', '/')); } }

        public long ContentLength { get { return PostedFile == null ? 0 : PostedFile.ContentLength; } }

        public string ContentType { get { return PostedFile == null ? "" : PostedFile.ContentType; } }

        public bool HasFile { get { return PostedFile != null; } }

        /// <summary>Saves the posted file at the path; an existing file is replaced only with Overwrite.</summary>
        public void MoveTo(string path, MoveToOptions options)
        {
            if (PostedFile == null)
                return;
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(path) && options != MoveToOptions.Overwrite)
                throw new IOException(path + " exists");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            PostedFile.SaveAs(path);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null && Page.Form != null)
                Page.Form.Enctype = "multipart/form-data";
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>The upload progress bar: the stand-in shows no progress.</summary>
    public class ProgressBar : WebControl
    {
        protected override void Render(HtmlTextWriter writer) { }
    }
}
