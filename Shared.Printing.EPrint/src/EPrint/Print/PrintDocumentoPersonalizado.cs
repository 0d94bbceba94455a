/*
 * Builds a PrintPersonalizado from the origin, logo, save path, HTML and byte model, then returns
 * whatever its PrintDocument call yields.
 */
using Newtonsoft.Json;
using Shared.Printing.ClassLibrary1;
using Shared.Printing.EPrint.Interfaces;
using System.Drawing;

namespace Shared.Printing.EPrint.Print
{
    public static class PrintDocumentoPersonalizado
    {
        public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, string _htmlDocument, byte[] _txModel, ResultType _result)
        {
            // _documentos is not given to the constructor; only PrintDocument receives it.
            PrintPersonalizado c = new PrintPersonalizado(_softwareOrigem, _companyLogo, _savePath, _htmlDocument, _txModel);
            return c.PrintDocument(_documentos, _result);
        }
    }
}
