/*
 * Lays out and draws the A5 footer's totals and VAT boxes onto a PDF page.
 * ImprimirTotaiscomIVAComMBA5 draws a right-aligned box with net amount, discounts, VAT and
 * document total. ImprimirTotaisSemIVAComMBA5 draws a wider box with only the document total.
 * ImprimirTabelaIVASemMBA5 draws a VAT breakdown at the left margin 50, taking rates from LstIVAs.
 * All three get the box's bottom edge from FooterPagina values and the heights of the
 * signature/pagination, observations and means tables, draw the table, overlay 0.5-wide separator
 * lines at offsets recorded while the rows were added, and return the drawn table.
 */
using System;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// Builds and draws a six-column box of Ilíquido, Total dos descontos, Total do IVA and
        /// Total do Documento, right-aligned to 50 + FooterPagina.LarguraFooterA5. Its last row is
        /// sized so the whole box is as tall as tbIVA. The bottom edge uses the same formula as
        /// ImprimirTabelaIVASemMBA5. So tbIVA has to be built and measured before this method is
        /// called. Returns the table after it is drawn.
        /// </summary>
        private static dbAutoTrack.PDFWriter.Graphics.Table
            ImprimirTotaiscomIVAComMBA5(
                dbAutoTrack.PDFWriter.Graphics.PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos,
                decimal ValorIVA, decimal TotalDocumento, dbAutoTrack.PDFWriter.Graphics.Table tbAssinaturaPaginacao,
                dbAutoTrack.PDFWriter.Graphics.Table tbObs, dbAutoTrack.PDFWriter.Graphics.Table tbMeios,
                dbAutoTrack.PDFWriter.Graphics.Table tbIVA)
        {
            // Formatação das Letras
            System.Drawing.Font fontColuna = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold);
            System.Drawing.Font fontTexto = new System.Drawing.Font("Gill Sans MT", 8);
            System.Drawing.Font fontTextoTotalDoc = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold);
            // All four GDI fonts are Gill Sans MT at size 8; three of them are bold. The PDFFont
            // objects built from them are what the rows and cells use from here on.
            System.Drawing.Font TextH1 = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold); dbAutoTrack.PDFWriter.PDFFont boldTahoma10 = new
                dbAutoTrack.PDFWriter.PDFFont(fontColuna, true);
            dbAutoTrack.PDFWriter.PDFFont tahoma10 = new dbAutoTrack.PDFWriter.PDFFont(fontTexto, true);
            dbAutoTrack.PDFWriter.PDFFont boldTahomaTotalDoc = new dbAutoTrack.PDFWriter.PDFFont(fontTextoTotalDoc, true);
            // The GDI fonts are disposed only after every PDFFont has been constructed from them,
            // so this block must stay after the PDFFont constructors.
            new dbAutoTrack.PDFWriter.PDFFont(TextH1, true); fontColuna.Dispose();
            fontTexto.Dispose();
            fontTextoTotalDoc.Dispose();
            TextH1.Dispose();
            ///Fim da formatação do texto 
            //Tabela do IVA
            dbAutoTrack.PDFWriter.Graphics.Table tableTotalPrices = new dbAutoTrack.PDFWriter.Graphics.Table();
            // With zero padding, text sits against the cell edges. The 4-unit columns on each side
            // act as the inner margins instead.
            tableTotalPrices.CellPadding = 0f;
            tableTotalPrices.Columns.Add(4f); //coluna da esquerda  
            // The columns sum to 4+112+4+4+63+4 = 191 units. Column 1 holds the labels and column
            // 4 the amounts. Column 3 is the unshaded gap between the two blocks.
            tableTotalPrices.Columns.Add(Convert.ToSingle(112));
            tableTotalPrices.Columns.Add(4f);
            tableTotalPrices.Columns.Add(4f); //espaço entre as colunas
            tableTotalPrices.Columns.Add(Convert.ToSingle(63));
            tableTotalPrices.Columns.Add(4f);
            //largura da coluna da direita
            tableTotalPrices.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft; //Posiçã onde está o texto número da página

            // Each row adds exactly six cells, one per column, in column order. The first three
            // cells get the CorFundoCabecalhos background, so the label block is shaded and the
            // amount block is not.
            dbAutoTrack.PDFWriter.Graphics.Row rowIvaIsento = new dbAutoTrack.PDFWriter.Graphics.Row(tableTotalPrices);
            rowIvaIsento.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowIvaIsento.Font = tahoma10;
            rowIvaIsento.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            dbAutoTrack.PDFWriter.Graphics.Cell cTtotalPagarLabel = rowIvaIsento.Cells.Add(@"Ilíquido");
            cTtotalPagarLabel.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cTtotalPagarLabel.Font = boldTahoma10;
            cTtotalPagarLabel.FontSize = 8;
            cTtotalPagarLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaIsento.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaIsento.Cells.Add(@"");
            // The "0.00" format always shows two decimals, with the separator taken from the
            // current culture. For example, 1234.5 becomes "1234.50€" under an invariant culture.
            dbAutoTrack.PDFWriter.Graphics.Cell cTotalPagar = rowIvaIsento.Cells.Add(ValorParcelas.ToString("0.00") + "€");
            cTotalPagar.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cTotalPagar.Font = tahoma10;
            cTotalPagar.FontSize = 8;
            rowIvaIsento.Cells.Add(@"");

            // Same six-cell layout as the Ilíquido row, carrying ValorDescontos.
            dbAutoTrack.PDFWriter.Graphics.Row rowIvaIntermedio = new dbAutoTrack.PDFWriter.Graphics.Row(tableTotalPrices);
            rowIvaIntermedio.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowIvaIntermedio.Font = tahoma10;
            rowIvaIntermedio.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            dbAutoTrack.PDFWriter.Graphics.Cell cDescontosLabel = rowIvaIntermedio.Cells.Add(@"Total dos descontos");
            cDescontosLabel.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cDescontosLabel.Font = boldTahoma10;
            cDescontosLabel.FontSize = 8;
            cDescontosLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaIntermedio.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaIntermedio.Cells.Add(@"");
            dbAutoTrack.PDFWriter.Graphics.Cell cDescontos = rowIvaIntermedio.Cells.Add(ValorDescontos.ToString("0.00") + "€");
            cDescontos.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cDescontos.Font = tahoma10;
            cDescontos.FontSize = 8;
            rowIvaIntermedio.Cells.Add(@"");

            // Same six-cell layout again, carrying ValorIVA.
            dbAutoTrack.PDFWriter.Graphics.Row rowIvaNormal = new dbAutoTrack.PDFWriter.Graphics.Row(tableTotalPrices);
            rowIvaNormal.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowIvaNormal.Font = tahoma10;
            rowIvaNormal.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            dbAutoTrack.PDFWriter.Graphics.Cell cIvaNormalLabel = rowIvaNormal.Cells.Add(@"Total do IVA");
            cIvaNormalLabel.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cIvaNormalLabel.Font = boldTahoma10;
            cIvaNormalLabel.FontSize = 8;
            cIvaNormalLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaNormal.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaNormal.Cells.Add(@"");
            dbAutoTrack.PDFWriter.Graphics.Cell cIvaNormal = rowIvaNormal.Cells.Add(ValorIVA.ToString("0.00") + "€");
            cIvaNormal.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cIvaNormal.Font = tahoma10;
            cIvaNormal.FontSize = 8;
            rowIvaNormal.Cells.Add(@"");

            // These are the box's left and right page edges. For example, if LarguraFooterA5 were
            // 400, the box would span x = 259 to 450 for its width of 191.
            float xColunaTabelaIvaEsquerdaDe = 50 + FooterPagina.LarguraFooterA5 - tableTotalPrices.Width;
            float xColunaTabelaIvaDireitaDe = (50 + FooterPagina.LarguraFooterA5);

            // This is the left edge of the gap column, 4+112+4 = 120 units in from the box's left
            // edge. The vertical separator between labels and amounts is drawn here.
            float x2ColunaTabelaIvaEsquerdaDe =
                xColunaTabelaIvaEsquerdaDe + tableTotalPrices.Columns[0].Width + tableTotalPrices.Columns[1].Width + tableTotalPrices.Columns[2].Width;

            //Medição do tamanho da tabela para poder determinar o quanto de texto cabe nela.
            float heightBefore = tableTotalPrices.Height;
            // The row is added so its rendered height can be read as the difference in table
            // height. It is then removed, its height is set, and it is added again so the new
            // height takes effect.
            tableTotalPrices.Rows.Add(rowIvaIsento);
            float rowIvaIsentoTableHeight = tableTotalPrices.Height - heightBefore;
            tableTotalPrices.Rows.Remove(rowIvaIsento);
            // The measured height is rounded up to a whole number of A5 line heights. For example,
            // with AlturaLinhaA5 = 10, a measured 14 gives Ceiling(1.4) = 2 and a height of 20. A
            // row never ends up shorter than its measured height.
            int iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaIsentoTableHeight / FooterPagina.AlturaLinhaA5));
            rowIvaIsento.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            // Re-adding after the resize keeps this as the first row. The table's height now ends
            // at this row's bottom edge.
            tableTotalPrices.Rows.Add(rowIvaIsento);

            // This is the cumulative height down to the bottom of the Ilíquido row. It is later
            // turned into the y of the first horizontal separator.
            float ySeparadorRowItem = tableTotalPrices.Height;

            heightBefore = tableTotalPrices.Height;
            // Same measure, remove, snap and re-add sequence, so the discounts row lands second
            // and its bottom is recorded next.
            tableTotalPrices.Rows.Add(rowIvaIntermedio);
            float rowIvaIntermedioTableHeight = tableTotalPrices.Height - heightBefore;
            tableTotalPrices.Rows.Remove(rowIvaIntermedio);
            iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaIntermedioTableHeight / FooterPagina.AlturaLinhaA5));
            rowIvaIntermedio.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            tableTotalPrices.Rows.Add(rowIvaIntermedio);

            // This is the cumulative height through the discounts row, used for the second
            // horizontal separator.
            float ySeparadorRowItem2 = tableTotalPrices.Height;

            heightBefore = tableTotalPrices.Height;
            // The VAT row gets the same treatment and lands third.
            tableTotalPrices.Rows.Add(rowIvaNormal);
            float rowIvaNormalTableHeight = tableTotalPrices.Height - heightBefore;
            tableTotalPrices.Rows.Remove(rowIvaNormal);
            iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaNormalTableHeight / FooterPagina.AlturaLinhaA5));
            rowIvaNormal.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            tableTotalPrices.Rows.Add(rowIvaNormal);

            // This is the cumulative height through the VAT row, used for the third horizontal
            // separator, just above the total row.
            float ySeparadorRowItem3 = tableTotalPrices.Height;

            //Total do Documento
            dbAutoTrack.PDFWriter.Graphics.Row rowTotaldoDocumento = new dbAutoTrack.PDFWriter.Graphics.Row(tableTotalPrices);
            // The total row takes whatever height remains so the finished box equals tbIVA.Height.
            // For example, if tbIVA were 60 and the three rows took 30, this row would be 30. If
            // tbIVA is shorter than the rows above, the value is zero or negative.
            rowTotaldoDocumento.Height = tbIVA.Height - tableTotalPrices.Height;
            // Unlike the other rows, this row is not snapped to line-height multiples. Text is
            // middle-right aligned in bold.
            rowTotaldoDocumento.ContentAlign = System.Drawing.ContentAlignment.MiddleRight; rowTotaldoDocumento.Font = boldTahomaTotalDoc;
            rowTotaldoDocumento.FontSize = Convert.ToSingle(8);
            rowTotaldoDocumento.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            dbAutoTrack.PDFWriter.Graphics.Cell cTotalDocLabel = rowTotaldoDocumento.Cells.Add(@"Total do Documento");
            cTotalDocLabel.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cTotalDocLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            cTotalDocLabel.FontSize = 8;
            rowTotaldoDocumento.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            rowTotaldoDocumento.Cells.Add(@"");
            // The document total uses the same "0.00" plus € formatting as the other amounts.
            dbAutoTrack.PDFWriter.Graphics.Cell cTotalDoc = rowTotaldoDocumento.Cells.Add(TotalDocumento.ToString("0.00") + "€");
            cTotalDoc.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cTotalDoc.FontSize = 8;
            rowTotaldoDocumento.Cells.Add(@"");
            // This row is added last, so no separator offset is recorded for it. Its bottom is the
            // table border.
            tableTotalPrices.Rows.Add(rowTotaldoDocumento);

            //---------------
            // Borda da tabela do IVA 
            tableTotalPrices.Border = FooterPagina.Bordocabecalhos;

            // This is the bottom edge of the box: the footer bottom (top + height) minus the
            // signature/pagination table, the observations table, and a 2.5 gap after each. For
            // example, with a footer top of 500, height 100, signature 20 and observations 30, the
            // result is 600 − 55 = 545.
            float yFinalYIVA = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));
            // The means table and its 2.5 gap are reserved only when that table has a positive
            // height. Continuing the example, a height of 15 moves the edge to 527.5.
            if (tbMeios.Height > 0)
            {
                yFinalYIVA -= tbMeios.Height + Convert.ToSingle(2.5);
            }
            // One more 2.5 gap is left above the stack, which ends the example at 525. The table
            // is then drawn from yFinalYIVA minus its height, so its bottom sits exactly on this
            // line.
            yFinalYIVA -= Convert.ToSingle(2.5);
            // Desenho da tabela de preços e seus totais.
            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 - tableTotalPrices.Width,
             (yFinalYIVA - tableTotalPrices.Height), tableTotalPrices.Height, tableTotalPrices); //--> na vertical( distância à esquerda, altura onde começa,P.Width


            //linha vertical a separar a coluna
            graphics.DrawLine(
                x2ColunaTabelaIvaEsquerdaDe,
                (yFinalYIVA - tableTotalPrices.Height),
                x2ColunaTabelaIvaEsquerdaDe,
                yFinalYIVA,
                0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid,
                dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            //linha horizontal abaixo do Isento
            graphics.DrawLine(
                xColunaTabelaIvaEsquerdaDe,
                yFinalYIVA - tableTotalPrices.Height + ySeparadorRowItem,
                xColunaTabelaIvaDireitaDe,
                yFinalYIVA - tableTotalPrices.Height + ySeparadorRowItem,
                0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid,
                dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            //linha horizontal abaixo do INT
            graphics.DrawLine(
                xColunaTabelaIvaEsquerdaDe,
                yFinalYIVA - tableTotalPrices.Height + ySeparadorRowItem2,
                xColunaTabelaIvaDireitaDe,
                yFinalYIVA - tableTotalPrices.Height + ySeparadorRowItem2,
                0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid,
                dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            //linha horizontal abaixo do Norm
            graphics.DrawLine(
                xColunaTabelaIvaEsquerdaDe,
                yFinalYIVA - tableTotalPrices.Height + ySeparadorRowItem3,
                xColunaTabelaIvaDireitaDe,
                yFinalYIVA - tableTotalPrices.Height + ySeparadorRowItem3,
                0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid,
                dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);
            // The table, vertical separator and three horizontal separators have already been
            // drawn. The returned table lets the caller read its final size.
            return tableTotalPrices;
        }

        /// <summary>
        /// Draws a single-row box holding only Total do Documento, right-aligned to 50 +
        /// FooterPagina.LarguraFooterA5. The row is sized against tbDadosMB. The bottom edge uses
        /// the same formula as the other two methods, and only a vertical separator is overlaid.
        /// ValorParcelas, ValorDescontos and ValorIVA are accepted, but only TotalDocumento is
        /// written into the box.
        /// </summary>
        private static dbAutoTrack.PDFWriter.Graphics.Table
            ImprimirTotaisSemIVAComMBA5(
                dbAutoTrack.PDFWriter.Graphics.PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos,
                decimal ValorIVA, decimal TotalDocumento, dbAutoTrack.PDFWriter.Graphics.Table tbAssinaturaPaginacao,
                dbAutoTrack.PDFWriter.Graphics.Table tbObs, dbAutoTrack.PDFWriter.Graphics.Table tbMeios,
                dbAutoTrack.PDFWriter.Graphics.Table tbDadosMB)
        {
            // Formatação das Letras
            System.Drawing.Font fontColuna = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold);
            System.Drawing.Font fontTexto = new System.Drawing.Font("Gill Sans MT", 8);
            System.Drawing.Font fontTextoTotalDoc = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold);
            System.Drawing.Font TextH1 = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold); dbAutoTrack.PDFWriter.PDFFont boldTahoma =
                new dbAutoTrack.PDFWriter.PDFFont(fontColuna, true);
            dbAutoTrack.PDFWriter.PDFFont tahoma = new dbAutoTrack.PDFWriter.PDFFont(fontTexto, true);
            dbAutoTrack.PDFWriter.PDFFont boldTahomaTotalDoc = new dbAutoTrack.PDFWriter.PDFFont(fontTextoTotalDoc, true);
            // As in the method above, the GDI fonts are released only after their PDFFont
            // counterparts exist.
            new dbAutoTrack.PDFWriter.PDFFont(TextH1, true); fontColuna.Dispose();
            fontTexto.Dispose();
            fontTextoTotalDoc.Dispose();
            TextH1.Dispose();
            ///Fim da formatação do texto 
            //Tabela do IVA
            dbAutoTrack.PDFWriter.Graphics.Table tableTotalPrices = new dbAutoTrack.PDFWriter.Graphics.Table();
            // Zero padding again, with the 4-unit columns serving as margins.
            tableTotalPrices.CellPadding = 0f;
            tableTotalPrices.Columns.Add(4f); //coluna da esquerda  
            // The columns sum to 4+192+4+4+162+4 = 370 units, so this box is wider than the
            // 191-unit box drawn by ImprimirTotaiscomIVAComMBA5.
            tableTotalPrices.Columns.Add(Convert.ToSingle(192));
            tableTotalPrices.Columns.Add(4f);
            tableTotalPrices.Columns.Add(4f); //espaço entre as colunas
            tableTotalPrices.Columns.Add(Convert.ToSingle(162));
            tableTotalPrices.Columns.Add(4f);
            //largura da coluna da direita
            tableTotalPrices.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft; //Posiçã onde está o texto número da página

            //Posicionamento da Tabela
            float xColunaTabelaIva = 50 + FooterPagina.LarguraFooterA5 - tableTotalPrices.Width +
                                     +tableTotalPrices.Columns[0].Width + tableTotalPrices.Columns[1].Width +
                                     tableTotalPrices.Columns[2].Width;

            //Total do Documento
            dbAutoTrack.PDFWriter.Graphics.Row rowTotaldoDocumento = new dbAutoTrack.PDFWriter.Graphics.Row(tableTotalPrices);
            // The row height is computed before any row is in the table. The box therefore comes
            // out as tall as tbDadosMB minus whatever height the empty table reports.
            rowTotaldoDocumento.Height = tbDadosMB.Height - tableTotalPrices.Height;
            // Unlike the other totals box, content is centred vertically and horizontally here.
            // The label and amount cells still set right text alignment on themselves.
            rowTotaldoDocumento.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter; rowTotaldoDocumento.Font = boldTahomaTotalDoc;
            rowTotaldoDocumento.FontSize = Convert.ToSingle(8);
            rowTotaldoDocumento.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            dbAutoTrack.PDFWriter.Graphics.Cell cTotalDocLabel = rowTotaldoDocumento.Cells.Add(@"Total do Documento");
            cTotalDocLabel.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cTotalDocLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            cTotalDocLabel.FontSize = 8;
            rowTotaldoDocumento.Cells.Add(@"").BackColor = FooterPagina.CorFundoCabecalhos;
            rowTotaldoDocumento.Cells.Add(@"");
            // The amount is formatted "0.00" plus €, matching the other boxes.
            dbAutoTrack.PDFWriter.Graphics.Cell cTotalDoc = rowTotaldoDocumento.Cells.Add(TotalDocumento.ToString("0.00") + "€");
            cTotalDoc.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            cTotalDoc.FontSize = 8;
            rowTotaldoDocumento.Cells.Add(@"");
            // This is the only row, so no separator offsets are needed. xColunaTabelaIva, computed
            // above as the left edge plus 200, is where the single vertical line goes.
            tableTotalPrices.Rows.Add(rowTotaldoDocumento);

            //---------------
            // Borda da tabela do IVA 
            tableTotalPrices.Border = FooterPagina.Bordocabecalhos;

            // Same bottom-edge formula as the other two methods: footer bottom minus signature and
            // observations heights, each followed by 2.5.
            float yFinalYIVA = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));
            // The means table is reserved only when it has a positive height.
            if (tbMeios.Height > 0)
            {
                yFinalYIVA -= tbMeios.Height + Convert.ToSingle(2.5);
            }
            // The final 2.5 gap keeps the box clear of the tables below. DrawTable then places its
            // bottom on yFinalYIVA.
            yFinalYIVA -= Convert.ToSingle(2.5);
            // Desenho da tabela de preços e seus totais.
            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 - tableTotalPrices.Width,
             (yFinalYIVA - tableTotalPrices.Height), tableTotalPrices.Height, tableTotalPrices);//--> na vertical( distância à esquerda, altura onde começa,P.Width


            //linha vertical a separar a coluna
            graphics.DrawLine(
                xColunaTabelaIva,
                (yFinalYIVA - tableTotalPrices.Height),
                xColunaTabelaIva,
                yFinalYIVA,
                0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid,
                dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            // The box and its vertical separator are drawn. The table is returned for the caller's
            // measurements.
            return tableTotalPrices;
        }


        /// <summary>
        /// Draws a four-line VAT summary (exempt, reduced, intermediate and normal) under a shaded
        /// header, at x = 50. Rate labels for the reduced, intermediate and normal lines come from
        /// LstIVAs, matched on codRegiaoIVA, with fixed defaults when no entry matches.
        /// codRegiaoIVA and LstIVAs must be non-null, because Equals and FirstOrDefault are called
        /// on them.
        /// </summary>
        private static dbAutoTrack.PDFWriter.Graphics.Table
            ImprimirTabelaIVASemMBA5(
                    dbAutoTrack.PDFWriter.Graphics.PDFGraphics graphics, string codRegiaoIVA,
                    decimal incidenciaIsento, decimal valorIsento, decimal incidenciaReduzido,
                    decimal valorReduzido, decimal incidenciaIntermedio, decimal valorIntermedio,
                    decimal incidenciaNormal, decimal valorNormal, dbAutoTrack.PDFWriter.Graphics.Table tbAssinaturaPaginacao,
                    dbAutoTrack.PDFWriter.Graphics.Table tbObs, dbAutoTrack.PDFWriter.Graphics.Table tbMeios, System.Collections.Generic.List<ESPORT.DataModel.spoiva> LstIVAs
            )
        {
            // Formatação das Letras

            System.Drawing.Font fontColuna = new System.Drawing.Font("Gill Sans MT", 8, System.Drawing.FontStyle.Bold);
            System.Drawing.Font fontTexto = new System.Drawing.Font("Gill Sans MT", 8);
            // Only a bold and a regular font are needed here. The GDI sources are disposed after
            // both PDFFonts are built.
            dbAutoTrack.PDFWriter.PDFFont boldTahoma = new dbAutoTrack.PDFWriter.PDFFont(fontColuna, true);
            dbAutoTrack.PDFWriter.PDFFont tahoma = new dbAutoTrack.PDFWriter.PDFFont(fontTexto, true);
            fontColuna.Dispose();
            fontTexto.Dispose();
            ///Fim da formatação do texto  
            //Definição da tabela do IVA
            dbAutoTrack.PDFWriter.Graphics.Table tableIVA = new dbAutoTrack.PDFWriter.Graphics.Table();
            // Zero padding, with 4-unit spacer columns around each data column.
            tableIVA.CellPadding = 0f;
            tableIVA.Columns.Add(4f); //coluna da esquerda  
            // The nine columns sum to 4+50+4+4+94+4+4+94+4 = 262 units: rate, incidence and
            // amount, each with 4-unit spacers on both sides.
            tableIVA.Columns.Add(Convert.ToSingle(50)); //descrição
            tableIVA.Columns.Add(4f);
            tableIVA.Columns.Add(4f); // espaço entre as colunas
            tableIVA.Columns.Add(Convert.ToSingle(94));
            tableIVA.Columns.Add(4f); // espaço entre as colunas
            tableIVA.Columns.Add(4f); // espaço entre as colunas
            tableIVA.Columns.Add(Convert.ToSingle(94));
            tableIVA.Columns.Add(4f);
            tableIVA.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft; //Posiçã onde está o texto número da página
            //Fim da definição da tabela do IVA

            dbAutoTrack.PDFWriter.Graphics.Row rowIvaLabel = new dbAutoTrack.PDFWriter.Graphics.Row(tableIVA);
            // The whole header row is shaded. Text is centred and bold, and each of the nine cells
            // matches one column in order.
            rowIvaLabel.BackColor = FooterPagina.CorFundoCabecalhos;
            rowIvaLabel.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowIvaLabel.Font = boldTahoma;
            rowIvaLabel.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Center;
            rowIvaLabel.Cells.Add(@"");
            rowIvaLabel.Cells.Add(@"% IVA").FontSize = 8;
            rowIvaLabel.Cells.Add(@"");
            rowIvaLabel.Cells.Add(@"");
            rowIvaLabel.Cells.Add(@"Incidência").FontSize = 8;
            rowIvaLabel.Cells.Add(@"");
            rowIvaLabel.Cells.Add(@"");
            rowIvaLabel.Cells.Add(@"Valor").FontSize = 8;
            rowIvaLabel.Cells.Add(@"");

            // The exempt row always shows the fixed rate "0" and is never looked up in LstIVAs.
            dbAutoTrack.PDFWriter.Graphics.Row rowItemsTotaisIsento = new dbAutoTrack.PDFWriter.Graphics.Row(tableIVA);
            rowItemsTotaisIsento.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowItemsTotaisIsento.Font = tahoma;
            rowItemsTotaisIsento.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            rowItemsTotaisIsento.Cells.Add(@"");
            rowItemsTotaisIsento.Cells.Add(@"0").FontSize = 8;
            rowItemsTotaisIsento.Cells.Add(@"");
            rowItemsTotaisIsento.Cells.Add(@"");
            // Incidence and amount use "0.00" plus €, right-aligned by the row's TextAlign.
            rowItemsTotaisIsento.Cells.Add(incidenciaIsento.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisIsento.Cells.Add(@"");
            rowItemsTotaisIsento.Cells.Add(@"");
            rowItemsTotaisIsento.Cells.Add(valorIsento.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisIsento.Cells.Add(@"");


            dbAutoTrack.PDFWriter.Graphics.Row rowItemsTotaisReduzido = new dbAutoTrack.PDFWriter.Graphics.Row(tableIVA);
            rowItemsTotaisReduzido.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowItemsTotaisReduzido.Font = tahoma;
            rowItemsTotaisReduzido.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            rowItemsTotaisReduzido.Cells.Add(@"");
            // "6" is shown only when LstIVAs has no reduced-rate entry for this region.
            string valorIvaTotaisReduzido = "6";
            // This takes the first entry whose region equals codRegiaoIVA and whose rate code is
            // "RED", comparing both case-insensitively. Any later duplicates are ignored.
            var ivaRed = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase)
                                                 && "RED".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (ivaRed != null)
            {
                int? valorReduzidoIVA;
                valorReduzidoIVA = null;
                // If converting iva_valor to Int32 throws, the exception is swallowed and
                // valorReduzidoIVA stays null.
                try
                {
                    valorReduzidoIVA = Convert.ToInt32(ivaRed.iva_valor);
                }
                catch (Exception) { }
                // A successful conversion prints the whole-number form. Otherwise the raw
                // iva_valor's own ToString is shown.
                if (valorReduzidoIVA != null)
                {
                    valorIvaTotaisReduzido = valorReduzidoIVA.ToString();
                }
                else
                {
                    valorIvaTotaisReduzido = ivaRed.iva_valor.ToString();
                }
            }
            // The chosen rate text goes in the rate column without a % sign, since the header
            // already says % IVA.
            rowItemsTotaisReduzido.Cells.Add(valorIvaTotaisReduzido).FontSize = 8;
            rowItemsTotaisReduzido.Cells.Add(@"");
            rowItemsTotaisReduzido.Cells.Add(@"");
            rowItemsTotaisReduzido.Cells.Add(incidenciaReduzido.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisReduzido.Cells.Add(@"");
            rowItemsTotaisReduzido.Cells.Add(@"");
            rowItemsTotaisReduzido.Cells.Add(valorReduzido.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisReduzido.Cells.Add(@"");


            dbAutoTrack.PDFWriter.Graphics.Row rowItemsTotaisIntermedio = new dbAutoTrack.PDFWriter.Graphics.Row(tableIVA);
            rowItemsTotaisIntermedio.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowItemsTotaisIntermedio.Font = tahoma;
            rowItemsTotaisIntermedio.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            rowItemsTotaisIntermedio.Cells.Add(@"");
            // "13" is the fallback rate label when no "INT" entry exists for the region.
            string valorIvaTotaisIntermedio = "13";
            // The intermediate lookup follows the same first-match, case-insensitive rule, using
            // rate code "INT".
            var ivaInt = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase)
                                                && "INT".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (ivaInt != null)
            {
                int? valorIntermedioIVA;
                valorIntermedioIVA = null;
                try
                {
                    // A failed conversion again leaves the value null, so the raw iva_valor text
                    // is used instead.
                    valorIntermedioIVA = Convert.ToInt32(ivaInt.iva_valor);
                }
                catch (Exception) { }
                if (valorIntermedioIVA != null)
                {
                    valorIvaTotaisIntermedio = valorIntermedioIVA.ToString();
                }
                else
                {
                    valorIvaTotaisIntermedio = ivaInt.iva_valor.ToString();
                }
            }
            rowItemsTotaisIntermedio.Cells.Add(valorIvaTotaisIntermedio).FontSize = 8;
            rowItemsTotaisIntermedio.Cells.Add(@"");
            rowItemsTotaisIntermedio.Cells.Add(@"");
            rowItemsTotaisIntermedio.Cells.Add(incidenciaIntermedio.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisIntermedio.Cells.Add(@"");
            rowItemsTotaisIntermedio.Cells.Add(@"");
            rowItemsTotaisIntermedio.Cells.Add(valorIntermedio.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisIntermedio.Cells.Add(@"");

            dbAutoTrack.PDFWriter.Graphics.Row rowItemsTotaisNormal = new dbAutoTrack.PDFWriter.Graphics.Row(tableIVA);
            rowItemsTotaisNormal.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            rowItemsTotaisNormal.Font = tahoma;
            rowItemsTotaisNormal.TextAlign = dbAutoTrack.PDFWriter.TextAlignment.Right;
            rowItemsTotaisNormal.Cells.Add(@"");
            // "23" is the fallback label when no "NOR" entry matches the region.
            string valorIvaTotaisNormal = "23";
            // The normal-rate lookup uses the same rule with rate code "NOR".
            var ivaNormal = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase)
                                                   && "NOR".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (ivaNormal != null)
            {
                int? valorNormalIVA;
                valorNormalIVA = null;
                try
                {
                    // The same swallow-and-fall-back conversion is used as for the other two
                    // rates.
                    valorNormalIVA = Convert.ToInt32(ivaNormal.iva_valor);
                }
                catch (Exception) { }
                if (valorNormalIVA != null)
                {
                    valorIvaTotaisNormal = valorNormalIVA.ToString();
                }
                else
                {
                    valorIvaTotaisNormal = ivaNormal.iva_valor.ToString();
                }
            }
            rowItemsTotaisNormal.Cells.Add(valorIvaTotaisNormal).FontSize = 8;
            rowItemsTotaisNormal.Cells.Add(@"");
            rowItemsTotaisNormal.Cells.Add(@"");
            rowItemsTotaisNormal.Cells.Add(incidenciaNormal.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisNormal.Cells.Add(@"");
            rowItemsTotaisNormal.Cells.Add(@"");
            rowItemsTotaisNormal.Cells.Add(valorNormal.ToString("0.00") + "€").FontSize = 8;
            rowItemsTotaisNormal.Cells.Add(@"");

            // Borda da tabela do IVA
            tableIVA.Border = FooterPagina.Bordocabecalhos;

            // Posicionamento horizontal
            float xColunaTabelaIvaEsquerdaDe = 50f;
            // The table's right edge, used as the end point of every horizontal separator.
            float xColunaTabelaIvaFimDe = 50f + tableIVA.Width;
            // The boundary after the rate column, 4+50+4 = 58 units from the left, so x = 108.
            float xColunaTabelaIvaMeioDe = (xColunaTabelaIvaEsquerdaDe + tableIVA.Columns[0].Width + tableIVA.Columns[1].Width + tableIVA.Columns[2].Width);
            // The boundary after the incidence column, another 4+94+4 = 102 units, so x = 210. The
            // two vertical separators go at 108 and 210.
            float xColunaTabelaIvaDireitaDe = (xColunaTabelaIvaMeioDe
            + tableIVA.Columns[3].Width + tableIVA.Columns[4].Width + tableIVA.Columns[5].Width);


            // Posicionamento Vertical

            //Medição do tamanho da tabela para poder determinar o quanto de texto cabe nela.
            float heightBefore = tableIVA.Height;
            // The header row is measured the same way: add, read the height difference, remove,
            // round up to whole A5 line heights, and add again. The result is at least its
            // measured height.
            tableIVA.Rows.Add(rowIvaLabel);
            float rowLabelIVATable = tableIVA.Height - heightBefore;
            tableIVA.Rows.Remove(rowIvaLabel);
            int iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowLabelIVATable / FooterPagina.AlturaLinhaA5));
            rowIvaLabel.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            tableIVA.Rows.Add(rowIvaLabel);
            // This is the cumulative height at the bottom of the header row, where the first
            // horizontal separator is drawn.
            float yLabelIVATable = tableIVA.Height;

            heightBefore = tableIVA.Height;
            tableIVA.Rows.Add(rowItemsTotaisIsento);
            float rowIvaIsentoTable = tableIVA.Height - heightBefore;
            tableIVA.Rows.Remove(rowItemsTotaisIsento);
            iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaIsentoTable / FooterPagina.AlturaLinhaA5));
            rowItemsTotaisIsento.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            tableIVA.Rows.Add(rowItemsTotaisIsento);
            // The cumulative height after the exempt row, used for the second separator.
            float yIvaIsentoTable = tableIVA.Height;

            heightBefore = tableIVA.Height;
            tableIVA.Rows.Add(rowItemsTotaisReduzido);
            float rowIvaReduzidoTable = tableIVA.Height - heightBefore;
            tableIVA.Rows.Remove(rowItemsTotaisReduzido);
            iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaReduzidoTable / FooterPagina.AlturaLinhaA5));
            rowItemsTotaisReduzido.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            tableIVA.Rows.Add(rowItemsTotaisReduzido);
            // The cumulative height after the reduced row, used for the third separator.
            float yIvaReduzidoTable = tableIVA.Height;

            heightBefore = tableIVA.Height;
            tableIVA.Rows.Add(rowItemsTotaisIntermedio);
            float rowIvaIntermedioTable = tableIVA.Height - heightBefore;
            tableIVA.Rows.Remove(rowItemsTotaisIntermedio);
            iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaIntermedioTable / FooterPagina.AlturaLinhaA5));
            rowItemsTotaisIntermedio.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            tableIVA.Rows.Add(rowItemsTotaisIntermedio);
            // The cumulative height after the intermediate row, used for the fourth separator.
            float yIvaIntermedioTable = tableIVA.Height;

            heightBefore = tableIVA.Height;
            tableIVA.Rows.Add(rowItemsTotaisNormal);
            float rowIvaNormalTable = tableIVA.Height - heightBefore;
            tableIVA.Rows.Remove(rowItemsTotaisNormal);
            iiLinhasnovaAltura = Convert.ToInt32(Math.Ceiling(rowIvaNormalTable / FooterPagina.AlturaLinhaA5));
            rowItemsTotaisNormal.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(iiLinhasnovaAltura);
            // The normal row is added last and no offset is kept for it, since its bottom
            // coincides with the table border.
            tableIVA.Rows.Add(rowItemsTotaisNormal);

            // This bottom-edge computation is identical to the totals boxes, so a box drawn by
            // either of the other methods in the same footer shares this bottom line.
            float yFinalYIVA = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));

            if (tbMeios.Height > 0)
            {
                yFinalYIVA -= tbMeios.Height + Convert.ToSingle(2.5);
            }
            // The last 2.5 gap is subtracted. The table is then drawn at x = 50, with its top at
            // yFinalYIVA minus the table height.
            yFinalYIVA -= Convert.ToSingle(2.5);

            // Desenho da tabela de IVA
            graphics.DrawTable(50, (yFinalYIVA - tableIVA.Height), tableIVA.Height, tableIVA);
            //...na horizontal tabela começa na margem 50

            //linhas horizontais

            //row1
            graphics.DrawLine(xColunaTabelaIvaEsquerdaDe, yFinalYIVA - tableIVA.Height + yLabelIVATable, xColunaTabelaIvaFimDe, yFinalYIVA - tableIVA.Height + yLabelIVATable,
                    0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);
            //row2
            graphics.DrawLine(xColunaTabelaIvaEsquerdaDe, yFinalYIVA - tableIVA.Height + yIvaIsentoTable, xColunaTabelaIvaFimDe,
                    yFinalYIVA - tableIVA.Height + yIvaIsentoTable, 0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);
            //row3
            graphics.DrawLine(xColunaTabelaIvaEsquerdaDe, yFinalYIVA - tableIVA.Height + yIvaReduzidoTable, xColunaTabelaIvaFimDe,
                    yFinalYIVA - tableIVA.Height + yIvaReduzidoTable, 0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);
            //row4
            graphics.DrawLine(xColunaTabelaIvaEsquerdaDe, yFinalYIVA - tableIVA.Height + yIvaIntermedioTable, xColunaTabelaIvaFimDe,
                    yFinalYIVA - tableIVA.Height + yIvaIntermedioTable, 0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            //linhas das coluna
            graphics.DrawLine(xColunaTabelaIvaMeioDe, (yFinalYIVA - tableIVA.Height),
                xColunaTabelaIvaMeioDe, yFinalYIVA, 0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            // The second vertical separator, between incidence and amount, spans the full table
            // height like the first.
            graphics.DrawLine(xColunaTabelaIvaDireitaDe, (yFinalYIVA - tableIVA.Height),
                xColunaTabelaIvaDireitaDe, yFinalYIVA, 0.5f, dbAutoTrack.PDFWriter.LineStyle.Solid, dbAutoTrack.PDFWriter.Graphics.PDFColor.Black);

            // The table is returned after drawing. Its Height is what ImprimirTotaiscomIVAComMBA5
            // can use as tbIVA so that box matches this one.
            return tableIVA;
        }
    }
}
