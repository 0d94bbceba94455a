/*
 * Draws the boxed A5 footer blocks of a PDF page with the dbAutoTrack writer: the totals box, in a
 * tall version with net, discount and IVA rows or in a single "Total do Documento" row, and for
 * intermediate pages a footer ending in a "Continua na próxima página" box. Each drawing method
 * right-aligns its table at x = 50 + LarguraFooterA5 - width and stacks it upward. It finds its
 * bottom edge by subtracting the heights of the tables already placed below it, plus 2.5-unit
 * gaps, from TopoFooterA5 + AlturaFooterA5. AdicionarFooterPaginasIntermediasA5 fixes the order:
 * pagination and signature line, optional stamp, observations, then payment means and amount in
 * words for some document types, and last the continuation box, plain or sized to the MB data
 * table.
 */
using ESPORT.DataModel;
using dbAutoTrack.PDFWriter.Graphics;
using dbAutoTrack.PDFWriter;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using TXTextControl.DocumentServer;
using System.Data.Entity;
using ESPORT.Enums;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// Builds a six-column totals table and draws it above the pagination, observations and,
        /// when present, payment-means tables. It has net, discount and IVA rows, each rounded up
        /// to whole line heights, and a final document-total row that takes up the rest of tbIVA's
        /// height. Both tables therefore end up the same height. It also draws the divider and
        /// row-separator lines, which the table border does not supply. It returns the table it
        /// drew.
        /// </summary>
        private static Table ImprimirTotaiscomIVASemMBA5(PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos, decimal ValorIVA, decimal TotalDocumento, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, Table tbIVA)
        {
            // The PDFFont objects are built from these System.Drawing fonts, which are disposed
            // straight after; only the PDFFont values are given to rows and cells.
            System.Drawing.Font fBold = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font f = new System.Drawing.Font("Gill Sans MT", 8);
            System.Drawing.Font fBoldlinha = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font fBoldlinhaESigned = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);

            PDFFont B = new PDFFont(fBold, true);
            PDFFont LP = new PDFFont(f, true);
            PDFFont fBL = new PDFFont(fBoldlinha, true);
            PDFFont fESBL = new PDFFont(fBoldlinhaESigned, true);

            fBold.Dispose();
            f.Dispose();
            fBoldlinha.Dispose();
            fBoldlinhaESigned.Dispose();

            // Column widths 4 + 141 + 4 + 4 + 105 + 4 give a 262-wide table: a shaded label band
            // (columns 0 to 2) and an unshaded value band (columns 3 to 5), with 4-unit margin
            // columns around each text column.
            Table tb = new Table();
            tb.CellPadding = 0;

            tb.Columns.Add(4);
            tb.Columns.Add(Convert.ToSingle(141));
            tb.Columns.Add(4);
            tb.Columns.Add(4);
            tb.Columns.Add(Convert.ToSingle(105));
            tb.Columns.Add(4);
            tb.ContentAlign = ContentAlignment.MiddleLeft;

            // Right edge of the footer area, where the horizontal separator lines end.
            float LarguraTabela = 50 + FooterPagina.LarguraFooterA5;

            // Rows are created against tb but only added later, one at a time, so that each row's
            // rendered height can be measured on its own.
            Row r11 = new Row(tb);
            r11.Height = (float)FooterPagina.AlturaLinhaA5;
            r11.Font = LP;

            Cell rc11 = r11.Cells.Add("");
            rc11.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc12 = r11.Cells.Add("Ilíquido");
            rc12.TextAlign = TextAlignment.Right;
            rc12.Font = B;
            rc12.FontSize = Convert.ToSingle(8);
            rc12.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc13 = r11.Cells.Add("");
            rc13.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc14 = r11.Cells.Add("");

            // Amounts are shown with two decimals and a euro sign, e.g. 1234.5 becomes "1234.50€",
            // with the decimal separator of the current culture.
            Cell rc15 = r11.Cells.Add(ValorParcelas.ToString("0.00") + "€");
            rc15.TextAlign = TextAlignment.Right;
            rc15.Font = LP;
            rc15.FontSize = Convert.ToSingle(8);

            Cell rc16 = r11.Cells.Add("");

            Row r12 = new Row(tb);
            r12.Height = (float)FooterPagina.AlturaLinhaA5;
            r12.Font = LP;

            Cell rc21 = r12.Cells.Add("");
            rc21.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc22 = r12.Cells.Add("Total dos descontos");
            rc22.TextAlign = TextAlignment.Right;
            rc22.Font = B;
            rc22.FontSize = Convert.ToSingle(8);
            rc22.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc23 = r12.Cells.Add("");
            rc23.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc24 = r12.Cells.Add("");

            Cell rc25 = r12.Cells.Add(ValorDescontos.ToString("0.00") + "€");
            rc25.TextAlign = TextAlignment.Right;
            rc25.Font = LP;
            rc25.FontSize = Convert.ToSingle(8);

            Cell rc26 = r12.Cells.Add("");

            Row r13 = new Row(tb);
            r13.Height = (float)FooterPagina.AlturaLinhaA5;
            r13.Font = LP;

            Cell rc31 = r13.Cells.Add("");
            rc31.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc32 = r13.Cells.Add("Total do IVA");
            rc32.TextAlign = TextAlignment.Right;
            rc32.Font = B;
            rc32.FontSize = Convert.ToSingle(8);
            rc32.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc33 = r13.Cells.Add("");
            rc33.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc34 = r13.Cells.Add("");

            Cell rc35 = r13.Cells.Add(ValorIVA.ToString("0.00") + "€");
            rc35.TextAlign = TextAlignment.Right;
            rc35.Font = LP;
            rc35.FontSize = Convert.ToSingle(8);

            Cell rc36 = r13.Cells.Add("");

            // The table width depends only on its columns, so it is known before any row is added.
            // LarguraLinhas is the table's left x, and ColorX is that x plus the label band width
            // (4 + 141 + 4), where the vertical divider goes.
            float LarguraLinhas = 50 + FooterPagina.LarguraFooterA5 - tb.Width;
            float ColorX = LarguraLinhas + tb.Columns[0].Width + tb.Columns[1].Width + tb.Columns[2].Width;
            float tbHeight = tb.Height;

            // Each row is added once to measure how much it grows the table, removed, resized to a
            // whole number of line heights, and added back. Example: with AlturaLinhaA5 = 10, a
            // row that adds 13 gives ceil(1.3) = 2, so its height becomes 20.
            tb.Rows.Add(r11);
            float Height1 = tb.Height - tbHeight;
            tb.Rows.Remove(r11);
            int res1 = Convert.ToInt32(Math.Ceiling(Convert.ToSingle(Height1 / FooterPagina.AlturaLinhaA5)));
            r11.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(res1);
            tb.Rows.Add(r11);
            // Height12, Height13 and Height14 hold the cumulative table height after the first,
            // second and third rows; they are the offsets of the separator lines drawn under each
            // row.
            float Height12 = tb.Height;

            tbHeight = tb.Height;
            tb.Rows.Add(r12);
            float Height2 = tb.Height - tbHeight;
            tb.Rows.Remove(r12);
            int res2 = Convert.ToInt32(Math.Ceiling(Convert.ToSingle(Height2 / FooterPagina.AlturaLinhaA5)));
            r12.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(res2);
            tb.Rows.Add(r12);
            float Height13 = tb.Height;

            tbHeight = tb.Height;
            tb.Rows.Add(r13);
            float Height3 = tb.Height - tbHeight;
            tb.Rows.Remove(r13);
            int res3 = Convert.ToInt32(Math.Ceiling(Convert.ToSingle(Height3 / FooterPagina.AlturaLinhaA5)));
            r13.Height = FooterPagina.AlturaLinhaA5 * Convert.ToSingle(res3);
            tb.Rows.Add(r13);
            float Height14 = tb.Height;

            // The document-total row fills whatever height is left so that tb matches tbIVA. This
            // needs tbIVA to be taller than the three rows above; otherwise the computed height is
            // zero or negative.
            Row r14 = new Row(tb);

            r14.Height = tbIVA.Height - tb.Height;
            r14.ContentAlign = ContentAlignment.MiddleCenter;
            r14.Font = fBL;
            r14.FontSize = Convert.ToSingle(8);

            Cell rc41 = r14.Cells.Add("");
            rc41.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc42 = r14.Cells.Add("Total do Documento");
            rc42.TextAlign = TextAlignment.Right;
            rc42.BackColor = FooterPagina.CorFundoCabecalhos;
            rc42.FontSize = Convert.ToSingle(8);

            Cell rc43 = r14.Cells.Add("");
            rc43.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc44 = r14.Cells.Add("");

            Cell rc45 = r14.Cells.Add(TotalDocumento.ToString("0.00") + "€");
            rc45.TextAlign = TextAlignment.Right;
            rc45.FontSize = Convert.ToSingle(8);

            Cell rc46 = r14.Cells.Add("");

            tb.Rows.Add(r14);
            // The border is set only after all four rows are in place.
            tb.Border = FooterPagina.Bordocabecalhos;

            // Bottom edge of this table: start from the footer's bottom (TopoFooterA5 +
            // AlturaFooterA5) and subtract pagination, observations and, if it has height, payment
            // means, each followed by a 2.5 gap. A further 2.5 is then taken off. Example: bottom
            // 500, pagination 20, observations 30, no payment means gives 500 - 55 - 2.5 = 442.5.
            float topFooter;
            if (tbMeios.Height > 0)
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5) + tbMeios.Height + Convert.ToSingle(2.5));
            }
            else
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));
            }
            topFooter = topFooter - Convert.ToSingle(2.5);

            // The table is drawn from topFooter - tb.Height down to topFooter. The vertical line
            // runs its full height at ColorX, and the three horizontal lines span from its left
            // edge to the footer's right edge at the cumulative row heights.
            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 - tb.Width, topFooter - tb.Height, tb.Height, tb);
            graphics.DrawLine(ColorX, topFooter - tb.Height, ColorX, topFooter, 0.5f, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(LarguraLinhas, topFooter - tb.Height + Height12, LarguraTabela, topFooter - tb.Height + Height12, 0.5f, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(LarguraLinhas, topFooter - tb.Height + Height13, LarguraTabela, topFooter - tb.Height + Height13, 0.5f, LineStyle.Solid, PDFColor.Black);
            graphics.DrawLine(LarguraLinhas, topFooter - tb.Height + Height14, LarguraTabela, topFooter - tb.Height + Height14, 0.5f, LineStyle.Solid, PDFColor.Black);

            return tb;
        }

        /// <summary>
        /// Draws a single-row totals box showing only TotalDocumento, two line heights tall and as
        /// wide as the footer area. It uses the same stacking rule as the other blocks and draws a
        /// vertical line between the label band and the value band. It returns the table.
        /// </summary>
        private static Table ImprimirTotaisSemIVASemMBA5(PDFGraphics graphics, decimal ValorParcelas, decimal ValorDescontos, decimal ValorIVA, decimal TotalDocumento, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios)
        {
            System.Drawing.Font fBold = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font f = new System.Drawing.Font("Gill Sans MT", 8);
            System.Drawing.Font fBoldlinha = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font fBoldlinhaESigned = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);

            PDFFont B = new PDFFont(fBold, true);
            PDFFont LP = new PDFFont(f, true);
            PDFFont fBL = new PDFFont(fBoldlinha, true);
            PDFFont fESBL = new PDFFont(fBoldlinhaESigned, true);

            fBold.Dispose();
            f.Dispose();
            fBoldlinha.Dispose();
            fBoldlinhaESigned.Dispose();

            Table tb = new Table();
            tb.CellPadding = 0;

            tb.Columns.Add(4);
            // The widths 4 + (LarguraFooterA5 - 121) + 4 + 4 + 105 + 4 add up to exactly
            // LarguraFooterA5, so the table spans the whole footer area and its left x is 50.
            tb.Columns.Add(Convert.ToSingle(FooterPagina.LarguraFooterA5 - 121));
            tb.Columns.Add(4);
            tb.Columns.Add(4);
            tb.Columns.Add(Convert.ToSingle(105));
            tb.Columns.Add(4);
            tb.ContentAlign = ContentAlignment.MiddleLeft;

            Row r15 = new Row(tb);
            // The fixed height of two line heights keeps this box aligned with the line grid
            // without the measuring pass used for the multi-row variant.
            r15.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5 * 2);
            r15.ContentAlign = ContentAlignment.MiddleRight;
            r15.Font = fBL;
            r15.FontSize = Convert.ToSingle(8);

            Cell rc41 = r15.Cells.Add("");
            rc41.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc42 = r15.Cells.Add("Total do Documento");
            rc42.TextAlign = TextAlignment.Right;
            rc42.BackColor = FooterPagina.CorFundoCabecalhos;
            rc42.FontSize = Convert.ToSingle(8);

            Cell rc43 = r15.Cells.Add("");
            rc43.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc44 = r15.Cells.Add("");

            Cell rc45 = r15.Cells.Add(TotalDocumento.ToString("0.00") + "€");
            rc45.TextAlign = TextAlignment.Right;
            rc45.FontSize = Convert.ToSingle(8);

            Cell rc46 = r15.Cells.Add("");

            // The x of the divider is the table's left edge plus the label band (4 + label column
            // + 4). It is computed from column widths alone, so the order relative to adding the
            // row does not matter.
            float LarguraLiquido = 50 + FooterPagina.LarguraFooterA5 - tb.Width + tb.Columns[0].Width + tb.Columns[1].Width + tb.Columns[2].Width;

            tb.Rows.Add(r15);
            tb.Border = FooterPagina.Bordocabecalhos;

            float topFooter;

            // Same bottom-edge rule as the other footer blocks: a payment-means table with zero
            // height adds neither its height nor its gap.
            if (tbMeios.Height > 0)
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5) + tbMeios.Height + Convert.ToSingle(2.5));
            }
            else
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));
            }
            topFooter = topFooter - Convert.ToSingle(2.5);

            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 - tb.Width, topFooter - tb.Height, tb.Height, tb);
            graphics.DrawLine(LarguraLiquido, topFooter - tb.Height, LarguraLiquido, topFooter, 0.5f, LineStyle.Solid, PDFColor.Black);

            return tb;
        }

        /// <summary>
        /// Prepares the footer texts from the master document and then draws the intermediate-page
        /// blocks bottom-up. Each call receives the tables drawn before it, because its vertical
        /// position depends on their heights. The data model is opened only to resolve
        /// payment-means descriptions and is disposed at the end.
        /// </summary>
        private void AdicionarFooterPaginasIntermediasA5(PDFGraphics graphics, int pageno, int pagecount, decimal ValorTransporte, bool TabelaIVA, bool AssinaturaCarimbo, bool MeiosPagamento, MasterDocumento MasterDoc, string AppCertNumber, bool ImprimeDadosMB, string MBLogoPath)
        {
            using (ESDataModel DataModel = EFLoader.LoadInstance())
            {
                // This writes the normalised text back into MasterDoc.Master.cma_obs, so callers
                // see CRLF and "<br />" already turned into Environment.NewLine.
                if (!string.IsNullOrWhiteSpace(MasterDoc.Master.cma_obs))
                {
                    MasterDoc.Master.cma_obs = MasterDoc.Master.cma_obs.Replace("\r\n", Environment.NewLine).Replace("<br />", Environment.NewLine);
                }

                string Observacoes = MasterDoc.Master.cma_obs;

                // The cancellation reason goes on its own line after the observations. If cma_obs
                // is null, C# concatenation treats it as empty, so the text starts with a newline.
                if (MasterDoc.Master.cma_motivo != null && !string.IsNullOrWhiteSpace(MasterDoc.Master.cma_motivo))
                {
                    Observacoes = Observacoes + Environment.NewLine + "Motivo da anulação: " + MasterDoc.Master.cma_motivo;
                }

                // Takes the characters at indexes 0, 10, 20 and 30 of cma_cripta and appends the
                // certification text. This needs cma_cripta to be at least 31 characters long, or
                // the indexer throws.
                string SignedString = MasterDoc.Master.cma_cripta[0].ToString() +
                                      MasterDoc.Master.cma_cripta[10].ToString() +
                                      MasterDoc.Master.cma_cripta[20].ToString() +
                                      MasterDoc.Master.cma_cripta[30].ToString() +
                                      " - Processado por programa certificado nº " + AppCertNumber +
                                      " - e@Sport";

                string DescricaoMeiosPagamento = "";

                // Each payment line is resolved to its spomeiospagamento row by mp_id and joined
                // with ", ". Every mpag_mpid is expected to have a matching row, since
                // mp_descricao is read from the lookup result directly.
                foreach (spodocumentos_mpag Meio in MasterDoc.Master.spodocumentos_mpag)
                {
                    spomeiospagamento MpTipo = DataModel.spomeiospagamento.FirstOrDefault(p => p.mp_id == Meio.mpag_mpid);
                    DescricaoMeiosPagamento += MpTipo.mp_descricao + ", ";
                }

                if (!string.IsNullOrWhiteSpace(DescricaoMeiosPagamento))
                {
                    // Drops the trailing ", " left by the loop, e.g. "Numerário, MB, " becomes
                    // "Numerário, MB".
                    DescricaoMeiosPagamento = DescricaoMeiosPagamento.Substring(0, DescricaoMeiosPagamento.Length - 2);
                }

                //Caso o texto dos meios de pagamentos seja vazio então vai buscar o campo MasterDoc.DescricaoMPagamento
                if (string.IsNullOrWhiteSpace(DescricaoMeiosPagamento))
                {
                    DescricaoMeiosPagamento = MasterDoc.DescricaoMPagamento;
                }

                string ValorPorExtenso = MasterDoc.ValorExtenso;

                Table tbAssinaturaPaginacao = ImprimirAssinaturaPaginacaoA5(graphics, pageno, pagecount, SignedString);

                Table tbAssinaturaCarimbo = new Table();
                if (AssinaturaCarimbo)
                {
                    tbAssinaturaCarimbo = ImprimirAssinaturaCarimboA5(graphics, tbAssinaturaPaginacao);
                }

                Table tbObs = ImprimirObservacoesA5(graphics, Observacoes, tbAssinaturaPaginacao, tbAssinaturaCarimbo);

                Table tbMeios = new Table();
                Table tbIVA = new Table();


                // cma_codtd must have at least two characters. Only codes starting with VD, ES, RE
                // or ER get the payment-means and amount-in-words tables; for others tbMeios stays
                // an empty Table and the later Height > 0 checks skip it.
                string SubstringCodTD = MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper();
                if (SubstringCodTD == "VD" || SubstringCodTD == "ES" || SubstringCodTD == "RE" || SubstringCodTD == "ER")
                {
                    tbMeios = ImprimirMeiosPagamentoA5(graphics, DescricaoMeiosPagamento, tbAssinaturaPaginacao, tbObs);
                    tbIVA = ImprimirValorExtensoA5(graphics, ValorPorExtenso, tbAssinaturaPaginacao, tbObs, tbMeios);
                }

                // Without MB data, or when it is not to be printed, the continuation box is drawn
                // on its own. Otherwise the MB table is drawn first and the continuation box is
                // given the same height.
                if (!ImprimeDadosMB || MasterDoc.DadosMB == null)
                {
                    ImprimirTransporteA5(graphics, ValorTransporte, TabelaIVA, tbAssinaturaPaginacao, tbObs, tbMeios);
                }
                else
                {
                    Table tbDadosMB = new Table();
                    tbDadosMB = ImprimirDadosMBA5(graphics, MasterDoc, MBLogoPath, tbAssinaturaPaginacao, tbObs, tbMeios);
                    ImprimirTransporteComMBA5(graphics, ValorTransporte, tbAssinaturaPaginacao, tbObs, tbMeios, tbDadosMB);
                }
            }
        }

        /// <summary>
        /// Draws the "Continua na próxima página" box across the full footer width. It is five line
        /// heights tall when ComIVA is true and four otherwise. It uses the same bottom-edge rule
        /// as the totals blocks and returns the table.
        /// </summary>
        private static Table ImprimirTransporteA5(PDFGraphics graphics, decimal ValorTransporte, bool ComIVA, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios)
        {
            System.Drawing.Font fBold = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font f = new System.Drawing.Font("Gill Sans MT", 8);
            System.Drawing.Font fBoldlinha = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font fBoldlinhaESigned = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);

            PDFFont B = new PDFFont(fBold, true);
            PDFFont LP = new PDFFont(f, true);
            PDFFont fBL = new PDFFont(fBoldlinha, true);
            PDFFont fESBL = new PDFFont(fBoldlinhaESigned, true);

            fBold.Dispose();
            f.Dispose();
            fBoldlinha.Dispose();
            fBoldlinhaESigned.Dispose();

            Table tb = new Table();
            tb.CellPadding = 0;

            tb.Columns.Add(4);
            // 4 + (LarguraFooterA5 - 8) + 4 equals LarguraFooterA5, so the box spans the footer
            // area exactly, starting at x = 50.
            tb.Columns.Add(Convert.ToSingle(FooterPagina.LarguraFooterA5 - 8));
            tb.Columns.Add(4);
            tb.ContentAlign = ContentAlignment.MiddleLeft;


            Row r11 = new Row(tb);
            // Example with AlturaLinhaA5 = 10: a height of 50 with IVA and 40 without.
            if (ComIVA)
            {
                r11.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5 * 5);
            }
            else
            {
                r11.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5 * 4);
            }
            r11.ContentAlign = ContentAlignment.MiddleCenter;
            r11.Font = fBL;
            r11.FontSize = Convert.ToSingle(8);

            Cell rc41 = r11.Cells.Add("");
            rc41.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc42 = r11.Cells.Add("Continua na próxima página");
            rc42.TextAlign = TextAlignment.Center;
            rc42.BackColor = FooterPagina.CorFundoCabecalhos;
            rc42.FontSize = Convert.ToSingle(8);

            Cell rc43 = r11.Cells.Add("");
            rc43.BackColor = FooterPagina.CorFundoCabecalhos;

            tb.Rows.Add(r11);
            tb.Border = FooterPagina.Bordocabecalhos;

            float topFooter;

            // Same stacking as the other blocks; this box is placed directly above the
            // payment-means table, or above the observations if there is none.
            if (tbMeios.Height > 0)
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5) + tbMeios.Height + Convert.ToSingle(2.5));
            }
            else
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));
            }
            topFooter = topFooter - Convert.ToSingle(2.5);

            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 - tb.Width, topFooter - tb.Height, tb.Height, tb);

            return tb;
        }

        /// <summary>
        /// Variant of the continuation box for pages that also print MB data. It is narrower, 370
        /// wide (4 + 362 + 4), right-aligned, and exactly as tall as tbDadosMB. Its vertical
        /// placement uses the same rule and ignores the MB table.
        /// </summary>
        private static Table ImprimirTransporteComMBA5(PDFGraphics graphics, decimal ValorTransporte, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios, Table tbDadosMB)
        {
            System.Drawing.Font fBold = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font f = new System.Drawing.Font("Gill Sans MT", 8);
            System.Drawing.Font fBoldlinha = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);
            System.Drawing.Font fBoldlinhaESigned = new System.Drawing.Font("Gill Sans MT", 8, FontStyle.Bold);

            PDFFont B = new PDFFont(fBold, true);
            PDFFont LP = new PDFFont(f, true);
            PDFFont fBL = new PDFFont(fBoldlinha, true);
            PDFFont fESBL = new PDFFont(fBoldlinhaESigned, true);

            fBold.Dispose();
            f.Dispose();
            fBoldlinha.Dispose();
            fBoldlinhaESigned.Dispose();

            Table tb = new Table();
            tb.CellPadding = 0;

            tb.Columns.Add(4);
            tb.Columns.Add(Convert.ToSingle(362));
            tb.Columns.Add(4);
            tb.ContentAlign = ContentAlignment.MiddleLeft;


            Row r11 = new Row(tb);
            // The height is copied from the MB table, so any change to that table's height changes
            // this box as well.
            r11.Height = tbDadosMB.Height;
            r11.ContentAlign = ContentAlignment.MiddleCenter;
            r11.Font = fBL;
            r11.FontSize = Convert.ToSingle(8);

            Cell rc41 = r11.Cells.Add("");
            rc41.BackColor = FooterPagina.CorFundoCabecalhos;

            Cell rc42 = r11.Cells.Add("Continua na próxima página");
            rc42.TextAlign = TextAlignment.Center;
            rc42.BackColor = FooterPagina.CorFundoCabecalhos;
            rc42.FontSize = Convert.ToSingle(8);

            Cell rc43 = r11.Cells.Add("");
            rc43.BackColor = FooterPagina.CorFundoCabecalhos;

            tb.Rows.Add(r11);
            tb.Border = FooterPagina.Bordocabecalhos;

            float topFooter;

            if (tbMeios.Height > 0)
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5) + tbMeios.Height + Convert.ToSingle(2.5));
            }
            else
            {
                topFooter = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));
            }
            topFooter = topFooter - Convert.ToSingle(2.5);

            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 - tb.Width, topFooter - tb.Height, tb.Height, tb);

            return tb;
        }
    }
}
