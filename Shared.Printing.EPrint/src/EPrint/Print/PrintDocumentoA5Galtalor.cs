using Shared.Printing.EPrint.Interfaces;
using System.Drawing;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoA5Galtalor
    {
        /// <summary>
        /// Builds a new PrintA5Galtalor on every call, so no printer state carries over between
        /// documents.
        /// </summary>
        public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result)
        {
            PrintA5Galtalor printA5Galtalor = new PrintA5Galtalor(_softwareOrigem, _companyLogo, _savePath);
            // The caller receives the untyped result of PrintDocument and must cast it according
            // to _result.
            return printA5Galtalor.PrintDocument(_documentos, _result);
        }
    }
}
