using System;
using System.Drawing;

namespace Glass
{
    /// <summary>
    /// 缩略图
    /// </summary>
    public class ImgThumbnail
    {
        /// <summary>
        /// Null for null. An image that fits in width x height is returned as it is; a larger one
        /// is scaled down to fit, keeping its aspect ratio.
        /// </summary>
        public static Image GetThumbnail(Image img, int width, int height)
        {
            if (img == null || (img.Width <= width && img.Height <= height))
                return img;
            double scale = Math.Min((double)width / img.Width, (double)height / img.Height);
            return new Bitmap(img, Math.Max(1, (int)(img.Width * scale)), Math.Max(1, (int)(img.Height * scale)));
        }
    }
}
