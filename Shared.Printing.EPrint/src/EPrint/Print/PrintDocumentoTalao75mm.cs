/*
 * Builds a PrintTalao75mm from the caller's settings and returns the result of its PrintDocument
 * call for the given documents and result type.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;
using TXTextControl;
using Shared.Printing.EPrint.Interfaces;
using Newtonsoft.Json;
using dbAutoTrack.PDFWriter;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoTalao75mm
    {

        public static object PrintDocumento( string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result, bool _QRCodeTop = false, Image _bottomLogo = null)
        {
            // A new instance per call keeps no state between calls; the QR-code position and
            // bottom logo pass through unchanged, including the defaults false and null.
            var print = new PrintTalao75mm(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo);
            return print.PrintDocument(_documentos, _result);
        }
    }
}
