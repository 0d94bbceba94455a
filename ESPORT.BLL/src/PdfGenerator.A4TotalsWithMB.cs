/*
 * Builds and draws the A4 footer's tax-rate table and totals table on a page that also carries the
 * MB data table, then returns each table so the caller can read its size. Each method builds a
 * Table whose content columns sit between empty 4-point columns. It sizes the rows, works out a
 * shared bottom edge from the footer constants and the heights of the signature/paging,
 * observations and tbMeios tables, and draws the table upward from that edge. It then draws its
 * own separator lines at the measured offsets. ImprimirTotaiscomIVAComMBA4 stretches its last row
 * to match the height of the tbIVA table it receives, so the tax table must be built first.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ESPORT.BLL
{
	public partial class PdfGenerator
	{
		/// <summary>
		/// Imprime a tabela do IVA por taxa, ao lado dos dados de pagamento MB
		/// </summary>
		/// <returns>Tabela</returns>
		private static Table ImprimirTabelaIVAcomMBA4(PDFGraphics graphics, string codRegiaoIVA, decimal incidenciaIsento, decimal valorIsento, decimal incidenciaReduzido, decimal valorReduzido, decimal incidenciaIntermedio, decimal valorIntermedio, decimal incidenciaNormal, decimal valorNormal, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, Table tbDadosMB, List<spoiva> LstIVAs)
		{
			// Each System.Drawing Font is disposed as soon as it has been wrapped in a PDFFont,
			// and only the PDFFont objects are used after that.
			Font FontCab = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font Font = new Font("Gill Sans MT", 10, FontStyle.Regular);
			PDFFont pdfFontCab = new PDFFont(FontCab, true);
			PDFFont pdfFont = new PDFFont(Font, true);
			FontCab.Dispose();
			Font.Dispose();
			// Tabela IVA
			Table table = new Table();
			// Nine columns 4|21|4|4|65|4|4|65|4, 175 points in all, hold the rate, the taxable
			// base and the tax amount, each with an empty 4-point column on both sides. Every row
			// must therefore add exactly nine cells in this order.
			table.CellPadding = 0;
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(21));
			table.Columns.Add(4f);
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(65));
			table.Columns.Add(4f);
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(65));
			table.Columns.Add(4f);
			table.ContentAlign = ContentAlignment.MiddleLeft;
			// Cabeçalho da Tabela
			Row rowHeader = new Row(table);
			rowHeader.BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			rowHeader.Height = FooterPagina.AlturaLinhaA4;
			rowHeader.Font = pdfFontCab;
			rowHeader.TextAlign = TextAlignment.Center;
			rowHeader.Cells.Add("");
			Cell cellIVAHeader = rowHeader.Cells.Add("% IVA");
			cellIVAHeader.FontSize = 10f;
			rowHeader.Cells.Add("");
			rowHeader.Cells.Add("");
			Cell cellincidenciaHeader = rowHeader.Cells.Add("Incidência");
			cellincidenciaHeader.FontSize = 10f;
			rowHeader.Cells.Add("");
			rowHeader.Cells.Add("");
			Cell cellvalorHeader = rowHeader.Cells.Add("Valor");
			cellvalorHeader.FontSize = 10f;
			rowHeader.Cells.Add("");
			// Linha 1 - Taxa Iva Isento
			Row row1 = new Row(table);
			row1.Height = FooterPagina.AlturaLinhaA4;
			row1.Font = pdfFont;
			row1.TextAlign = TextAlignment.Right;
			row1.Cells.Add("");
			// The exempt row always shows the literal rate "0". Only the other three rates are
			// looked up in LstIVAs.
			Cell cellTaxaIsento = row1.Cells.Add("0");
			cellTaxaIsento.FontSize = 10f;
			row1.Cells.Add("");
			row1.Cells.Add("");
			Cell cellincidenciaIsento = row1.Cells.Add(incidenciaIsento.ToString("0.00") + "€");
			cellincidenciaIsento.FontSize = 10f;
			row1.Cells.Add("");
			row1.Cells.Add("");
			Cell cellvalorIsento = row1.Cells.Add(valorIsento.ToString("0.00") + "€");
			cellvalorIsento.FontSize = 10f;
			row1.Cells.Add("");
			// Linha 2 - Taxa Iva Reduzido
			Row row2 = new Row(table);
			row2.Height = FooterPagina.AlturaLinhaA4;
			row2.Font = pdfFont;
			row2.TextAlign = TextAlignment.Right;
			row2.Cells.Add("");

			// "6" is shown when LstIVAs has no entry for this region with rate code "RED".
			// Otherwise the first match, compared case-insensitively on both codes, supplies the
			// rate. Equals is called on codRegiaoIVA, so a null region throws once the list has an
			// element.
			string taxa = "6";
			spoiva iva = LstIVAs.Where(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) && "RED".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
			if (iva != null)
			{
				// If iva_valor converts to an integer, it is printed in that form, e.g. a value
				// that converts to 6 prints as "6". When Convert.ToInt32 throws, the exception is
				// swallowed, iTaxa stays null and the value's own ToString is printed.
				int? iTaxa = null;
				try
				{
					iTaxa = Convert.ToInt32(iva.iva_valor);
				}
				catch
				{ }
				if (iTaxa != null)
				{
					taxa = iTaxa.ToString();
				}
				else
				{
					taxa = iva.iva_valor.ToString();
				}
			}

			Cell cellTaxaRed = row2.Cells.Add(taxa);
			cellTaxaRed.FontSize = 10f;
			row2.Cells.Add("");
			row2.Cells.Add("");
			Cell cellincidenciaReduzido = row2.Cells.Add(incidenciaReduzido.ToString("0.00") + "€");
			cellincidenciaReduzido.FontSize = 10f;
			row2.Cells.Add("");
			row2.Cells.Add("");
			Cell cellvalorReduzido = row2.Cells.Add(valorReduzido.ToString("0.00") + "€");
			cellvalorReduzido.FontSize = 10f;
			row2.Cells.Add("");
			// Linha 3 - Taxa Iva Intermedio
			Row row3 = new Row(table);
			row3.Height = FooterPagina.AlturaLinhaA4;
			row3.Font = pdfFont;
			row3.TextAlign = TextAlignment.Right;
			row3.Cells.Add("");
			// Same lookup as the reduced rate, with code "INT" and a default of "13".
			taxa = "13";
			iva = LstIVAs.Where(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) && "INT".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
			if (iva != null)
			{
				int? iTaxa = null;
				try
				{
					iTaxa = Convert.ToInt32(iva.iva_valor);
				}
				catch
				{ }
				if (iTaxa != null)
				{
					taxa = iTaxa.ToString();
				}
				else
				{
					taxa = iva.iva_valor.ToString();
				}
			}
			Cell cellTaxaInt = row3.Cells.Add(taxa);
			cellTaxaInt.FontSize = 10f;
			row3.Cells.Add("");
			row3.Cells.Add("");
			Cell cellIncidenciaInt = row3.Cells.Add(incidenciaIntermedio.ToString("0.00") + "€");
			cellIncidenciaInt.FontSize = 10f;
			row3.Cells.Add("");
			row3.Cells.Add("");
			Cell cellTotaisInt = row3.Cells.Add(valorIntermedio.ToString("0.00") + "€");
			cellTotaisInt.FontSize = 10f;
			row3.Cells.Add("");
			// Linha 4 - Taxa Iva Normal
			Row row4 = new Row(table);
			row4.Height = FooterPagina.AlturaLinhaA4;
			row4.Font = pdfFont;
			row4.TextAlign = TextAlignment.Right;
			row4.Cells.Add("");
			// Same lookup with code "NOR" and a default of "23".
			taxa = "23";
			iva = LstIVAs.Where(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) && "NOR".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
			if (iva != null)
			{
				int? iTaxa = null;
				try
				{
					iTaxa = Convert.ToInt32(iva.iva_valor);
				}
				catch
				{ }
				if (iTaxa != null)
				{
					taxa = iTaxa.ToString();
				}
				else
				{
					taxa = iva.iva_valor.ToString();
				}
			}
			Cell cellTaxaNormal = row4.Cells.Add(taxa);
			cellTaxaNormal.FontSize = 10f;
			row4.Cells.Add("");
			row4.Cells.Add("");
			Cell cellincidenciaNormal = row4.Cells.Add(incidenciaNormal.ToString("0.00") + "€");
			cellincidenciaNormal.FontSize = 10f;
			row4.Cells.Add("");
			row4.Cells.Add("");
			Cell cellvalorNormal = row4.Cells.Add(valorNormal.ToString("0.00") + "€");
			cellvalorNormal.FontSize = 10f;
			row4.Cells.Add("");
			// Border a todas as células
			table.Border = FooterPagina.Bordocabecalhos;

			// Left and right edges of the tax table: it is drawn 5 points right of 50 plus the MB
			// table's width. table.Width already holds 175 here because the columns alone fix it.
			float xValor = 50 + tbDadosMB.Width + 5;
			float xValorFinal = 50 + tbDadosMB.Width + 5 + table.Width;

			// xIncidencia is the left edge plus 4+21+4 = 29, the border between the rate block and
			// the base block. xIncidenciaFinal adds 4+65+4 = 73 more and marks the start of the
			// amount block.
			float xIncidencia = xValor + table.Columns[0].Width + table.Columns[1].Width + table.Columns[2].Width;
			float xIncidenciaFinal = xIncidencia + table.Columns[3].Width + table.Columns[4].Width + table.Columns[5].Width;
			// Each row is measured by adding it, noting how much the table grew, and removing it
			// again. Its height is then rounded up to a whole multiple of AlturaLinhaA4 before it
			// is re-added. For example, growth of 14 with a line height of 12 gives ceiling(14/12)
			// = 2, and the row is set to 24.
			var atualTableHeight = table.Height;
			table.Rows.Add(rowHeader);
			float acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(rowHeader);
			int vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			rowHeader.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(rowHeader);

			// yLinha0 is the table's height after the header is added, which is the offset from
			// the table top to the rule drawn under the header. yLinha1 to yLinha3 are taken the
			// same way after each later row.
			float yLinha0 = table.Height;

			atualTableHeight = table.Height;
			table.Rows.Add(row1);
			acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row1);
			vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row1.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row1);

			float yLinha1 = table.Height;

			atualTableHeight = table.Height;
			table.Rows.Add(row2);
			acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row2);
			vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row2.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row2);
			float yLinha2 = table.Height;

			atualTableHeight = table.Height;
			table.Rows.Add(row3);
			acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row3);
			vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row3.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row3);

			float yLinha3 = table.Height;

			atualTableHeight = table.Height;
			table.Rows.Add(row4);
			acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row4);
			vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row4.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row4);


			// Bottom edge shared by all three methods: the footer's lower limit (TopoFooterA4 +
			// AlturaFooterA4) minus the signature/paging and observation tables, each followed by
			// a 5-point gap. tbMeios and its gap are subtracted only when that table has height,
			// then 5 more points are taken off. The tables sit directly above that stack.
			float targetTopo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
			if (tbMeios.Height > 0)
			{
				targetTopo -= tbMeios.Height + 5;
			}
			targetTopo -= 5;
			// The top is targetTopo minus the table height, so y grows downward. That is why each
			// rule below adds its row offset to the top.
			graphics.DrawTable(50 + tbDadosMB.Width + 5, targetTopo - table.Height, table.Height, table);

			// Horizontal rules under the header and under the first three rate rows, spanning the
			// full table width.
			graphics.DrawLine(xValor, targetTopo - table.Height + yLinha0, xValorFinal, targetTopo - table.Height + yLinha0, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xValor, targetTopo - table.Height + yLinha1, xValorFinal, targetTopo - table.Height + yLinha1, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xValor, targetTopo - table.Height + yLinha2, xValorFinal, targetTopo - table.Height + yLinha2, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xValor, targetTopo - table.Height + yLinha3, xValorFinal, targetTopo - table.Height + yLinha3, 1F, LineStyle.Continuous, PDFColor.Black);
			// Two vertical rules over the full table height separate the rate, base and amount
			// blocks.
			graphics.DrawLine(xIncidencia, targetTopo - table.Height, xIncidencia, targetTopo, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xIncidenciaFinal, targetTopo - table.Height, xIncidenciaFinal, targetTopo, 1F, LineStyle.Continuous, PDFColor.Black);

			// The returned table holds all five sized rows. Its Height is what the totals table
			// matches as tbIVA.
			return table;
		}
		/// <summary>
		/// Imprime os totais do documento com IVA
		/// </summary>
		/// <returns>Tabela</returns>
		private static Table ImprimirTotaiscomIVAComMBA4(PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos, decimal ValorIVA, decimal TotalDocumento, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, Table tbIVA)
		{
			Font FontCab = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font Font = new Font("Gill Sans MT", 10, FontStyle.Regular);
			Font FontSum = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font FontG = new Font("Gill Sans MT", 10, FontStyle.Bold);
			PDFFont pdfFontCab = new PDFFont(FontCab, true);
			PDFFont pdfFont = new PDFFont(Font, true);
			PDFFont pdfFontSum = new PDFFont(FontSum, true);
			PDFFont pdfFontG = new PDFFont(FontG, true);
			FontCab.Dispose();
			Font.Dispose();
			FontSum.Dispose();
			FontG.Dispose();
			// Tabela Totais
			Table table = new Table();
			// Six columns 4|112|4|4|63|4, 191 points wide, give a label block and a value block.
			// Only the label block's three cells get the header background in each row.
			table.CellPadding = 0;
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(112));
			table.Columns.Add(4f);
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(63));
			table.Columns.Add(4f);
			table.ContentAlign = ContentAlignment.MiddleLeft;
			// Linha 1 - Iliquido
			Row row1 = new Row(table);
			row1.Height = FooterPagina.AlturaLinhaA4;
			row1.Font = pdfFont;
			row1.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			Cell cell1_2 = row1.Cells.Add("Iliquido");
			cell1_2.TextAlign = TextAlignment.Right;
			cell1_2.Font = pdfFontCab;
			cell1_2.FontSize = 10;
			cell1_2.BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row1.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row1.Cells.Add("");
			Cell cell1_5 = row1.Cells.Add(ValorParcelas.ToString("0.00") + "€");
			cell1_5.TextAlign = TextAlignment.Right;
			cell1_5.Font = pdfFont;
			cell1_5.FontSize = 10;
			row1.Cells.Add("");
			// Linha 2 - Total dos descontos
			Row row2 = new Row(table);
			row2.Height = FooterPagina.AlturaLinhaA4;
			row2.Font = pdfFont;
			row2.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			Cell cell2_2 = row2.Cells.Add("Total dos descontos");
			cell2_2.TextAlign = TextAlignment.Right;
			cell2_2.Font = pdfFontCab;
			cell2_2.FontSize = 10;
			cell2_2.BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row2.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row2.Cells.Add("");
			Cell cell2_5 = row2.Cells.Add(ValorDescontos.ToString("0.00") + "€");
			cell2_5.TextAlign = TextAlignment.Right;
			cell2_5.Font = pdfFont;
			cell2_5.FontSize = 10;
			row2.Cells.Add("");
			// Linha 3 - Iva
			Row row3 = new Row(table);
			row3.Height = FooterPagina.AlturaLinhaA4;
			row3.Font = pdfFont;
			row3.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			Cell cell3_2 = row3.Cells.Add("Total do IVA");
			cell3_2.TextAlign = TextAlignment.Right;
			cell3_2.Font = pdfFontCab;
			cell3_2.FontSize = 10;
			cell3_2.BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row3.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row3.Cells.Add("");
			Cell cell3_5 = row3.Cells.Add(ValorIVA.ToString("0.00") + "€");
			cell3_5.TextAlign = TextAlignment.Right;
			cell3_5.Font = pdfFont;
			cell3_5.FontSize = 10;
			row3.Cells.Add("");
			// tamanho e posição das colunas
			float xLeftTable = 580f - table.Width;
			float xRigth = 580;


			float xLine = xLeftTable + table.Columns[0].Width + table.Columns[1].Width + table.Columns[2].Width;
			// Rows 1–3 use the same add, measure, remove, round up to a multiple of AlturaLinhaA4
			// and re-add step as the tax table. The height after each row is the offset of the
			// rule under it.
			var atualTableHeight = table.Height;
			table.Rows.Add(row1);
			float acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row1);
			int vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row1.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row1);

			float ylineIliquido = table.Height;

			atualTableHeight = table.Height;
			table.Rows.Add(row2);
			acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row2);
			vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row2.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row2);

			float ylineDespensas = table.Height;

			atualTableHeight = table.Height;
			table.Rows.Add(row3);
			acrescentar = table.Height - atualTableHeight;
			table.Rows.Remove(row3);
			vezes = Convert.ToInt32(Math.Ceiling(acrescentar / FooterPagina.AlturaLinhaA4));
			row3.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(vezes);
			table.Rows.Add(row3);

			float ylineIva = table.Height;

			// The last row is not measured. Its height is whatever the tax table has beyond the
			// three rows already added, so this table's total height equals tbIVA.Height. Because
			// both tables share the same bottom edge, their tops line up as well.
			Row row4 = new Row(table);
			row4.Height = tbIVA.Height - table.Height;
			// The whole row, value included, uses the bold pdfFontSum. The three rows above keep
			// the regular font for the value.
			row4.ContentAlign = ContentAlignment.MiddleRight;
			row4.Font = pdfFontSum;
			row4.FontSize = Convert.ToSingle(10);
			row4.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			Cell cell4_2 = row4.Cells.Add("Total do Documento");
			cell4_2.TextAlign = TextAlignment.Right;
			cell4_2.BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			cell4_2.FontSize = 10;
			row4.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row4.Cells.Add("");
			Cell cell4_5 = row4.Cells.Add(TotalDocumento.ToString("0.00") + "€");
			cell4_5.TextAlign = TextAlignment.Right;
			cell4_5.FontSize = 10;
			row4.Cells.Add("");
			table.Rows.Add(row4);
			//Border a todas as células
			table.Border = FooterPagina.Bordocabecalhos;
			// Same bottom-edge calculation as the tax table, so both tables end at the same y.
			float targetTopo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
			if (tbMeios.Height > 0)
			{
				targetTopo -= tbMeios.Height + 5;
			}
			targetTopo -= 5;
			graphics.DrawTable(580f - table.Width, targetTopo - table.Height, table.Height, table);

			// One vertical rule at xLine over the full height. Horizontal rules from the left edge
			// to x = 580 are drawn under the first three rows at their measured offsets.
			graphics.DrawLine(xLine, targetTopo - table.Height, xLine, targetTopo, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xLeftTable, targetTopo - table.Height + ylineIliquido, xRigth, targetTopo - table.Height + ylineIliquido, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xLeftTable, targetTopo - table.Height + ylineDespensas, xRigth, targetTopo - table.Height + ylineDespensas, 1F, LineStyle.Continuous, PDFColor.Black);
			graphics.DrawLine(xLeftTable, targetTopo - table.Height + ylineIva, xRigth, targetTopo - table.Height + ylineIva, 1F, LineStyle.Continuous, PDFColor.Black);

			// Returned with its four rows so the caller can read the final size.
			return table;
		}
		/// <summary>
		/// Imprime o total do documento sem discriminação do IVA
		/// </summary>
		/// <returns>Tabela</returns>
		private static Table ImprimirTotaisSemIVAComMBA4(PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos, decimal ValorIVA, decimal TotalDocumento, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, Table tbDadosMB)
		{
			Font FontCab = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font Font = new Font("Gill Sans MT", 10, FontStyle.Regular);
			Font FontSum = new Font("Gill Sans MT", 10, FontStyle.Bold);
			Font FontG = new Font("Gill Sans MT", 10, FontStyle.Bold);
			PDFFont pdfFontCab = new PDFFont(FontCab, true);
			PDFFont pdfFont = new PDFFont(Font, true);
			PDFFont pdfFontSum = new PDFFont(FontSum, true);
			PDFFont pdfFontG = new PDFFont(FontG, true);
			FontCab.Dispose();
			Font.Dispose();
			FontSum.Dispose();
			FontG.Dispose();
			// Tabela Totais
			Table table = new Table();
			// Six columns 4|192|4|4|162|4, 370 points wide, again split into label and value
			// blocks. The table is right-aligned at x = 580, so it starts at 210.
			table.CellPadding = 0;
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(192));
			table.Columns.Add(4f);
			table.Columns.Add(4f);
			table.Columns.Add(Convert.ToSingle(162));
			table.Columns.Add(4f);
			table.ContentAlign = ContentAlignment.MiddleLeft;

			// TotalX = 210 + 4 + 192 + 4 = 410 is the x of the rule between the caption and the
			// amount.
			float TotalX = 580 - table.Width + table.Columns[0].Width + table.Columns[1].Width + table.Columns[2].Width;
			Row row5 = new Row(table);
			// No row has been added yet, so the single row's height is the MB table's height less
			// the empty table's height. The finished table therefore matches tbDadosMB. Only
			// TotalDocumento is printed; the other amounts are not shown.
			row5.Height = tbDadosMB.Height - table.Height;
			row5.ContentAlign = ContentAlignment.MiddleCenter;
			row5.Font = pdfFontSum;
			row5.FontSize = Convert.ToSingle(10);
			row5.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			var c = row5.Cells.Add("Total do Documento");
			c.TextAlign = TextAlignment.Right;
			c.BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			c.FontSize = 10;
			row5.Cells.Add("").BackColor = PdfGenerator.FooterPagina.CorFundoCabecalhos;
			row5.Cells.Add("");
			var c2 = row5.Cells.Add(TotalDocumento.ToString("0.00") + "€");
			c2.TextAlign = TextAlignment.Right;
			c2.FontSize = 10;
			row5.Cells.Add("");
			table.Rows.Add(row5);
			//Border a todas as células
			table.Border = FooterPagina.Bordocabecalhos;
			// Same bottom-edge calculation as the other two methods, so this table lines up with
			// them.
			float targetTopo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
			if (tbMeios.Height > 0)
			{
				targetTopo -= tbMeios.Height + 5;
			}
			targetTopo -= 5;
			graphics.DrawTable(580f - table.Width, targetTopo - table.Height, table.Height, table);
			// A single vertical rule at TotalX over the full height is the only line drawn
			// separately here.
			graphics.DrawLine(TotalX, targetTopo - table.Height, TotalX, targetTopo, 1F, LineStyle.Continuous, PDFColor.Black);
			return table;
		}
	}
}
