/*
 * Takes one image upload from a popup, saves it under the configured ResourcePath with a generated
 * name, and hands an img tag back to the opener window. Button1_ServerClick checks the extension
 * and size, saves the file, and builds the tag from the optional alt, align, border and spacing
 * fields. It then writes script that passes the escaped tag to the opener's TALVADOR_InsertSymbol
 * and closes the popup. EscapeScriptString makes the tag fit inside a single-quoted script
 * literal.
 */
using System;
using System.Configuration; using EOffice;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

    /// <summary>
    /// 图片上传程序  支持gif jpg jpeg png bmp
    /// </summary>
    public partial class Resource_ImgUpload : System.Web.UI.Page
    {
        /// <summary>
        /// Server.MapPath turns this app setting into a disk folder, and the generated file name is
        /// appended straight onto the mapped path.
        /// </summary>
        private string picPath = ConfigurationManager.AppSettings["ResourcePath"];

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 自动形成附件名
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public string MakeFileName(string FileName)
        {
            System.IO.FileInfo fInfo = new System.IO.FileInfo(FileName);
            string fileEx = fInfo.Extension;
            DateTime d = DateTime.Now;
            // Example: "photo.PNG" becomes "pic", then ten digits of yyMMddHHmm, then four random
            // digits from 1000 to 9998 (the upper bound is exclusive), then the extension with its
            // case kept. That gives "pic" plus 14 digits plus ".PNG".
            string s = d.ToString("yyMMddHHmm");
            Random r = new Random();
            s = s + r.Next(1000, 9999).ToString();
            return "pic" + s + fileEx;
        }

        protected void Button1_ServerClick(object sender, System.EventArgs e)
        {
            //限制文件大小2M
            int maxLenth = 2020000;
            System.IO.FileInfo fInfo = new System.IO.FileInfo(iFile.PostedFile.FileName);
            // The extension is lowercased only for this check, so ".JPG" passes as ".jpg".
            string fileEx = fInfo.Extension.ToLower();
            if (fileEx != ".gif" && fileEx != ".jpg" && fileEx != ".jpeg" && fileEx != ".png" && fileEx != ".bmp")
            {
                this.msg.Visible = true;
                this.msg.Text = "类型错误";
                return;
            }
            else if (iFile.PostedFile.ContentLength > maxLenth)
            {
                this.msg.Visible = true;
                this.msg.Text = "文件不能大于2M！";
                return;
            }
            string newFileName = MakeFileName(iFile.PostedFile.FileName);
            iFile.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(picPath) + newFileName);

            // The src path uses the fixed "WebPic/" folder, not the configured ResourcePath.
            string src = "src=WebPic/" + newFileName + " ";
            string alt = " ";
            if (iAlt.Value != "")
            {
                alt = "alt=\"" + HttpUtility.HtmlAttributeEncode(iAlt.Value) + "\" ";
            }
            string align = " ";
            // Index 0 of the align list means no align attribute is written.
            if (iAlign.SelectedIndex != 0)
            {
                align = "align=\"" + HttpUtility.HtmlAttributeEncode(iAlign.SelectedValue) + "\" ";
            }
            string border = "border=0 ";
            if (iBorder.Value != "")
            {
                border = "border=\"" + HttpUtility.HtmlAttributeEncode(iBorder.Value) + "\" ";
            }
            string hspace = " ";
            if (iHspace.Value != "")
            {
                hspace = "hspace=\"" + HttpUtility.HtmlAttributeEncode(iHspace.Value) + "\" ";
            }
            string vspace = " ";
            if (iVspace.Value != "")
            {
                vspace = "vspace=\"" + HttpUtility.HtmlAttributeEncode(iVspace.Value) + "\" ";
            }

            string imgTxt = "<img " + src + alt + hspace + vspace + align + border + ">";
            // The user values were attribute-encoded above; here the whole tag is escaped again
            // for the single-quoted script argument.
            Response.Write("<script language =javascript>opener.TALVADOR_InsertSymbol('" + EscapeScriptString(imgTxt) + "');</script>");

            Response.Write("<script language =javascript>window.close();</script>");
        }

        /// <summary>
        /// Escapes backslash, both kinds of quote, CR and LF, and the U+2028 and U+2029 separators,
        /// since any of these would end a script string. "&lt;" and "&gt;" become \x3c and \x3e, so
        /// no "&lt;/script&gt;" can close the block early. Example: "&lt;img alt='a'&gt;" becomes
        /// "\x3cimg alt=\'a\'\x3e".
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\x3c"); break;
                    case '>': sb.Append("\\x3e"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
