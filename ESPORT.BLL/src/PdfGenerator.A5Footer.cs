/*
 * Draws the footer block of an A5 PDF page for one document. The main method first prepares the
 * text and totals: observations with any annulment reason added, a signature line built from four
 * characters of cma_cripta, the payment-method list and the goods and discount amounts adjusted by
 * document type. It then calls drawing helpers in a fixed order. Each helper builds a Table, draws
 * it at a position measured up from the bottom of the footer using the heights of tables already
 * drawn, and returns it so the next helper can stack above or beside it. The helpers in this file
 * share only the FooterPagina layout constants.
 */
using System;
using System.Drawing;
using System.Linq;
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// Draws the whole A5 footer for a page. It writes the normalised line breaks back into
        /// MasterDoc.Master.cma_obs, so the caller's entity is changed. Pagination is drawn first,
        /// then the optional stamp box, observations, payment methods with the amount in words, the
        /// VAT table and totals, and last the goods message. Later steps need the Table objects
        /// returned by earlier steps to place themselves, so this order cannot be changed freely.
        /// </summary>
        private void AdicionarFooterPaginasA5(PDFGraphics graphics, int pageno, int pagecount, bool TabelaIVA, bool AssinaturaCarimbo, bool MeiosPagamento, MasterDocumento MasterDoc, string AppCertNumber, bool ImprimeDadosMB, string MBLogoPath)
        {
            // The context is opened once and serves the spoiva load and the per-line
            // payment-method lookups. It is disposed when the footer is done.
            using (var ctx = EFLoader.LoadInstance())
            {
                if (!string.IsNullOrWhiteSpace(MasterDoc.Master.cma_obs))
                {
                    // Converts both CRLF pairs and HTML "<br />" tags to the platform newline, so
                    // the observations cell breaks lines the same way whatever the source format.
                    MasterDoc.Master.cma_obs = MasterDoc.Master.cma_obs.Replace("\r\n", Environment.NewLine)
                        .Replace("<br />", Environment.NewLine);
                }

                // If cma_obs is null, tempObs starts as null, and adding the reason below gives
                // text that begins with a newline.
                string tempObs = MasterDoc.Master.cma_obs;

                if (MasterDoc.Master.cma_motivo != null &&
                    !string.IsNullOrWhiteSpace(MasterDoc.Master.cma_motivo))
                {
                    tempObs += Environment.NewLine + "Motivo da anulação: " + MasterDoc.Master.cma_motivo;
                }

                // Takes the characters at indexes 0, 10, 20 and 30 of cma_cripta, so that field
                // must be at least 31 characters long, or Substring throws
                // ArgumentOutOfRangeException. The certificate number follows them in the printed
                // line.
                String strAssinatura = MasterDoc.Master.cma_cripta.Substring(0, 1) +
                                        MasterDoc.Master.cma_cripta.Substring(10, 1) +
                                        MasterDoc.Master.cma_cripta.Substring(20, 1) +
                                        MasterDoc.Master.cma_cripta.Substring(30, 1) +
                                        " - Processado por programa certificado nº " + AppCertNumber +
                                        " - e@Sport";

                // Local copies of the per-bucket taxable bases (Inc) and tax values (Val) from
                // MasterDoc. They are only passed through to the VAT table helper of whichever
                // branch runs.
                decimal IncIVA0;
                decimal ValIVA0;
                decimal IncIVA6;
                decimal ValIVA6;
                decimal IncIVA13;
                decimal ValIVA13;
                decimal IncIVA23;
                decimal ValIVA23;

                IncIVA0 = MasterDoc.IncIVA0;
                ValIVA0 = MasterDoc.ValIVA0;
                IncIVA6 = MasterDoc.IncIVA6;
                ValIVA6 = MasterDoc.ValIVA6;
                IncIVA13 = MasterDoc.IncIVA13;
                ValIVA13 = MasterDoc.ValIVA13;
                IncIVA23 = MasterDoc.IncIVA23;
                ValIVA23 = MasterDoc.ValIVA23;

                // Loads the whole spoiva table into memory once and hands it to the VAT table
                // helper.
                var lstIVA = ctx.spoiva.ToList();

                // Goods total: each detail line's quantity × unit price, rounded to 2 places away
                // from zero, plus its fine, with nulls read as 0. For example, quantity 3 × unit
                // price 0.335 = 1.005, which rounds to 1.01, and with no fine that line adds 1.01.
                decimal DecMerc =
                    MasterDoc.Master.spodocumentos_detalhe.Sum(D => Math.Round((D.cde_quant ?? 0) * (D.cde_punit ?? 0), 2,
                                             MidpointRounding.AwayFromZero) + (D.cde_valormulta ?? 0));
                decimal DecDesc = MasterDoc.Master.cma_desconto??0;
                // For ES, ER and NC prefixes, a negative discount is folded into the goods total.
                // For every other type, a positive discount is folded in. In both cases the
                // printed discount then becomes 0. For example, an FA with goods 100 and discount
                // 5 prints goods 105 and discount 0. cma_codtd must have at least 2 characters, or
                // Substring throws.
                if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ES" ||
                    MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ER" ||
                    MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "NC")
                {
                    if (DecDesc < 0)
                    {
                        DecMerc += DecDesc;
                        DecDesc = 0;
                    }
                }
                else
                {
                    if (DecDesc > 0)
                    {
                        DecMerc += DecDesc;
                        DecDesc = 0;
                    }
                }

                // Total VAT is the sum of the five stored VAT fields, with nulls read as 0. It
                // does not come from the Inc/Val buckets above.
                decimal DecValIVA = (MasterDoc.Master.cma_ivaisento ?? 0) +
                                    (MasterDoc.Master.cma_ivareduzido ?? 0) +
                                    (MasterDoc.Master.cma_ivaintermedio ?? 0) +
                                    (MasterDoc.Master.cma_ivanormal ?? 0) +
                                    (MasterDoc.Master.cma_ivaoutros ?? 0);
                decimal DecTotal = MasterDoc.Master.cma_total ?? 0;
                string DescMP = "";

                // Runs one database query per payment line. If no spomeiospagamento row matches
                // mpag_mpid, MP is null and the next line throws NullReferenceException.
                foreach (var Meio in MasterDoc.Master.spodocumentos_mpag)
                {
                    spomeiospagamento MP = ctx.spomeiospagamento.FirstOrDefault(p => p.mp_id == Meio.mpag_mpid);
                    DescMP += MP.mp_descricao + ", ";
                }

                // Removes the trailing ", " left by the loop, so "A, B, " becomes "A, B".
                if (!string.IsNullOrWhiteSpace(DescMP)) DescMP = DescMP.Substring(0, DescMP.Length - 2);
                // Only when there are no payment lines does DescMP stay empty, and then the text
                // falls back to MasterDoc.DescricaoMPagamento.
                if (string.IsNullOrWhiteSpace(DescMP)) DescMP = MasterDoc.DescricaoMPagamento;

                string strExtenso = MasterDoc.ValorExtenso;

                // Pagination is the lowest element, and every later table uses its height as the
                // base offset.
                Table tbAssinaturaPaginacao = ImprimirAssinaturaPaginacaoA5(graphics, pageno, pagecount, strAssinatura);

                // Starts as an empty Table so ImprimirObservacoesA5 always gets a table whose
                // Width it can subtract, even when no stamp box is drawn.
                Table tbAssinaturaCarimbo = new Table();
                if (AssinaturaCarimbo)
                {
                    tbAssinaturaCarimbo = ImprimirAssinaturaCarimboA5(graphics, tbAssinaturaPaginacao);
                }

                Table tbObservacoes = ImprimirObservacoesA5(graphics, tempObs, tbAssinaturaPaginacao, tbAssinaturaCarimbo);

                Table tbMeiosPagamento = new Table();
                Table tbMeiosPagamentoEExtenso = new Table();
                // Two-letter uppercased prefix of the document type code. It chooses which
                // sections and which totals layout are printed.
                string DiarioDocumento = MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper();

                // Only VD, ES, RE and ER print payment methods and the amount in words. For other
                // types, tbMeiosPagamento stays an empty Table, and that empty Table is still
                // passed to the later helpers.
                switch (DiarioDocumento)
                {
                    case "VD":
                    case "ES":
                    case "RE":
                    case "ER":
                        tbMeiosPagamento = ImprimirMeiosPagamentoA5(graphics, DescMP, tbAssinaturaPaginacao, tbObservacoes);
                        ImprimirValorExtensoA5(graphics, strExtenso, tbAssinaturaPaginacao, tbObservacoes,
                            tbMeiosPagamento);
                        break;
                }

                // The layout without MB data is used when MB printing is off or the document has
                // no MB data.
                if (!ImprimeDadosMB || MasterDoc.DadosMB == null)
                {
                    Table tbIVA = new Table();

                    if (TabelaIVA)
                    {
                        // Region code defaults to "PT" unless the first VAT row has a non-blank
                        // diva_codregiao.
                        string strCodigoRegiaoIVA = "PT";
                        var dt = MasterDoc.Master.spodocumentos_iva.FirstOrDefault();
                        if (dt != null && !string.IsNullOrWhiteSpace(dt.diva_codregiao))
                        {
                            strCodigoRegiaoIVA = dt.diva_codregiao;
                        }

                        tbIVA = ImprimirTabelaIVASemMBA5(graphics, strCodigoRegiaoIVA, IncIVA0, ValIVA0, IncIVA6,
                            ValIVA6,
                            IncIVA13, ValIVA13, IncIVA23, ValIVA23, tbAssinaturaPaginacao, tbObservacoes,
                            tbMeiosPagamento, lstIVA);
                    }

                    // VD, ES, FA, NC and ND print totals next to the VAT table. Other types print
                    // totals without it.
                    bool isVendaOrRefundOrFatOrND =
                        DiarioDocumento == "VD" || DiarioDocumento == "ES" || DiarioDocumento == "FA" ||
                        DiarioDocumento == "NC" || DiarioDocumento == "ND";
                    if (isVendaOrRefundOrFatOrND)
                    {
                        ImprimirTotaiscomIVASemMBA5(graphics, DecMerc, DecDesc, DecValIVA, DecTotal,
                            tbAssinaturaPaginacao, tbObservacoes, tbMeiosPagamento,
                            tbIVA);
                    }
                    else if (MasterDoc.Master.cma_codtd != "QRC")
                    {
                        ImprimirTotaisSemIVASemMBA5(graphics, DecMerc, DecDesc, DecValIVA, DecTotal,
                            tbAssinaturaPaginacao, tbObservacoes,
                            tbMeiosPagamento);
                    }
                }
                else
                {
                    // The MB block is drawn before the VAT table, and tbMB is passed on so the VAT
                    // table and the no-VAT totals can place themselves relative to it. This branch
                    // has no QRC exclusion.
                    Table tbMB = new Table();
                    tbMB = ImprimirDadosMBA5(graphics, MasterDoc, MBLogoPath, tbAssinaturaPaginacao, tbObservacoes,
                        tbMeiosPagamento);

                    Table tbIVA = new Table();
                    if (TabelaIVA)
                    {
                        string strCodigoRegiaoIVA = "PT";
                        var dt = MasterDoc.Master.spodocumentos_iva.FirstOrDefault();
                        if (dt != null && !string.IsNullOrWhiteSpace(dt.diva_codregiao))
                        {
                            strCodigoRegiaoIVA = dt.diva_codregiao;
                        }

                        tbIVA = ImprimirTabelaIVAcomMBA5(graphics, strCodigoRegiaoIVA, IncIVA0, ValIVA0, IncIVA6,
                            ValIVA6,
                            IncIVA13, ValIVA13, IncIVA23, ValIVA23, tbAssinaturaPaginacao, tbObservacoes,
                            tbMeiosPagamento, tbMB, lstIVA);
                    }

                    bool isVendaOrRefundOrFatOrND =
                        DiarioDocumento == "VD" || DiarioDocumento == "ES" || DiarioDocumento == "FA" ||
                        DiarioDocumento == "NC" || DiarioDocumento == "ND";
                    if (isVendaOrRefundOrFatOrND)
                    {
                        ImprimirTotaiscomIVAComMBA5(graphics, DecMerc, DecDesc, DecValIVA, DecTotal,
                            tbAssinaturaPaginacao,
                            tbObservacoes,
                            tbMeiosPagamento,
                            tbIVA);
                    }
                    else
                    {
                        ImprimirTotaisSemIVAComMBA5(graphics, DecMerc, DecDesc, DecValIVA, DecTotal,
                            tbAssinaturaPaginacao,
                            tbObservacoes,
                            tbMeiosPagamento,
                            tbMB);
                    }
                }

                // The goods-availability message is printed only for VD and FA. It is drawn at the
                // footer's top edge, not stacked on the other tables.
                if (DiarioDocumento == "VD" || DiarioDocumento == "FA")
                {
                    ImprimirMensagemBensA5(graphics);
                }
            }
        }

        /// <summary>
        /// Draws a single 530-wide row at x = 50 and y = TopoFooterA5. The same x origin and width
        /// are used by the pagination row.
        /// </summary>
        private static Table ImprimirMensagemBensA5(PDFGraphics graphics)
        {
            // The System.Drawing font has to exist while the PDFFont is built from it. It is
            // disposed only after that. Every helper below follows the same order.
            Font tmpFont = new Font("Gill Sans MT", 6);
            PDFFont pdfFont = new PDFFont(tmpFont, true);
            tmpFont.Dispose();

            Table tbMensagemBens = new Table();
            tbMensagemBens.CellPadding = 0;
            tbMensagemBens.Columns.Add(Convert.ToSingle(530));

            Row tmpRow = new Row(tbMensagemBens);
            tmpRow.Height = FooterPagina.AlturaLinhaA5;
            tmpRow.KeepTogether = true;

            Cell cMensagemBens =
                tmpRow.Cells.Add(
                    "Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma");
            cMensagemBens.TextAlign = TextAlignment.Left;
            cMensagemBens.Font = pdfFont;

            tbMensagemBens.Rows.Add(tmpRow);

            graphics.DrawTable(50, FooterPagina.TopoFooterA5, tbMensagemBens.Height, tbMensagemBens);

            return tbMensagemBens;
        }

        /// <summary>
        /// Draws the signature text on the left and "Página n de m" on the right. The two columns,
        /// 440 + 90, add up to the same 530 width as the goods message.
        /// </summary>
        private static Table ImprimirAssinaturaPaginacaoA5(PDFGraphics graphics, int pageno, int pagecount,
            string strAssinatura)
        {
            string strPaginacao = "Página " + pageno.ToString() + " de " + pagecount.ToString();

            Font tmpFont = new Font("Gill Sans MT", 6);
            PDFFont pdfFont = new PDFFont(tmpFont, true);
            tmpFont.Dispose();

            Table tbAssinaturaPaginacao = new Table();
            tbAssinaturaPaginacao.CellPadding = 0;
            tbAssinaturaPaginacao.Columns.Add(Convert.ToSingle(440));
            tbAssinaturaPaginacao.Columns.Add(Convert.ToSingle(90));

            Row tmpRow = new Row(tbAssinaturaPaginacao);
            tmpRow.Height = FooterPagina.AlturaLinhaPaginacaoA5;
            tmpRow.KeepTogether = true;

            Cell cAssinatura = tmpRow.Cells.Add(strAssinatura);
            cAssinatura.TextAlign = TextAlignment.Left;
            cAssinatura.Font = pdfFont;

            Cell cPaginacao = tmpRow.Cells.Add(strPaginacao);
            cPaginacao.TextAlign = TextAlignment.Right;
            cPaginacao.Font = pdfFont;

            tbAssinaturaPaginacao.Rows.Add(tmpRow);

            // y = footer top + footer height − own height, so this row's bottom edge sits on the
            // footer's bottom edge. The tables drawn later subtract more to sit above it.
            graphics.DrawTable(50,
                FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - tbAssinaturaPaginacao.Height,
                tbAssinaturaPaginacao.Height, tbAssinaturaPaginacao);

            return tbAssinaturaPaginacao;
        }

        /// <summary>
        /// Draws a 105-wide box with a "Pela entidade" header and an empty row of
        /// AlturaAssinaturaCarimboA5 height, left blank for a signature or stamp.
        /// </summary>
        private static Table ImprimirAssinaturaCarimboA5(PDFGraphics graphics, Table tbAssinaturaPaginacao)
        {
            Font tmpFont = new Font("Gill Sans MT", 8, FontStyle.Bold);
            PDFFont pdfFont = new PDFFont(tmpFont, true);
            tmpFont.Dispose();

            Table tbAssinaturaCarimbo = new Table();
            tbAssinaturaCarimbo.CellPadding = 0;
            tbAssinaturaCarimbo.Columns.Add(Convert.ToSingle(105));
            tbAssinaturaCarimbo.Border = FooterPagina.BordocabecalhosA5;

            Row tmpRowCabecalho = new Row(tbAssinaturaCarimbo);
            tmpRowCabecalho.Height = FooterPagina.AlturaLinhaA5;
            tmpRowCabecalho.Font = pdfFont;
            tmpRowCabecalho.ContentAlign = ContentAlignment.MiddleLeft;

            Cell cCabecalho = tmpRowCabecalho.Cells.Add("Pela entidade");
            cCabecalho.TextAlign = TextAlignment.Center;
            cCabecalho.Font = pdfFont;
            cCabecalho.FontSize = 8f;
            cCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;

            Row tmpRowCarimbo = new Row(tbAssinaturaCarimbo);
            tmpRowCarimbo.Height = FooterPagina.AlturaAssinaturaCarimboA5;
            tmpRowCarimbo.Font = pdfFont;

            Cell cCarimbo = tmpRowCarimbo.Cells.Add("");
            cCabecalho.TextAlign = TextAlignment.Center;
            cCabecalho.Font = pdfFont;

            tbAssinaturaCarimbo.Rows.Add(tmpRowCabecalho);
            tbAssinaturaCarimbo.Rows.Add(tmpRowCarimbo);

            // x = 50 + LarguraFooterA5 − 105 right-aligns the box to the footer width. The y value
            // leaves a 2.5 gap above the pagination row.
            graphics.DrawTable(50 + FooterPagina.LarguraFooterA5 -
                               105,
                FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 -
                (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbAssinaturaCarimbo.Height),
                tbAssinaturaCarimbo.Height, tbAssinaturaCarimbo);

            return tbAssinaturaCarimbo;
        }

        /// <summary>
        /// Draws the observations box to the left of the stamp box, with the same 2.5 gap above
        /// pagination, so the bottoms of both boxes line up.
        /// </summary>
        private static Table ImprimirObservacoesA5(PDFGraphics graphics, string strObs, Table tbAssinaturaPaginacao,
            Table tbAssinaturaCarimbo)
        {
            Font tmpFont = new Font("Gill Sans MT", 6);
            PDFFont pdfFont = new PDFFont(tmpFont, true);
            tmpFont.Dispose();

            Font tmpFont2 = new Font("Gill Sans MT", 6, FontStyle.Bold);
            PDFFont pdfFont2 = new PDFFont(tmpFont2, true);
            tmpFont2.Dispose();

            Table tbObservacoes = new Table();
            tbObservacoes.Columns.Add(Convert.ToSingle(4));
            // Middle width = footer width − (stamp width + 8 + 5): the 8 covers the two 4-wide
            // padding columns and the 5 is the gap before the stamp box. If the footer were 530
            // wide with a 105 stamp, the middle column would be 412 and the table 420, and 420 + 5
            // + 105 = 530.
            tbObservacoes.Columns.Add(Convert.ToSingle(FooterPagina.LarguraFooterA5 -
                                                       (tbAssinaturaCarimbo.Width + 8 + 5)));
            tbObservacoes.Columns.Add(Convert.ToSingle(4));
            tbObservacoes.ContentAlign = ContentAlignment.MiddleLeft;

            Row tmpRowCabecalho = new Row(tbObservacoes);
            tmpRowCabecalho.Height = FooterPagina.AlturaLinhaA5;
            tmpRowCabecalho.Font = pdfFont2;
            tmpRowCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;

            tmpRowCabecalho.Cells.Add("");

            Cell cCabecalho = tmpRowCabecalho.Cells.Add("Observações");
            cCabecalho.TextAlign = TextAlignment.Left;
            cCabecalho.Font = pdfFont2;
            cCabecalho.FontSize = 8f;

            tmpRowCabecalho.Cells.Add("");

            Row tmpRowObservacoes = new Row(tbObservacoes);
            // The body row is fixed at two line heights. Wrap is on, so longer observations wrap
            // within that height.
            tmpRowObservacoes.Height = FooterPagina.AlturaLinhaA5 * 2;
            tmpRowObservacoes.Font = pdfFont;

            tmpRowObservacoes.Cells.Add("");

            Cell cObs = tmpRowObservacoes.Cells.Add(strObs);
            cObs.TextAlign = TextAlignment.Left;
            cObs.Font = pdfFont2;
            cObs.Wrap = true;

            tmpRowObservacoes.Cells.Add("");

            tbObservacoes.Rows.Add(tmpRowCabecalho);
            tbObservacoes.Rows.Add(tmpRowObservacoes);

            tbObservacoes.Border = FooterPagina.Bordocabecalhos;

            float DrawY = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height +
                Convert.ToSingle(2.5) + tbObservacoes.Height);

            graphics.DrawTable(50f, DrawY, tbObservacoes.Height, tbObservacoes);

            // A 0.5-wide line across the table separates the header row from the body.
            graphics.DrawLine(50f, DrawY + FooterPagina.AlturaLinhaA5, 50 + (float)tbObservacoes.Width,
                DrawY + FooterPagina.AlturaLinhaA5, 0.5f, LineStyle.Solid, PDFColor.Black);

            return tbObservacoes;
        }

        /// <summary>
        /// Draws the left half-width box above the observations. Its bottom is 4.5 above the
        /// observations' top.
        /// </summary>
        private static Table ImprimirMeiosPagamentoA5(PDFGraphics graphics, string strDescricaoMeios,
            Table tbAssinaturaPaginacao, Table tbObservacoes)
        {
            Font tmpFont = new Font("Gill Sans MT", 8, FontStyle.Bold);
            Font tmpFont2 = new Font("Gill Sans MT", 8);
            PDFFont pdfFont = new PDFFont(tmpFont, true);
            PDFFont pdfFont2 = new PDFFont(tmpFont2, true);
            tmpFont.Dispose();
            tmpFont2.Dispose();

            Table tbMeiosPagamento = new Table();
            tbMeiosPagamento.Columns.Add(4);
            // Middle column = half footer width − 10.5. With the two 4-wide padding columns the
            // table is half − 2.5 wide, so two such tables plus the 5 gap fill the footer exactly:
            // 2 × (W/2 − 2.5) + 5 = W.
            tbMeiosPagamento.Columns.Add(Convert.ToSingle(FooterPagina.LarguraFooterA5 / 2 - 10.5));
            tbMeiosPagamento.Columns.Add(4);

            Row tmpRowCabecalho = new Row(tbMeiosPagamento);
            tmpRowCabecalho.Height = FooterPagina.AlturaLinhaA5;
            tmpRowCabecalho.Font = pdfFont;
            tmpRowCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;
            tmpRowCabecalho.ContentAlign = ContentAlignment.MiddleLeft;

            tmpRowCabecalho.Cells.Add("");

            Cell cCabecalho = tmpRowCabecalho.Cells.Add("Meios de Pagamento");
            cCabecalho.TextAlign = TextAlignment.Left;
            cCabecalho.Font = pdfFont;
            cCabecalho.FontSize = 8f;
            cCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;

            tmpRowCabecalho.Cells.Add("");

            Row tmpRowMeios = new Row(tbMeiosPagamento);
            tmpRowMeios.Height = FooterPagina.AlturaLinhaA5 * 2;
            tmpRowMeios.Font = pdfFont2;
            tmpRowMeios.ContentAlign = ContentAlignment.MiddleLeft;

            tmpRowMeios.Cells.Add("");

            Cell cMeios = tmpRowMeios.Cells.Add(strDescricaoMeios);
            cMeios.TextAlign = TextAlignment.Left;
            cMeios.Font = pdfFont2;
            cMeios.FontSize = 8f;

            tmpRowMeios.Cells.Add("");

            tbMeiosPagamento.Rows.Add(tmpRowCabecalho);
            tbMeiosPagamento.Rows.Add(tmpRowMeios);

            tbMeiosPagamento.Border = FooterPagina.Bordocabecalhos;

            // Offset = pagination + 4.5 + observations + 2.5 + own height. The observations top is
            // at pagination + 2.5 + observations, which leaves the 4.5 gap.
            float DrawY = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height +
                Convert.ToSingle(4.5) + tbObservacoes.Height + Convert.ToSingle(2.5) + tbMeiosPagamento.Height);

            graphics.DrawTable(50f, DrawY, tbMeiosPagamento.Height, tbMeiosPagamento);

            graphics.DrawLine(50f, DrawY + FooterPagina.AlturaLinhaA5, 50 + (float)tbMeiosPagamento.Width,
                DrawY + FooterPagina.AlturaLinhaA5, 0.5f, LineStyle.Solid, PDFColor.Black);

            return tbMeiosPagamento;
        }

        /// <summary>
        /// Draws the amount in words at the same y as the payment-methods box, using the same width
        /// and y formula. Its x is shifted by that box's width plus the 5 gap, so the caller must
        /// draw payment methods first and pass their table in.
        /// </summary>
        private static Table ImprimirValorExtensoA5(PDFGraphics graphics, string strExtenso, Table tbAssinaturaPaginacao,
            Table tbObservacoes, Table tbMeiosPagamento)
        {
            Font tmpFont = new Font("Gill Sans MT", 8f);
            PDFFont pdfFont = new PDFFont(tmpFont, true);
            Font tmpFont2 = new Font("Gill Sans MT", 8f, FontStyle.Bold);
            PDFFont pdfFont2 = new PDFFont(tmpFont2, true);
            tmpFont2.Dispose();
            tmpFont.Dispose();

            Table tbExtenso = new Table();
            tbExtenso.Columns.Add(4);
            tbExtenso.Columns.Add(Convert.ToSingle(Convert.ToSingle(FooterPagina.LarguraFooterA5 / 2 - 10.5)));
            tbExtenso.Columns.Add(4);
            tbExtenso.ContentAlign = ContentAlignment.MiddleLeft;

            Row tmpRowCabecalho = new Row(tbExtenso);
            tmpRowCabecalho.Height = FooterPagina.AlturaLinhaA5;
            tmpRowCabecalho.Font = pdfFont;
            tmpRowCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;

            tmpRowCabecalho.Cells.Add("");

            Cell cCabecalho = tmpRowCabecalho.Cells.Add("Extenso");
            cCabecalho.TextAlign = TextAlignment.Left;
            cCabecalho.Font = pdfFont2;
            cCabecalho.FontSize = 8f;

            Row tmpRowExtenso = new Row(tbExtenso);
            tmpRowExtenso.Height = FooterPagina.AlturaLinhaA5 * 2;
            tmpRowExtenso.Font = pdfFont;

            tmpRowExtenso.Cells.Add("");

            Cell cExtenso = tmpRowExtenso.Cells.Add(strExtenso);
            cExtenso.TextAlign = TextAlignment.Left;
            cExtenso.Font = pdfFont;
            cExtenso.FontSize = 8f;

            tbExtenso.Border = FooterPagina.Bordocabecalhos;

            tbExtenso.Rows.Add(tmpRowCabecalho);
            tbExtenso.Rows.Add(tmpRowExtenso);

            float DrawY = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height +
                Convert.ToSingle(4.5) + tbObservacoes.Height + Convert.ToSingle(2.5) + tbExtenso.Height);

            // Left edge = 50 + payment-box width + 5, so the two boxes sit side by side with a 5
            // gap.
            graphics.DrawTable(50f + tbMeiosPagamento.Width + 5f, DrawY, tbExtenso.Height, tbExtenso);

            graphics.DrawLine(50f + tbMeiosPagamento.Width + 5f, DrawY + FooterPagina.AlturaLinhaA5,
                50f + tbMeiosPagamento.Width + 5f + tbExtenso.Width, DrawY + FooterPagina.AlturaLinhaA5, 0.5f,
                LineStyle.Solid, PDFColor.Black);

            return tbExtenso;
        }
    }
}
