// Stand-in for CDO (Collaboration Data Objects, CDO.Message) and ADODB (ADODB.Stream), the Windows
// COM parts the RSS pages use to save a web page as an .mht file: CreateMHTMLBody fetches the page
// over HTTP, GetStream hands the message back as a MIME multipart/related file (the page as its one
// part: cdoSuppressAll leaves out images, sounds, frames, objects and style sheets), and SaveToFile
// writes it. Only the members the pages call.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CDO
{
    public enum CdoMHTMLFlags
    {
        cdoSuppressAll = 31
    }

    public class Configuration
    {
    }

    public class ConfigurationClass : Configuration
    {
    }

    public class Message
    {
        private byte[] body;
        private string contentType;
        private string location;

        public Configuration Configuration { get; set; }

        /// <summary>Fetches the page at URL; a failed fetch throws, as CDO does.</summary>
        public void CreateMHTMLBody(string URL, CdoMHTMLFlags Flags, string UserName, string Password)
        {
            using (WebClient client = new WebClient())
            {
                if (!string.IsNullOrEmpty(UserName)) client.Credentials = new NetworkCredential(UserName, Password);
                body = client.DownloadData(URL);
                contentType = client.ResponseHeaders[HttpResponseHeader.ContentType] ?? "text/html";
            }
            location = URL;
        }

        public ADODB._Stream GetStream()
        {
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            StringBuilder mht = new StringBuilder();
            mht.Append("From: <Saved by the CDO stand-in>\r\n");
            mht.Append("Date: " + DateTime.UtcNow.ToString("r") + "\r\n");
            mht.Append("MIME-Version: 1.0\r\n");
            mht.Append("Content-Type: multipart/related;\r\n\ttype=\"text/html\";\r\n\tboundary=\"" + boundary + "\"\r\n\r\n");
            mht.Append("This is a multi-part message in MIME format.\r\n\r\n");
            mht.Append("--" + boundary + "\r\n");
            mht.Append("Content-Type: " + contentType + "\r\n");
            mht.Append("Content-Transfer-Encoding: base64\r\n");
            mht.Append("Content-Location: " + location + "\r\n\r\n");
            mht.Append(Convert.ToBase64String(body ?? new byte[0], Base64FormattingOptions.InsertLineBreaks) + "\r\n\r\n");
            mht.Append("--" + boundary + "--\r\n");
            return new ADODB._Stream(Encoding.ASCII.GetBytes(mht.ToString()));
        }
    }

    public class MessageClass : Message
    {
    }
}

namespace ADODB
{
    public enum SaveOptionsEnum
    {
        adSaveCreateOverWrite = 2
    }

    public class _Stream
    {
        private readonly byte[] data;

        public _Stream(byte[] data)
        {
            this.data = data;
        }

        public void SaveToFile(string FileName, SaveOptionsEnum Options)
        {
            File.WriteAllBytes(FileName, data);
        }
    }
}
