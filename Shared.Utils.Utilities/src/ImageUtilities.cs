using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Shared.Utils.Utilities
{
    public class ImageUtilities
    {
        public static Image GetImageFromPath(string path)
        {
            Image image = null;

            if (!String.IsNullOrWhiteSpace(path))
            {
                try
                {
                    image = Image.FromFile(path);
                }
                catch (Exception ex)
                {
                    throw new Exception("A imagem não foi encontrada.", ex);
                }
            }

            return image;
        }

        public static string ImageToBase64(Image image, ImageFormat format)
        {
            try
            {
                // Convert Image to byte[]
                using (var ms = new MemoryStream())
                {
                    image.Save(ms, format);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch
            {
                return null;
            }
        }

        public static Image GetImageFromBase64(string _base64)
        {
            //Convert Base64 String to byte[]
            var memoryStream = new MemoryStream(Convert.FromBase64String(_base64)) {Position = 0};
            Bitmap bitmap = (Bitmap)Bitmap.FromStream(memoryStream);

            // The stream must stay open for the lifetime of the returned image.
            return bitmap;
        }
        public static Image GetImageFromBase64(string _base64, out byte[] byteBuffer)
        {
            //Convert Base64 String to byte[]
            byteBuffer = Convert.FromBase64String(_base64);

            var memoryStream = new MemoryStream(byteBuffer) { Position = 0 };
            Bitmap bitmap = (Bitmap)Bitmap.FromStream(memoryStream);

            // The stream must stay open for the lifetime of the returned image.
            return bitmap;
        }
        public static Image ByteArrayToImage(byte[] byteArrayIn)
        {
            try
            {
                // The stream must stay open for the lifetime of the returned image.
                var ms = new MemoryStream(byteArrayIn, 0, byteArrayIn.Length);
                return Image.FromStream(ms, true);
            }
            catch { }

            return null;
        }

        public static Image GetImageFromByteArray(byte[] image)
        {


            return Image.FromStream(new MemoryStream(image));


        }



        public static string GetBase64ImageFromPath(string path)
        {
            string picBase64 = "";

            if (!String.IsNullOrWhiteSpace(path))
            {
                try
                {
                    using (Image img = GetImageFromPath(path))
                    {
                        if (img != null)
                            picBase64 = ImageToBase64(img, ImageFormat.Jpeg);
                    }

                }
                catch (Exception e)
                {
                    throw new Exception("Não foi possivel ler o caminho do ficheiro em: " + path, e);
                }
            }

            return picBase64;
        }

        public static bool IsValidImage(byte[] img)
        {
            try
            {
                using (var ms = new MemoryStream(img))
                {
                    Image returnImage = Image.FromStream(ms);
                    return true;
                }

            }
            catch { }

            return false;
        }

        public static Bitmap RefactorImage(Stream stream, int width, int height, bool fromCenter, int fromPointX = 0, int fromPointY = 0)
        {
            var image = Image.FromStream(stream);

            return RefactorImage(image, width, height, fromCenter, fromPointX, fromPointY);
        }

        public static Bitmap RefactorImage(Image source, int width, int height, bool fromCenter, int fromPointX = 0, int fromPointY = 0)
        {
            // Obtain image size
            var imgWidth = source.Width;
            var imgHeight = source.Height;

            // Calculate the scale and resize ratio of the crop
            var scale = Convert.ToDouble(imgWidth) / Convert.ToDouble(imgHeight);
            var resize = Convert.ToDouble(width) / Convert.ToDouble(height);

            // Resizes the area to crop based on the received dimensions
            var  CropWidth = Math.Min(Convert.ToInt32(imgWidth * resize / scale), imgWidth);
            var CropHeight = Convert.ToInt32(CropWidth / resize);

            // Obtains the position to crop
            if (fromCenter)
            {
                fromPointX = scale > resize ? Convert.ToInt32(Convert.ToDouble((imgWidth - CropWidth) / 2)) : 0;
                fromPointY = scale < resize ? Convert.ToInt32(Convert.ToDouble((imgHeight - CropHeight) / 2)) : 0;
            }

            // Create a rectangle with the selected area for the crop
            var section = new Rectangle(new Point(fromPointX, fromPointY), new Size(CropWidth, CropHeight));

            // Cut image based on the section
            var cropImage = CropImage(source, section);


            // Resized image cropped
            return ResizeImage(cropImage, width, height);
        }

        /// <summary>
        /// Cut the image selecting a section
        /// </summary>
        /// <param name="source">Image to cut</param>
        /// <param name="section">Section to cut</param>
        /// <returns>Resulting Image</returns>
        public static Bitmap CropImage(Image source, Rectangle section)
        {
            // Create a new Image with the dimensions of the rectangle passed as a parameter
            var bitmap = new Bitmap(section.Width, section.Height);

            bitmap.SetResolution(source.HorizontalResolution, source.VerticalResolution);

            foreach (var pi in source.PropertyItems)
            {
                bitmap.SetPropertyItem(pi);
            }

            // Creates a drawing area for a bitmap
            using (var g = Graphics.FromImage(bitmap))
                // Draws a new image from the selected section
                g.DrawImage(source, 0, 0, section, GraphicsUnit.Pixel);

            return bitmap;
        }

        /// <summary>
        /// Resize an image
        /// </summary>
        /// <param name="image">Image to resize</param>
        /// <param name="width">New width</param>
        /// <param name="height">New height</param>
        /// <returns>The resulting image</returns>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            if (image.Size.Width == width && image.Size.Height == height)
            {
                return new Bitmap(image);
            }

            // Create a rectangle with the dimentions for the new Image
            var rectangle = new Rectangle(0, 0, width, height);

            // Creates a new bitmap with the objectives dimentions
            var newImage = new Bitmap(width, height);

            newImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            foreach (var pi in image.PropertyItems)
            {
                newImage.SetPropertyItem(pi);
            }

            using (var g = Graphics.FromImage(newImage))
            {
                // Define Graphics quality
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.CompositingMode = CompositingMode.SourceCopy;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Queue of image attribute encapsulates
                using (var queue = new ImageAttributes())
                {
                    queue.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, queue);
                }
            }

            return newImage;
        }

        /// <summary>
        /// Resize image using the object Stream
        /// </summary>
        /// <param name="stream">Strem with the received image</param>
        /// <param name="heigth">Height to resize</param>
        /// <param name="width">Width to resize</param>
        /// <param name="keepAspectRatio">Flag to indicate whether or not to preserve the image's aspect ratio (proportion)</param>
        /// <param name="getCenter">Flag to indicate whether or not to preserve the image's aspect ratio (proportion) in the center</param>
        /// <returns></returns>
        public static Image ResizeImageFromStream(Stream stream, int heigth, int width, bool keepAspectRatio, bool getCenter)
        {
            Image originalImg;
            originalImg = Image.FromStream(stream);
            return ResizeImageFromImage(originalImg, heigth, width, keepAspectRatio, getCenter);
        }

        /// <summary>
        /// Resize image using the object Stream
        /// </summary>
        /// <param name="stream">Image to resize</param>
        /// <param name="heigth">Height to resize</param>
        /// <param name="width">Width to resize</param>
        /// <param name="keepAspectRatio">Flag to indicate whether or not to preserve the image's aspect ratio (proportion)</param>
        /// <param name="getCenter">Flag to indicate whether or not to preserve the image's aspect ratio (proportion) in the center</param>
        /// <returns></returns>
        public static Image ResizeImageFromImage(Image image, int heigth, int width, bool keepAspectRatio, bool getCenter)
        {
            var newHeight = heigth;

            image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            
            if ((keepAspectRatio || getCenter))
            {
                var top = 0;
                var ratio = (double)image.Width / width;

                if (getCenter)
                {
                    top = (int)((image.Height - (heigth * ratio)) / 2);
                    var rect = new Rectangle(new Point(0, top), new Size(image.Width, (int)(heigth * ratio)));
                    var picture = new Bitmap((Bitmap)image);

                    using (var bitMap = new Bitmap(rect.Width, rect.Height))
                    {
                        var graphic = Graphics.FromImage(bitMap);

                        graphic.DrawImage(picture, 0, 0, rect, GraphicsUnit.Pixel);
                        image = bitMap;
                        picture.Dispose();
                        graphic.Dispose();

                        return image.GetThumbnailImage(width, heigth, null, IntPtr.Zero);
                    }
                }

                newHeight = (int)(image.Height / ratio);

            }

            return image.GetThumbnailImage(width, newHeight, null, IntPtr.Zero);
        }
        public static byte[] CopyImageToByteArray(Image theImage)
        {
            using (var ms = new MemoryStream())
            {
                theImage.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public static byte[] CopyImageToByteArray(Image theImage, ImageFormat format)
        {
            using (var ms = new MemoryStream())
            {
                theImage.Save(ms, format);
                return ms.ToArray();
            }
        }

        public static string ConvertStringToBase64(byte[] blob)
        {
            string str = null;
            if(blob != null)
            {
            str = "data:image;base64," + Convert.ToBase64String(blob);
            }


            return str;
        }

        public static string ConvertBlobToBase64(byte[] blob)
        {
            string str = null;
            if (blob != null)
            {
                str = Convert.ToBase64String(blob);
            }


            return str;
        }

        public static string ConvertStringToBase64(byte[] blob, string mimetype)
        {
            string str = null;
            if (blob != null)
            {
                str = "data:" + mimetype + ";base64," + Convert.ToBase64String(blob);
            }

           
            return  str;
        }

        public static Image GetImageFromBlob(byte[] img)
        {
            try
            {
                // The stream must stay open for the lifetime of the returned image.
                return Image.FromStream(new MemoryStream(img));

            }
            catch { }

            return null;
        }

        public static string GetResizedBase64Image(byte[] imageBytes, int height, int maxWidth)
        {
            string result = null;
            byte[] imageResized = GetResizedImage(imageBytes, height, maxWidth);
            if (imageResized != null)
            {
                result = Convert.ToBase64String(imageResized);
            }

            return result;
        }

        public static byte[] GetResizedImage(byte[] imageBytes, int height, int maxWidth)
        {
            var universalImage = new UniversalImage();
            return universalImage.ResizeImage(imageBytes, height, maxWidth);
        }

        public static Image ImageQualityRefactor(Image source, int width, int height, bool fromCenter, int fromPointX = 0, int fromPointY = 0, long quality = 75L)
        {
            // Obtain image size
            var imgWidth = source.Width;
            var imgHeight = source.Height;

            // Calculate the scale and resize ratio of the crop
            var scale = Convert.ToDouble(imgWidth) / Convert.ToDouble(imgHeight);
            var resize = Convert.ToDouble(width) / Convert.ToDouble(height);

            // Resizes the area to crop based on the received dimensions
            var CropWidth = Math.Min(Convert.ToInt32(imgWidth * resize / scale), imgWidth);
            var CropHeight = Convert.ToInt32(CropWidth / resize);

            // Obtains the position to crop
            if (fromCenter)
            {
                fromPointX = scale > resize ? Convert.ToInt32(Convert.ToDouble((imgWidth - CropWidth) / 2)) : 0;
                fromPointY = scale < resize ? Convert.ToInt32(Convert.ToDouble((imgHeight - CropHeight) / 2)) : 0;
            }

            // Create a rectangle with the selected area for the crop
            var section = new Rectangle(new Point(fromPointX, fromPointY), new Size(CropWidth, CropHeight));

            // Cut image based on the section
            var cropImage = CropImage(source, section);


            // Resized image cropped
            return ImageQualityResize(cropImage, width, height, quality);
        }

        public static Image ImageQualityResize(Image image, int width, int height, long quality = 75L)
        {
            if (image.Size.Width == width && image.Size.Height == height)
            {
                return new Bitmap(image);
            }

            // Create a rectangle with the dimentions for the new Image
            var rectangle = new Rectangle(0, 0, width, height);

            // Creates a new bitmap with the objectives dimentions
            var newImage = new Bitmap(width, height);

            newImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            foreach (var pi in image.PropertyItems)
            {
                newImage.SetPropertyItem(pi);
            }

            using (var g = Graphics.FromImage(newImage))
            {
                // Define Graphics quality
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.CompositingMode = CompositingMode.SourceCopy;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Queue of image attribute encapsulates
                using (var queue = new ImageAttributes())
                {
                    queue.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, queue);
                }
            }

            // Codec parameters queue
            var myStream = new MemoryStream();
            var myEncoder = System.Drawing.Imaging.Encoder.Quality;
            var myEncoderParameter = new EncoderParameter(myEncoder, quality);
            var myImageCodecInfo = ImageCodecInfo.GetImageEncoders().FirstOrDefault(o => o.FormatID == ImageFormat.Jpeg.Guid);
            var myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = myEncoderParameter;
            newImage.Save(myStream, myImageCodecInfo, myEncoderParameters);
            myStream.Position = 0;
            return Image.FromStream(myStream);
        }

        /// <summary>
        /// Retriving an imageFormat of a givimage MIME type
        /// </summary>
        /// <param name="mimeType">The image MIME type</param>
        /// <returns>IamgeFormat of the given MIME type</returns>
        public static ImageFormat ImageFormatFromMimeType(string mimeType)
        {
            switch (mimeType)
            {
                case "image/jpg":
                case "image/jpeg":
                    return ImageFormat.Jpeg;
                case "image/gif":
                    return ImageFormat.Gif;
                case "image/bmp":
                    return ImageFormat.Bmp;
                case "image/tiff":
                    return ImageFormat.Tiff;
                case "image/png":
                    return ImageFormat.Png;
                default:
                    return ImageFormat.Png;
            }
        }

    }
}
