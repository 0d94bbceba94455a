using System.Drawing;
using QRCoder;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// QR codes as base64 PNG for member cards and messages; hands on to the printing part's generator.
    /// </summary>
    public class QRGenerator
    {
        public string QRCodeBase64(string value, int pixelPerModule = 2, Color? darkColor = null, Color? lightColor = null, QRCodeGenerator.ECCLevel correctionLevel = QRCodeGenerator.ECCLevel.M)
        {
            return Shared.Printing.EPrint.Document.QRGenerator.QRCodeBase64(value, pixelPerModule, darkColor, lightColor, correctionLevel);
        }
    }
}
