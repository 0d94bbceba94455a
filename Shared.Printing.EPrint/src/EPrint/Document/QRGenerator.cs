/*
 * Renders a string as a QR code PNG with QRCoder and System.Drawing. QRCodeBase64 calls QRCode and
 * then wraps the PNG bytes as base64 text for embedding.
 */
using QRCoder;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Shared.Printing.EPrint.Document
{
    public static class QRGenerator
    {
        /// <summary>
        /// Null colours default to black modules on white. pixelPerModule sets how many pixels wide
        /// each module is drawn. The final true passed to GetGraphic asks QRCoder to draw the
        /// quiet-zone border.
        /// </summary>
        public static byte[] QRCode(string value, Color? darkColor = null, Color? lightColor = null, QRCodeGenerator.ECCLevel correctionLevel = QRCodeGenerator.ECCLevel.M, int pixelPerModule = 2)
        {
            var _darkColor = darkColor ?? Color.Black;
            var _lightColor = lightColor ?? Color.White;
            byte[] finalresult = null;
            using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
            using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(value, correctionLevel))
            using (QRCode qrCode = new QRCode(qrCodeData))
            using (Bitmap qrCodeImage = qrCode.GetGraphic(pixelPerModule, _darkColor, _lightColor, true))
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The clone leaves out the last pixel column and the last pixel row. A 58×58
                // bitmap, for example, comes out 57×57.
                var croppedImage = qrCodeImage.Clone(new Rectangle(0, 0, qrCodeImage.Width - 1, qrCodeImage.Height - 1), qrCodeImage.PixelFormat);

                croppedImage.Save(memoryStream, ImageFormat.Png);
                finalresult = memoryStream.ToArray();
            }
            return finalresult;
        }

        public static string QRCodeBase64(string value, int pixelPerModule = 2, Color? darkColor = null, Color? lightColor = null, QRCodeGenerator.ECCLevel correctionLevel = QRCodeGenerator.ECCLevel.M)
        {
            string final = null;
            // A null, empty or whitespace value returns null without rendering anything. An
            // exception from ToBase64 also leaves the result null, but exceptions from rendering
            // are not caught here.
            if (!string.IsNullOrWhiteSpace(value))
            {
                var pngBytes = QRCode(value, darkColor, lightColor, correctionLevel, pixelPerModule);
                try
                {
                    final = Shared.Utils.Utilities.FileUtilities.ToBase64(pngBytes);
                }
                catch (Exception)
                {
                }
            }

            return final;
        }
    }
}
