/*
 * Handles an image upload in a popup window. Button1_ServerClick checks the posted file's
 * extension and size, then saves the file under the folder named by the SystemPath app setting
 * with a generated name. It builds an img tag from the optional alt, spacing, alignment and border
 * fields. It then writes script that hands the tag to the opener window's TALVADOR_InsertSymbol
 * function and closes the popup. MakeFileName supplies the name, and JsStringEncode fits the tag
 * inside a single-quoted script literal.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using EOffice.Web;

public partial class News_ImgUpload : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Label Label6;
    protected System.Web.UI.WebControls.Label msg;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.HtmlControls.HtmlInputFile iFile;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.HtmlControls.HtmlInputText iAlt;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.DropDownList iAlign;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.HtmlControls.HtmlInputText iBorder;
    protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
    protected System.Web.UI.HtmlControls.HtmlInputText iVspace;
    protected System.Web.UI.HtmlControls.HtmlInputText iHspace;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
    protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    //图片存储目录路径
    string picPath = System.Configuration.ConfigurationManager.AppSettings["SystemPath"];
    

    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
    
    //生成一个以时间和随机数结合命名的图片文件名
    //传入一个: 原始文件名
    //传出一个: 例如:pic08031601011234.jpg
    public string MakeFileName(string FileName)
    {
        FileInfo fi = new FileInfo(FileName);
               
        // Extension keeps the leading dot and the original case, e.g. ".JPG"; a name without an
        // extension yields an empty string.
        string ext = fi.Extension;
        DateTime now = DateTime.Now;
        // yyMMddHHmm gives ten digits to the minute. Next(1000, 9999) adds four digits from 1000
        // to 9998, because the upper bound is exclusive. A .jpg upload therefore becomes "pic"
        // plus 14 digits plus ".jpg".
        string strNow = now.ToString("yyMMddHHmm");
        Random rnd = new Random();
        strNow = strNow + rnd.Next(1000, 9999).ToString();
        string NewName = "pic" + strNow + ext;
        return NewName;
    }

    private static string JsStringEncode(string s)
    {
        // Backslashes are doubled first so the backslashes added by the later replacements are not
        // doubled again. Angle brackets become \x3c and \x3e, so the result cannot contain a
        // literal </script>.
        return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
            .Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e");
    }

    protected void Button1_ServerClick(object sender, System.EventArgs e)
    {
        // Limit is in bytes: 2020000, a little under 2 MB, which the message below calls 2M. A
        // file of exactly 2020000 bytes passes.
        int FileSize = 2020000;//按照最大附件值限制
        //检查文件格式是否为图片
        FileInfo fi = new FileInfo(iFile.PostedFile.FileName);
        // Lower-casing makes the extension check case-insensitive, so "photo.PNG" is accepted. The
        // type check runs before the size check, so a wrong type reports only the type error.
        string ext = fi.Extension.ToLower();
        //如果文件格式不符
        if (ext != ".gif" && ext != ".jpg" && ext != ".jpeg" && ext != ".png" && ext != ".bmp")
        {
            msg.Visible = true;
            msg.Text = "类型错误";
        }
        //检查文件大小是否符合要求
        else if (iFile.PostedFile.ContentLength > FileSize)
        {
            msg.Visible = true;
            msg.Text = "文件不能大于2M！";
        }
        else
        {
            //为避免重复，生成一个随机的图片文件名
            string NewName = this.MakeFileName(iFile.PostedFile.FileName);
            
            iFile.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(picPath)  + NewName);

            // The src always points under WebPic/ with the generated name. It is written unquoted
            // and ends in a space so the next attribute can follow.
            string mysrc = "src=" + "WebPic/" + NewName+ " ";//图片地址

            // Each optional attribute defaults to a single space when its field is empty, so the
            // joined tag keeps its spacing. Entered text is attribute-encoded and quoted.
            string myalt = " ";//图片提示信息
            if (iAlt.Value != "")
            {
                myalt = "alt=\"" + HttpUtility.HtmlAttributeEncode(iAlt.Value) + "\" ";
            }

            string myalign = " ";//图片位置    
            // Index 0 counts as no alignment chosen; any other item adds its value as an align
            // attribute.
            if (iAlign.SelectedIndex != 0)
            {
                myalign = "align=" + iAlign.SelectedValue + " ";
            }

            // Unlike the other fields, an empty border field still produces border=0.
            string border = "border=0 ";//图片边框    
            if (iBorder.Value != "")
            {
                border = "border=\"" + HttpUtility.HtmlAttributeEncode(iBorder.Value) + "\" ";
            }

            string ihspace = " ";//图片与文字的水平边距    
            if (iHspace.Value != "")
            {
                ihspace = "hspace=\"" + HttpUtility.HtmlAttributeEncode(iHspace.Value) + "\" ";
            }

            string ivspace = " ";//图片与文字的垂直边距    
            if (iVspace.Value != "")
            {
                ivspace = "vspace=\"" + HttpUtility.HtmlAttributeEncode(iVspace.Value) + "\" ";
            }



            // Example: with only alt "Logo" filled in, the result is <img src=WebPic/NAME
            // alt="Logo"    border=0 >, where the three empty placeholders leave extra spaces.
            string ReStr = "<img " + mysrc + myalt + ihspace + ivspace + myalign + border + ">";
            // The opener window must define TALVADOR_InsertSymbol. The encoded tag is passed as
            // one single-quoted argument, and a second script then closes the popup.
            Response.Write("<script language =javascript>opener.TALVADOR_InsertSymbol('" + JsStringEncode(ReStr) + "');</script>");
            Response.Write("<script language =javascript>window.close();</script>");

        }

    }
    
    
}
