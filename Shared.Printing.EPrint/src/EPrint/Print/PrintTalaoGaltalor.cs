/*
 * Renders each Header parsed by DocumentData.GetDocuments as a narrow receipt-style PDF page, one
 * page per copy, and returns the results as byte output, page images or file paths, depending on
 * ResultType. PrintDocument groups consecutive headers that share a document id into one PDF. For
 * each copy it calls DrawHeader, DrawDetails and DrawFooter in that order. The three draw methods
 * share the PageWidth and PageHeight fields: PageHeight acts as a running vertical cursor that
 * each method reads as its start and advances. After the footer, the page is cut to 228 points
 * wide and to the final PageHeight.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared.Printing.ClassLibrary1;
using Shared.Printing.EPrint.Interfaces;
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using PDFColor = dbAutoTrack.PDFWriter.Graphics.PDFColor;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Configuration;

namespace Shared.Printing.EPrint.Print
{
	/// <summary>
	/// Description of Printer Class.
	/// </summary>
	public class PrintTalaoGaltalor : IEPrint
	{
		/// <summary>
		/// Image Field.
		/// </summary>
		private Image CompanyLogo;

		/// <summary>
		/// Indicate the Path to save PDF Documents.
		/// </summary>
		private string SavePath;

		/// <summary>
		/// Nome do software
		/// </summary>
		private string SoftwareOrigem = string.Empty;

		/// <summary>
		/// Width of the page being drawn, copied from the new Page before it is resized; every
		/// column width in the draw methods is derived from it.
		/// </summary>
		private float PageWidth;
		/// <summary>
		/// Running y position shared by the draw methods: DrawHeader sets it, DrawDetails and
		/// DrawFooter each start 5.45 points below it and move it down, and PrintDocument uses the
		/// final value as the page height.
		/// </summary>
		private float PageHeight;
		/// <summary>
		/// True when the current header asks for more than one copy; DrawHeader shows the copy
		/// label only when this is set.
		/// </summary>
		private bool multipleCopies;

		/// <summary>
		/// Chooses where the ATCUD line and QR code go: under the client block in DrawHeader when
		/// true, or near the end of DrawFooter when false, so they are drawn once per page.
		/// </summary>
		private bool QRCodeTop;

		private Image BottomLogo;

		/// <summary>
		/// Stores the output options and then overrides EPrintUtils.PSPoint and PSWidth from the
		/// app settings when those keys are present.
		/// </summary>
		public PrintTalaoGaltalor(string _softwareOrigem, Image _companyLogo, string _savePath, bool _QRCodeTop = false, Image _bottomLogo = null)
		{
			this.SoftwareOrigem = _softwareOrigem;
			this.CompanyLogo = _companyLogo;
			this.SavePath = _savePath;
			this.QRCodeTop = _QRCodeTop;
			BottomLogo = _bottomLogo;

			// PrinterHeightCm is parsed with Convert.ToSingle under the current culture,
			// multiplied by PSPoint_CM and truncated to an int. These are static members of
			// EPrintUtils, so the new value is seen by any other code that reads them. When the
			// key is absent, the existing value is kept.
			EPrintUtils.PSPoint = ConfigurationManager.AppSettings["PrinterHeightCm"] != null
				? (int)(Convert.ToSingle(ConfigurationManager.AppSettings["PrinterHeightCm"].ToString()) * EPrintUtils.PSPoint_CM)
				: EPrintUtils.PSPoint;
			// Same conversion for PrinterWidthCm into PSWidth, which becomes the width of every
			// new Page and therefore the value of PageWidth.
			EPrintUtils.PSWidth = ConfigurationManager.AppSettings["PrinterWidthCm"] != null
				? (int)(Convert.ToSingle(ConfigurationManager.AppSettings["PrinterWidthCm"].ToString()) * EPrintUtils.PSPoint_CM)
				: EPrintUtils.PSWidth;
		}

		/// <summary>
		/// Method to Print Document
		/// </summary>
		/// <param name="_documentos"></param>
		/// <param name="_resultType"></param>
		/// <returns></returns>
		public object PrintDocument(string _documentos, ResultType _resultType)
		{
			// Set only in the "--" branch with ResultType.File; it makes the last written file be
			// passed to Process.Start.
			bool openPdf = false;
			// An input starting with "--" switches to the built-in logo and replaces the whole
			// input string with EPrintUtils.Modelo before parsing.
			if (_documentos.StartsWith("--"))
			{
				CompanyLogo = EPrintUtils.GetImageFromBase64(EPrintUtils.ImgLogoGALTALOR);
				if (_resultType.Equals(ResultType.File))
				{
					openPdf = true;
				}
				_documentos = EPrintUtils.Modelo;
			}

			// Opened once per document id in File mode and closed when that document is written
			// out, so at most one file is open at a time.
			System.IO.FileStream myFile = null;
			// Collects one entry per finished document id, in input order: whatever
			// pdfDoc.Generate() returns for Stream, the PdfToImage result for Browser, and the
			// file path for File.
			List<Object> documentsBytes = new List<Object>();
			// Empty until the first header is seen, which is how the loop knows there is no
			// earlier PDF to finish yet.
			string oldDocId = "";
			string fileName = "";
			// If this list is empty, the loop never runs and an empty list is returned.
			System.Collections.Generic.List<Header> documentsList = DocumentData.GetDocuments(_documentos);
			dbAutoTrack.PDFWriter.Document pdfDoc = null;
			// Headers with equal ids must be adjacent to share a PDF: an id that reappears after a
			// different one starts a new Document and, in File mode, reopens the same file name.
			foreach (Header document in documentsList)
			{
				// Builds the grouping key from centre, company, code and number joined with "_";
				// it also becomes the PDF title and, in File mode, the file name.
				string docId = EPrintUtils.GetDocID(document.centroDocumento, document.empresaDocumento, document.codigoDocumento, document.numeroDocumento, "_");
				// A change of id finishes the previous PDF, if there is one, and starts a new
				// Document for this header.
				if (docId != oldDocId)
				{
					// Skipped for the first header, because oldDocId is still empty and pdfDoc is
					// still null.
					if(!string.IsNullOrWhiteSpace(oldDocId))
					{
						pdfDoc.Close();
						// Output for the finished document depends on the result type; the same
						// three-way choice is repeated for the last document after the loop body.
						if (_resultType.Equals(ResultType.Stream))
						{
							documentsBytes.Add(pdfDoc.Generate());
						}
						else if (_resultType.Equals(ResultType.Browser) && pdfDoc != null)
						{
							// For Browser, the PDF is written into memory and converted by
							// EPrintUtils.PdfToImage, so the caller receives an image rather than
							// PDF bytes.
							Stream pdfFile = new MemoryStream();
							pdfDoc.Generate(pdfFile);
							documentsBytes.Add(EPrintUtils.PdfToImage(pdfFile));
						}
						else
						{
							// File mode (and any other result type) writes into the stream opened
							// for that document id, then flushes and closes it and records its
							// path.
							pdfDoc.Generate(myFile);
							myFile.Flush();
							myFile.Close();
							documentsBytes.Add(fileName);
						}
					}
					// A fresh Document per id; its title, author and creator are set from the id,
					// SoftwareOrigem and a fixed tag.
					pdfDoc = new dbAutoTrack.PDFWriter.Document();
					pdfDoc.Title = docId;
					pdfDoc.Author = this.SoftwareOrigem;
					pdfDoc.Creator = "e@Print";
					pdfDoc.LicenseKey = EPrintUtils.LicencaPDF;
					// Only File mode touches the disk; Stream and Browser keep everything in
					// memory.
					if (_resultType.Equals(ResultType.File))
					{
						// If SavePath already ends in ".pdf" (any case), it is used as the full
						// file name; otherwise a file named after the title, with "/" turned into
						// "_", goes inside SavePath. Example: SavePath "C:\out" and title "X/1"
						// give "C:\out\X_1.pdf".
						fileName = SavePath + (!SavePath.EndsWith(".pdf", System.StringComparison.InvariantCultureIgnoreCase) ? "\\" + pdfDoc.Title.Replace("/", "_") + ".pdf" : "");
						// FileMode.Create truncates an existing file; the 16 MB buffer lets a
						// whole receipt be written before any flush.
						try{
							myFile = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 16 * 1024 * 1024);
						}catch(Exception){
							// If the first open fails, the file is deleted and opened once more; a
							// second failure propagates to the caller.
							System.IO.File.Delete(fileName);
							myFile = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 16 * 1024 * 1024);
						}
						myFile.Position = 0;
					}
					// Recorded after setup so that later headers with the same id add pages to
					// this Document instead of starting another.
					oldDocId = docId;
				}
				// Stored in a field because DrawHeader reads it rather than taking it as a
				// parameter.
				multipleCopies = document.copiasDocumento > 1;
				// One full page per copy, numbered from 1 and passed to DrawHeader; when
				// copiasDocumento is 0 or less, the header adds no pages.
				for (int copia = 1; copia <= document.copiasDocumento; copia++)
				{
					//Creates the Main Page.
					Page mainPage = null;
					// The page starts at the configured printer size; its height is replaced after
					// drawing, but PageWidth keeps this initial width for all layout.
					mainPage = new Page((float)EPrintUtils.PSWidth, (float)EPrintUtils.PSPoint);
					PageWidth = mainPage.Width;
					// The header must be drawn before the details and the footer, because it sets
					// PageHeight and each later part starts below the previous one.
					PDFGraphics thisGraphics = mainPage.Graphics;

					//Draw The Functional Parts.
					this.DrawHeader(document, 0, 0, copia, thisGraphics);
					this.DrawDetails(document, thisGraphics);
					DrawFooter(document, 0, 0, thisGraphics);

					// The watermark is drawn over the finished content: the training image when
					// there is no certification value or it is "0", otherwise the cancelled image
					// when anuladoDocumento is set. Both use the same 188 × 310 box at (28, 110).
					if (string.IsNullOrWhiteSpace(document.certificacaoDocumento) || document.certificacaoDocumento == "0")
					{
						// Formação/treino
						thisGraphics
							.DrawImage(Shared.Printing.EPrint.Document.Properties.Resource.Formacao, 28, 110, 188, 310, PictureAlignment.Center, SizeMode.Normalize);
					}
					else if (document.anuladoDocumento)
					{
						// Documento anulado
						thisGraphics
							.DrawImage(Shared.Printing.EPrint.Document.Properties.Resource.Anulado, 28, 110, 188, 310, PictureAlignment.Center, SizeMode.Normalize);
					}

					// The thread culture is captured before resizing and adding the page and is
					// put back afterwards, so the thread leaves this step with the culture it had
					// on entry.
					CultureInfo ci = Thread.CurrentThread.CurrentCulture;
					CultureInfo uiCi = Thread.CurrentThread.CurrentUICulture;

					// Fixes the final page to 228 points wide and as tall as the content, using
					// the PageHeight left by DrawFooter.
					mainPage.SetPageSize(228, PageHeight);

					// Pages are only added here, so a document's page count equals the total
					// copies of all its headers.
					pdfDoc.Pages.Add(mainPage);

					Thread.CurrentThread.CurrentCulture = ci;
					Thread.CurrentThread.CurrentUICulture = uiCi;

				}
				// Detects the last header by position; that header's Document is finished here,
				// because no later id change will do it.
				if (documentsList.IndexOf(document) == documentsList.Count - 1)
				{
					if (_resultType.Equals(ResultType.Stream))
					{
						documentsBytes.Add(pdfDoc.Generate());
					}
					else if (_resultType.Equals(ResultType.Browser) && pdfDoc != null)
					{
						Stream pdfFile = new MemoryStream();
						pdfDoc.Generate(pdfFile);
						documentsBytes.Add(EPrintUtils.PdfToImage(pdfFile));
					}
					else
					{
						pdfDoc.Generate(myFile);
						myFile.Flush();
						myFile.Close();
						documentsBytes.Add(fileName);
					}

					// Only reached after the final header, so in the sample mode only the last
					// written file is handed to Process.Start.
					if (openPdf)
					{
						System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                        {
							FileName = fileName
                        });
					}
				}
			}
			// Returned as object through IEPrint; callers must cast to List<Object> and read the
			// entries by result type.
			return documentsBytes;
		}

		/// <summary>
		/// Draw The Header.
		/// </summary>
		/// <param name="_document"></param>
		/// <param name="_paginasTotal"></param>
		/// <param name="_paginaNo"></param>
		/// <param name="_thisGraphics"></param>
		public void DrawHeader(Header _document, int _paginaNo, int _paginasTotal, int _copia, object _thisGraphics)
		{
			// Each System.Drawing Font is wrapped in a PDFFont first and disposed only afterwards,
			// so the PDFFont is created while the Font is still valid.
			Font fSage8 = new Font("Gill Sans MT", 8);
			PDFFont sage8 = new PDFFont(fSage8, true);
			PDFFont nomeEmpresaFont = new PDFFont(DocumentData.HeaderPagina.FontNomeEmpresa, true);

			// Only fonts already wrapped are disposed; fSageBold10 and fSage10 are wrapped at the
			// next step, before their own Dispose calls.
			fSage8.Dispose();
			Font fSageBold10 = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font fSage10 = new Font("Gill Sans MT", 10);
			Font fSageBold8 = new Font("Gill Sans MT", 8, FontStyle.Bold);
			Font fSage8i = new Font("Gill Sans MT", 8);
			PDFFont sageBold10 = new PDFFont(fSageBold10, true);
			PDFFont sage10 = new PDFFont(fSage10, true);

			fSageBold10.Dispose();
			fSageBold8.Dispose();
			fSage10.Dispose();
			fSage8i.Dispose();

			// A zero-width transparent border, used as the style for the spanning cells so they
			// show no grid lines.
			Border normalBorder = new Border(0, PDFColor.Transparent, LineStyle.Custom);
			TableStyle tsCabecalhoBase =
				new TableStyle(sageBold10, 10, normalBorder);

			// Both lists must hold at least one entry, because LINQ First() throws
			// InvalidOperationException on an empty sequence; only the first company and first
			// client are printed.
			Documentcompany documentcompany = _document.DocumentCompany.First();
			Documentclient documentclient = _document.DocumentClient.First();

			// Criar um novo objeto table
			Table cabecalho = new Table();
			cabecalho.CellPadding = 0;
			// Six columns: narrow 4-point gutters around two equal halves. Each half is (PageWidth
			// − 20) / 2 − 16; for a PageWidth of 228 that is 88, and the six columns total 192.
			cabecalho.Columns.Add(4);
			cabecalho.Columns.Add(Convert.ToSingle(((PageWidth - 20) / 2) - 16));
			cabecalho.Columns.Add(4);
			cabecalho.Columns.Add(4);
			cabecalho.Columns.Add(Convert.ToSingle(((PageWidth - 20) / 2) - 16));
			cabecalho.Columns.Add(4);

			// Every row fills the six columns in one of two ways: a spacer, one cell spanning the
			// four middle columns, and a spacer; or six single cells, with two values in the
			// halves.
			Row linha2 = new Row(cabecalho);
			linha2.Height = 8;
			linha2.Font = nomeEmpresaFont;
			linha2.ContentAlign = ContentAlignment.MiddleLeft;
			Cell c2 = linha2.Cells.Add("");
			// The second argument makes the cell span four columns, centring the company name
			// across both halves.
			Cell c3 = linha2.Cells.Add(documentcompany.nomeEmpresa, 4, new
					TableStyle(sage8, 10, normalBorder));
			c3.TextAlign = TextAlignment.Center;
			c3.Font = sageBold10;
			Cell c4 = linha2.Cells.Add("");

			//Criar uma nova linha vazia 3
			Row linha3 = new Row(cabecalho);
			linha3.Height = 8;
			linha3.Font = sage8;
			linha3.ContentAlign = ContentAlignment.MiddleLeft;
			Cell c5 = linha3.Cells.Add("");
			Cell c6 = linha3.Cells.Add(documentcompany.moradaEmpresa, 4, tsCabecalhoBase);
			c6.TextAlign = TextAlignment.Center;
			c6.Font = sage8;
			Cell c7 = linha3.Cells.Add("");

			//Criar uma nova linha vazia 4
			Row linha4 = new Row(cabecalho);
			linha4.Height = 8;
			linha4.Font = sage8;
			linha4.ContentAlign = ContentAlignment.MiddleLeft;
			Cell c8 = linha4.Cells.Add("");
			Cell c9 = linha4.Cells.Add(documentcompany.codigoPostalEmpresa, 4, tsCabecalhoBase);
			c9.TextAlign = TextAlignment.Center;
			c9.Font = sage8;
			Cell c10 = linha4.Cells.Add("");

			//Criar uma nova linha vazia 5
			Row linha5 = null;
			// Phone and fax share one row: side by side when both are present, or one centred
			// spanning cell when only one is.
			if (!string.IsNullOrWhiteSpace(documentcompany.telefone1Empresa) || !string.IsNullOrWhiteSpace(documentcompany.faxEmpresa))
			{
				linha5 = new Row(cabecalho);
				linha5.Height = 8;
				linha5.Font = sage8;
				linha5.ContentAlign = ContentAlignment.MiddleLeft;

				//Criar uma nova linha vazia 5.2

				if (!string.IsNullOrWhiteSpace(documentcompany.telefone1Empresa) && !string.IsNullOrWhiteSpace(documentcompany.faxEmpresa))
				{
					// Six single cells put "Tel." in the left half and "Fax" in the right half.
					linha5.Cells.Add("");
					Cell c12 = linha5.Cells.Add("Tel. " + documentcompany.telefone1Empresa);
					c12.TextAlign = TextAlignment.Center;
					c12.Font = sage8;
					linha5.Cells.Add("");
					linha5.Cells.Add("");
					Cell c14 = linha5.Cells.Add("Fax " + documentcompany.faxEmpresa);
					c14.TextAlign = TextAlignment.Center;
					c14.Font = sage8;
					linha5.Cells.Add("");
				}
				else
				{
					// Exactly one of the two is present here; the non-blank phone wins, otherwise
					// fax is shown.
					linha5.Cells.Add("");
					Cell c14 = linha5.Cells.Add(!string.IsNullOrWhiteSpace(documentcompany.telefone1Empresa) ? "Tel. " + documentcompany.telefone1Empresa : "Fax " + documentcompany.faxEmpresa, 4, tsCabecalhoBase);
					c14.TextAlign = TextAlignment.Center;
					c14.Font = sage8;
					linha5.Cells.Add("");
				}
			}

			//Criar uma nova linha vazia 7
			Row linha7 = null;
			// Built whenever telefone1Info is non-blank, but it is only added to the table when
			// the phone/fax row also exists.
			if (!string.IsNullOrWhiteSpace(documentcompany.telefone1Info))
			{
				linha7 = new Row(cabecalho);
				linha7.Height = 8;
				linha7.Font = sage8;
				linha7.ContentAlign = ContentAlignment.MiddleLeft;
				linha7.Cells.Add("");

				Cell c26 = linha7.Cells.Add(documentcompany.telefone1Info, 4, tsCabecalhoBase);
				c26.TextAlign = TextAlignment.Center;
				c26.Font = sage8;
				linha7.Cells.Add("");
			}

			//Criar uma nova linha vazia 9
			Row linha9 = null;
			Row linha10 = null;
			// Email and website each get their own centred row when both exist; otherwise the one
			// present takes a single row.
			if (!string.IsNullOrWhiteSpace(documentcompany.eMailEmpresa) || !string.IsNullOrWhiteSpace(documentcompany.webSiteEmpresa))
			{
				if (!string.IsNullOrWhiteSpace(documentcompany.eMailEmpresa) && !string.IsNullOrWhiteSpace(documentcompany.webSiteEmpresa))
				{
					linha9 = new Row(cabecalho);
					linha9.Height = 8;
					linha9.Font = sage8;
					linha9.ContentAlign = ContentAlignment.MiddleLeft;
					linha9.Cells.Add("");

					Cell c30 = linha9.Cells.Add(documentcompany.eMailEmpresa, 4, tsCabecalhoBase);
					c30.TextAlign = TextAlignment.Center;
					c30.Font = sage8;
					linha9.Cells.Add("");

					linha10 = new Row(cabecalho);
					linha10.Height = 8;
					linha10.Font = sage8;
					linha10.ContentAlign = ContentAlignment.MiddleLeft;
					linha10.Cells.Add("");

					Cell c31 = linha10.Cells.Add(documentcompany.webSiteEmpresa, 4, tsCabecalhoBase);
					c31.TextAlign = TextAlignment.Center;
					c31.Font = sage8;
					linha10.Cells.Add("");
				}
				else
				{
					linha9 = new Row(cabecalho);
					linha9.Height = 8;
					linha9.Font = sage8;
					linha9.ContentAlign = ContentAlignment.MiddleLeft;
					linha9.Cells.Add("");

					Cell c31 = linha9.Cells.Add(!string.IsNullOrWhiteSpace(documentcompany.eMailEmpresa) ? documentcompany.eMailEmpresa : documentcompany.webSiteEmpresa, 4, tsCabecalhoBase);
					c31.TextAlign = TextAlignment.Center;
					c31.Font = sage8;
					linha9.Cells.Add("");
				}
			}

			//Criar uma nova linha vazia 11
			Row linha11 = null;

			//Criar uma nova linha vazia 12
			if (!string.IsNullOrWhiteSpace(documentcompany.nifEmpresa) || documentcompany.capitalSocialEmpresa.GetValueOrDefault(0) != 0)
			{
				// A null or zero capitalSocialEmpresa counts as absent, through
				// GetValueOrDefault(0).
				linha11 = new Row(cabecalho);
				linha11.Height = 8;
				linha11.Font = sage8;
				linha11.ContentAlign = ContentAlignment.MiddleLeft;
				// Both values present: NIF in the left half and share capital in the right.
				// Example: NIF "500" and capital 5000 print "NIF: 500" and "Capital Social
				// 5000.00€", with the decimal separator from the current culture.
				if (!string.IsNullOrWhiteSpace(documentcompany.nifEmpresa) && documentcompany.capitalSocialEmpresa.GetValueOrDefault(0) != 0)
				{
					linha11.Cells.Add("");
					Cell c32 = linha11.Cells.Add("NIF: " + documentcompany.nifEmpresa);
					c32.TextAlign = TextAlignment.Center;
					c32.Font = sage8;
					linha11.Cells.Add("");
					linha11.Cells.Add("");
					Cell c33 = linha11.Cells.Add("Capital Social " + documentcompany.capitalSocialEmpresa.GetValueOrDefault(0).ToString("0.00") + "€");
					c33.TextAlign = TextAlignment.Center;
					c33.Font = sage8;
					linha11.Cells.Add("");
				}
				else
				{
					// Only one of NIF or capital is present, shown centred across four columns.
					linha11.Cells.Add("");
					Cell c33 = linha11.Cells.Add(string.IsNullOrWhiteSpace(documentcompany.nifEmpresa) ? "Capital Social " + documentcompany.capitalSocialEmpresa.GetValueOrDefault(0).ToString("0.00") + "€" : "NIF: " + documentcompany.nifEmpresa, 4, tsCabecalhoBase);
					c33.TextAlign = TextAlignment.Center;
					c33.Font = sage8;
					linha11.Cells.Add("");
				}
			}

			//Criar uma nova linha vazia 13
			Row linha13 = null;
			// The registry line needs both the city and the number; with either one blank, it is
			// left out.
			if (!string.IsNullOrWhiteSpace(documentcompany.cidadeConservatoriaEmpresa) && !string.IsNullOrWhiteSpace(documentcompany.numeroConservatoriaEmpresa))
			{
				linha13 = new Row(cabecalho);
				linha13.Height = 8;
				linha13.Font = sage8;
				linha13.ContentAlign = ContentAlignment.MiddleLeft;
				linha13.Cells.Add("");
				Cell c34 = linha13.Cells.Add("Cons. Reg. Com. de " + documentcompany.cidadeConservatoriaEmpresa + " Nº " + documentcompany.numeroConservatoriaEmpresa, 4, tsCabecalhoBase);
				c34.TextAlign = TextAlignment.Center;
				c34.Font = sage8;
				linha13.Cells.Add("");
			}

			//Adicionar a linha a tabela
			cabecalho.Rows.Add(linha2);
			cabecalho.Rows.Add(linha3);
			cabecalho.Rows.Add(linha4);
			// The telefone1Info row is nested under the phone/fax check, so it never appears
			// without that row.
			if (linha5 != null)
			{
				cabecalho.Rows.Add(linha5);
				if (linha7 != null)
				{
					cabecalho.Rows.Add(linha7);
				}
			}
			if (linha9 != null)
			{
				cabecalho.Rows.Add(linha9);
			}
			if (linha10 != null)
			{
				cabecalho.Rows.Add(linha10);
			}
			if (linha11 != null)
			{
				cabecalho.Rows.Add(linha11);
			}
			if (linha13 != null)
			{
				cabecalho.Rows.Add(linha13);
			}

			((PDFGraphics)_thisGraphics).DrawTable(15, 0, cabecalho.Height, cabecalho);

			// Criar um novo objeto table
			Table dataCliente = new Table();
			dataCliente.CellPadding = 0;
			// Nine columns: 4, 110, 4, 4, 30, 4, 4, PageWidth − 184, 4. Their sum is PageWidth −
			// 16, so for 228 the block spans 212 points from x = 15.
			dataCliente.Columns.Add(4);
			dataCliente.Columns.Add(Convert.ToSingle(110));
			dataCliente.Columns.Add(4);
			dataCliente.Columns.Add(4);
			dataCliente.Columns.Add(Convert.ToSingle(30));
			dataCliente.Columns.Add(4);
			dataCliente.Columns.Add(4);
			dataCliente.Columns.Add(Convert.ToSingle(PageWidth - 184));
			dataCliente.Columns.Add(4);

			//Criar uma nova linha
			Row linha1_1 = new Row(dataCliente);
			linha1_1.Height = 8;
			linha1_1.Font = sageBold10;
			linha1_1.ContentAlign = ContentAlignment.MiddleLeft;
			linha1_1.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
			linha1_1.Cells.Add("");
			// Spans seven columns so that, with the two edge spacers, the title row fills all nine
			// columns.
			Cell c36 = linha1_1.Cells.Add(_document.descricaoDocumento + " Nº " + _document.SAFTDocumento, 7, tsCabecalhoBase);
			c36.TextAlign = TextAlignment.Center;
			c36.ContentAlign = ContentAlignment.MiddleCenter;
			c36.Font = sageBold10;
			linha1_1.Cells.Add("");

			Row linha1_2 = null;
			// The copy row is built only when GetCopia returns text for this copy number;
			// otherwise the title row doubles in height to take its place.
			if (!string.IsNullOrWhiteSpace(EPrintUtils.GetCopia(_copia)))
			{
				linha1_2 = new Row(dataCliente);
				linha1_2.Height = 8;
				linha1_2.Font = sage10;
				linha1_2.ContentAlign = ContentAlignment.MiddleCenter;
				linha1_2.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
				linha1_2.Cells.Add("");
				// The "via" marker appears only from the second via on. Example: viaDocumento 2
				// prints "2ª via", and 1 prints nothing.
				Cell celVia = linha1_2.Cells.Add(_document.viaDocumento > 1 ? _document.viaDocumento.ToString() + "ª via" : "");
				celVia.TextAlign = TextAlignment.Left;
				celVia.ContentAlign = ContentAlignment.MiddleCenter;
				celVia.Font = sage10;
				linha1_2.Cells.Add("");
				linha1_2.Cells.Add("");
				// The copy label is shown only when more than one copy is printed, even though the
				// row itself exists whenever GetCopia returns text.
				Cell c37 = linha1_2.Cells.Add(multipleCopies ? EPrintUtils.GetCopia(_copia) + " " : "", 4, tsCabecalhoBase);
				c37.TextAlign = TextAlignment.Right;
				c37.ContentAlign = ContentAlignment.MiddleRight;
				c37.Font = sage10;
				c37.FontSize = 8;
				linha1_2.Cells.Add("");
			}
			else
			{
				// A 16-point title keeps the block as tall as the 8 + 8 of title plus copy row.
				linha1_1.Height = 16;
			}

			//Criar uma nova linha
			Row linha2_1 = new Row(dataCliente);
			linha2_1.Height = 8;
			linha2_1.Font = sageBold10;
			linha2_1.ContentAlign = ContentAlignment.MiddleLeft;
			linha2_1.Cells.Add("");
			// Uses the current culture's short date and short time patterns.
			Cell c43 = linha2_1.Cells.Add("Data: " + _document.dataDeEmissaoDocumento.ToShortDateString() + " " + _document.dataDeEmissaoDocumento.ToShortTimeString());
			c43.TextAlign = TextAlignment.Left;
			c43.Font = sage10;
			c43.FontSize = 8;
			linha2_1.Cells.Add("");
			linha2_1.Cells.Add("");
			// The right-aligned operator cell uses the same four-column span as the copy label
			// above it.
			Cell c44 = linha2_1.Cells.Add("Operador: " + _document.operadorDocumento, 4, tsCabecalhoBase);
			c44.TextAlign = TextAlignment.Right;
			c44.ContentAlign = ContentAlignment.MiddleRight;
			c44.Font = sage10;
			c44.FontSize = 8;
			linha2_1.Cells.Add("");

			dataCliente.Rows.Add(linha1_1);
			if (linha1_2 != null)
			{
				dataCliente.Rows.Add(linha1_2);
			}
			// Measured before the date row is added, so the rule drawn below falls exactly between
			// the title/copy rows and the date/operator row.
			float colTableHeight = dataCliente.Height;
			dataCliente.Rows.Add(linha2_1);
			// The border is applied after all rows are added and before drawing.
			dataCliente.Border = DocumentData.CorpoPagina.Bordocabecalhos;

			((PDFGraphics)_thisGraphics).DrawTable(15, cabecalho.Height, dataCliente.Height, dataCliente);
			((PDFGraphics)_thisGraphics).DrawLine(15, cabecalho.Height + colTableHeight, 15 + dataCliente.Width, cabecalho.Height + colTableHeight, 1, LineStyle.Custom, PDFColor.Black);

			// Criar um novo objeto table
			Table dataCliente2 = new Table();

			dataCliente2.CellPadding = 0;
			// Six columns: 4, 66, 4, 4, PageWidth − 102, 4. Labels sit in the 66-point column and
			// values in the wide one; the total is PageWidth − 20.
			dataCliente2.Columns.Add(4);
			dataCliente2.Columns.Add(Convert.ToSingle(66));
			dataCliente2.Columns.Add(4);
			dataCliente2.Columns.Add(4);
			dataCliente2.Columns.Add(Convert.ToSingle(PageWidth - 102));
			dataCliente2.Columns.Add(4);

			Row linha5_2 = new Row(dataCliente2);
			linha5_2.Height = 8;
			linha5_2.Font = sageBold10;
			linha5_2.ContentAlign = ContentAlignment.MiddleLeft;
			linha5_2.Cells.Add("");
			Cell c50 = linha5_2.Cells.Add("Utente Nº");
			c50.TextAlign = TextAlignment.Left;
			c50.Font = sageBold10;
			linha5_2.Cells.Add("");
			linha5_2.Cells.Add("");
			// A null numeroCliente gives a null cell text through the null-conditional call.
			Cell cUtente = linha5_2.Cells.Add(documentclient.numeroCliente?.ToString());
			cUtente.TextAlign = TextAlignment.Left;
			cUtente.Font = sage10;
			linha5_2.Cells.Add("");

			Row linha7_2 = new Row(dataCliente2);
			linha7_2.Height = 8;
			linha7_2.Font = sageBold10;
			linha7_2.ContentAlign = ContentAlignment.MiddleLeft;
			linha7_2.Cells.Add("");
			Cell c53 = linha7_2.Cells.Add("Nº Contribuinte");
			c53.TextAlign = TextAlignment.Left;
			c53.Font = sageBold10;
			linha7_2.Cells.Add("");
			linha7_2.Cells.Add("");
			string valNif = "";
			// The fixed NIF "PT999999990" is printed as "Consumidor final" instead of the number;
			// any other value is printed as given.
			if (documentclient.nifCliente.Equals("PT999999990"))
			{
				valNif = "Consumidor final";
			}
			else
			{
				valNif = documentclient.nifCliente;
			}
			Cell c54 = linha7_2.Cells.Add(valNif);
			c54.TextAlign = TextAlignment.Left;
			c54.Font = sage10;
			linha7_2.Cells.Add("");

			Row linha8_2 = new Row(dataCliente2);
			linha8_2.Height = 8;
			linha8_2.Font = sageBold10;
			linha8_2.ContentAlign = ContentAlignment.MiddleLeft;
			linha8_2.Cells.Add("");
			Cell c55 = linha8_2.Cells.Add("Nome:");
			c55.TextAlign = TextAlignment.Left;
			c55.Font = sageBold10;
			linha8_2.Cells.Add("");
			linha8_2.Cells.Add("");
			// A client whose name upper-cases to "CONSUMIDOR FINAL" gets an empty name cell.
			Cell c56 = linha8_2.Cells.Add(documentclient.nomeCliente.ToUpper() != "CONSUMIDOR FINAL" ? documentclient.nomeCliente : "");
			c56.TextAlign = TextAlignment.Left;
			c56.Font = sage10;
			linha8_2.Cells.Add("");

			Row linha9_2 = new Row(dataCliente2);
			linha9_2.Height = 8;
			linha9_2.Font = sageBold10;
			linha9_2.ContentAlign = ContentAlignment.MiddleLeft;
			linha9_2.Cells.Add("");
			Cell c57 = linha9_2.Cells.Add("Morada:");
			c57.TextAlign = TextAlignment.Left;
			c57.Font = sageBold10;
			linha9_2.Cells.Add("");
			linha9_2.Cells.Add("");
			// When the address contains a line break, only the text before the first '\n' goes in
			// this row. Otherwise the whole address is used.
			Cell c58 = documentclient.moradaCliente.Contains(Environment.NewLine) ? linha9_2.Cells.Add(documentclient.moradaCliente.Split(new[] { '\n' })[0]) : linha9_2.Cells.Add(documentclient.moradaCliente);
			c58.TextAlign = TextAlignment.Left;
			c58.Font = sage10;
			linha9_2.Cells.Add("");

			Row linha10_2 = new Row(dataCliente2);
			linha10_2.Height = 8;
			linha10_2.Font = sageBold10;
			linha10_2.ContentAlign = ContentAlignment.MiddleLeft;
			linha10_2.Cells.Add("");
			Cell c59 = linha10_2.Cells.Add("Cod.Postal");
			c59.TextAlign = TextAlignment.Left;
			c59.Font = sageBold10;
			linha10_2.Cells.Add("");
			linha10_2.Cells.Add("");
			// With a multi-line address, the postal code row takes the second '\n' piece instead
			// of codigoPostalCliente. The address therefore needs at least two pieces whenever it
			// contains Environment.NewLine.
			Cell c59b = documentclient.moradaCliente.Contains(Environment.NewLine) ? linha10_2.Cells.Add(documentclient.moradaCliente.Split(new[] { '\n' })[1]) : linha10_2.Cells.Add(documentclient.codigoPostalCliente);
			c59b.TextAlign = TextAlignment.Left;
			c59b.Font = sage10;
			linha10_2.Cells.Add("");

			dataCliente2.Rows.Add(linha5_2);
			dataCliente2.Rows.Add(linha7_2);
			dataCliente2.Rows.Add(linha8_2);
			dataCliente2.Rows.Add(linha9_2);
			dataCliente2.Rows.Add(linha10_2);
			dataCliente2.Border = DocumentData.CorpoPagina.Bordocabecalhos;

			((PDFGraphics)_thisGraphics).DrawTable(15, cabecalho.Height + dataCliente.Height + 5.45f, dataCliente2.Height, dataCliente2);


			//Inicializar a altura da zona QRCode
			float qrCodeHeight = 0;

			// Top placement needs both the QRCodeTop flag and a non-blank ATCUD; DrawFooter checks
			// the opposite flag, so the block is drawn at most once.
			if (QRCodeTop && !string.IsNullOrWhiteSpace(_document.ATCUD))
			{
				Table atcudTable = new Table();
				atcudTable.CellPadding = 0;
				// A single 214-point column drawn from x = 0; the QR image is centred on x = 107,
				// half of 214, by subtracting half of QRCodeSize.
				atcudTable.Columns.Add(214);
				Row atcudRow = new Row(atcudTable);
				atcudRow.BackColor = DocumentData.FooterPagina.CorFundoCabecalhosClassico;
				atcudRow.Height = 14;
				// Example: ATCUD "ABC" and document number 12 print "ATCUD:ABC-12".
				Cell atcudCel = atcudRow.Cells.Add($"ATCUD:{_document.ATCUD}-{_document.numeroDocumento}");
				atcudCel.FontSize = 8;
				atcudCel.ContentAlign = ContentAlignment.MiddleCenter;
				atcudCel.TextAlign = TextAlignment.Center;
				atcudTable.Rows.Add(atcudRow);
				// The height is measured explicitly so that atcudTable.Height is valid for the
				// DrawTable call and the reserved height below.
				atcudTable.MeasureHeight();
                ((PDFGraphics)_thisGraphics).DrawTable(0, cabecalho.Height + dataCliente.Height + 5.45f + dataCliente2.Height + 5, atcudTable.Height, atcudTable);

                ((PDFGraphics)_thisGraphics).DrawImage(
                    EPrintUtils.GetImageFromBase64(_document.QRCode),
                    107 - EPrintUtils.QRCodeSize / 2f,
                    (cabecalho.Height + dataCliente.Height + 5.45f + dataCliente2.Height + 25),
                    EPrintUtils.QRCodeSize, EPrintUtils.QRCodeSize,
                    PictureAlignment.Center,
                    SizeMode.Normalize);

                // Reserves the ATCUD row plus a fixed 130 points for the QR image under it; this
                // amount is added to PageHeight.
                qrCodeHeight = atcudTable.Height + 130;
            }

            // Sets the cursor that DrawDetails starts from: all three header tables, the 5.45 gap
            // before the client block, and the QR area if one was drawn.
            PageHeight = cabecalho.Height + dataCliente.Height + dataCliente2.Height + 5.45f + qrCodeHeight;

			// Only the company table is disposed here; the others are left to the garbage
			// collector.
			cabecalho.Dispose();
		}

		/// <summary>
		/// Draw The Details
		/// </summary>
		/// <param name="_document"></param>
		/// <param name="_thisGraphics"></param>
		public object DrawDetails(Header _document, object _thisGraphics)
		{
			// Same wrap-then-dispose pattern as the header: each PDFFont is built before its
			// System.Drawing Font is disposed.
			Font fSageBold10 = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font fSage10 = new Font("Gill Sans MT", 10);
			Font fSageBold8 = new Font("Gill Sans MT", 8, FontStyle.Bold);
			Font fSage8 = new Font("Gill Sans MT", 8);
			PDFFont sageBold10 = new PDFFont(fSageBold10, true);
			PDFFont sage10 = new PDFFont(fSage10, true);
			PDFFont sageBold8 = new PDFFont(fSageBold8, true);
			PDFFont sage8 = new PDFFont(fSage8, true);

			fSageBold10.Dispose();
			fSageBold8.Dispose();
			fSage10.Dispose();
			fSage8.Dispose();

			Table detalhes = new Table();
			detalhes.CellPadding = 0;
			// The first ten columns are fixed: description 85, quantity 20 and unit price 27, each
			// between two 4-point gutters, followed by a gutter for the total column.
			detalhes.Columns.Add(4);
			detalhes.Columns.Add(Convert.ToSingle(85));
			detalhes.Columns.Add(4);
			detalhes.Columns.Add(4);
			detalhes.Columns.Add(Convert.ToSingle(20));
			detalhes.Columns.Add(4);
			detalhes.Columns.Add(4);
			detalhes.Columns.Add(Convert.ToSingle(27));
			detalhes.Columns.Add(4);
			detalhes.Columns.Add(4);

			// The sum of the first nine columns is 156 points; the tenth column is not included.
			float widthBefore = detalhes.Columns[0].Width + detalhes.Columns[1].Width + detalhes.Columns[2].Width + detalhes.Columns[3].Width + detalhes.Columns[4].Width + detalhes.Columns[5].Width + detalhes.Columns[6].Width + detalhes.Columns[7].Width + detalhes.Columns[8].Width;
			// The total column gets PageWidth − 184 (for 228, that is 44), which brings the table
			// width to PageWidth − 20, the same as the blocks above.
			detalhes.Columns.Add(Convert.ToSingle(PageWidth - (28 + widthBefore)));
			detalhes.Columns.Add(4);
			detalhes.FontSize = 8;

			//Criar uma nova linha
			Row table2line1 = new Row(detalhes);
			table2line1.Height = 8;
			table2line1.Font = sageBold8;
			table2line1.FontSize = 8;
			table2line1.ContentAlign = ContentAlignment.MiddleLeft;
			// The header row height is stored in pHeight so a rule can be drawn under it.
			table2line1.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
			table2line1.Cells.Add("");
			Cell pDescricao = table2line1.Cells.Add("Descrição");
			pDescricao.TextAlign = TextAlignment.Center;
			pDescricao.Font = sageBold8;
			pDescricao.FontSize = 8;
			table2line1.Cells.Add("");
			table2line1.Cells.Add("");
			Cell pQuantidade = table2line1.Cells.Add("Qt.");
			pQuantidade.TextAlign = TextAlignment.Center;
			pQuantidade.Font = sageBold8;
			pQuantidade.FontSize = 8;
			table2line1.Cells.Add("");
			table2line1.Cells.Add("");
			Cell pPVP = table2line1.Cells.Add("P.Unit.");
			pPVP.TextAlign = TextAlignment.Center;
			pPVP.Font = sageBold8;
			pPVP.FontSize = 8;
			table2line1.Cells.Add("");
			table2line1.Cells.Add("");
			Cell pTotal = table2line1.Cells.Add("Total");
			pTotal.TextAlign = TextAlignment.Center;
			pTotal.Font = sageBold8;
			pTotal.FontSize = 8;
			table2line1.Cells.Add("");
			detalhes.Rows.Add(table2line1);

			float pHeight = detalhes.Height;

			int countRows = 0;
			// One row per detail line, in the order of DocumentDetail.
			foreach (var item in _document.DocumentDetail)
			{
				//Criar uma nova linha
				Row table2line2 = new Row(detalhes);
				table2line2.Height = 8;
				table2line2.Font = sage8;
				table2line2.FontSize = 8;
				table2line2.ContentAlign = ContentAlignment.BottomLeft;
				table2line2.Cells.Add("");
				// A line with no surcharge and no discounts shows only "description -
				// ivaDescricao"; any non-zero amount takes the longer form with a parenthesised
				// note.
				if (item.multa == 0 && item.descontoValor == 0 && item.descontoQuantidade == 0)
				{
					string descricao = item.descricao;
					try
					{
						descricao = descricao + " - " + item.ivaDescricao;
					}
					catch (Exception)
					{
					}
					Cell c21 = table2line2.Cells.Add(descricao);
					c21.TextAlign = TextAlignment.Left;
					c21.Font = sage8;
					c21.FontSize = 8;
				}
				else
				{
					string a = item.descricao;
					// The note lists the surcharge as "Agrav." and the two discounts summed as
					// "Desc.". Example: multa 1.5, descontoValor 2 and descontoQuantidade 0.5 give
					// "Item (Agrav. 1.50 Desc. 2.50) - " plus ivaDescricao.
					string extras = (item.multa != 0 ? ("Agrav. " + item.multa?.ToString("0.00")) : "");
					// A space is inserted only when both parts are present, so a discount alone
					// reads "(Desc. 2.50)" with no leading space.
					extras = extras + ((extras != "" && (item.descontoValor + item.descontoQuantidade) != 0) ? " " : "") + ((item.descontoValor + item.descontoQuantidade) != 0 ? "Desc. " + (item.descontoValor + item.descontoQuantidade)?.ToString("0.00") : "");
					if (!string.IsNullOrWhiteSpace(extras))
					{
						a = a + " (" + extras + ")";
					}
					try
					{
						a = a + " - " + item.ivaDescricao;
					}
					catch (Exception)
					{
					}
					Cell c21 = table2line2.Cells.Add(a);
					c21.TextAlign = TextAlignment.Left;
					c21.Font = sage8;
					c21.FontSize = 8;
				}

				table2line2.Cells.Add("");
				table2line2.Cells.Add("");
				Cell c25 = table2line2.Cells.Add(item.quantidade?.ToString("0.00"));
				c25.TextAlign = TextAlignment.Right;
				c25.Font = sage8;
				c25.FontSize = 8;
				table2line2.Cells.Add("");
				table2line2.Cells.Add("");
				Cell c23 = table2line2.Cells.Add(item.preco?.ToString("0.00"));
				c23.TextAlign = TextAlignment.Right;
				c23.Font = sage8;
				c23.FontSize = 8;
				table2line2.Cells.Add("");
				table2line2.Cells.Add("");
				// A null valor leaves the total cell empty. Otherwise it is rounded half away from
				// zero before formatting, so 0.125 prints "0.13" rather than the banker's-rounding
				// "0.12".
				Cell C27 = item.valor == null ? table2line2.Cells.Add("") : table2line2.Cells.Add(Math.Round(item.valor.Value, 2, MidpointRounding.AwayFromZero).ToString("0.00"));
				C27.TextAlign = TextAlignment.Right;
				C27.Font = sage8;
				C27.FontSize = 8;
				table2line2.Cells.Add("");
				detalhes.Rows.Add(table2line2);

				countRows++;

				// A 4-point spacer row follows each item unless the running count equals Count() −
				// 1. With three items, spacers follow the first and the third.
				if (countRows != _document.DocumentDetail.Count() - 1)
				{
					Row table2line2_2 = new Row(detalhes);
					table2line2_2.Height = 4;
					table2line2_2.Font = sage8;
					table2line2_2.FontSize = 8;
					table2line2_2.ContentAlign = ContentAlignment.BottomLeft;
					detalhes.Rows.Add(table2line2_2);
				}
			}
			// Tables with fewer than three items are padded with empty rows up to a total of four
			// item rows. Example: one item gives three filler rows, and zero items give four.
			if (countRows < 3)
			{
				for (int i = countRows; i < 4; i++)
				{
					Row table2line3 = new Row(detalhes);
					table2line3.Height = 8;
					table2line3.Font = sage8;
					table2line3.ContentAlign = ContentAlignment.MiddleLeft;
					table2line3.Cells.Add("");
					Cell c28 = table2line3.Cells.Add("");
					c28.TextAlign = TextAlignment.Left;
					c28.Font = sage8;
					c28.FontSize = 8;
					table2line3.Cells.Add("");
					table2line3.Cells.Add("");
					Cell c29 = table2line3.Cells.Add("");
					c29.TextAlign = TextAlignment.Right;
					c29.Font = sage8;
					c29.FontSize = 8;
					table2line3.Cells.Add("");
					table2line3.Cells.Add("");
					Cell c30 = table2line3.Cells.Add("");
					c30.TextAlign = TextAlignment.Right;
					c30.Font = sage8;
					c30.FontSize = 8;
					table2line3.Cells.Add("");
					table2line3.Cells.Add("");
					Cell c31 = table2line3.Cells.Add("");
					c31.TextAlign = TextAlignment.Right;
					c31.Font = sage8;
					c31.FontSize = 8;
					table2line3.Cells.Add("");
					detalhes.Rows.Add(table2line3);
				}
			}

			detalhes.Border = DocumentData.CorpoPagina.Bordocabecalhos;
			// x positions of the three vertical separators, each after a column group plus its
			// gutters. Here posX = 15 + 4 + 85 + 4 = 108, posX2 = 136, and posX3 = 171.
			float posX = 15 + detalhes.Columns[0].Width + detalhes.Columns[1].Width + detalhes.Columns[2].Width;
			float posX2 = posX + detalhes.Columns[3].Width + detalhes.Columns[4].Width + detalhes.Columns[5].Width;
			float posX3 = posX2 + detalhes.Columns[6].Width + detalhes.Columns[7].Width + detalhes.Columns[8].Width;
			// The table starts 5.45 points below the header's PageHeight; the same value is kept
			// for drawing the separator lines.
			float linhasY = (PageHeight + 5.45f);



			((PDFGraphics)_thisGraphics).DrawTable(15, PageHeight + 5.45f, detalhes.Height, detalhes);

			// Advances the cursor past the item table, so the footer starts below it.
			PageHeight = linhasY + detalhes.Height;

			((PDFGraphics)_thisGraphics).DrawLine(15, linhasY + pHeight, PageWidth - 5, linhasY + pHeight, 1, LineStyle.Custom, PDFColor.Black);
			((PDFGraphics)_thisGraphics).DrawLine(posX, linhasY, posX, linhasY + detalhes.Height, 1, LineStyle.Custom, PDFColor.Black);
			((PDFGraphics)_thisGraphics).DrawLine(posX2, linhasY, posX2, linhasY + detalhes.Height, 1, LineStyle.Custom, PDFColor.Black);
			((PDFGraphics)_thisGraphics).DrawLine(posX3, linhasY, posX3, linhasY + detalhes.Height, 1, LineStyle.Custom, PDFColor.Black);

			// Always returns null; callers only rely on the drawing side effects and the updated
			// PageHeight.
			return null;
		}

		/// <summary>
		/// Method To Draw The Footer.
		/// </summary>
		/// <param name="_document"></param>
		/// <param name="_paginasTotal"></param>
		/// <param name="_paginaNo"></param>
		/// <param name="_thisGraphics"></param>
		public object DrawFooter(Header _document, int _paginaNo, int _paginasTotal, object _thisGraphics)
		{
			// Same font pattern as the other draw methods, with each PDFFont created before its
			// Font is disposed.
			Font fSageBold10 = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font fSage10 = new Font("Gill Sans MT", 10);
			Font fSageBold8 = new Font("Gill Sans MT", 8, FontStyle.Bold);
			Font fSage8 = new Font("Gill Sans MT", 8);
			PDFFont sageBold10 = new PDFFont(fSageBold10, true);
			PDFFont sage10 = new PDFFont(fSage10, true);
			PDFFont sageBold8 = new PDFFont(fSageBold8, true);
			PDFFont sage8 = new PDFFont(fSage8, true);

			fSageBold10.Dispose();
			fSageBold8.Dispose();
			fSage10.Dispose();
			fSage8.Dispose();

			Table ivatable = new Table();
			ivatable.CellPadding = 0;
			// Three value columns (rate 16, base 40, VAT 36) with 4-point gutters; the whole table
			// is 116 points wide, which sets the x of the boxes to its right.
			ivatable.Columns.Add(4);
			ivatable.Columns.Add(Convert.ToSingle(16));
			ivatable.Columns.Add(4);
			ivatable.Columns.Add(4);
			ivatable.Columns.Add(Convert.ToSingle(40));
			ivatable.Columns.Add(4);
			ivatable.Columns.Add(4);
			ivatable.Columns.Add(Convert.ToSingle(36));
			ivatable.Columns.Add(4);

			//Criar uma nova linha
			Row linhaIvaTitulo = new Row(ivatable);
			linhaIvaTitulo.Height = 8;
			linhaIvaTitulo.Font = sageBold8;
			linhaIvaTitulo.FontSize = 8;
			linhaIvaTitulo.ContentAlign = ContentAlignment.MiddleLeft;
			linhaIvaTitulo.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
			linhaIvaTitulo.Cells.Add("");
			Cell cPerc = linhaIvaTitulo.Cells.Add("% IVA");
			cPerc.TextAlign = TextAlignment.Center;
			cPerc.Font = sageBold8;
			cPerc.FontSize = 8;
			linhaIvaTitulo.Cells.Add("");
			linhaIvaTitulo.Cells.Add("");
			Cell cIncidencia = linhaIvaTitulo.Cells.Add("Incidência");
			cIncidencia.TextAlign = TextAlignment.Center;
			cIncidencia.Font = sageBold8;
			cIncidencia.FontSize = 8;
			linhaIvaTitulo.Cells.Add("");
			linhaIvaTitulo.Cells.Add("");
			Cell cValor = linhaIvaTitulo.Cells.Add("Valor IVA");
			cValor.TextAlign = TextAlignment.Center;
			cValor.Font = sageBold8;
			cValor.FontSize = 8;
			linhaIvaTitulo.Cells.Add("");

			ivatable.Rows.Add(linhaIvaTitulo);

			// Always prints four rate bands, whatever the document holds. For each band, only the
			// first matching DocumentIva is used, and a placeholder with only percentagemIva set
			// stands in when none matches.
			for (int i = 0; i < 4; i++)
			{
				Documentiva DocumentIva = new Documentiva();
				switch (i)
				{
					case (0):
						// Band 0 matches only an exact 0% rate.
						DocumentIva = _document.DocumentIva.Where(p => p.percentagemIva == 0).FirstOrDefault();
						if (DocumentIva == null)
						{
							DocumentIva = new Documentiva
							{
								percentagemIva = 0
							};
						};
						break;

					case 1:
						// Band 1 takes rates above 0 and below 10; its placeholder shows 6.
						DocumentIva = _document.DocumentIva.Where(p => p.percentagemIva > 0 && p.percentagemIva < 10).FirstOrDefault();
						if (DocumentIva == null)
						{
							DocumentIva = new Documentiva
							{
								percentagemIva = 6
							};
						};
						break;

					case 2:
						// Band 2 takes rates above 10 and below 17; its placeholder shows 13. A
						// rate of exactly 10 or 17 matches no band.
						DocumentIva = _document.DocumentIva.Where(p => p.percentagemIva > 10 && p.percentagemIva < 17).FirstOrDefault();
						if (DocumentIva == null)
						{
							DocumentIva = new Documentiva
							{
								percentagemIva = 13
							};
						};
						break;

					case 3:
						// Band 3 takes rates above 17; its placeholder shows 23.
						DocumentIva = _document.DocumentIva.Where(p => p.percentagemIva > 17).FirstOrDefault();
						if (DocumentIva == null)
						{
							DocumentIva = new Documentiva
							{
								percentagemIva = 23
							};
						};
						break;
				}

				//Criar uma nova linha
				Row linhaIvaInfo = new Row(ivatable);
				linhaIvaInfo.Height = 8;
				linhaIvaInfo.Font = sage8;
				linhaIvaInfo.FontSize = 8;
				linhaIvaInfo.ContentAlign = ContentAlignment.MiddleLeft;
				linhaIvaInfo.Cells.Add("");
				// The "0.##" format drops trailing zeros: 23 prints "23", and 6.5 prints "6.5".
				Cell cPercInfo = linhaIvaInfo.Cells.Add(String.Format("{0:0.##}", DocumentIva.percentagemIva));
				cPercInfo.TextAlign = TextAlignment.Right;
				cPercInfo.Font = sage8;
				cPercInfo.FontSize = 8;
				linhaIvaInfo.Cells.Add("");
				linhaIvaInfo.Cells.Add("");
				Cell cIncidenciaInfo = linhaIvaInfo.Cells.Add(DocumentIva.incidenciaIva.ToString("0.00"));
				cIncidenciaInfo.TextAlign = TextAlignment.Right;
				cIncidenciaInfo.Font = sage8;
				cIncidenciaInfo.FontSize = 8;
				linhaIvaInfo.Cells.Add("");
				linhaIvaInfo.Cells.Add("");
				Cell cValorInfo = linhaIvaInfo.Cells.Add(DocumentIva.valorIva.ToString("0.00"));
				cValorInfo.TextAlign = TextAlignment.Right;
				cValorInfo.Font = sage8;
				cValorInfo.FontSize = 8;
				linhaIvaInfo.Cells.Add("");
				ivatable.Rows.Add(linhaIvaInfo);
			}

			Row linhaIvaInfoTotal = new Row(ivatable);
			linhaIvaInfoTotal.Height = 8;
			linhaIvaInfoTotal.Font = sageBold8;
			linhaIvaInfoTotal.FontSize = 8;
			linhaIvaInfoTotal.ContentAlign = ContentAlignment.MiddleLeft;
			// The total row uses CorFundoCabecalhos, not the Galtalor colour used by the title
			// rows.
			linhaIvaInfoTotal.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhos;
			linhaIvaInfoTotal.Cells.Add("");
			// Spans four columns so that "Total" covers the rate and base columns and the value
			// sits under "Valor IVA".
			Cell cTotal = linhaIvaInfoTotal.Cells.Add("Total", 4, new TableStyle(sageBold10, 10, new Border(0, PDFColor.Transparent, LineStyle.Custom)));
			cTotal.TextAlign = TextAlignment.Right;
			cTotal.Font = sageBold8;
			cTotal.FontSize = 8;
			linhaIvaInfoTotal.Cells.Add("");
			linhaIvaInfoTotal.Cells.Add("");
			// The sum covers every DocumentIva entry, including any beyond the first match in a
			// band, so it can differ from the sum of the four rows shown.
			Cell cValorTotal = linhaIvaInfoTotal.Cells.Add(_document.DocumentIva.Sum(p => p.valorIva).ToString("0.00"));
			cValorTotal.TextAlign = TextAlignment.Right;
			cValorTotal.Font = sageBold8;
			cValorTotal.FontSize = 8;
			linhaIvaInfoTotal.Cells.Add("");

			// Measured before the total row is added, so the horizontal rule and the first
			// separator stop above the total.
			float ivacelheight = ivatable.Height;
			ivatable.Rows.Add(linhaIvaInfoTotal);
			
			float x = 0, x1 = 0;

			// Here x = 15 + 4 + 16 + 4 = 39, after the rate column, and x1 = 87, after the base
			// column. Only x1 runs through the total row.
			x = 15 + ivatable.Columns[0].Width + ivatable.Columns[1].Width + ivatable.Columns[2].Width;
			x1 = x + ivatable.Columns[3].Width + ivatable.Columns[4].Width + ivatable.Columns[5].Width;

			ivatable.Border = DocumentData.CorpoPagina.Bordocabecalhos;
			// The footer starts 5.45 points below the cursor left by DrawDetails.
			float y = PageHeight + 5.45f;
			((PDFGraphics)_thisGraphics).DrawTable(15, y, ivatable.Height, ivatable);

			((PDFGraphics)_thisGraphics).DrawLine(15, y + ivacelheight, 15 + ivatable.Width, y + ivacelheight, 1, LineStyle.Custom, PDFColor.Black);
			((PDFGraphics)_thisGraphics).DrawLine(15, y + ivacelheight, 15 + ivatable.Width, y + ivacelheight, 1, LineStyle.Custom, PDFColor.Black);
			((PDFGraphics)_thisGraphics).DrawLine(x, y, x, y + ivacelheight, 1, LineStyle.Custom, PDFColor.Black);
			((PDFGraphics)_thisGraphics).DrawLine(x1, y, x1, y + ivatable.Height, 1, LineStyle.Custom, PDFColor.Black);


			Table footerDescList = new Table();
			footerDescList.CellPadding = 0;
			footerDescList.Columns.Add(4);
			// The discount box sits 5 points right of the VAT table, at x = 136, with a middle
			// column of PageWidth − 149, so its right edge is PageWidth − 5.
			footerDescList.Columns.Add(Convert.ToSingle(PageWidth - (15 + ivatable.Width + 13 + 5)));
			footerDescList.Columns.Add(4);

			//Criar uma nova linha
			Row footerTitulo66 = new Row(footerDescList);
			footerTitulo66.Height = 8;
			footerTitulo66.Font = sageBold8;
			footerTitulo66.FontSize = 8;
			footerTitulo66.ContentAlign = ContentAlignment.MiddleLeft;
			footerTitulo66.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
			footerTitulo66.Cells.Add("");
			Cell cDescont = footerTitulo66.Cells.Add("Desconto");
			cDescont.TextAlign = TextAlignment.Center;
			cDescont.Font = sageBold8;
			cDescont.FontSize = 8;
			footerTitulo66.Cells.Add("");

			Row footerResiduo = new Row(footerDescList);
			footerResiduo.Height = 8;
			footerResiduo.Font = sage8;
			footerResiduo.FontSize = 8;
			footerResiduo.ContentAlign = ContentAlignment.MiddleLeft;
			footerResiduo.Cells.Add("");
			// Reads only the first DocumentFooter entry; an empty list throws, as with First()
			// elsewhere.
			Cell cdescontoD = footerResiduo.Cells.Add(_document.DocumentFooter.First().descontoDocumento.ToString("0.00"));
			cdescontoD.TextAlign = TextAlignment.Right;
			cdescontoD.Font = sage8;
			cdescontoD.FontSize = 8;
			footerResiduo.Cells.Add("");

			footerDescList.Rows.Add(footerTitulo66);
			float FooterDescListHeight = footerDescList.Height;
			footerDescList.Rows.Add(footerResiduo);
			// Uses the BordocabecalhosTalao border, unlike the other footer boxes.
			footerDescList.Border = DocumentData.CorpoPagina.BordocabecalhosTalao;

			// Top-aligned with the VAT table at the same y.
			float y2 = PageHeight + 5.45f;

			((PDFGraphics)_thisGraphics).DrawTable(15 + ivatable.Width + 5, y2, footerDescList.Height, footerDescList);
			((PDFGraphics)_thisGraphics).DrawLine(15 + ivatable.Width + 5, y2 + FooterDescListHeight, 15 + ivatable.Width + 5 + footerDescList.Width, y2 + FooterDescListHeight, 1, LineStyle.Custom, PDFColor.Black);

			Table footerDescList2 = new Table();
			footerDescList2.CellPadding = 0;
			footerDescList2.Columns.Add(4);
			// Same x and width as the discount box, so the two boxes stack in one column.
			footerDescList2.Columns.Add(Convert.ToSingle(PageWidth - (15 + ivatable.Width + 5 + 8 + 5)));
			footerDescList2.Columns.Add(4);

			//Criar uma nova linha
			Row footerTitulo7 = new Row(footerDescList2);
			// Each of the two rows gets half of what remains of the VAT table height after the
			// discount box and a 5-point gap. Example: with 48 and 16, each row is 13.5, and 16 +
			// 5 + 27 = 48, so both stacks end at the same line.
			footerTitulo7.Height = ((ivatable.Height - footerDescList.Height - 5) / 2);
			footerTitulo7.Font = sageBold10;
			footerTitulo7.FontSize = 10;
			footerTitulo7.ContentAlign = ContentAlignment.MiddleLeft;
			footerTitulo7.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
			footerTitulo7.Cells.Add("");
			Cell cTotal2 = footerTitulo7.Cells.Add("Valor Total");
			cTotal2.TextAlign = TextAlignment.Center;
			cTotal2.Font = sageBold10;
			cTotal2.FontSize = 10;
			footerTitulo7.Cells.Add("");

			Row footerInfo7 = new Row(footerDescList2);
			footerInfo7.Height = ((ivatable.Height - footerDescList.Height - 5) / 2);
			footerInfo7.Font = sage10;
			footerInfo7.FontSize = 10;
			footerInfo7.ContentAlign = ContentAlignment.MiddleLeft;
			footerInfo7.Cells.Add("");
			// The document total comes from the first DocumentFooter entry and is printed in
			// 10-point type.
			Cell cTotal3 = footerInfo7.Cells.Add(_document.DocumentFooter.First().totalDocumento.ToString("0.00"));
			cTotal3.TextAlign = TextAlignment.Right;
			cTotal3.Font = sage10;
			cTotal3.FontSize = 10;
			footerInfo7.Cells.Add("");

			footerDescList2.Rows.Add(footerTitulo7);
			// Title-row height, used to draw the rule between "Valor Total" and the amount.
			float footTableTotal = footerDescList2.Height;
			footerDescList2.Rows.Add(footerInfo7);
			footerDescList2.Border = DocumentData.CorpoPagina.Bordocabecalhos;

			float y3 = PageHeight + 5.45f;

			((PDFGraphics)_thisGraphics).DrawTable(15 + ivatable.Width + 5, y3 + footerDescList.Height + 5, footerDescList2.Height, footerDescList2);
			((PDFGraphics)_thisGraphics).DrawLine(15 + ivatable.Width + 5, y3 + footerDescList.Height + 5 + footTableTotal, 15 + ivatable.Width + 5 + footerDescList2.Width, y3 + footerDescList.Height + 5 + footTableTotal, 1, LineStyle.Custom, PDFColor.Black);
			// Advances past the VAT table only, since the right-hand boxes are sized to the same
			// height.
			PageHeight += ivatable.Height + 5.45f;

			Table footerObservacoes = new Table();
			float footerObservacaoY = 0;
			// The notes box is drawn only for non-blank text; otherwise the cursor does not move.
			if (!string.IsNullOrWhiteSpace(_document.observacoesDocumento))
			{
				footerObservacoes.CellPadding = 0;
				footerObservacoes.Columns.Add(4);
				footerObservacoes.Columns.Add(Convert.ToSingle(PageWidth - 28));
				footerObservacoes.Columns.Add(4);

				//Criar uma nova linha
				Row linhaObservacoesTitulo = new Row(footerObservacoes);
				linhaObservacoesTitulo.Height = 8;
				linhaObservacoesTitulo.Font = sageBold8;
				linhaObservacoesTitulo.FontSize = 8;
				linhaObservacoesTitulo.ContentAlign = ContentAlignment.MiddleLeft;
				linhaObservacoesTitulo.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
				linhaObservacoesTitulo.Cells.Add("");
				Cell cObservacoes = linhaObservacoesTitulo.Cells.Add("Observações");
				cObservacoes.TextAlign = TextAlignment.Center;
				cObservacoes.Font = sageBold8;
				cObservacoes.FontSize = 8;
				linhaObservacoesTitulo.Cells.Add("");

				//Criar uma nova linha
				Row linhaObservacoesInfo = new Row(footerObservacoes);
				linhaObservacoesInfo.Height = 8;
				linhaObservacoesInfo.Font = sage8;
				linhaObservacoesInfo.FontSize = 8;
				linhaObservacoesInfo.ContentAlign = ContentAlignment.MiddleLeft;
				linhaObservacoesInfo.Cells.Add("");
				// Both CRLF and the literal "<br />" become Environment.NewLine, so notes stored
				// as HTML breaks wrap as separate lines.
				Cell cObs = linhaObservacoesInfo.Cells.Add(_document.observacoesDocumento.Replace("\r\n", Environment.NewLine).Replace("<br />", Environment.NewLine));
				cObs.TextAlign = TextAlignment.Left;
				cObs.Font = sage8;
				cObs.FontSize = 8;
				linhaObservacoesInfo.Cells.Add("");

				footerObservacoes.Rows.Add(linhaObservacoesTitulo);
				footerObservacaoY = footerObservacoes.Height;
				footerObservacoes.Rows.Add(linhaObservacoesInfo);
				footerObservacoes.Border = DocumentData.CorpoPagina.Bordocabecalhos;

				float posYObservacoes = (PageHeight + 5.45f);

				((PDFGraphics)_thisGraphics).DrawTable(15, posYObservacoes, footerObservacoes.Height, footerObservacoes);
				((PDFGraphics)_thisGraphics).DrawLine(15, posYObservacoes + footerObservacaoY, 15 + footerObservacoes.Width, posYObservacoes + footerObservacaoY, 1, LineStyle.Custom, PDFColor.Black);
				// Moves the cursor to the bottom of the notes box, so the payment block starts
				// below it.
				PageHeight = posYObservacoes + footerObservacoes.Height;
			}

			Table footerMeiosPagamentoTable = new Table();
			float footerMeiosPagamentoY = 0;
			// Payment methods use the same layout and line-break handling as the notes, and also
			// appear only when non-blank.
			if (!string.IsNullOrWhiteSpace(_document.meiosPagamento))
			{
				footerMeiosPagamentoTable.CellPadding = 0;
				footerMeiosPagamentoTable.Columns.Add(4);
				footerMeiosPagamentoTable.Columns.Add(Convert.ToSingle(PageWidth - 28));
				footerMeiosPagamentoTable.Columns.Add(4);

				//Criar uma nova linha
				Row linhaMeiosPagamentoTitulo = new Row(footerMeiosPagamentoTable);
				linhaMeiosPagamentoTitulo.Height = 8;
				linhaMeiosPagamentoTitulo.Font = sageBold8;
				linhaMeiosPagamentoTitulo.FontSize = 8;
				linhaMeiosPagamentoTitulo.ContentAlign = ContentAlignment.MiddleLeft;
				linhaMeiosPagamentoTitulo.BackColor = DocumentData.CorpoPagina.CorFundoCabecalhosGaltalor;
				linhaMeiosPagamentoTitulo.Cells.Add("");
				Cell cObservacoes = linhaMeiosPagamentoTitulo.Cells.Add("Meios de pagamento");
				cObservacoes.TextAlign = TextAlignment.Center;
				cObservacoes.Font = sageBold8;
				cObservacoes.FontSize = 8;
				linhaMeiosPagamentoTitulo.Cells.Add("");

				//Criar uma nova linha
				Row linhaMeiosPagamentoInfo = new Row(footerMeiosPagamentoTable);
				linhaMeiosPagamentoInfo.Height = 8;
				linhaMeiosPagamentoInfo.Font = sage8;
				linhaMeiosPagamentoInfo.FontSize = 8;
				linhaMeiosPagamentoInfo.ContentAlign = ContentAlignment.MiddleLeft;
				linhaMeiosPagamentoInfo.Cells.Add("");
				Cell cObs = linhaMeiosPagamentoInfo.Cells.Add(_document.meiosPagamento.Replace("\r\n", Environment.NewLine).Replace("<br />", Environment.NewLine));
				cObs.TextAlign = TextAlignment.Left;
				cObs.Font = sage8;
				cObs.FontSize = 8;
				linhaMeiosPagamentoInfo.Cells.Add("");

				footerMeiosPagamentoTable.Rows.Add(linhaMeiosPagamentoTitulo);
				footerMeiosPagamentoY = footerMeiosPagamentoTable.Height;
				footerMeiosPagamentoTable.Rows.Add(linhaMeiosPagamentoInfo);
				footerMeiosPagamentoTable.Border = DocumentData.CorpoPagina.Bordocabecalhos;

				float posYObservacoes = (PageHeight + 5.45f);

				((PDFGraphics)_thisGraphics).DrawTable(15, posYObservacoes, footerMeiosPagamentoTable.Height, footerMeiosPagamentoTable);
				((PDFGraphics)_thisGraphics).DrawLine(15, posYObservacoes + footerMeiosPagamentoY, 15 + footerMeiosPagamentoTable.Width, posYObservacoes + footerMeiosPagamentoY, 1, LineStyle.Custom, PDFColor.Black);
				PageHeight = posYObservacoes + footerMeiosPagamentoTable.Height;
			}

			// The statement row and signature row are always printed, whatever the document type.
			Table footerCertificadoTable = new Table();
			footerCertificadoTable.CellPadding = 0;
			footerCertificadoTable.Columns.Add(4);
			footerCertificadoTable.Columns.Add(Convert.ToSingle(PageWidth - 28));
			footerCertificadoTable.Columns.Add(4);

			Row linhaInicioRecibo = new Row(footerCertificadoTable);
			linhaInicioRecibo.Height = 8;
			linhaInicioRecibo.Font = sage8;
			linhaInicioRecibo.FontSize = 8;
			linhaInicioRecibo.ContentAlign = ContentAlignment.MiddleLeft;
			linhaInicioRecibo.Cells.Add("");
			Cell cIvaIsento = linhaInicioRecibo.Cells.Add("Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma");
			cIvaIsento.TextAlign = TextAlignment.Center;
			cIvaIsento.Font = sage8;
			cIvaIsento.FontSize = 8;
			linhaInicioRecibo.Cells.Add("");

			Row linhaInicioRecibo2 = new Row(footerCertificadoTable);
			linhaInicioRecibo2.Height = 8;
			linhaInicioRecibo2.Font = sage8;
			linhaInicioRecibo2.FontSize = 8;
			linhaInicioRecibo2.ContentAlign = ContentAlignment.MiddleLeft;
			linhaInicioRecibo2.Cells.Add("");
			// A text underscore line is used as the signature line, centred in black.
			Cell cAssinatura = linhaInicioRecibo2.Cells.Add("_________________________");
			cAssinatura.TextAlign = TextAlignment.Center;
			cAssinatura.Font = sage8;
			cAssinatura.TextColor = PDFColor.Black;
			cAssinatura.FontSize = 8;
			linhaInicioRecibo2.Cells.Add("");

			footerCertificadoTable.Rows.Add(linhaInicioRecibo);
			footerCertificadoTable.Rows.Add(linhaInicioRecibo2);

			// The block starts below the notes or payment box if one was drawn, otherwise below
			// the VAT table.
			float posYObservacoes2 = (PageHeight + 5.45f);

			((PDFGraphics)_thisGraphics).DrawTable(15, posYObservacoes2, footerCertificadoTable.Height, footerCertificadoTable);

			PageHeight = posYObservacoes2 + footerCertificadoTable.Height;

			// Bottom placement of the ATCUD and QR code, used when QRCodeTop is false; the header
			// takes them when it is true.
			if (!QRCodeTop && !string.IsNullOrWhiteSpace(_document.ATCUD))
			{
				// The 5.45 gap is built into this start y, and the QR image sits 20 points below
				// it, under the 14-point ATCUD row.
				float posYQrCode = (PageHeight + 5.45f);

				Table atcudTable = new Table();
				atcudTable.CellPadding = 0;
				atcudTable.Columns.Add(214);
				Row atcudRow = new Row(atcudTable);
				atcudRow.BackColor = DocumentData.FooterPagina.CorFundoCabecalhosClassico;
				atcudRow.Height = 14;
				Cell atcudCel = atcudRow.Cells.Add($"ATCUD:{_document.ATCUD}-{_document.numeroDocumento}");
				atcudCel.FontSize = 8;
				atcudCel.ContentAlign = ContentAlignment.MiddleCenter;
				atcudCel.TextAlign = TextAlignment.Center;
				atcudTable.Rows.Add(atcudRow);
				atcudTable.MeasureHeight();
				((PDFGraphics)_thisGraphics).DrawTable(0, posYQrCode, atcudTable.Height, atcudTable);

				((PDFGraphics)_thisGraphics).DrawImage(
				EPrintUtils.GetImageFromBase64(_document.QRCode),
				107 - EPrintUtils.QRCodeSize / 2f,
				posYQrCode + 20,
				EPrintUtils.QRCodeSize, EPrintUtils.QRCodeSize,
				PictureAlignment.Center,
				SizeMode.Normalize);

				// Reserves the ATCUD row plus the same fixed 130 points as the top placement.
				PageHeight += atcudTable.Height + 130 ;
			}

			Table footerRodape = new Table();
			footerRodape.CellPadding = 0;
			footerRodape.Columns.Add(4);
			footerRodape.Columns.Add(Convert.ToSingle(PageWidth - 28));
			footerRodape.Columns.Add(4);

			Row linhaRodape = new Row(footerRodape);
			linhaRodape.Height = 8;
			linhaRodape.Font = sage8;
			linhaRodape.FontSize = 8;
			linhaRodape.ContentAlign = ContentAlignment.MiddleLeft;
			// Uses the characters at positions 0, 10, 20 and 30 of criptaDocumento, so that string
			// must have at least 31 characters or indexing throws. "/AT" is appended to the
			// certification number only when missing: "1234" becomes "1234/AT".
			string infoProcessado = _document.criptaDocumento[0].ToString() +
									_document.criptaDocumento[10] +
									_document.criptaDocumento[20] +
									_document.criptaDocumento[30] +
									" - Processado por programa certificado nº " +
									(_document.certificacaoDocumento.EndsWith("/AT") ? _document.certificacaoDocumento : _document.certificacaoDocumento +
																														 "/AT") +
									" - " + SoftwareOrigem;
			linhaRodape.Cells.Add("");
			Cell cInfoProcessado = linhaRodape.Cells.Add(infoProcessado);
			cInfoProcessado.TextAlign = TextAlignment.Left;
			cInfoProcessado.Font = sage8;
			cInfoProcessado.FontSize = 8;
			linhaRodape.Cells.Add("");

			footerRodape.Rows.Add(linhaRodape);

			float posYObservacoes3 = (PageHeight + 5.45f);

			((PDFGraphics)_thisGraphics).DrawTable(15, posYObservacoes3, footerRodape.Height, footerRodape);

			// The final cursor value becomes the page height that PrintDocument passes to
			// SetPageSize.
			PageHeight = posYObservacoes3 + footerRodape.Height;

			// Always returns 0; the real result is the drawing and the updated PageHeight.
			return 0;
		}
	}
}
