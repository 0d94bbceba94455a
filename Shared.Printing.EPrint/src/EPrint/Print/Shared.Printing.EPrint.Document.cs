/*
 * Exposes one static call that builds a PrintEmpresarial from the source software name, company
 * logo and save path, then returns, typed as object, whatever its PrintDocument gives for the
 * documents string and result type.
 */
using dbAutoTrack.PDFWriter;
using Shared.Printing.EPrint.Interfaces;
using QRCoder;
using Ghostscript.NET;
using Ghostscript.NET.Processor;
using System.Xml.Serialization;
using TXTextControl;
using TXTextControl.DocumentServer;
using System.Drawing.Printing;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;
using Size = System.Drawing.Size;
using NReco.PdfGenerator;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoEmpresarial
    {
        public static object PrintDocumento(string _softwareOrigem, System.Drawing.Image _companyLogo, string _savePath, string _documentos, ResultType _result)
        {
            // A new instance is made on every call, so this class keeps no state between calls.
            PrintEmpresarial print = new PrintEmpresarial(_softwareOrigem, _companyLogo, _savePath);
            return print.PrintDocument(_documentos, _result);
        }
    }
}
