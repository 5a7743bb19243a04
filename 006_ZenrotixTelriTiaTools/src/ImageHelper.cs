using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Full-size image loading and EXIF size updates for the saved (cropped) images.
    /// </summary>
    public static class ImageHelper
    {
        // EXIF PixelXDimension / PixelYDimension
        private const string EXIF_PIXELWIDTH_QUERY = "/app1/ifd/exif/subifd:{uint=40962}";
        private const string EXIF_PIXELHEIGHT_QUERY = "/app1/ifd/exif/subifd:{uint=40963}";

        /// <summary>
        /// First frame of the image file. The file is read into memory at once, so it is not kept
        /// open and the metadata stays readable.
        /// </summary>
        public static BitmapFrame LoadBitmapFrame(string path)
        {
            MemoryStream ms = new MemoryStream(File.ReadAllBytes(path));
            BitmapDecoder decoder = BitmapDecoder.Create(ms, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.OnLoad);
            return decoder.Frames[0];
        }

        public static void SetEXIFPixelWidth(BitmapMetadata metadata, int width)
        {
            SetEXIF(metadata, EXIF_PIXELWIDTH_QUERY, width);
        }

        public static void SetEXIFPixelHeight(BitmapMetadata metadata, int height)
        {
            SetEXIF(metadata, EXIF_PIXELHEIGHT_QUERY, height);
        }

        /// <summary>
        /// Metadata without an EXIF block (PNG, BMP...) is left as it is.
        /// </summary>
        private static void SetEXIF(BitmapMetadata metadata, string query, int value)
        {
            try
            {
                if (metadata.ContainsQuery(query))
                    metadata.SetQuery(query, (uint)value);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rectangle of the thumbnail times ratio (full width / thumbnail width), in whole pixels
        /// and kept inside the full image. Example: (10.2, 5, 40, 30) with ratio 10 on a
        /// 4000 x 3000 image gives (102, 50, 400, 300).
        /// </summary>
        public static Int32Rect ConvertRectThumbnailToInt32RectFullsize(Rect rect, double ratio, int pixelWidth, int pixelHeight)
        {
            int x = Math.Min(pixelWidth, Math.Max(0, (int)Math.Round(rect.X * ratio)));
            int y = Math.Min(pixelHeight, Math.Max(0, (int)Math.Round(rect.Y * ratio)));
            int width = Math.Min(pixelWidth - x, Math.Max(0, (int)Math.Round(rect.Width * ratio)));
            int height = Math.Min(pixelHeight - y, Math.Max(0, (int)Math.Round(rect.Height * ratio)));
            return new Int32Rect(x, y, width, height);
        }
    }
}
