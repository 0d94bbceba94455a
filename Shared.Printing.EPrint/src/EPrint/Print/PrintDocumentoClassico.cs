/*
 * Static wrapper that builds a PrintClassico from the origin software, logo and save path, then
 * returns the object its PrintDocument gives for the documents and result type.
 */
using Shared.Printing.EPrint.Interfaces;
using System.Drawing;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoClassico
    {
        public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result)
        {
            // A fresh instance is created on every call, so this class keeps no printer instance
            // between calls.
            PrintClassico printClassico = new PrintClassico(_softwareOrigem, _companyLogo, _savePath);

            return printClassico.PrintDocument(_documentos, _result);
        }
    }
}
