/*
 * Resizes and square-crops images with System.Drawing. ResizeImage decodes a byte array and
 * computes a target size from a requested height and optional maximum width. It scales the image
 * with Resize, then re-encodes it as PNG when the source was PNG and as JPEG otherwise. Resize and
 * CropCenter return new Bitmaps that the caller owns.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Shared.Utils.Utilities
{
    public class UniversalImage
    {
        public Byte[] ResizeImage(Byte[] imageBytes, int htOfImage, int maxOfWidth = 0)
        {
            Image tmpImage, newImage;

            tmpImage = MakeImage(imageBytes);

            // Width follows the source aspect ratio: an 800x600 image with htOfImage 300 gives 800
            // * (300 / 600) = 400. Convert.ToInt32 rounds to nearest, with ties to even.
            var widthOfImage = Convert.ToInt32((Convert.ToDouble(tmpImage.Width) * (Convert.ToDouble(htOfImage) / Convert.ToDouble(tmpImage.Height))));

            // A maxOfWidth of 0 means no cap. Otherwise, if the width exceeds it, the height is
            // recomputed from the cap: with maxOfWidth 200, height becomes 600 * (200 / 800) = 150
            // and width becomes 200.
            if (maxOfWidth != 0 && widthOfImage > maxOfWidth)
            {
                htOfImage = Convert.ToInt32((Convert.ToDouble(tmpImage.Height) * (Convert.ToDouble(maxOfWidth) / Convert.ToDouble(tmpImage.Width))));
                widthOfImage = maxOfWidth;
            }

            Size imgSize = new Size(widthOfImage, htOfImage);
            newImage = Resize(tmpImage, imgSize);

            using (var stream = new MemoryStream())
            {
                // Checked on the decoded source; every other format, such as GIF or BMP, is
                // written as JPEG.
                if (ImageFormat.Png.Equals(tmpImage.RawFormat))
                {
                    newImage.Save(stream, ImageFormat.Png);
                }
                else
                {
                    newImage.Save(stream, ImageFormat.Jpeg);
                }
                return stream.ToArray();
            }
        }

        private Image MakeImage(Byte[] byteArrayIn)
        {
            // The MemoryStream is left open because GDI+ needs the source stream open for the
            // lifetime of the image.
            return Image.FromStream(new MemoryStream(byteArrayIn)); ;
        }

        /// <summary>
        /// With preserveAspectRatio, the image is fitted inside size by the smaller scale factor,
        /// with truncation: 800x600 into 400x400 uses min(0.5, 0.667) = 0.5 and gives 400x300.
        /// Without it, the image is stretched to exactly size.
        /// </summary>
        public static Image Resize(Image image, Size size, bool preserveAspectRatio = true)
        {
            int newWidth;
            int newHeight;

            if (preserveAspectRatio)
            {
                int originalWidth = image.Width;
                int originalHeight = image.Height;
                float percentWidth = (float)size.Width / (float)originalWidth;
                float percentHeight = (float)size.Height / (float)originalHeight;
                float percent = percentHeight < percentWidth ? percentHeight : percentWidth;
                newWidth = (int)(originalWidth * percent);
                newHeight = (int)(originalHeight * percent);
            }
            else
            {
                newWidth = size.Width;
                newHeight = size.Height;
            }

            Image newImage = new Bitmap(newWidth, newHeight);
            using (Graphics graphicsHandle = Graphics.FromImage(newImage))
            {
                graphicsHandle.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphicsHandle.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                // SourceCopy writes source pixels over the destination without blending, so
                // transparency is carried over unchanged.
                graphicsHandle.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphicsHandle.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphicsHandle.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphicsHandle.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                graphicsHandle.DrawImage(image, 0, 0, newWidth, newHeight);
            }

            return newImage;
        }

        /// <summary>
        /// Cuts the largest centered square, with side min(width, height), without scaling; width /
        /// (width / height) is the height. An 800x600 image gives a 600x600 square taken from x =
        /// 100, y = 0, and 600x800 gives 600x600 from x = 0, y = 100.
        /// </summary>
        public static Image CropCenter(Image image)
        {
            int origW = image.Width;
            int origH = image.Height;
            double originalWidthheightRatio = Convert.ToDouble(origW) / Convert.ToDouble(origH);
            double NewWidthheightRatio = 1;
            int newWidth = Math.Min(Convert.ToInt32(((origW * NewWidthheightRatio) / originalWidthheightRatio)), origW);
            int newHeight = Convert.ToInt32((newWidth / NewWidthheightRatio));
            Bitmap bmp = new Bitmap(newWidth, newHeight);
            // Matching the source DPI keeps the DrawImage call below, which takes no destination
            // size, from scaling the cropped area.
            bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                gr.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // The difference is halved with integer division before conversion, so an odd
                // difference drops the half pixel: 801 - 600 = 201 gives 100.
                int sourceCopy_x = originalWidthheightRatio > NewWidthheightRatio ? Convert.ToInt32((Convert.ToDouble((origW - newWidth) / 2))) : 0;
                int sourceCopy_y = (originalWidthheightRatio < NewWidthheightRatio) ? Convert.ToInt32((Convert.ToDouble((origH - newHeight) / 2))) : 0;
                Rectangle area = new Rectangle(new Point(sourceCopy_x, sourceCopy_y), new Size(newWidth, newHeight));
                gr.DrawImage(image, 0, 0, area, GraphicsUnit.Pixel);
            }
            return bmp;
        }
    }
}
