/*
 * Lays out the header blocks of a receipt PDF page and merges finished PDF files into one. Each
 * Imprimir...Talao method builds a table from a MasterDocumento, draws it on the given page at x =
 * 15 starting at TopoActual, and returns the table so the caller can read its Height to place the
 * next block. Row heights come from CorpoPagina.AlturaLinhasHeaderTalao, and borders and
 * backgrounds from other CorpoPagina values, so the blocks share one look. MergeDocumentosPDF
 * joins the pages of several PDFs into one file, and GetDocID builds a document key from centre,
 * company, document type and number.
 */
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
  public partial class PdfGenerator
	{
		
		// Página Imprimir do Talão
		private static dbAutoTrack.PDFWriter.Graphics.Table ImprimirDadosIndividuoTalao(dbAutoTrack.PDFWriter.Graphics.PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, dbAutoTrack.PDFWriter.PDFFont FontTitulo, dbAutoTrack.PDFWriter.PDFFont FontDetalhes1)
		{
			// Tabela Dados do Individuo
			dbAutoTrack.PDFWriter.Graphics.Table Tabela = new dbAutoTrack.PDFWriter.Graphics.Table();
			// Six columns: narrow 4-point spacers around a 66-point label column and a value
			// column. The widths add up to LarguraPagina - 30, so a table drawn at x = 15 leaves
			// 15 points on each side. For a 226-point page the value column is 114.
			Tabela.CellPadding = 0;
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(System.Convert.ToSingle(66));
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(System.Convert.ToSingle(LarguraPagina - 112));
			Tabela.Columns.Add(4);

			// Each row uses the same six cells in order: spacer, label, two spacers, value and
			// spacer, one cell per column.
			dbAutoTrack.PDFWriter.Graphics.Row Linha = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			Linha.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			Linha.Font = FontTitulo;
			Linha.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Linha.Cells.Add("");
			dbAutoTrack.PDFWriter.Graphics.Cell Celula = Linha.Cells.Add("Data:");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			Linha.Cells.Add("");
			Linha.Cells.Add("");
			// cma_dataemi is nullable and is read with .Value, so a document with no emission date
			// throws InvalidOperationException here. Date and time use the current culture's short
			// formats.
			dbAutoTrack.PDFWriter.Graphics.Cell CelulaData = Linha.Cells.Add(MasterDoc.Master.cma_dataemi.Value.ToShortDateString() + " " + MasterDoc.Master.cma_dataemi.Value.ToShortTimeString());
			CelulaData.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			CelulaData.Font = FontDetalhes1;
			Linha.Cells.Add("");

			Linha = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			Linha.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			Linha.Font = FontTitulo;
			Linha.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Linha.Cells.Add("");
			Linha.Cells.Add("Operador:");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			Linha.Cells.Add("");
			Linha.Cells.Add("");
			// The value cell holds the name of the operator who inserted the document.
			Celula = Linha.Cells.Add(MasterDoc.OPInsertName);
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			Linha.Cells.Add("");

			Linha = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			Linha.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			Linha.Font = FontTitulo;
			Linha.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Linha.Cells.Add("");
			Celula = Linha.Cells.Add("");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			Linha.Cells.Add("");
			Linha.Cells.Add("");
			Celula = Linha.Cells.Add("");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			Linha.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row LinhaUtente = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			LinhaUtente.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			LinhaUtente.Font = FontTitulo;
			LinhaUtente.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			LinhaUtente.Cells.Add("");
			Celula = LinhaUtente.Cells.Add("Utente Nº");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			LinhaUtente.Cells.Add("");
			LinhaUtente.Cells.Add("");
			// The visit number and its text part are joined by a space, so 12 and "A" give "12 A".
			Celula = LinhaUtente.Cells.Add(MasterDoc.Master.cma_visnum.ToString() + " " + MasterDoc.Master.cma_visstr);
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			LinhaUtente.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row Linha2 = null;
			// The extra-field row is built only when both its label and its value have non-blank
			// text. Otherwise Linha2 stays null and is skipped when the rows are added.
			if (!string.IsNullOrWhiteSpace(MasterDoc.ValorCampoAdicional) && !string.IsNullOrWhiteSpace(MasterDoc.LabelCampoAdicional))
			{
				Linha2 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha2.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha2.Font = FontTitulo;
				Linha2.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha2.Cells.Add("");
				Celula = Linha2.Cells.Add(MasterDoc.LabelCampoAdicional);
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
				Celula.Font = FontTitulo;
				Linha2.Cells.Add("");
				Linha2.Cells.Add("");
				Celula = Linha2.Cells.Add(MasterDoc.ValorCampoAdicional);
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
				Celula.Font = FontDetalhes1;
				Linha2.Cells.Add("");
			}

			dbAutoTrack.PDFWriter.Graphics.Row LinhaNIF = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			LinhaNIF.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			LinhaNIF.Font = FontTitulo;
			LinhaNIF.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			LinhaNIF.Cells.Add("");
			Celula = LinhaNIF.Cells.Add("Nº Contribuinte");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			LinhaNIF.Cells.Add("");
			LinhaNIF.Cells.Add("");
			string NIF = "";
			// A Portuguese or blank country together with the generic NIF 999999990 prints
			// "Consumidor Final". Every other case prints the country and the number joined by a
			// hyphen, so "ES" and "B123" give "ES-B123", and a blank country with a real number
			// gives "-" followed by the number.
			if ((string.IsNullOrWhiteSpace(MasterDoc.Master.cma_pais) || MasterDoc.Master.cma_pais.Equals("PT", StringComparison.InvariantCultureIgnoreCase)) && MasterDoc.Master.cma_nif == "999999990")
				NIF = "Consumidor Final";
			else
				NIF = MasterDoc.Master.cma_pais + "-" + MasterDoc.Master.cma_nif;
			Celula = LinhaNIF.Cells.Add(NIF);
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			LinhaNIF.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row LinhaNome = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			LinhaNome.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			LinhaNome.Font = FontTitulo;
			LinhaNome.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			LinhaNome.Cells.Add("");
			Celula = LinhaNome.Cells.Add("Nome:");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			LinhaNome.Cells.Add("");
			LinhaNome.Cells.Add("");
			Celula = LinhaNome.Cells.Add(MasterDoc.Master.cma_nome);
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			LinhaNome.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row LinhaMorada = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			LinhaMorada.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			LinhaMorada.Font = FontTitulo;
			LinhaMorada.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			LinhaMorada.Cells.Add("");
			Celula = LinhaMorada.Cells.Add("Morada:");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			LinhaMorada.Cells.Add("");
			LinhaMorada.Cells.Add("");
			Celula = LinhaMorada.Cells.Add(MasterDoc.Master.cma_morada);
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			LinhaMorada.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row LinhaCodPostal = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			LinhaCodPostal.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			LinhaCodPostal.Font = FontTitulo;
			LinhaCodPostal.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			LinhaCodPostal.Cells.Add("");
			Celula = LinhaCodPostal.Cells.Add("Cod.Postal");
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontTitulo;
			LinhaCodPostal.Cells.Add("");
			LinhaCodPostal.Cells.Add("");
			// The postal code and the locality are joined with a single space.
			Celula = LinhaCodPostal.Cells.Add(MasterDoc.Master.cma_codpostal + " " + MasterDoc.LocalidadePostalUtente);
			Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
			Celula.Font = FontDetalhes1;
			LinhaCodPostal.Cells.Add("");

			// Rows go into the table in this order. The optional extra-field row comes last, after
			// the postal code.
			Tabela.Rows.Add(LinhaUtente);
			Tabela.Rows.Add(LinhaNIF);
			Tabela.Rows.Add(LinhaNome);
			Tabela.Rows.Add(LinhaMorada);
			Tabela.Rows.Add(LinhaCodPostal);
			if (Linha2 != null)
				Tabela.Rows.Add(Linha2);
			
			// The border style comes from CorpoPagina. The table is drawn at x = 15 and at the
			// given top, using its own height.
			Tabela.Border = CorpoPagina.Bordocabecalhos;
			Pagina.DrawTable(15, TopoActual, Tabela.Height, Tabela);

			return Tabela;
		}
				
		/// <summary>
		/// Draws the document title block. It has a shaded row with the document type description
		/// and number, an optional row with the via and copy descriptions, and a row with the
		/// emission date and operator, separated from the rows above by a black line. It opens a
		/// data model instance for the document type lookup, so it needs database access. It
		/// returns the table so the caller can use its Height.
		/// </summary>
		private static dbAutoTrack.PDFWriter.Graphics.Table ImprimirTituloDocTalao(dbAutoTrack.PDFWriter.Graphics.PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, dbAutoTrack.PDFWriter.PDFFont FontTitulo, dbAutoTrack.PDFWriter.PDFFont FontDetalhes1, dbAutoTrack.PDFWriter.Graphics.TableStyle Estilo)
		{
			dbAutoTrack.PDFWriter.Graphics.Table Tabela = new dbAutoTrack.PDFWriter.Graphics.Table();
			Tabela.CellPadding = 0;
			// Nine columns whose widths add up to LarguraPagina - 30:
			// 4+110+4+4+30+4+4+(LarguraPagina - 194)+4. The title cell is added with a count of 7,
			// so spacer, title and spacer fill all nine columns.
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(System.Convert.ToSingle(110));
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(System.Convert.ToSingle(30));
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(System.Convert.ToSingle(LarguraPagina - 194));
			Tabela.Columns.Add(4);

			// The data model is disposed at the end of this block, after the table and the line
			// have been drawn.
			using (ESPORT.DataModel.ESDataModel univ = ESPORT.DataModel.EFLoader.LoadInstance())
			{
				dbAutoTrack.PDFWriter.Graphics.Row Linha = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha.Font = FontTitulo;
				Linha.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha.BackColor = CorpoPagina.CorFundoCabecalhos;
				Linha.Cells.Add("");
				// The number has the form centre/type/number, so centre "1", type "FT" and number
				// 42 give "1/FT/42". A non-empty cma_oldnum replaces it entirely.
				string Numero = MasterDoc.Master.cma_centro + "/" + MasterDoc.Master.cma_codtd + "/" + MasterDoc.Master.cma_numero.ToString();
				if (!string.IsNullOrEmpty(MasterDoc.Master.cma_oldnum))
					Numero = MasterDoc.Master.cma_oldnum;
				spotdocumentos itemdoc = new spotdocumentos();
				// Looks up the document type by company, centre (matched on tdo_deleg) and type
				// code, and takes the first match. Its tdo_descricao is put before the number in
				// the title.
				itemdoc = univ.spotdocumentos.Where(p => p.tdo_empid == MasterDoc.Master.cma_empid &&
																p.tdo_deleg == MasterDoc.Master.cma_centro &&
																p.tdo_codtd == MasterDoc.Master.cma_codtd).FirstOrDefault();
				dbAutoTrack.PDFWriter.Graphics.Cell Celula = Linha.Cells.Add(itemdoc.tdo_descricao + " Nº " + Numero, 7, Estilo);
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
				Celula.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
				Celula.Font = FontTitulo;
				Linha.Cells.Add("");
				dbAutoTrack.PDFWriter.Graphics.Row Linha2 = null;
				// The second row appears when either the via or the copy description has text. The
				// copy text spans four columns, right-aligned at 8 points, so the 1+1+1+1+4+1
				// cells fill the nine columns.
				if (!string.IsNullOrWhiteSpace(MasterDoc.ViaDescription) || !string.IsNullOrWhiteSpace(MasterDoc.CopyDescription))
				{
					Linha2 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
					Linha2.Height = CorpoPagina.AlturaLinhasHeaderTalao;
					Linha2.Font = FontDetalhes1;
					Linha2.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
					Linha2.BackColor = CorpoPagina.CorFundoCabecalhos;
					Linha2.Cells.Add("");
					Celula = Linha2.Cells.Add(MasterDoc.ViaDescription);
					Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
					Celula.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
					Celula.Font = FontDetalhes1;
					Linha2.Cells.Add("");
					Linha2.Cells.Add("");
					Celula = Linha2.Cells.Add(MasterDoc.CopyDescription, 4, Estilo);
					Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
					Celula.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
					Celula.Font = FontDetalhes1;
					Celula.FontSize = 8;
					Linha2.Cells.Add("");
				}
				else
				{
					// Without the second row, only the title row is set to 20 points tall.
					Linha.Height = 20;
				}

				dbAutoTrack.PDFWriter.Graphics.Row Linha3 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha3.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha3.Font = FontTitulo;
				Linha3.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha3.Cells.Add("");
				// The date and the operator share one row. The date sits in the 110-point column
				// at 8 points, and "Operador:" with the name spans the last four columns,
				// right-aligned.
				Celula = Linha3.Cells.Add("Data: " + MasterDoc.Master.cma_dataemi.Value.ToShortDateString() + " " + MasterDoc.Master.cma_dataemi.Value.ToShortTimeString());
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Left;
				Celula.Font = FontDetalhes1;
				Celula.FontSize = 8;
				Linha3.Cells.Add("");
				Linha3.Cells.Add("");
				Celula = Linha3.Cells.Add("Operador: " + MasterDoc.OPInsertName, 4, Estilo);
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
				Celula.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
				Celula.Font = FontDetalhes1;
				Celula.FontSize = 8;
				Linha3.Cells.Add("");

				Tabela.Rows.Add(Linha);
				if (Linha2 != null)
					Tabela.Rows.Add(Linha2);
				// The height is read before the date row is added, so TopoLinha is the offset of
				// the boundary between the title rows and the date row. The line drawn after the
				// table uses that offset.
				float TopoLinha = Tabela.Height;
				Tabela.Rows.Add(Linha3);
				
				Tabela.Border = CorpoPagina.Bordocabecalhos;
				Pagina.DrawTable(15, TopoActual, Tabela.Height, Tabela);
				// The line is 1 point thick and runs across the table's full width at TopoActual +
				// TopoLinha.
				Pagina.DrawLine(15, TopoActual + TopoLinha, 15 + Tabela.Width, TopoActual + TopoLinha, 1, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);
			}
			return Tabela;
		}
		
		/// <summary>
		/// Draws the company block with its text centred. It shows the business and company names
		/// when set, the address, postal code and city, and then optional rows for phone or fax,
		/// email, website, tax number or share capital, and commercial registry. Each optional row
		/// is built only when its fields have text and stays null otherwise, and null rows are
		/// skipped when the table is filled. It returns the drawn table.
		/// </summary>
		private static dbAutoTrack.PDFWriter.Graphics.Table ImprimirDadosEmpresaTalao(dbAutoTrack.PDFWriter.Graphics.PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, dbAutoTrack.PDFWriter.PDFFont FontTitulo, dbAutoTrack.PDFWriter.PDFFont FontDetalhes1, dbAutoTrack.PDFWriter.Graphics.TableStyle Estilo)
		{
			// Tabela Dados da Empresa
			dbAutoTrack.PDFWriter.Graphics.Table Tabela = new dbAutoTrack.PDFWriter.Graphics.Table();
			Tabela.CellPadding = 0;
			Tabela.Columns.Add(4);
			// Each of the two wide columns is half of LarguraPagina - 30, minus 16, so the table
			// is LarguraPagina - 46 wide. For a 300-point page each wide column is 119 and the
			// total is 254. Text cells added with a count of 4 run across both halves.
			Tabela.Columns.Add(System.Convert.ToSingle((LarguraPagina - 30) / 2) - 16);
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(4);
			Tabela.Columns.Add(System.Convert.ToSingle((LarguraPagina - 30) / 2) - 16);
			Tabela.Columns.Add(4);

			dbAutoTrack.PDFWriter.Graphics.Row Linha = null;
			// The business name and the company name each get a row only when non-blank, and both
			// use the title font. The rows after them use the detail font.
			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_businessname))
			{
				Linha = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha.Font = FontTitulo;
				Linha.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha.Cells.Add("");
				dbAutoTrack.PDFWriter.Graphics.Cell Celula = Linha.Cells.Add(MasterDoc.Empresa.Empresa.emp_businessname, 4, Estilo);
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
				Celula.Font = FontTitulo;
				Linha.Cells.Add("");
			}

			dbAutoTrack.PDFWriter.Graphics.Row Linha2 = null;
			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_companyname))
			{
				Linha2 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha2.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha2.Font = FontTitulo;
				Linha2.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha2.Cells.Add("");
				dbAutoTrack.PDFWriter.Graphics.Cell Celula = Linha2.Cells.Add(MasterDoc.Empresa.Empresa.emp_companyname, 4, Estilo);
				Celula.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
				Celula.Font = FontTitulo;
				Linha2.Cells.Add("");
			}

			dbAutoTrack.PDFWriter.Graphics.Row Linha3 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			Linha3.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			Linha3.Font = FontDetalhes1;
			Linha3.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Linha3.Cells.Add("");
			// The address row and the postal-code row are always added, even when those fields are
			// empty.
			dbAutoTrack.PDFWriter.Graphics.Cell Celula3 = Linha3.Cells.Add(MasterDoc.Empresa.Empresa.emp_addressdetail, 4, Estilo);
			Celula3.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
			Celula3.Font = FontDetalhes1;
			Linha3.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row Linha4 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
			Linha4.Height = CorpoPagina.AlturaLinhasHeaderTalao;
			Linha4.Font = FontDetalhes1;
			Linha4.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Linha4.Cells.Add("");
			dbAutoTrack.PDFWriter.Graphics.Cell Celula4 = Linha4.Cells.Add(MasterDoc.Empresa.Empresa.emp_postalcode + " " + MasterDoc.Empresa.Empresa.emp_city, 4, Estilo);
			Celula4.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
			Celula4.Font = FontDetalhes1;
			Linha4.Cells.Add("");

			dbAutoTrack.PDFWriter.Graphics.Row Linha5 = null;
			// When both phone and fax are set, they sit side by side, each in its own wide column.
			// When only one is set, it goes in a single cell spanning four columns.
			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_telephone) || !string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_fax))
			{
				Linha5 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha5.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha5.Font = FontDetalhes1;
				Linha5.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_telephone) && !string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_fax))
				{
					Linha5.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula5 = Linha5.Cells.Add("Tel. " + MasterDoc.Empresa.Empresa.emp_telephone);
					Celula5.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula5.Font = FontDetalhes1;
					Linha5.Cells.Add("");
					Linha5.Cells.Add("");
					Celula5 = Linha5.Cells.Add("Fax " + MasterDoc.Empresa.Empresa.emp_fax);
					Celula5.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula5.Font = FontDetalhes1;
					Linha5.Cells.Add("");
				}
				else
				{
					Linha5.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula5 = Linha5.Cells.Add(!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_telephone) ? "Tel. " + MasterDoc.Empresa.Empresa.emp_telephone : "Fax " + MasterDoc.Empresa.Empresa.emp_fax, 4, Estilo);
					Celula5.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula5.Font = FontDetalhes1;
					Linha5.Cells.Add("");
				}
			}

			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_telephoneinfo))
			{
				dbAutoTrack.PDFWriter.Graphics.Row Linha6 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha6.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha6.Font = FontDetalhes1;
				Linha6.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha6.Cells.Add("");
				dbAutoTrack.PDFWriter.Graphics.Cell Celula6 = Linha6.Cells.Add(MasterDoc.Empresa.Empresa.emp_telephoneinfo);
				Celula6.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
				Celula6.Font = FontDetalhes1;
				Linha6.Cells.Add("");
			}

			dbAutoTrack.PDFWriter.Graphics.Row Linha7 = null;
			dbAutoTrack.PDFWriter.Graphics.Row Linha8 = null;
			// When both email and website are set, each gets its own row, Linha7 and then Linha8.
			// When only one is set, only Linha7 is built and it holds whichever value has text.
			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_email) || !string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_website))
			{
				if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_email) && !string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_website))
				{
					Linha7 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
					Linha7.Height = CorpoPagina.AlturaLinhasHeaderTalao;
					Linha7.Font = FontDetalhes1;
					Linha7.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
					Linha7.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula7 = Linha7.Cells.Add(MasterDoc.Empresa.Empresa.emp_email, 4, Estilo);
					Celula7.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula7.Font = FontDetalhes1;
					Linha7.Cells.Add("");

					Linha8 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
					Linha8.Height = CorpoPagina.AlturaLinhasHeaderTalao;
					Linha8.Font = FontDetalhes1;
					Linha8.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
					Linha8.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula8 = Linha8.Cells.Add(MasterDoc.Empresa.Empresa.emp_website, 4, Estilo);
					Celula8.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula8.Font = FontDetalhes1;
					Linha8.Cells.Add("");
				}
				else
				{
					Linha7 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
					Linha7.Height = CorpoPagina.AlturaLinhasHeaderTalao;
					Linha7.Font = FontDetalhes1;
					Linha7.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
					Linha7.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula7 = Linha7.Cells.Add(!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_email) ? MasterDoc.Empresa.Empresa.emp_email : MasterDoc.Empresa.Empresa.emp_website, 4, Estilo);
					Celula7.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula7.Font = FontDetalhes1;
					Linha7.Cells.Add("");
				}
			}

			dbAutoTrack.PDFWriter.Graphics.Row Linha9 = null;
			// When both the tax number and the share capital are set, they sit side by side and
			// the NIF is prefixed with the registration country. When only one is set, it fills a
			// single spanning cell, and a lone NIF is printed without the country. The capital is
			// formatted with "0.00" in the current culture plus a euro sign, so 5000 gives
			// "5000.00€" where the decimal separator is a point.
			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_taxregistrationnumber) || MasterDoc.Empresa.Empresa.emp_capital != null)
			{
				Linha9 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha9.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha9.Font = FontDetalhes1;
				Linha9.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_taxregistrationnumber) && MasterDoc.Empresa.Empresa.emp_capital != null)
				{
					Linha9.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula9 = Linha9.Cells.Add("NIF: " + MasterDoc.Empresa.Empresa.emp_taxregistrationcountry + "-" + MasterDoc.Empresa.Empresa.emp_taxregistrationnumber);
					Celula9.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula9.Font = FontDetalhes1;
					Linha9.Cells.Add("");
					Linha9.Cells.Add("");
					Celula9 = Linha9.Cells.Add("Capital Social " + ((decimal)MasterDoc.Empresa.Empresa.emp_capital).ToString("0.00") + "€");
					Celula9.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula9.Font = FontDetalhes1;
					Linha9.Cells.Add("");
				}
				else
				{
					Linha9.Cells.Add("");
					dbAutoTrack.PDFWriter.Graphics.Cell Celula9 = Linha9.Cells.Add(!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_taxregistrationnumber) ? "NIF: " + MasterDoc.Empresa.Empresa.emp_taxregistrationnumber : "Capital Social " + ((decimal)MasterDoc.Empresa.Empresa.emp_capital).ToString("0.00") + "€", 4, Estilo);
					Celula9.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
					Celula9.Font = FontDetalhes1;
					Linha9.Cells.Add("");
				}
			}

			dbAutoTrack.PDFWriter.Graphics.Row Linha10 = null;
			// The registry row needs both the city and the number. If either one is blank, the row
			// is dropped.
			if (!string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_conservatorycity) && !string.IsNullOrWhiteSpace(MasterDoc.Empresa.Empresa.emp_conservatorynumber))
			{
				Linha10 = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela);
				Linha10.Height = CorpoPagina.AlturaLinhasHeaderTalao;
				Linha10.Font = FontDetalhes1;
				Linha10.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Linha10.Cells.Add("");
				dbAutoTrack.PDFWriter.Graphics.Cell Celula10 = Linha10.Cells.Add("Cons. Reg. Com. de " + MasterDoc.Empresa.Empresa.emp_conservatorycity + " Nº " + MasterDoc.Empresa.Empresa.emp_conservatorynumber, 4, Estilo);
				Celula10.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
				Celula10.Font = FontDetalhes1;
				Linha10.Cells.Add("");
			}

			// Rows are added in display order, and null rows for missing optional data are
			// skipped, so the table only grows as tall as the data present.
			if (Linha != null)
				Tabela.Rows.Add(Linha);
			if (Linha2 != null)
				Tabela.Rows.Add(Linha2);
			Tabela.Rows.Add(Linha3);
			Tabela.Rows.Add(Linha4);
			if (Linha5 != null)
				Tabela.Rows.Add(Linha5);
			if (Linha7 != null)
				Tabela.Rows.Add(Linha7);
			if (Linha8 != null)
				Tabela.Rows.Add(Linha8);
			if (Linha9 != null)
				Tabela.Rows.Add(Linha9);
			if (Linha10 != null)
				Tabela.Rows.Add(Linha10);
			
			// No border is set on this table, unlike the other two blocks.
			Pagina.DrawTable(15, TopoActual, Tabela.Height, Tabela);

			return Tabela;
		}

		/// <summary>
		/// Combines the PDFs in FilesToMerge, in list order, into one file at
		/// PathENomeFicheiroACriar with the given title and author, and returns that path. With
		/// exactly one file, nothing is written and that file's own path is returned. An empty list
		/// reaches FilesToMerge[0] and throws ArgumentOutOfRangeException.
		/// </summary>
		public static string MergeDocumentosPDF(string NomeUtilizador, string PathENomeFicheiroACriar, string TituloFicheiroACriar, List<string> FilesToMerge)
		{
			string ficheiroParaReturnar = "";
			if (FilesToMerge.Count > 1)
			{
				// juntar os pdfs todos
				dbAutoTrack.PDFWriter.PDFEditor PdfJuntar = new dbAutoTrack.PDFWriter.PDFEditor();
				// The title, author and creator are set on the new document before any page is
				// added.
				PdfJuntar.CreateNewDocument();
				PdfJuntar.Title = TituloFicheiroACriar;
				PdfJuntar.Author = NomeUtilizador;
				PdfJuntar.Creator = "e@Sport";
				PdfJuntar.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";
				ficheiroParaReturnar = PathENomeFicheiroACriar;
				List<System.IO.FileStream> ficheirosAbertos = new List<System.IO.FileStream>();
				foreach(string fileToMerge in FilesToMerge)
				{
					System.IO.FileStream master = null;
					// Each input is opened for read and write and is not closed inside the loop,
					// so the files stay open until the merged file has been saved.
					master = new System.IO.FileStream(fileToMerge, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
					ficheirosAbertos.Add(master);
					// Each input gets its own editor, which reads the stream from position 0.
					master.Position = 0;
					dbAutoTrack.PDFWriter.PDFEditor PdfMaster = new dbAutoTrack.PDFWriter.PDFEditor();
					PdfMaster.ReadPdf(master);
					// Pages are numbered from 1, so the loop runs from 1 to Count inclusive. It
					// appends each page after the pages of earlier files, keeping their order.
					for (int i = 1; i <= PdfMaster.Pages.Count; i++)
					{
						PdfJuntar.AddPage(PdfMaster.GetPage(i));
					}					
				}

				// FileMode.Create overwrites any existing file at the target path.
				using (System.IO.FileStream fs = new System.IO.FileStream(PathENomeFicheiroACriar, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
				{
					PdfJuntar.SavePDF(fs);
				}
				// If an open, read or save above throws, this loop is skipped.
				foreach (System.IO.FileStream ficheiroAberto in ficheirosAbertos)
					ficheiroAberto.Dispose();
			}
			else
				ficheiroParaReturnar = FilesToMerge[0];

			return ficheiroParaReturnar;
		}

		/// <summary>
		/// Uses "_" as the separator, so centre "LX", company 7, type "FT" and number 15 give
		/// "LX.007_FT_15".
		/// </summary>
		public static string GetDocID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero)
		{
			return GetDocID(cmaCentro, cmaEmpid, cmaCodtd, cmaNumero, "_");
		}

		public static string GetDocID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero, string CaracterSplitter)
		{
			// The company id is prefixed with four zeros and cut to its last three characters. So
			// 7 becomes "00007" and then "007", and 12345 becomes "000012345" and then "345",
			// which means ids above 999 keep only their last three digits. The centre and the
			// padded id are joined with a dot, and the separator goes between the remaining parts.
			return cmaCentro + "." + ("0000" + cmaEmpid.ToString()).Substring(("0000" + cmaEmpid.ToString()).Length - 3) + CaracterSplitter + cmaCodtd + CaracterSplitter + cmaNumero.ToString();
		}
	}
}
