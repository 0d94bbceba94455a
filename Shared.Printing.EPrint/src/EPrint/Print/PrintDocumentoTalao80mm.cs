/*
 * Passes an 80 mm receipt print request to a new PrintTalao80mm built from the logo, save path and
 * QR placement, and returns what its PrintDocument gives.
 */
using Shared.Printing.EPrint.Interfaces;
using System.Drawing;
using TXTextControl;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoTalao80mm
    {
        public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result, bool _QRCodeTop = false, Image _bottomLogo = null)
        {
            // A fresh printer object is created on every call, and this static class keeps no
            // state of its own.
            PrintTalao80mm print = new PrintTalao80mm(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo);
            return print.PrintDocument(_documentos, _result);
        }
    }
}
