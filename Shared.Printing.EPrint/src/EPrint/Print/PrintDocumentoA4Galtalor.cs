using System.Drawing;
using System.Xml.Serialization;
using Shared.Utils.Utilities;
using Shared.Printing.EPrint.Interfaces;
using System.Drawing.Drawing2D;

namespace Shared.Printing.EPrint.Print
{
	/// <summary>
	/// Entry point for the A4 Galtalor layout. It builds a fresh PrintA4Galtalor for each call, so
	/// no state carries over between documents.
	/// </summary>
	public static class PrintDocumentoA4Galtalor
	{
		public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result)
		{
			PrintA4Galtalor oPrintA4Galtalor = new PrintA4Galtalor(_softwareOrigem, _companyLogo, _savePath);

			return oPrintA4Galtalor.PrintDocument(_documentos, _result);
		}
	}
}
