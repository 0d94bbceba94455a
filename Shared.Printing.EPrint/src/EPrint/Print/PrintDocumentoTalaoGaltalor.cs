using Shared.Printing.EPrint.Interfaces;
using System.Drawing;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoTalaoGaltalor
    {
        /// <summary>
        /// Optional arguments default to QR code at the bottom and no bottom logo; a new
        /// PrintTalaoGaltalor is built on every call.
        /// </summary>
        public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result, bool _QRCodeTop = false, Image _bottomLogo = null)
        {
            PrintTalaoGaltalor printTalaoGaltalor = new PrintTalaoGaltalor(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo);

            // The returned object's form follows _result.
            return printTalaoGaltalor.PrintDocument(_documentos, _result);
        }
    }
}
