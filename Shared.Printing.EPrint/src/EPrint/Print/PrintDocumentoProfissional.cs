/*
 * Static wrapper that builds a PrintProfissional from origin name, logo and save path, then
 * returns its PrintDocument result for the documents.
 */
using System;
using System.Drawing;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoProfissional
    {
        public static Object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, Shared.Printing.EPrint.Interfaces.ResultType _result)
        {
            // Each call builds a new instance; this class keeps no state between calls.
            PrintProfissional _PrintProfissional = new PrintProfissional(_softwareOrigem, _companyLogo, _savePath);
            return _PrintProfissional.PrintDocument(_documentos, _result);
        }
    }
}
