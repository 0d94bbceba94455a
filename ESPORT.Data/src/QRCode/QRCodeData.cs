/*
 * Wraps QR code input parameters, and returns the code as a string with the outcome flags.
 */
using ESPORT.Contracts;

namespace ESPORT.Data.QRCode
{
    public class QRCodeRequest
    {
        public QRCodeInputParameters Parameters { get; set; }
    }
    public class QRCodeResponse : BaseResponse
    {
        public string QRCode { get; set; }
   }
}
