using System;
using System.Collections.Generic;
using System.Drawing;
using Shared.Printing.ClassLibrary1;
using Shared.Printing.EPrint.Interfaces;

namespace Shared.Printing.EPrint.Print
{
    /// <summary>
    /// Other models: sheets that are not issued documents (such as evaluations). The JSON holds the
    /// template's own merge fields and is merged into the TX template as it is; without a TX template the
    /// HTML model is converted whole. Data starting with "--" prints the built-in sample (ModeloTX with txModelo).
    /// </summary>
    public static class PrintDocumentoOutrosModelos
    {
        public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, string _htmlDocument, byte[] _txModel, ResultType _result)
        {
            if (_documentos.StartsWith("--"))
            {
                _documentos = EPrintUtils.ModeloTX;
                _txModel = _txModel ?? Convert.FromBase64String(EPrintUtils.txModelo);
            }
            var lista = new List<object>();
            if (_txModel != null)
            {
                // The constructor sets the template that GetTxPDF merges.
                new PrintPersonalizado(_softwareOrigem, _companyLogo, _savePath, _htmlDocument, _txModel);
                lista.Add(PrintPersonalizado.GetTxPDF(_savePath, _documentos, _result));
            }
            else
            {
                lista.Add(PDFItextSharp.ConvertHtmlToPdfAsStream(_savePath, _htmlDocument));
            }
            return lista;
        }
    }
}
