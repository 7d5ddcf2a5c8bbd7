/*
 * Generates a five-character code of digits and capital letters from a cryptographic random
 * source, stores it in the session under "CheckCode", and sends it back as a GIF image with
 * interference lines and noise pixels. Page_Load runs both steps in order, so the session value is
 * set before the image is drawn. All image drawing goes through one static lock.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
public class CheckCode : System.Web.UI.Page
{
    protected HtmlForm form1;

    /// <summary>
    /// 获取强类型的个性化配置信息。
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    new protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        CreateCheckCodeImage(GenerateCheckCode());
    }

    private String GenerateCheckCode()
    {
        String checkCode = String.Empty;

        byte[] randomBytes = new byte[4];
        using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
        {
            for (int i = 0; i < 5; i++)
            {
                int number;
                random.GetBytes(randomBytes);
                // Masking with int.MaxValue clears the sign bit, so number is never negative and
                // the modulo results below stay within the digit and letter ranges.
                number = BitConverter.ToInt32(randomBytes, 0) & int.MaxValue;

                char code;
                // The parity of number picks the kind of character. For example, 7 is odd, so 7 %
                // 26 = 7 gives 'H'.
                if (number % 2 == 0)
                    code = (char)('0' + (char)(number % 10));
                else
                    code = (char)('A' + (char)(number % 26));

                checkCode += code.ToString();
            }
        }

        // Each load overwrites the session value, so only the code from the most recent image is
        // kept.
        Session["CheckCode"] = checkCode;//验证码只存在服务器端

        return checkCode;
    }

    // Mono's drawing library (libgdiplus with pango) crashes when two requests draw text at once.
    private static readonly object DrawLock = new object();

    private void CreateCheckCodeImage(String checkCode)
    {
        // The lock is static, so it serializes drawing across all requests in the process, not
        // just within one page.
        lock (DrawLock)
            CreateCheckCodeImageLocked(checkCode);
    }

    private void CreateCheckCodeImageLocked(String checkCode)
    {
        // An empty or whitespace-only code returns without writing any image.
        if (checkCode == null || checkCode.Trim() == String.Empty)
            return;

        // The width allows 12.5 pixels per character, rounded up. Five characters give 62.5, so
        // the image is 63 by 22 pixels.
        Bitmap image = new Bitmap((int)Math.Ceiling((checkCode.Length * 12.5)), 22);
        Graphics g = Graphics.FromImage(image);

        try
        {
            //生成随机生成器
            Random random = new Random();

            //清空图片背景色
            g.Clear(Color.White);

            //画图片的干扰线
            for (int i = 0; i < 25; i++)
            {
                int x1 = random.Next(image.Width);
                int x2 = random.Next(image.Width);
                int y1 = random.Next(image.Height);
                int y2 = random.Next(image.Height);

                g.DrawLine(new Pen(Color.Silver), x1, y1, x2, y2);
            }

            Font font = new Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic));
            LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height),
             Color.Blue, Color.DarkRed, 1.2f, true);
            g.DrawString(checkCode, font, brush, 2, 2);
            for (int i = 0; i < 100; i++)
            {
                int x = random.Next(image.Width);
                int y = random.Next(image.Height);

                image.SetPixel(x, y, Color.FromArgb(random.Next()));
            }

            //画图片的边框线
            g.DrawRectangle(new Pen(Color.Silver), 0, 0, image.Width - 1, (image.Height - 1));

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            image.Save(ms, ImageFormat.Gif);
            // ClearContent drops any buffered page output, so the response body holds only the GIF
            // bytes.
            Response.ClearContent();
            Response.ContentType = "image/Gif";
            Response.BinaryWrite(ms.ToArray());
        }
        finally
        {
            // Runs even if drawing or writing throws, and releases the Graphics before the Bitmap
            // it draws on.
            g.Dispose();
            image.Dispose();
        }
    }
}
