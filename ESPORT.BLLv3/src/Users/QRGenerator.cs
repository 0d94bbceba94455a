using System.Drawing;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// QR codes for the service and the messages; the drawing is done by the printing library's generator.
    /// </summary>
    public class QRGenerator : BaseManager
    {
        public string QRCodeBase64(string value, int pixelPerModule = 2, Color? darkColor = null, Color? lightColor = null, QRCoder.QRCodeGenerator.ECCLevel correctionLevel = QRCoder.QRCodeGenerator.ECCLevel.M)
        {
            return Shared.Printing.EPrint.Document.QRGenerator.QRCodeBase64(value, pixelPerModule, darkColor, lightColor, correctionLevel);
        }
    }
}
