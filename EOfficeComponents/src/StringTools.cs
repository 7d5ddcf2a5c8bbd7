/*
 * Static helpers for trimming, stripping tags, cutting, HTML encoding and measuring strings;
 * InputText combines tag stripping with Left.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace EOffice.Components
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public class StringTools
    {
        /// <summary>
        /// 清理用户输入：去掉首尾空白与HTML标记，并截到最大长度
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            if (text == null)
                return string.Empty;
            // Trimming happens before the tags are removed, so in "<b> x </b>" the spaces around x
            // remain. The length cap is applied after stripping.
            text = Regex.Replace(text.Trim(), "<[^>]*>", string.Empty);
            return Left(text, maxLength);
        }

        /// <summary>
        /// HTML编码，换行转为&lt;br&gt;
        /// </summary>
        public static string HtmlEnc(string text)
        {
            if (text == null)
                return string.Empty;
            // Encoding first keeps the inserted <br> tags from being escaped. Replacing \r\n
            // before \n yields one <br> per line break.
            return HttpUtility.HtmlEncode(text).Replace("\r\n", "<br>").Replace("\n", "<br>");
        }

        /// <summary>
        /// 取左边length个字符
        /// </summary>
        public static string Left(string text, int length)
        {
            if (text == null || length <= 0)
                return string.Empty;
            // For example, Left("abcdef", 3) gives "abc", and a string no longer than length is
            // returned whole.
            return text.Length > length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// 字符串的真实长度（汉字算两个字节）
        /// </summary>
        public static int StringTrueLength(string text)
        {
            int length = 0;
            if (text != null)
                foreach (char c in text)
                    length += c > 255 ? 2 : 1;
            return length;
        }
    }
}
