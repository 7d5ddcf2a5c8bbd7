using System;
using System.IO;

namespace EOffice.Components
{
    public class Image
    {
        private int width;

        /// <summary>
        /// Width of the box the thumbnail must fit in; getThumb and getThumb1 read it together with
        /// Height.
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        private int height;

        /// <summary>
        /// Must be set to a nonzero value before calling getThumb or getThumb1, since the box ratio
        /// Width / Height is a decimal division and throws DivideByZeroException on zero.
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }



        private string path;

        /// <summary>
        /// File that getThumb1 loads the source image from.
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        /// <summary>
        /// GetThumbnailImage requires an abort delegate; returning false means the thumbnail is
        /// never cancelled.
        /// </summary>
        private bool ThumbnailCallBack()
        {
            return false;
        }
        /// <summary>
        /// Decodes the stream, scales the image to fit the Width × Height box with its aspect ratio
        /// kept, and returns it as JPEG.
        /// </summary>
        public MemoryStream getThumb(Stream myMap)
        {
            int ImageWidth;
            int ImageHeight;
            System.Drawing.Image laImg = null;
            System.Drawing.Bitmap bp;
            bp = new System.Drawing.Bitmap(myMap);

            ImageWidth = bp.Width;
            ImageHeight = bp.Height;
            decimal yb = (decimal)ImageWidth / (decimal)ImageHeight;
            decimal ys = (decimal)Width / (decimal)Height;

            System.Drawing.Image.GetThumbnailImageAbort callb = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallBack);
            int rheight;
            int rwidth;
            // A box wider than the source fixes height. Example: a 400×800 source (yb 0.5) in a
            // 200×200 box (ys 1) gives height 200 and width 100. An 800×400 source (yb 2) takes
            // the else branch and gives 200×100.
            if (ys > yb)
            {
                rheight = Height;
                // Midpoint values round away from zero, so 100.5 becomes 101.
                rwidth = Decimal.ToInt32(decimal.Round(Convert.ToDecimal(rheight) * yb, 0, System.MidpointRounding.AwayFromZero));
            }
            else
            {
                rwidth = Width;
                rheight = Decimal.ToInt32(decimal.Round(Convert.ToDecimal(Width) / yb, 0, System.MidpointRounding.AwayFromZero));
            }
            laImg = bp.GetThumbnailImage(rwidth, rheight, callb, IntPtr.Zero);
            bp.Dispose();
            // After Save the stream position is at its end, so a reader must set Position to 0
            // first.
            MemoryStream mys = new MemoryStream();
            laImg.Save(mys, System.Drawing.Imaging.ImageFormat.Jpeg);
            return mys;
        }
        /// <summary>
        /// Same scaling as getThumb, but the source is read from the Path file.
        /// </summary>
        public MemoryStream getThumb1()
        {
            int ImageWidth;
            int ImageHeight;
            System.Drawing.Image laImg = null;
            System.Drawing.Bitmap bp;
            bp = new System.Drawing.Bitmap(path);

            ImageWidth = bp.Width;
            ImageHeight = bp.Height;
            decimal yb = (decimal)ImageWidth / (decimal)ImageHeight;
            decimal ys = (decimal)Width / (decimal)Height;

            System.Drawing.Image.GetThumbnailImageAbort callb = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallBack);
            int rheight;
            int rwidth;
            if (ys > yb)
            {
                rheight = Height;
                rwidth = Decimal.ToInt32(decimal.Round(Convert.ToDecimal(rheight) * yb, 0, System.MidpointRounding.AwayFromZero));
            }
            else
            {
                rwidth = Width;
                rheight = Decimal.ToInt32(decimal.Round(Convert.ToDecimal(Width) / yb, 0, System.MidpointRounding.AwayFromZero));
            }
            laImg = bp.GetThumbnailImage(rwidth, rheight, callb, IntPtr.Zero);
            bp.Dispose();
            MemoryStream mys = new MemoryStream();
            laImg.Save(mys, System.Drawing.Imaging.ImageFormat.Jpeg);
            return mys;
        }
    }
}
