/*
 * Format checks on strings; each method returns false for null.
 */
using System.Text.RegularExpressions;

namespace EOffice.Components
{
    /// <summary>
    /// 正则表达式验证
    /// </summary>
    public class RegTools
    {
        /// <summary>
        /// 是否为电子邮件地址
        /// </summary>
        public bool isEmail(string text)
        {
            return text != null && Regex.IsMatch(text, @"^[\w\.\-]+@[\w\-]+(\.[\w\-]+)+$");
        }

        /// <summary>
        /// 是否为数字
        /// </summary>
        public bool isNum(string text)
        {
            // Only digits are accepted, so an empty string, a sign or a decimal point makes the
            // check fail.
            return text != null && Regex.IsMatch(text, @"^\d+$");
        }

        /// <summary>
        /// 是否为网页地址（http或https）
        /// </summary>
        public bool isWebUrl(string text)
        {
            System.Uri uri;
            // Relative addresses and schemes other than http and https are rejected.
            return System.Uri.TryCreate(text, System.UriKind.Absolute, out uri)
                && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
        }
    }
}
