/*
 * Draws the totals block at the bottom of an A4 document page as PDF tables: a rate table anchored
 * at x 50, a totals table whose right edge is at x 580, and a single total row for documents
 * without the rate table. Each method works out the same vertical anchor from the heights of
 * tbAssinaturaPaginacao, tbObs and tbMeios, so the tables share one line above those blocks. After
 * DrawTable, each method draws its row and column separators with DrawLine.
 * ImprimirTotaiscomIVASemMBA4 sizes its last row from the table that ImprimirTabelaIVASemMBA4
 * returns, so the rate table must be built and drawn first.
 */
using dbAutoTrack;
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// Builds a five-row table (heading, then the 0, RED, INT and NOR rate rows) and draws it
        /// at x 50 just above the footer blocks. It returns the table so the caller can match the
        /// totals table to its final height. The rate cells come from the first LstIVAs entry whose
        /// region matches codRegiaoIVA. LstIVAs must not be null, and codRegiaoIVA must not be null
        /// when the list has entries, because Equals is called on it inside each lookup.
        /// </summary>
        private static Table ImprimirTabelaIVASemMBA4(PDFGraphics graphics, string codRegiaoIVA, decimal incidenciaIsento, decimal valorIsento, decimal incidenciaReduzido, decimal valorReduzido, decimal incidenciaIntermedio, decimal valorIntermedio, decimal incidenciaNormal, decimal valorNormal, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, List<spoiva> LstIVAs)
        {
            // Rows use only the PDFFont wrappers built from these fonts, which is why the
            // System.Drawing fonts can be disposed right after.
            var fontBanner = new Font("Gill Sans MT", 10, FontStyle.Bold);
            var fontRegular = new Font("Gill Sans MT", 10);
            var font_Title = new PDFFont(fontBanner, true);
            var font_Normal = new PDFFont(fontRegular, true);

            fontBanner.Dispose();
            fontRegular.Dispose();

            // Nine columns: content sits at indexes 1, 4 and 7 (widths 50, 94 and 94), with 4-wide
            // padding columns around it, for 266 in total. Every row must add exactly nine cells
            // to keep to this layout.
            var tableIVA = new Table();
            tableIVA.CellPadding = 0;
            tableIVA.Columns.Add(4F);
            tableIVA.Columns.Add(Convert.ToSingle(50));
            tableIVA.Columns.Add(4F);//espcamento
            tableIVA.Columns.Add(4F);//espcamento
            tableIVA.Columns.Add(Convert.ToSingle(94)); // Incidência
            tableIVA.Columns.Add(4F);//espcamento
            tableIVA.Columns.Add(4F);//espcamento
            tableIVA.Columns.Add(Convert.ToSingle(94)); // Valor
            tableIVA.Columns.Add(4F);
            tableIVA.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // Heading row with centred bold labels on the heading background colour. It is added
            // to the table later, during the height measuring below.
            var rowI = new Row(tableIVA);
            rowI.BackColor = FooterPagina.CorFundoCabecalhos;
            rowI.Height = FooterPagina.AlturaLinhaA4;

            rowI.Font = font_Title;
            rowI.TextAlign = TextAlignment.Center;

            rowI.Cells.Add("");
            rowI.Cells.Add("% IVA").FontSize = 10;
            rowI.Cells.Add("");
            rowI.Cells.Add("");
            rowI.Cells.Add("Incidência").FontSize = 10;
            rowI.Cells.Add("");
            rowI.Cells.Add("");
            rowI.Cells.Add("Valor").FontSize = 10;
            rowI.Cells.Add("");

            // The zero-rate row prints a fixed "0" and does no lookup, unlike the three rows after
            // it.
            var IVAZero = new Row(tableIVA);
            IVAZero.Height = FooterPagina.AlturaLinhaA4;
            IVAZero.Font = font_Normal;
            IVAZero.TextAlign = TextAlignment.Right;

            IVAZero.Cells.Add("");
            IVAZero.Cells.Add("0").FontSize = 10;
            IVAZero.Cells.Add("");
            IVAZero.Cells.Add("");
            // The amount is formatted with two decimals in the current culture plus a euro sign.
            // For example, 12.5 becomes "12.50€", or "12,50€" under a comma-decimal culture.
            IVAZero.Cells.Add(incidenciaIsento.ToString("0.00") + "€").FontSize = 10;
            IVAZero.Cells.Add("");
            IVAZero.Cells.Add("");
            IVAZero.Cells.Add(valorIsento.ToString("0.00") + "€").FontSize = 10;
            IVAZero.Cells.Add("");

            var IVARed = new Row(tableIVA);
            IVARed.Height = FooterPagina.AlturaLinhaA4;
            IVARed.Font = font_Normal;
            IVARed.TextAlign = TextAlignment.Right;

            IVARed.Cells.Add("");
            // This text is printed unchanged when LstIVAs has no RED entry for the region.
            string valorTaxaRed = "6";
            // Matching ignores case on both the region and the rate code. With duplicates, the
            // first entry in list order wins.
            var IVARedMC = LstIVAs.FirstOrDefault(i =>
                codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) &&
                "RED".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (IVARedMC != null)
            {
                int? valorInt = null;
                // If the stored value converts to int, the whole number is printed. If conversion
                // throws, the value's own ToString is printed instead.
                try
                {
                    valorInt = Convert.ToInt32(IVARedMC.iva_valor);
                }
                catch (Exception)
                {
                    valorInt = null;
                }

                if (valorInt != null)
                {
                    valorTaxaRed = valorInt.ToString();
                }
                else
                {
                    valorTaxaRed = IVARedMC.iva_valor.ToString();
                }
            }
            IVARed.Cells.Add(valorTaxaRed).FontSize = 10;
            IVARed.Cells.Add("");
            IVARed.Cells.Add("");
            IVARed.Cells.Add(incidenciaReduzido.ToString("0.00") + "€").FontSize = 10;
            IVARed.Cells.Add("");
            IVARed.Cells.Add("");
            IVARed.Cells.Add(valorReduzido.ToString("0.00") + "€").FontSize = 10;
            IVARed.Cells.Add("");

            var IVAInter = new Row(tableIVA);
            IVAInter.Height = FooterPagina.AlturaLinhaA4;
            IVAInter.Font = font_Normal;
            IVAInter.TextAlign = TextAlignment.Right;

            IVAInter.Cells.Add("");
            // Same lookup as the RED row, using code INT, with this default text when nothing
            // matches.
            string valorTaxaInter = "13";
            var IVAInterMC = LstIVAs.FirstOrDefault(i =>
                codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) &&
                "INT".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (IVAInterMC != null)
            {
                int? valorInt = null;
                try
                {
                    valorInt = Convert.ToInt32(IVAInterMC.iva_valor);
                }
                catch (Exception)
                {
                    valorInt = null;
                }

                if (valorInt != null)
                {
                    valorTaxaInter = valorInt.ToString();
                }
                else
                {
                    valorTaxaInter = IVAInterMC.iva_valor.ToString();
                }
            }
            IVAInter.Cells.Add(valorTaxaInter).FontSize = 10;
            IVAInter.Cells.Add("");
            IVAInter.Cells.Add("");
            IVAInter.Cells.Add(incidenciaIntermedio.ToString("0.00") + "€").FontSize = 10;
            IVAInter.Cells.Add("");
            IVAInter.Cells.Add("");
            IVAInter.Cells.Add(valorIntermedio.ToString("0.00") + "€").FontSize = 10;
            IVAInter.Cells.Add("");

            var IVANor = new Row(tableIVA);
            IVANor.Height = FooterPagina.AlturaLinhaA4;
            IVANor.Font = font_Normal;
            IVANor.TextAlign = TextAlignment.Right;

            IVANor.Cells.Add("");
            // Same lookup again for code NOR, with this default text when nothing matches.
            string valorTaxaNormal = "23";
            var ivaNormalMC = LstIVAs.FirstOrDefault(i =>
                codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) &&
                "NOR".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (ivaNormalMC != null)
            {
                int? valorInt = null;
                try
                {
                    valorInt = Convert.ToInt32(ivaNormalMC.iva_valor);
                }
                catch (Exception)
                {
                    valorInt = null;
                }

                if (valorInt != null)
                {
                    valorTaxaNormal = valorInt.ToString();
                }
                else
                {
                    valorTaxaNormal = ivaNormalMC.iva_valor.ToString();
                }
            }

            IVANor.Cells.Add(valorTaxaNormal).FontSize = 10;
            IVANor.Cells.Add("");
            IVANor.Cells.Add("");
            IVANor.Cells.Add(incidenciaNormal.ToString("0.00") + "€").FontSize = 10;
            IVANor.Cells.Add("");
            IVANor.Cells.Add("");
            IVANor.Cells.Add(valorNormal.ToString("0.00") + "€").FontSize = 10;
            IVANor.Cells.Add("");

            // The border is set before measuring, so the heights read below already include it.
            tableIVA.Border = FooterPagina.Bordocabecalhos;
            // These x positions mirror the x 50 passed to DrawTable, so the separator lines land
            // on the table's own columns.
            float IVAxIni = 50;
            float IVAxFim = 50 + tableIVA.Width;
            // With the widths above, this is 50 + 4 + 50 + 4 = 108, which falls between the two
            // padding columns before Incidência.
            float IVAIncidenciaCol = IVAxIni + tableIVA.Columns[0].Width + tableIVA.Columns[1].Width + tableIVA.Columns[2].Width;
            // 108 + 4 + 94 + 4 = 210, which falls between the two padding columns before Valor.
            float IVAValorCol = IVAIncidenciaCol + tableIVA.Columns[3].Width + tableIVA.Columns[4].Width + tableIVA.Columns[5].Width;

            // Each row's natural height is measured as the growth in table height when the row is
            // added. The row is then removed so it is not counted twice when re-added with its
            // adjusted height.
            float IVAAlturaInicialTabela = tableIVA.Height;

            tableIVA.Rows.Add(rowI);
            float IVAAlturaColunaI = tableIVA.Height - IVAAlturaInicialTabela;
            tableIVA.Rows.Remove(rowI);

            // The measured height is rounded up to a whole number of AlturaLinhaA4 units. For
            // example, with a unit of 15 a row measuring 20 gives ceil(1.33) = 2 and a height of
            // 30, so every row stays on the unit grid.
            int IVAAlturaColICount = Convert.ToInt32(Math.Ceiling(IVAAlturaColunaI / FooterPagina.AlturaLinhaA4));
            rowI.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(IVAAlturaColICount);
            tableIVA.Rows.Add(rowI);//para ir ao calculo de altura da tabela
            // IVAAltura1 and the later IVAAltura values are running totals from the table's start.
            // The separator lines below use them as offsets.
            float IVAAltura1 = tableIVA.Height;

            IVAAlturaInicialTabela = tableIVA.Height;

            // The same measure, remove, snap and re-add sequence is repeated for each rate row, in
            // the order the rows are drawn.
            tableIVA.Rows.Add(IVAZero);
            float IVAAlturaColunaZero = tableIVA.Height - IVAAlturaInicialTabela;
            tableIVA.Rows.Remove(IVAZero);

            int IVAAlturaColZCount = Convert.ToInt32(Math.Ceiling(IVAAlturaColunaZero / FooterPagina.AlturaLinhaA4));
            IVAZero.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(IVAAlturaColZCount);
            tableIVA.Rows.Add(IVAZero);//para ir ao calculo de altura da tabela
            float IVAAlturaZero = tableIVA.Height;
            IVAAlturaInicialTabela = tableIVA.Height;

            tableIVA.Rows.Add(IVARed);
            float IVAAlturaColunaRed = tableIVA.Height - IVAAlturaInicialTabela;
            tableIVA.Rows.Remove(IVARed);

            int IVAAlturaColRCount = Convert.ToInt32(Math.Ceiling(IVAAlturaColunaRed / FooterPagina.AlturaLinhaA4));
            IVARed.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(IVAAlturaColRCount);
            tableIVA.Rows.Add(IVARed);//para ir ao calculo de altura da tabela
            float IVAAlturaRed = tableIVA.Height;

            IVAAlturaInicialTabela = tableIVA.Height;

            tableIVA.Rows.Add(IVAInter);
            float IVAAlturaColunaI2 = tableIVA.Height - IVAAlturaInicialTabela;
            tableIVA.Rows.Remove(IVAInter);

            int IVAAlturaColI2Count = Convert.ToInt32(Math.Ceiling(IVAAlturaColunaI2 / FooterPagina.AlturaLinhaA4));
            IVAInter.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(IVAAlturaColI2Count);
            tableIVA.Rows.Add(IVAInter);//para ir ao calculo de altura da tabela

            float IVAAlturaInter = tableIVA.Height;

            IVAAlturaInicialTabela = tableIVA.Height;

            tableIVA.Rows.Add(IVANor);
            float IVAAlturaColunaN = tableIVA.Height - IVAAlturaInicialTabela;
            tableIVA.Rows.Remove(IVANor);

            int IVAAlturaColNCount = Convert.ToInt32(Math.Ceiling(IVAAlturaColunaN / FooterPagina.AlturaLinhaA4));
            IVANor.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(IVAAlturaColNCount);
            tableIVA.Rows.Add(IVANor);//para ir ao calculo de altura da tabela
            // Anchor above the footer blocks. Each block height is subtracted with a 5 gap,
            // tbMeios is counted only when its height is above zero, and a final 5 gap is removed.
            // For example, with tbAssinaturaPaginacao 40, tbObs 30 and no tbMeios, the anchor is
            // the footer top plus its height minus 85. A tbMeios of 20 takes another 25 off.
            float auxTopoDoc = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
            if (tbMeios.Height > 0)
            {
                auxTopoDoc = auxTopoDoc - (tbMeios.Height + 5);
            }
            auxTopoDoc = auxTopoDoc - 5;
            // The y passed is the anchor minus the full table height, so the table occupies
            // exactly the span from that y up to the anchor. The last Rows.Add must come before
            // this call so the height is final.
            graphics.DrawTable(50, auxTopoDoc - tableIVA.Height, tableIVA.Height, tableIVA);

            // Four horizontal lines separate the five rows at the running heights. No line is
            // drawn after the last row, which the table border closes.
            graphics.DrawLine(IVAxIni, auxTopoDoc - tableIVA.Height + IVAAltura1, IVAxFim, auxTopoDoc - tableIVA.Height + IVAAltura1, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(IVAxIni, auxTopoDoc - tableIVA.Height + IVAAlturaZero, IVAxFim, auxTopoDoc - tableIVA.Height + IVAAlturaZero, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(IVAxIni, auxTopoDoc - tableIVA.Height + IVAAlturaRed, IVAxFim, auxTopoDoc - tableIVA.Height + IVAAlturaRed, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(IVAxIni, auxTopoDoc - tableIVA.Height + IVAAlturaInter, IVAxFim, auxTopoDoc - tableIVA.Height + IVAAlturaInter, 1, LineStyle.Solid, PDFColor.Black);
            // The two vertical lines run the full table height, at x 108 and x 210 for the widths
            // above.
            graphics.DrawLine(IVAIncidenciaCol, auxTopoDoc - tableIVA.Height, IVAIncidenciaCol, auxTopoDoc, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(IVAValorCol, auxTopoDoc - tableIVA.Height, IVAValorCol, auxTopoDoc, 1, LineStyle.Solid, PDFColor.Black);

            // The caller reads this table's Height, which by now includes all five snapped rows,
            // to size the totals table beside it.
            return tableIVA;
        }

        /// <summary>
        /// Draws the totals table right-aligned to x 580 on the same anchor as the rate table. It
        /// holds three label rows plus a document total row stretched so both tables end at the
        /// same height. tbIVA must be the table returned by ImprimirTabelaIVASemMBA4, after all its
        /// rows have been added.
        /// </summary>
        private static Table ImprimirTotaiscomIVASemMBA4(PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos, decimal ValorIVA, decimal TotalDocumento, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, Table tbIVA)
        {
            var fontBanner = new Font("Gill Sans MT", 10, FontStyle.Bold);
            var fontRegular = new Font("Gill Sans MT", 10);
            var fontBold = new Font("Gill Sans MT", 10, FontStyle.Bold);
            var fontMaior = new Font("Gill Sans MT", 10, FontStyle.Bold);//variavel nao utilizada, caso se pretenda reduzir a fonte fontBold mudar aqui  resto e igual, resolve a situacao...
            var font_Title = new PDFFont(fontBanner, true);
            var font_Normal = new PDFFont(fontRegular, true);
            var font_Bold = new PDFFont(fontBold, true);
            var font_Maior = new PDFFont(fontMaior, true);
            fontBanner.Dispose();
            fontRegular.Dispose();
            fontBold.Dispose();
            fontMaior.Dispose();

            // Six columns, with the label at index 1 (141) and the amount at index 4 (105), adding
            // to 262. Each row must add six cells in this order.
            var lastTable = new Table { CellPadding = 0 };
            lastTable.Columns.Add(4F);
            lastTable.Columns.Add(Convert.ToSingle(141));
            lastTable.Columns.Add(4F);//espcamento
            lastTable.Columns.Add(4F);//espcamento
            lastTable.Columns.Add(Convert.ToSingle(105));
            lastTable.Columns.Add(4F);//espcamento
            lastTable.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // In each label row, the first three cells get the heading background colour and the
            // amount cells keep the default. The label uses the bold font, the amount the regular
            // one.
            var ILiquido = new Row(lastTable);
            ILiquido.Height = FooterPagina.AlturaLinhaA4;
            ILiquido.Font = font_Normal;
            var rowCellIliquido = ILiquido.Cells.Add("");
            rowCellIliquido.BackColor = FooterPagina.CorFundoCabecalhos;

            var rowCellIliquidoLabel = ILiquido.Cells.Add("Iliquido");
            rowCellIliquidoLabel.TextAlign = TextAlignment.Right;
            rowCellIliquidoLabel.Font = font_Title;
            rowCellIliquidoLabel.FontSize = 10;
            rowCellIliquidoLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            ILiquido.Cells.Add("").BackColor = FooterPagina.CorFundoCabecalhos;
            ILiquido.Cells.Add("");
            // Same two-decimal euro formatting as the rate table, so 100 prints as "100.00€" under
            // a dot-decimal culture.
            var rowCellTotalIl = ILiquido.Cells.Add(ValorParcelas.ToString("0.00") + "€");
           rowCellTotalIl.TextAlign = TextAlignment.Right;
            rowCellTotalIl.Font = font_Normal;
            rowCellTotalIl.FontSize =10;
            ILiquido.Cells.Add("");

            var rowDescontos = new Row(lastTable);
            rowDescontos.Height = FooterPagina.AlturaLinhaA4;
            rowDescontos.Font = font_Normal;
            var rowCellDescontos = rowDescontos.Cells.Add("");
            rowCellDescontos.BackColor = FooterPagina.CorFundoCabecalhos;
            var rowCellDescontosLabel = rowDescontos.Cells.Add("Total dos descontos");
            rowCellDescontosLabel.TextAlign = TextAlignment.Right;
            rowCellDescontosLabel.Font = font_Title;
            rowCellDescontosLabel.FontSize = 10;
            rowCellDescontosLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowDescontos.Cells.Add("").BackColor = FooterPagina.CorFundoCabecalhos;
            rowDescontos.Cells.Add("");
            var rowCellTotalDescontos = rowDescontos.Cells.Add(ValorDescontos.ToString("0.00") + "€");
            rowCellTotalDescontos.TextAlign = TextAlignment.Right;
            rowCellTotalDescontos.Font = font_Normal;
            rowCellTotalDescontos.FontSize = 10;
            rowDescontos.Cells.Add("");

            var rowIVA = new Row(lastTable);
            rowIVA.Height = FooterPagina.AlturaLinhaA4;
            rowIVA.Font = font_Normal;
            var rowCellIVA = rowIVA.Cells.Add("");
            rowCellIVA.BackColor = FooterPagina.CorFundoCabecalhos;
            var rowCellIVALabel = rowIVA.Cells.Add("Total do IVA");
            rowCellIVALabel.TextAlign = TextAlignment.Right;
            rowCellIVALabel.Font = font_Title;
            rowCellIVALabel.FontSize = 10;
            rowCellIVALabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowIVA.Cells.Add("").BackColor= FooterPagina.CorFundoCabecalhos;
            rowIVA.Cells.Add("");
            var rowCellTotalIVA = rowIVA.Cells.Add(ValorIVA.ToString("0.00") + "€");
            rowCellTotalIVA.TextAlign = TextAlignment.Right;
            rowCellTotalIVA.Font = font_Normal;
            rowCellTotalIVA.FontSize = 10;
            rowIVA.Cells.Add("");

            // The left edge is derived from the table width so the right edge lands at 580,
            // matching the x passed to DrawTable below.
            float TotalxIni = 580 - lastTable.Width;
            float TotalxFim = 580;
            // The column divider sits 4 + 141 + 4 = 149 right of the left edge, between the two
            // padding columns before the amount.
            float TotalDiv1 = TotalxIni + lastTable.Columns[0].Width + lastTable.Columns[1].Width + lastTable.Columns[2].Width;

            // Each row gets the same measure, remove, snap to AlturaLinhaA4 and re-add treatment
            // as in the rate table, and the running totals become the line offsets.
            float TotalALturainicial = lastTable.Height;
            lastTable.Rows.Add(ILiquido);
            float TotalalturacolunaI = lastTable.Height - TotalALturainicial;
            lastTable.Rows.Remove(ILiquido);
            int TotalalturacolIcount = Convert.ToInt32(Math.Ceiling(TotalalturacolunaI / FooterPagina.AlturaLinhaA4));
            ILiquido.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(TotalalturacolIcount);
            lastTable.Rows.Add(ILiquido);
            float TotalAltura1 = lastTable.Height;

            TotalALturainicial = lastTable.Height;
            lastTable.Rows.Add(rowDescontos);
            float TotalalturacolunaD = lastTable.Height - TotalALturainicial;
            lastTable.Rows.Remove(rowDescontos);
            int TotalalturacolDcount = Convert.ToInt32(Math.Ceiling(TotalalturacolunaD / FooterPagina.AlturaLinhaA4));
            rowDescontos.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(TotalalturacolDcount);
            lastTable.Rows.Add(rowDescontos);
            float TotalAltura2 = lastTable.Height;
            TotalALturainicial = lastTable.Height;
            lastTable.Rows.Add(rowIVA);
            float TotalalturacolunaPT = lastTable.Height - TotalALturainicial;
            lastTable.Rows.Remove(rowIVA);
            int TotalalturacolPTcount = Convert.ToInt32(Math.Ceiling(TotalalturacolunaPT / FooterPagina.AlturaLinhaA4));
            rowIVA.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(TotalalturacolPTcount);
            lastTable.Rows.Add(rowIVA);
            float TotalAltura3 = lastTable.Height;
            //Calcula altura rowtotal
            var rowtotal = new Row(lastTable);
            // The total row takes whatever height is left after the three label rows, so this
            // table ends level with tbIVA. For example, if every row is one unit L, tbIVA is 5L,
            // the three rows are 3L, and the total row gets 2L.
            rowtotal.Height = tbIVA.Height - lastTable.Height;
            // Row-level settings here apply to the whole total row. The label and amount cells
            // then override text alignment, and the total uses the bold font instead of the
            // regular one.
            rowtotal.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            rowtotal.Font = font_Bold;
            rowtotal.FontSize = Convert.ToSingle(10);

            var rowCellTotalDoc = rowtotal.Cells.Add("");
            rowCellTotalDoc.BackColor = FooterPagina.CorFundoCabecalhos;
            var rowCellTotalDocLabel = rowtotal.Cells.Add("Total do Documento");
            rowCellTotalDocLabel.TextAlign = TextAlignment.Right;
            rowCellTotalDocLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowCellTotalDocLabel.FontSize = 10;
            rowtotal.Cells.Add("").BackColor = FooterPagina.CorFundoCabecalhos;
            rowtotal.Cells.Add("");
            var rowCellTotal = rowtotal.Cells.Add(TotalDocumento.ToString("0.00") + "€");
            rowCellTotal.TextAlign = TextAlignment.Right;
            rowCellTotal.FontSize = 10;

            rowtotal.Cells.Add("");
            // The total row is added without the measuring pass, because its height was set above
            // from the remaining space.
            lastTable.Rows.Add(rowtotal);//ADICIONA LINHA TOTAL DOC


            lastTable.Border = FooterPagina.Bordocabecalhos;
            // Same anchor calculation as in ImprimirTabelaIVASemMBA4, so both tables share the
            // same top line.
            float auxTopoDoc = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
            if (tbMeios.Height > 0)
            {
                auxTopoDoc = auxTopoDoc - (tbMeios.Height + 5);
            }
            auxTopoDoc = auxTopoDoc - 5;
            // The x here must stay equal to TotalxIni, or the separator lines would drift from the
            // columns.
            graphics.DrawTable(580 - lastTable.Width, auxTopoDoc - lastTable.Height, lastTable.Height, lastTable);

            // One vertical divider over the full height, then three horizontal lines under the
            // three label rows. The total row needs no line below it.
            graphics.DrawLine(TotalDiv1, auxTopoDoc - lastTable.Height, TotalDiv1, auxTopoDoc, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(TotalxIni, auxTopoDoc - lastTable.Height + TotalAltura1, TotalxFim, auxTopoDoc - lastTable.Height + TotalAltura1, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(TotalxIni, auxTopoDoc - lastTable.Height + TotalAltura2, TotalxFim, auxTopoDoc - lastTable.Height + TotalAltura2, 1, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(TotalxIni, auxTopoDoc - lastTable.Height + TotalAltura3, TotalxFim, auxTopoDoc - lastTable.Height + TotalAltura3, 1, LineStyle.Solid, PDFColor.Black);

            return lastTable;

        }

        /// <summary>
        /// Draws only the document total, as one row across a wide table on the same anchor as the
        /// other blocks. It is used where no rate table is drawn, so nothing has to be matched in
        /// height.
        /// </summary>
        private static Table ImprimirTotaisSemIVASemMBA4(PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos, decimal ValorIVA, decimal TotalDocumento, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios)
        {
            var fontBanner = new Font("Gill Sans MT", 10, FontStyle.Bold);
            var fontRegular = new Font("Gill Sans MT", 10);
            var fontBold = new Font("Gill Sans MT", 10, FontStyle.Bold);
            var fontMaior = new Font("Gill Sans MT", 10, FontStyle.Bold);//variavel nao utilizada, caso se pretenda reduzir a fonte fontBold mudar aqui  resto e igual, resolve a situacao...
            var font_Title = new PDFFont(fontBanner, true);
            var font_Normal = new PDFFont(fontRegular, true);
            var font_Bold = new PDFFont(fontBold, true);
            var font_Maior = new PDFFont(fontMaior, true);
            fontBanner.Dispose();
            fontRegular.Dispose();
            fontBold.Dispose();
            fontMaior.Dispose();

            // Six columns adding to 530 (label 409, amount 105). If Width equals that sum, the
            // table starts at x 50, the same left edge as the rate table.
            var lastTable = new Table();
            lastTable.CellPadding = 0;
            lastTable.Columns.Add(4F);
            lastTable.Columns.Add(Convert.ToSingle(409));
            lastTable.Columns.Add(4F);//espcamento
            lastTable.Columns.Add(4F);//espcamento
            lastTable.Columns.Add(Convert.ToSingle(105));
            lastTable.Columns.Add(4F);//espcamento
            lastTable.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // This is the divider x: the table's left edge plus 4 + 409 + 4 = 417, between the two
            // padding columns before the amount.
            float TotalxIni = 580 - lastTable.Width + lastTable.Columns[0].Width + lastTable.Columns[1].Width + lastTable.Columns[2].Width;

            var rowtotal = new Row(lastTable);
            // A fixed height is used here, with no snapping to AlturaLinhaA4.
            rowtotal.Height = 30;
            // The row-level alignment is MiddleRight, and the label and amount cells also set
            // right text alignment themselves.
            rowtotal.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            rowtotal.Font = font_Bold;
            rowtotal.FontSize = Convert.ToSingle(10);

            var rowCellTotalDoc = rowtotal.Cells.Add("");
            rowCellTotalDoc.BackColor = FooterPagina.CorFundoCabecalhos;
            var rowCellTotalDocLabel = rowtotal.Cells.Add("Total do Documento");
            rowCellTotalDocLabel.TextAlign = TextAlignment.Right;
            rowCellTotalDocLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowCellTotalDocLabel.FontSize = 10;
            rowtotal.Cells.Add("").BackColor = FooterPagina.CorFundoCabecalhos;
            rowtotal.Cells.Add("");
            var rowCellTotal = rowtotal.Cells.Add(TotalDocumento.ToString("0.00") + "€");
            rowCellTotal.TextAlign = TextAlignment.Right;
            rowCellTotal.FontSize = 10;

            rowtotal.Cells.Add("");
            lastTable.Rows.Add(rowtotal);//ADICIONA LINHA TOTAL DOC

            lastTable.Border = FooterPagina.Bordocabecalhos;

            // Same anchor calculation and gaps as in the other two methods, so this row sits where
            // the other tables would.
            float auxTopoDoc = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
            if (tbMeios.Height > 0)
            {
                auxTopoDoc = auxTopoDoc - (tbMeios.Height + 5);
            }
            auxTopoDoc = auxTopoDoc - 5;
            // Drawn so the right edge is at 580 and the row spans from the anchor minus its height
            // up to the anchor.
            graphics.DrawTable(580 - lastTable.Width, auxTopoDoc - lastTable.Height, lastTable.Height, lastTable);

            // The only added line is the vertical divider over the single row, since no horizontal
            // lines are needed between rows.
            graphics.DrawLine(TotalxIni, auxTopoDoc - lastTable.Height, TotalxIni, auxTopoDoc, 1, LineStyle.Solid, PDFColor.Black);

            return lastTable;

        }
    }
}
