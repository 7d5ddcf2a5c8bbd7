/*
 * Static helpers shared by web pages: path containment checks, configuration lookups, client
 * address lookup, password hashing and reversible string encryption. EncryptDES and DecryptDES
 * undo each other only when given the same key, and both rely on the shared IV in Keys and on
 * Base64 as the text form of the ciphertext.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Security.Cryptography;
using System.Text;

namespace EOffice.Components
{
	public class Utility
	{
        /// <summary>
        /// Both EncryptDES and DecryptDES use this as the DES IV, so changing it leaves strings
        /// encrypted earlier unreadable.
        /// </summary>
        static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// 路径是否在文件夹之内（含文件夹本身）；路径无效时为否
        /// </summary>
        public static bool IsInsideFolder(string path, string folder)
        {
            try
            {
                // A trailing separator is appended to both paths so that a folder "C:\data" does
                // not match "C:\database\x". A path equal to the folder counts as inside.
                // GetFullPath also resolves ".." segments before the comparison.
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // GetFullPath throws on null, empty or malformed paths, and those paths count as
                // outside.
                return false;
            }
        }

        /// <summary>
        /// DES密钥，取自配置DesKey
        /// </summary>
        public static string DesKey
        {
            // This returns null when the setting is missing. EncryptDES and DecryptDES then fail
            // inside their try blocks and return their input unchanged.
            get { return System.Configuration.ConfigurationManager.AppSettings["DesKey"]; }
        }

        /// <summary>
        /// 初始密码，取自配置InitialPassword
        /// </summary>
        public static string InitialPassword
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["InitialPassword"]; }
        }

        public static string GetClientIP(System.Web.UI.Page page)
        {
            String ClientIP="";

            // The forwarded header takes precedence over the socket address. It is returned raw,
            // so it may hold several comma-separated addresses.
            if (page.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] == null)
            {
                ClientIP = page.Request.ServerVariables["Remote_Addr"];
            }
            else
            {
                ClientIP = page.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            }
            return ClientIP;
        }


        public static byte[] EncryptPassword(string password)
        {
            // The password is encoded as UTF-16LE before SHA-1 hashing, which returns a 20-byte
            // digest. A stored hash only matches one computed with this same encoding.
            UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] clearTextBytes = encoding.GetBytes(password);
            SHA1 sha = new SHA1CryptoServiceProvider();
            byte[] encryptedPassword = sha.ComputeHash(clearTextBytes);
            return encryptedPassword;

        }
        ///<summary>
        /// DES加密
        ///</summary>
        ///<param name="encryptString">要加密的字符串</param>
        ///<param name="encryptKey">密钥</param>
        ///<returns>加密后的字符串</returns>
        public static string EncryptDES(string encryptString, string encryptKey)
        {
            try
            {
                // DES needs an 8-byte key, so only the first 8 characters are used: "abcdefgh12"
                // becomes "abcdefgh". A key shorter than 8 characters, or one whose characters
                // encode to other than 8 UTF-8 bytes, throws and reaches the catch.
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block. Without it, ToArray would miss
                // data. For example, 5 input bytes give 8 cipher bytes, which is 12 Base64
                // characters.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                // On any exception the input comes back unchanged instead of an error.
                return encryptString;
            }
        }

        ///<summary>
        /// DES解密
        ///</summary>
        ///<param name="decryptString">要解密的字符串</param>
        ///<param name="decryptKey">密钥</param>
        ///<returns>解密后的字符串</returns>
        public static string DecryptDES(string decryptString, string decryptKey)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                byte[] rgbIV = Keys;
                // The input must be Base64 produced by EncryptDES. Bad Base64, or a wrong key that
                // usually fails the padding check, returns the input unchanged.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return  decryptString;
            }
        }
        /// <summary>
        /// This is the inverse of FromByteToString, so a UTF-8 round trip returns the original
        /// string.
        /// </summary>
        public static byte[] FromStringToByte(string myString)
        {
            System.Text.Encoding utf8=System.Text.Encoding.GetEncoding("utf-8");
            byte[] myByte=utf8.GetBytes(myString);
            return myByte;
        }

        public static string FromByteToString(byte[] myByte)
        {
            System.Text.Encoding utf8=System.Text.Encoding.GetEncoding("utf-8");
            string myString=utf8.GetString(myByte);
            return myString;
        }
    }
}
