// Stands in for dbAutoTrack.PDFWriter.Imaging.ImageCodecInfo and Graphics.ImageProcessor (not served): how images
// are encoded before PDFsharp embeds them.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace dbAutoTrack.PDFWriter.Imaging
{
    public sealed class ImageCodecInfo
    {
        private ImageCodecInfo(string mimeType, ImageFormat format)
        {
            MimeType = mimeType;
            Format = format;
        }

        public string MimeType { get; }
        public ImageFormat Format { get; }

        /// <summary>Images are embedded as PNG, which keeps transparency.</summary>
        public static readonly ImageCodecInfo Png = new ImageCodecInfo("image/png", ImageFormat.Png);
    }
}

namespace dbAutoTrack.PDFWriter.Graphics.ImageProcessor
{
    public static class ImageEncoder
    {
        public static MemoryStream Encode(Image image, Imaging.ImageCodecInfo codec)
        {
            var ms = new MemoryStream();
            using (var bmp = new Bitmap(image))
                bmp.Save(ms, codec.Format);
            ms.Position = 0;
            return ms;
        }
    }
}
