/*
 * Turns parsed document data into PDF pages through one vertical cursor, y, that DrawHeader,
 * DrawLines, DrawFooter and DrawQRCode each read and move down, so on a page they must run in that
 * order. PrintDocument groups the headers by document id, draws every copy through DrawCopy and
 * passes the finished PDF to Output, which picks the form of the result. DrawCopy repeats
 * header-plus-lines pages until every line is placed, then measures the footer on a spare page to
 * decide where it goes. Subclasses only change the protected fields in their constructors, and the
 * drawing code reads those fields at draw time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Shared.Printing.ClassLibrary1;
using Shared.Printing.EPrint.Interfaces;
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;

namespace Shared.Printing.EPrint.Print
{
	/// <summary>
	/// Drawing shared by the document layouts (A4, A5, slips): header with company and client, detail
	/// lines, VAT summary and totals, notes, ATCUD and QR code, certification line. The layouts only set
	/// the page size, margins, font size, colours and where the QR code goes. A slip (PageHeight 0) grows
	/// with its content; a page layout moves detail lines that don't fit to a new page and puts the footer
	/// on the last one.
	/// </summary>
	public abstract class PrintLayout : IEPrint
	{
		protected Image CompanyLogo;
		protected string SavePath;
		protected string SoftwareOrigem = string.Empty;
		protected bool QRCodeTop;
		protected Image BottomLogo;

		/// <summary>Page size in points; a PageHeight of 0 makes a slip as tall as its content.</summary>
		protected float PageWidth = 595;
		protected float PageHeight = 842;
		protected float Margin = DocumentData.HeaderPagina.MargemEsquerdaA4;
		/// <summary>Where the header, the detail lines and the footer start on a page layout.</summary>
		protected float HeaderTop = DocumentData.HeaderPagina.TopoHeaderA4;
		protected float DetailsTop = DocumentData.CorpoPagina.TopoDetalhesA4;
		protected float FooterTop = DocumentData.FooterPagina.TopoFooterA4;
		protected float QRSize = EPrintUtils.QRCodeSize;
		protected float FontSize = 9;
		protected float LogoHeight = 60;
		protected RGBColor TitleBackColor = DocumentData.HeaderPagina.CorFundoCabecalhos;
		protected RGBColor TitleTextColor = PDFColor.Black;

		/// <summary>
		/// Vertical cursor in points from the page top, shared by every drawing method; each one
		/// sets or advances it, and DrawCopy reads it back to place the footer and to size a slip.
		/// </summary>
		private float y;
		/// <summary>
		/// Set for each header in PrintDocument before its copies are drawn; DrawHeader reads it so
		/// the copy label appears only when more than one copy is asked for.
		/// </summary>
		private bool multipleCopies;

		protected PrintLayout(string _softwareOrigem, Image _companyLogo, string _savePath, bool _QRCodeTop = false, Image _bottomLogo = null)
		{
			SoftwareOrigem = _softwareOrigem;
			CompanyLogo = _companyLogo;
			SavePath = _savePath;
			QRCodeTop = _QRCodeTop;
			BottomLogo = _bottomLogo;
		}

		/// <summary>
		/// Zero or less marks a slip, which switches every method to one stacked column, centred
		/// text and a page cut to its content.
		/// </summary>
		private bool IsSlip => PageHeight <= 0;
		/// <summary>
		/// Usable width between the margins: with a width of 595 and a margin of 30 it is 535.
		/// </summary>
		private float Inner => PageWidth - 2 * Margin;

		/// <summary>The words printed for a label; a layout may translate them.</summary>
		protected virtual string Label(string text) => text;

		/// <summary>
		/// One entry per document id, in input order: PDF bytes for Stream and ByteArray, base64 text for
		/// Base64, a page image for Browser and BMPFile, the written file's path for File and PrintFile.
		/// Headers sharing a document id go into one PDF.
		/// </summary>
		public object PrintDocument(string _documentos, ResultType _resultType)
		{
			// A "--" prefix swaps in the built-in sample data and logo; the logo field stays
			// replaced for the rest of this instance's life.
			if (_documentos.StartsWith("--"))
			{
				CompanyLogo = EPrintUtils.GetImageFromBase64(EPrintUtils.ImgLogoGALTALOR);
				_documentos = EPrintUtils.Modelo;
			}
			var result = new List<object>();
			var documents = DocumentData.GetDocuments(_documentos);
			// GroupBy keeps groups in the order each id first appears, so the result list follows
			// the input order; every header with the same id becomes pages of one PDF.
			foreach (var group in documents.GroupBy(d => EPrintUtils.GetDocID(d.centroDocumento, d.empresaDocumento, d.codigoDocumento, d.numeroDocumento, "_")))
			{
				var pdfDoc = new dbAutoTrack.PDFWriter.Document
				{
					Title = group.Key,
					Author = SoftwareOrigem,
					Creator = "e@Print",
					LicenseKey = EPrintUtils.LicencaPDF
				};
				foreach (var document in group)
				{
					multipleCopies = document.copiasDocumento > 1;
					for (int copia = 1; copia <= document.copiasDocumento; copia++)
						DrawCopy(pdfDoc, document, copia);
				}
				// Closed once every page of the group has been added; Output then produces the
				// bytes from it.
				pdfDoc.Close();
				result.Add(Output(pdfDoc, _resultType));
			}
			return result;
		}

		private object Output(dbAutoTrack.PDFWriter.Document pdfDoc, ResultType _resultType)
		{
			switch (_resultType)
			{
				case ResultType.Stream:
				case ResultType.ByteArray:
					return pdfDoc.Generate();
				case ResultType.Base64:
					return Convert.ToBase64String(pdfDoc.Generate());
				case ResultType.Browser:
				case ResultType.BMPFile:
					return EPrintUtils.PdfToImage(new MemoryStream(pdfDoc.Generate()));
				// Every other result type writes to disk and returns the path; the title is the
				// grouped id, with "/" replaced because it would split the path.
				default:
					// A SavePath ending in ".pdf" is the file itself; otherwise it is the folder.
					string fileName = SavePath.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase)
						? SavePath
						: Path.Combine(SavePath, pdfDoc.Title.Replace("/", "_") + ".pdf");
					File.WriteAllBytes(fileName, pdfDoc.Generate());
					return fileName;
			}
		}

		/// <summary>One copy of a document: on a page layout as many pages as its lines need.</summary>
		private void DrawCopy(dbAutoTrack.PDFWriter.Document pdfDoc, Header document, int copia)
		{
			// Collects this copy's pages so "n/total" numbers can be written after the footer has
			// decided whether one more page is needed.
			var pages = new List<Page>();
			int next = 0;
			var lines = document.DocumentDetail ?? new Documentdetail[0];
			// The do-while always makes at least one page, so a document with no lines still gets
			// a header and footer. Each pass redraws the header, which resets y, then DrawLines
			// continues from next; it always keeps at least one line per page, so the loop ends. A
			// slip has no height limit and takes every line on a single page.
			do
			{
				// A slip starts at the PSPoint height and is resized at the end to y + 10.
				var page = new Page(PageWidth, IsSlip ? EPrintUtils.PSPoint : PageHeight);
				pages.Add(page);
				DrawHeader(document, pages.Count, 0, copia, page.Graphics);
				next = DrawLines(document, lines, next, page.Graphics);
			}
			while (next < lines.Length);

			if (!IsSlip)
			{
				// The footer is measured first: it stands at FooterTop, or higher when it would not fit
				// below it, and on a page of its own when the lines leave no room for it.
				float linesEnd = y;
				// The footer is drawn on a throwaway page starting from y = 0, so afterwards y
				// equals the footer's height.
				y = 0;
				DrawFooter(document, pages.Count, pages.Count, new Page(PageWidth, PageHeight).Graphics);
				float footerHeight = y;
				// PageHeight - 25 is the same bottom limit DrawLines uses, which leaves room for
				// the page number at PageHeight - 20.
				if (linesEnd + footerHeight > PageHeight - 25)
				{
					var page = new Page(PageWidth, PageHeight);
					pages.Add(page);
					// The extra page carries only the header; linesEnd becomes the end of that
					// header.
					DrawHeader(document, pages.Count, 0, copia, page.Graphics);
					linesEnd = y;
				}
				// Example on A4 (842): a footer 200 tall, FooterTop 650 and lines ending at 500
				// give max(500, min(650, 617)) = 617, so the footer ends at 817. Lines ending at
				// 630 would give 830, which is over 817, and would force the new page above.
				y = Math.Max(linesEnd, Math.Min(FooterTop, PageHeight - 25 - footerHeight));
			}
			// On a slip y is still just below the lines, so the footer follows them directly.
			DrawFooter(document, pages.Count, pages.Count, pages.Last().Graphics);

			foreach (var page in pages)
			{
				var g = page.Graphics;
				// On a slip the mark's box uses the final y, the content height, and sits in its
				// middle third; on a page it fills the middle half.
				float top = IsSlip ? y / 3 : PageHeight / 4;
				float height = IsSlip ? y / 3 : PageHeight / 2;
				// Training documents (no certificate) show the training mark, cancelled ones the cancelled mark.
				if (string.IsNullOrWhiteSpace(document.certificacaoDocumento) || document.certificacaoDocumento == "0")
					g.DrawImage(Document.Properties.Resource.Formacao, Margin, top, Inner, height, PictureAlignment.Center, SizeMode.Normalize);
				else if (document.anuladoDocumento)
					g.DrawImage(Document.Properties.Resource.Anulado, Margin, top, Inner, height, PictureAlignment.Center, SizeMode.Normalize);
				if (!IsSlip)
					Text(g, Label("Página") + " " + (pages.IndexOf(page) + 1) + "/" + pages.Count, PageWidth - Margin - 60, PageHeight - 20, 60, FontSize - 2, false, TextAlignment.Right);
				else
					page.SetPageSize(PageWidth, y + 10);
				pdfDoc.Pages.Add(page);
			}
		}

		private PDFFont Font(float size, bool bold) =>
			new PDFFont(new Font(DocumentData.HeaderPagina.FontName, size, bold ? FontStyle.Bold : FontStyle.Regular), true);

		/// <summary>Text in a one-cell table, so it wraps to the width; returns its height.</summary>
		private float Text(PDFGraphics g, string text, float x, float top, float width, float size, bool bold, TextAlignment align, RGBColor back = null, RGBColor color = null)
		{
			// Callers add the returned height to y or to their own cursor.
			var table = new Table();
			table.CellPadding = 1;
			table.Columns.Add(width);
			var row = new Row(table);
			row.Height = size + 3;
			row.BackColor = back;
			var cell = row.Cells.Add(text ?? "");
			cell.Font = Font(size, bold);
			cell.TextAlign = align;
			cell.TextColor = color;
			table.Rows.Add(row);
			g.DrawTable(x, top, table.Height, table);
			return table.Height;
		}

		/// <summary>A table of label/value rows, framed; returns its height.</summary>
		private float Pairs(PDFGraphics g, IEnumerable<KeyValuePair<string, string>> pairs, float x, float top, float width, float labelWidth)
		{
			var table = new Table();
			table.CellPadding = 2;
			table.Columns.Add(labelWidth);
			table.Columns.Add(width - labelWidth);
			// Pairs with a null, empty or blank value are left out, so optional fields such as the
			// due date disappear together with their label.
			foreach (var pair in pairs.Where(p => !string.IsNullOrWhiteSpace(p.Value)))
			{
				var row = new Row(table);
				row.Height = FontSize + 4;
				// Only the label goes through Label, so a translating layout changes labels but
				// never values.
				var l = row.Cells.Add(Label(pair.Key));
				l.Font = Font(FontSize, true);
				var v = row.Cells.Add(pair.Value);
				v.Font = Font(FontSize, false);
				table.Rows.Add(row);
			}
			table.Border = DocumentData.CorpoPagina.BordocabecalhosTalao;
			g.DrawTable(x, top, table.Height, table);
			return table.Height;
		}

		private static KeyValuePair<string, string> P(string key, string value) => new KeyValuePair<string, string>(key, value);

		public void DrawHeader(Header _document, int _paginaNo, int _paginasTotal, int _copia, object _thisGraphics)
		{
			var g = (PDFGraphics)_thisGraphics;
			// First() throws when the company or client list is empty, so every header needs at
			// least one of each.
			var company = _document.DocumentCompany.First();
			var client = _document.DocumentClient.First();
			// Resets the cursor, so every page and every copy starts its header from the top.
			y = IsSlip ? DocumentData.HeaderPagina.TopoTalao : HeaderTop;

			// Company: logo, then its details; on a page the document block stands at the right.
			float companyWidth = IsSlip ? Inner : Inner / 2;
			if (CompanyLogo != null)
			{
				g.DrawImage(CompanyLogo, Margin, y, companyWidth, LogoHeight, IsSlip ? PictureAlignment.Center : PictureAlignment.TopLeft, SizeMode.Normalize);
				y += LogoHeight + 2;
			}
			var align = IsSlip ? TextAlignment.Center : TextAlignment.Left;
			y += Text(g, company.nomeEmpresa, Margin, y, companyWidth, FontSize + 2, true, align);
			// Empty entries are dropped by the Where: with no fax only "Tel." is printed, with no
			// phone the whole line goes, capital appears only when it is not zero, and the
			// registry line appears only when both city and number are set.
			foreach (var line in new[]
			{
				company.moradaEmpresa,
				(company.codigoPostalEmpresa + " " + company.localidadeEmpresa).Trim(),
				string.IsNullOrWhiteSpace(company.telefone1Empresa) ? null : "Tel. " + company.telefone1Empresa + (string.IsNullOrWhiteSpace(company.faxEmpresa) ? "" : "  Fax " + company.faxEmpresa),
				company.telefone1Info,
				company.eMailEmpresa,
				company.webSiteEmpresa,
				string.IsNullOrWhiteSpace(company.nifEmpresa) ? null : Label("NIF") + ": " + company.nifEmpresa,
				company.capitalSocialEmpresa.GetValueOrDefault(0) == 0 ? null : Label("Capital Social") + " " + company.capitalSocialEmpresa.Value.ToString("0.00") + "€",
				string.IsNullOrWhiteSpace(company.cidadeConservatoriaEmpresa) || string.IsNullOrWhiteSpace(company.numeroConservatoriaEmpresa) ? null : "Cons. Reg. Com. de " + company.cidadeConservatoriaEmpresa + " Nº " + company.numeroConservatoriaEmpresa,
			}.Where(l => !string.IsNullOrWhiteSpace(l)))
				y += Text(g, line, Margin, y, companyWidth, FontSize - 1, false, align);

			// Document: title, copy and issue, date, operator.
			float docX = IsSlip ? Margin : Margin + Inner / 2 + 10;
			float docWidth = IsSlip ? Inner : Inner / 2 - 10;
			// On a page the document block starts again at HeaderTop in the right half, beside the
			// company block; on a slip it follows below that block.
			float docY = IsSlip ? y + 4 : HeaderTop;
			docY += Text(g, _document.descricaoDocumento + " Nº " + _document.SAFTDocumento, docX, docY, docWidth, FontSize + 1, true, TextAlignment.Center, TitleBackColor, TitleTextColor);
			// Example: via 2 with 3 copies gives the via text, two spaces and this copy's label; a
			// first via printed once gives an empty string, and no row is drawn.
			string copy = (_document.viaDocumento > 1 ? EPrintUtils.GetVia(_document.viaDocumento) + "  " : "") + (multipleCopies ? EPrintUtils.GetCopia(_copia) : "");
			if (!string.IsNullOrWhiteSpace(copy))
				docY += Text(g, copy, docX, docY, docWidth, FontSize - 1, false, TextAlignment.Right);
			// The due date is given only when it falls after the issue day; otherwise it is null
			// and Pairs drops the row.
			docY += Pairs(g, new[]
			{
				P("Data", _document.dataDeEmissaoDocumento.ToShortDateString() + " " + _document.dataDeEmissaoDocumento.ToShortTimeString()),
				P("Vencimento", _document.dataDeVencimentoDocumento > _document.dataDeEmissaoDocumento.Date ? _document.dataDeVencimentoDocumento.ToShortDateString() : null),
				P("Operador", _document.operadorDocumento),
			}, docX, docY, docWidth, docWidth * 0.4f) + 4;

			// Client.
			string nif = client.nifCliente;
			string morada = client.moradaCliente ?? "";
			string codigoPostal = client.codigoPostalCliente;
			// An address holding a newline is split: its first line is the address, its second
			// replaces the client's postal code, and any further lines are dropped. "Rua
			// A\n1000-001 Lisboa" prints the address "Rua A" and the postcode "1000-001 Lisboa".
			if (morada.Contains("\n"))
			{
				codigoPostal = morada.Split('\n')[1].Trim();
				morada = morada.Split('\n')[0].Trim();
			}
			// The name is hidden when it equals the final-consumer text, whatever its case.
			docY += Pairs(g, new[]
			{
				P("Cliente Nº", client.numeroCliente?.ToString()),
				P("Nome", (client.nomeCliente ?? "").ToUpper() != "CONSUMIDOR FINAL" ? client.nomeCliente : null),
				P("Contribuinte", nif),
				P("Morada", morada),
				P("Cod.Postal", codigoPostal),
			}, docX, docY, docWidth, docWidth * 0.3f);

			// The lower of the company and document blocks sets y; on a page the lines never start
			// above DetailsTop.
			y = Math.Max(y, docY) + 6;
			if (!IsSlip)
				y = Math.Max(y, DetailsTop);

			// With QRCodeTop the ATCUD and QR code follow each page's header, and DrawFooter skips
			// its own.
			if (QRCodeTop)
				y = DrawQRCode(g, _document, y);
		}

		public object DrawDetails(Header _document, object _thisGraphics)
		{
			// Interface entry that draws the lines from index 0 at the current cursor and moves
			// the cursor down.
			DrawLines(_document, _document.DocumentDetail, 0, (PDFGraphics)_thisGraphics);
			return null;
		}

		/// <summary>Detail lines from index first on, as many as fit above the footer; returns the next undrawn index.</summary>
		private int DrawLines(Header _document, Documentdetail[] lines, int first, PDFGraphics g)
		{
			// Below 300 points of width the discount and VAT columns are dropped. Inner 200 gives
			// number columns of 34 and a description of 200 - 3*34 = 98; Inner 535 gives columns
			// of 50 and a description of 535 - 250 = 285.
			bool narrow = Inner < 300;
			var table = new Table();
			table.CellPadding = 2;
			float number = narrow ? Inner * 0.17f : 50;
			table.Columns.Add(Inner - (narrow ? 3 : 5) * number);
			table.Columns.Add(number);
			table.Columns.Add(number);
			if (!narrow)
			{
				table.Columns.Add(number);
				table.Columns.Add(number);
			}
			table.Columns.Add(number);
			table.Border = DocumentData.CorpoPagina.BordocabecalhosTalao;

			// These titles pass through Label, so they must match the translation keys exactly.
			var titles = narrow ? new[] { "Descrição", "Qt.", "P.Unit.", "Total" } : new[] { "Descrição", "Qt.", "P.Unit.", "Desc.", "IVA %", "Total" };
			var head = new Row(table);
			head.Height = FontSize + 5;
			head.BackColor = TitleBackColor;
			foreach (var title in titles)
			{
				var c = head.Cells.Add(Label(title));
				c.Font = Font(FontSize, true);
				c.TextColor = TitleTextColor;
				c.TextAlign = title == "Descrição" ? TextAlignment.Left : TextAlignment.Right;
			}
			table.Rows.Add(head);

			// A slip never breaks; a page stops 25 points from the bottom, the same limit DrawCopy
			// uses for the footer.
			float limit = IsSlip ? float.MaxValue : PageHeight - 25;
			int i = first;
			for (; i < lines.Length; i++)
			{
				var item = lines[i];
				string descricao = item.descricao;
				// The penalty, and on a narrow table the discount, are added to the description,
				// because the narrow table has no discount column.
				string extras = (item.multa.GetValueOrDefault() != 0 ? "Agrav. " + item.multa.Value.ToString("0.00") : "");
				if (narrow && (item.descontoValor + item.descontoQuantidade).GetValueOrDefault() != 0)
					extras += (extras != "" ? " " : "") + "Desc. " + (item.descontoValor + item.descontoQuantidade).Value.ToString("0.00");
				if (extras != "") descricao += " (" + extras + ")";
				if (!string.IsNullOrWhiteSpace(item.ivaDescricao)) descricao += " - " + item.ivaDescricao;
				if (!string.IsNullOrWhiteSpace(item.observacoes)) descricao += Environment.NewLine + item.observacoes;

				var values = narrow
					? new[] { descricao, item.quantidade?.ToString("0.00"), item.preco?.ToString("0.00"), Value(item.valor) }
					: new[] { descricao, item.quantidade?.ToString("0.00"), item.preco?.ToString("0.00"), ((item.descontoValor ?? 0) + (item.descontoQuantidade ?? 0)) == 0 ? "" : ((item.descontoValor ?? 0) + (item.descontoQuantidade ?? 0)).ToString("0.00"), item.iva?.ToString("0.##"), Value(item.valor) };
				var row = new Row(table);
				row.Height = FontSize + 4;
				for (int k = 0; k < values.Length; k++)
				{
					var c = row.Cells.Add(values[k] ?? "");
					c.Font = Font(FontSize - (narrow ? 1 : 0), false);
					c.TextAlign = k == 0 ? TextAlignment.Left : TextAlignment.Right;
				}
				table.Rows.Add(row);
				// The height is checked after each row is added, and a row that overflows is
				// removed and left for the next page. Rows.Count > 2 (the heading and at least two
				// lines) keeps the first line on every page even when it overflows, which is what
				// lets DrawCopy's loop always advance.
				if (y + table.Height > limit && table.Rows.Count > 2)
				{
					table.Rows.Remove(row);
					break;
				}
			}
			g.DrawTable(Margin, y, table.Height, table);
			// A rule under the heading row, across the full inner width.
			g.DrawLine(Margin, y + head.Height, Margin + Inner, y + head.Height, 0.5f, LineStyle.Solid, PDFColor.Black);
			y += table.Height + 6;
			// The first line not drawn, or lines.Length when all of them fit.
			return i;
		}

		/// <summary>
		/// Rounds halves away from zero before formatting: 2.345 gives "2.35" and -2.345 gives
		/// "-2.35"; null gives an empty cell.
		/// </summary>
		private static string Value(decimal? valor) =>
			valor == null ? "" : Math.Round(valor.Value, 2, MidpointRounding.AwayFromZero).ToString("0.00");

		public object DrawFooter(Header _document, int _paginaNo, int _paginasTotal, object _thisGraphics)
		{
			var g = (PDFGraphics)_thisGraphics;
			var footer = _document.DocumentFooter.First();

			// VAT summary beside (or, on a slip, above) the totals.
			float half = IsSlip ? Inner : Inner / 2 - 5;
			var iva = new Table();
			iva.CellPadding = 2;
			iva.Columns.Add(half / 3);
			iva.Columns.Add(half / 3);
			iva.Columns.Add(half / 3);
			iva.Border = DocumentData.CorpoPagina.BordocabecalhosTalao;
			var ivaHead = new Row(iva);
			ivaHead.Height = FontSize + 4;
			ivaHead.BackColor = TitleBackColor;
			foreach (var title in new[] { "% IVA", "Incidência", "Valor IVA" })
			{
				var c = ivaHead.Cells.Add(Label(title));
				c.Font = Font(FontSize - 1, true);
				c.TextColor = TitleTextColor;
				c.TextAlign = TextAlignment.Right;
			}
			iva.Rows.Add(ivaHead);
			// One row per VAT rate, lowest rate first.
			foreach (var tax in _document.DocumentIva.OrderBy(p => p.percentagemIva))
			{
				var row = new Row(iva);
				row.Height = FontSize + 4;
				foreach (var v in new[] { tax.percentagemIva.ToString("0.##"), tax.incidenciaIva.ToString("0.00"), tax.valorIva.ToString("0.00") })
				{
					var c = row.Cells.Add(v);
					c.Font = Font(FontSize - 1, false);
					c.TextAlign = TextAlignment.Right;
				}
				iva.Rows.Add(row);
			}
			g.DrawTable(Margin, y, iva.Height, iva);

			float totalsX = IsSlip ? Margin : Margin + half + 10;
			float totalsY = IsSlip ? y + iva.Height + 4 : y;
			var totals = new[]
			{
				P("Total Ilíquido", footer.iliquidoDocumento.ToString("0.00")),
				P("Desconto", footer.descontoDocumento.ToString("0.00")),
				P("Total IVA", footer.ivaTotalDocumento.ToString("0.00")),
			};
			totalsY += Pairs(g, totals, totalsX, totalsY, half, half * 0.6f);
			totalsY += Text(g, Label("Total") + " " + footer.totalDocumento.ToString("0.00") + " €", totalsX, totalsY, half, FontSize + 2, true, TextAlignment.Right, TitleBackColor, TitleTextColor);
			// y moves below whichever of the VAT table and the totals ends lower; on a slip that
			// is always the totals.
			y = Math.Max(y + iva.Height, totalsY) + 4;

			// On a page the QR code stands at the left of the blocks that follow; on a slip below them.
			float left = Margin, width = Inner, qrEnd = y;
			// With QRSize 70 the QR column is max(70, 110) = 110 wide, so the text beside it
			// starts at Margin + 120; DrawQRCode uses the same width, so the code stays centred in
			// that column.
			if (!IsSlip && !QRCodeTop && !string.IsNullOrWhiteSpace(_document.ATCUD))
			{
				qrEnd = DrawQRCode(g, _document, y);
				left = Margin + Math.Max(QRSize, 110) + 10;
				width = Inner - (left - Margin);
			}
			y += Text(g, footer.valorPorExtenso, left, y, width, FontSize - 1, false, TextAlignment.Left) + 2;

			// Multibanco reference to pay by.
			var client = _document.DocumentClient.First();
			if (!string.IsNullOrWhiteSpace(client.referenciaMBCliente))
			{
				// The block is at most 200 wide: a 30 by 30 logo, then the pairs table 34 points
				// to its right; y moves by the taller of the two.
				float mbWidth = Math.Min(width, 200);
				g.DrawImage(Document.Properties.Resource.MB, left, y, 30, 30, PictureAlignment.Center, SizeMode.Normalize);
				y += Math.Max(30, Pairs(g, new[]
				{
					P("Entidade", _document.entidadeMBDocumento),
					P("Referência", client.referenciaMBCliente),
					P("Valor", client.referenciaMBValor?.ToString("0.00")),
					P("Data limite", _document.dataLimiteDePagamentoMBDocumento > DateTime.MinValue ? _document.dataLimiteDePagamentoMBDocumento.ToShortDateString() : null),
				}, left + 34, y, mbWidth - 34, (mbWidth - 34) * 0.45f)) + 4;
			}

			// Notes and payment methods; "<br />" and CRLF both break lines.
			if (!string.IsNullOrWhiteSpace(_document.observacoesDocumento))
				y += Pairs(g, new[] { P("Observações", _document.observacoesDocumento.Replace("<br />", Environment.NewLine)) }, left, y, width, IsSlip ? width * 0.35f : 80) + 4;
			if (!string.IsNullOrWhiteSpace(_document.meiosPagamento))
				y += Pairs(g, new[] { P("Meios de pagamento", _document.meiosPagamento.Replace("<br />", Environment.NewLine)) }, left, y, width, IsSlip ? width * 0.35f : 80) + 4;

			// Not a translation key, so a translating layout prints this sentence as it is.
			y += Text(g, Label("Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma"), left, y, width, FontSize - 2, false, TextAlignment.Center) + 2;

			// On a slip without QRCodeTop the QR code comes after the notes and uses the full
			// width.
			if (IsSlip && !QRCodeTop)
				y = DrawQRCode(g, _document, y);
			// On a page the QR column can be taller than the text beside it; y moves below both
			// before the full-width certification line.
			y = Math.Max(y, qrEnd);

			// Hash characters 0, 10, 20 and 30 with the certificate number.
			string crypt = _document.criptaDocumento ?? "";
			// The hash needs at least 31 characters so that index 30 exists; a shorter or null
			// hash prints nothing before the dash. The certificate number gets "/AT" appended
			// unless it already ends with it, so a null number prints just "/AT".
			string processado = (crypt.Length > 30 ? "" + crypt[0] + crypt[10] + crypt[20] + crypt[30] : "") +
				" - " + Label("Processado por programa certificado nº") + " " +
				((_document.certificacaoDocumento ?? "").EndsWith("/AT") ? _document.certificacaoDocumento : _document.certificacaoDocumento + "/AT") +
				" - " + SoftwareOrigem;
			y += Text(g, processado, Margin, y, Inner, FontSize - 2, false, IsSlip ? TextAlignment.Center : TextAlignment.Left);

			if (BottomLogo != null)
			{
				// Stretched across the inner width, 30 tall, with 4 points of total spacing.
				g.DrawImage(BottomLogo, Margin, y + 2, Inner, 30, PictureAlignment.Center, SizeMode.Normalize);
				y += 34;
			}
			return null;
		}

		/// <summary>ATCUD line with the QR code under it (a page puts it at the left); returns the new y.</summary>
		private float DrawQRCode(PDFGraphics g, Header _document, float top)
		{
			// Without an ATCUD nothing is drawn, not even the QR code, and the cursor comes back
			// unchanged.
			if (string.IsNullOrWhiteSpace(_document.ATCUD))
				return top;
			// On a page the column is at least 110 wide, the same width DrawFooter leaves for it.
			float width = IsSlip ? Inner : Math.Max(QRSize, 110);
			top += Text(g, "ATCUD:" + _document.ATCUD + "-" + _document.numeroDocumento, Margin, top, width, FontSize - 1, false, TextAlignment.Center);
			var qr = EPrintUtils.GetImageFromBase64(_document.QRCode);
			// When no image comes back from the base64 text, only the ATCUD line is printed.
			if (qr != null)
			{
				// Capped at the inner width so a large QRSize still fits a narrow slip.
				float size = Math.Min(QRSize, Inner);
				g.DrawImage(qr, Margin + (width - size) / 2, top + 2, size, size, PictureAlignment.Center, SizeMode.Normalize);
				top += size + 6;
			}
			return top;
		}
	}
}
