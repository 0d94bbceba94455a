/*
 * Concrete layouts that differ from PrintLayout only in its protected fields. Each constructor
 * runs after the base field initializers, which hold A4 values, and then replaces colours, sizes,
 * margins or tops. The slip classes set PageHeight to 0, so PrintLayout grows their single page
 * with its content. One layout also overrides Label to print its labels in two languages. The two
 * static classes build a new layout for every call, so the drawing cursor never carries over from
 * one call to the next.
 */
using System.Collections.Generic;
using System.Drawing;
using Shared.Printing.ClassLibrary1;
using Shared.Printing.EPrint.Interfaces;
using dbAutoTrack.PDFWriter.Graphics;

namespace Shared.Printing.EPrint.Print
{
	/// <summary>Predefined model: A4, headings without background.</summary>
	public class PrintClassico : PrintLayout
	{
		public PrintClassico(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			TitleBackColor = DocumentData.HeaderPagina.CorFundoCabecalhosClassico;
		}
	}

	/// <summary>Business model: A4, headings on a grey background.</summary>
	public class PrintEmpresarial : PrintLayout
	{
		public PrintEmpresarial(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			TitleBackColor = DocumentData.HeaderPagina.CorFundoCabecalhos;
		}
	}

	/// <summary>Professional model: A4, headings in white on black.</summary>
	public class PrintProfissional : PrintLayout
	{
		public PrintProfissional(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			TitleBackColor = DocumentData.HeaderPagina.CorFundoCabecalhosProfissional;
			TitleTextColor = PDFColor.White;
		}
	}

	/// <summary>International model: A4, labels in Portuguese and English.</summary>
	public class PrintInternacional : PrintLayout
	{
		/// <summary>
		/// Keys must equal the exact texts passed to Label; texts that are not found, such as the
		/// company lines and the certification line, print as they are.
		/// </summary>
		private static readonly Dictionary<string, string> English = new Dictionary<string, string>
		{
			{ "Data", "Date" }, { "Vencimento", "Due date" }, { "Operador", "Operator" }, { "Cliente Nº", "Customer no." },
			{ "Nome", "Name" }, { "Contribuinte", "VAT no." }, { "Morada", "Address" }, { "Cod.Postal", "Postcode" },
			{ "Descrição", "Description" }, { "Qt.", "Qty" }, { "P.Unit.", "Unit price" }, { "Desc.", "Disc." },
			{ "IVA %", "VAT %" }, { "% IVA", "VAT %" }, { "Incidência", "Taxable" }, { "Valor IVA", "VAT" },
			{ "Total Ilíquido", "Net total" }, { "Desconto", "Discount" }, { "Total IVA", "Total VAT" }, { "Total", "Total" },
			{ "Observações", "Notes" }, { "Meios de pagamento", "Payment methods" }, { "Página", "Page" },
			{ "Entidade", "Entity" }, { "Referência", "Reference" }, { "Valor", "Amount" }, { "Data limite", "Pay by" },
		};

		public PrintInternacional(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			TitleBackColor = DocumentData.HeaderPagina.CorFundoCabecalhos2;
		}

		/// <summary>
		/// Example: "Data" prints "Data / Date", while "Total" maps to itself and so prints once,
		/// as "Total".
		/// </summary>
		protected override string Label(string text) =>
			English.TryGetValue(text, out var english) && english != text ? text + " / " + english : text;
	}

	/// <summary>A4 model with the Galtalor proportions.</summary>
	public class PrintA4Galtalor : PrintLayout
	{
		public PrintA4Galtalor(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			TitleBackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
			// Only the colour and the footer top change; every other size stays A4.
			FooterTop = DocumentData.FooterPagina.TopoFooterA4Galtalor;
		}
	}

	/// <summary>Classic A5 model.</summary>
	public class PrintA5 : PrintLayout
	{
		public PrintA5(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			// A page of 420 by 595 points; the font, logo and QR code are scaled down to match.
			PageWidth = 420;
			PageHeight = 595;
			Margin = DocumentData.HeaderPagina.MargemEsquerdaA5;
			HeaderTop = DocumentData.HeaderPagina.TopoHeaderA5 + 10;
			DetailsTop = DocumentData.CorpoPagina.TopoDetalhesA5;
			FooterTop = DocumentData.FooterPagina.TopoFooterA5;
			FontSize = 7;
			LogoHeight = 40;
			QRSize = 70;
			TitleBackColor = DocumentData.HeaderPagina.CorFundoCabecalhosClassico;
		}
	}

	/// <summary>A5 model with the Galtalor proportions.</summary>
	public class PrintA5Galtalor : PrintA5
	{
		/// <summary>
		/// Inherits every A5 size, then replaces the header top, dropping the +10 that PrintA5
		/// added, and the heading colour.
		/// </summary>
		public PrintA5Galtalor(string _softwareOrigem, Image _companyLogo, string _savePath) : base(_softwareOrigem, _companyLogo, _savePath)
		{
			HeaderTop = DocumentData.HeaderPagina.TopoHeaderA5Galtalor;
			TitleBackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
		}
	}

	/// <summary>Slip of 80 mm, as tall as its content.</summary>
	public class PrintTalao80mm : PrintLayout
	{
		public PrintTalao80mm(string _softwareOrigem, Image _companyLogo, string _savePath, bool _QRCodeTop = false, Image _bottomLogo = null)
			: this(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo, EPrintUtils.Talao80mm, 7) { }

		/// <summary>
		/// Shared by the narrower slips, which pass their own width and font size; PageHeight 0 is
		/// what makes PrintLayout treat the layout as a slip.
		/// </summary>
		protected PrintTalao80mm(string _softwareOrigem, Image _companyLogo, string _savePath, bool _QRCodeTop, Image _bottomLogo, float width, float fontSize)
			: base(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo)
		{
			PageWidth = width;
			PageHeight = 0;
			Margin = DocumentData.HeaderPagina.MargemEsquerdaTalao;
			FontSize = fontSize;
			LogoHeight = 50;
			TitleBackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
		}
	}

	/// <summary>Slip of 75 mm.</summary>
	public class PrintTalao75mm : PrintTalao80mm
	{
		public PrintTalao75mm(string _softwareOrigem, Image _companyLogo, string _savePath, bool _QRCodeTop = false, Image _bottomLogo = null)
			: base(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo, EPrintUtils.Talao75mm, 7) { }
	}

	/// <summary>Slip of 60 mm.</summary>
	public class PrintTalao60mm : PrintTalao80mm
	{
		/// <summary>
		/// The narrowest slip uses a font size of 6 instead of 7.
		/// </summary>
		public PrintTalao60mm(string _softwareOrigem, Image _companyLogo, string _savePath, bool _QRCodeTop = false, Image _bottomLogo = null)
			: base(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo, EPrintUtils.Talao60mm, 6) { }
	}

	public static class PrintDocumentoA5
	{
		public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result)
		{
			// A new layout per call, returning the list from PrintDocument with one entry per
			// document id.
			return new PrintA5(_softwareOrigem, _companyLogo, _savePath).PrintDocument(_documentos, _result);
		}
	}

	public static class PrintDocumentoTalao60mm
	{
		public static object PrintDocumento(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, ResultType _result, bool _QRCodeTop = false, Image _bottomLogo = null)
		{
			return new PrintTalao60mm(_softwareOrigem, _companyLogo, _savePath, _QRCodeTop, _bottomLogo).PrintDocument(_documentos, _result);
		}
	}
}
