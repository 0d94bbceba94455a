/*
 * Renders one receipt page (talão) for a MasterDocumento by stacking tables from the top of a
 * PDFGraphics page downwards. ImprimirTalao keeps a vertical cursor, TopoActual, passes it to each
 * Imprimir...Talao helper and then moves it down by the height of the table that helper returns
 * plus a small gap. Which blocks appear depends on the first two letters of the document code, on
 * whether there are observations and on the document status. The helpers share a three-column
 * layout and the header colour and border from CorpoPagina. Discount and total sit to the right of
 * the VAT table, and the total can be stretched so it ends level with that table.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Newtonsoft.Json;
using Shared.Utils.Utilities;
using Spire.Pdf;
using SpirePdfDocument = Spire.Pdf.PdfDocument;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using Extender;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        #region Pdfs Funções/Métodos
        /// <summary>
        /// Draws every block in a fixed order, each one starting at the cursor the previous block
        /// left behind. Moving a block changes the y position of everything after it. The "anulado"
        /// overlay only covers what was drawn before it, and the cut line goes after the signature.
        /// Any ticket PDFs produced for the document are appended to pdfTaloesCriados.
        /// </summary>
        private void ImprimirTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, string AppCertNumber, string ImgAnuladoPath, List<string> pdfTaloesCriados)
        {
            // One data context serves the VAT configuration, the payment-method lookups and the
            // ticket printing, and it is disposed when the page is finished.
            using (ESDataModel Dados = EFLoader.LoadInstance())
            {
                // The VAT configuration is loaded once and passed to the VAT table helper.
                var Configuracao = Dados.spoiva.ToList();
                // Vertical cursor in page units. Each block is drawn at this value, and the cursor
                // then moves down by the block's height plus a gap of 5 (8 after the discount when
                // a VAT table is present).
                float TopoActual = 0;

                // There are two text sizes: 10 pt for the header, title, customer data and total,
                // and 8 pt for the detail blocks. Each size has a bold variant for titles and a
                // regular one for values.
                Font FontTitulo1 = new Font("Gill Sans MT", 10.0f, FontStyle.Bold);
                Font FontDetalhes1 = new Font("Gill Sans MT", 10.0f, FontStyle.Regular);
                Font FontTitulo2 = new Font("Gill Sans MT", 8.0f, FontStyle.Bold);
                Font FontDetalhes2 = new Font("Gill Sans MT", 8.0f, FontStyle.Regular);

                PDFFont FontTitulo1PDF = new PDFFont(FontTitulo1, true);
                PDFFont FontDetalhes1PDF = new PDFFont(FontDetalhes1, true);
                PDFFont FontTitulo2PDF = new PDFFont(FontTitulo2, true);
                PDFFont FontDetalhes2PDF = new PDFFont(FontDetalhes2, true);

                // The GDI fonts are disposed once the PDF fonts have been built from them. Only
                // the PDFFont objects are used from here on.
                FontTitulo1.Dispose();
                FontTitulo2.Dispose();
                FontDetalhes1.Dispose();
                FontDetalhes2.Dispose();

                // A zero-width transparent border, so the header style draws no visible frame.
                Border BordoCabecalhoTopo = new Border(0, PDFColor.Transparent, LineStyle.Solid);
                TableStyle StyleCabHeader = new TableStyle(FontTitulo1PDF, 10.0f, BordoCabecalhoTopo);

                // The company header starts at the very top (cursor 0). Its height decides where
                // the document title begins.
                Table TbHeader = ImprimirDadosEmpresaTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo1PDF, FontDetalhes1PDF, StyleCabHeader);
                TopoActual += (TbHeader.Height + 5);

                Table TbTitDoc = ImprimirTituloDocTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo1PDF, FontDetalhes1PDF, StyleCabHeader);
                TopoActual += (TbTitDoc.Height + 5);

                // Remembers the top of the customer block. If the document is voided, the
                // "anulado" image is stretched from this point down to the end of the observations
                // and messages.
                float TopoLogo = TopoActual;

                Table TbDadosIndividuo = ImprimirDadosIndividuoTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo1PDF, FontDetalhes1PDF);
                TopoActual += (TbDadosIndividuo.Height + 5);

                // The line details use the smaller 8 pt fonts. The same fonts are used for every
                // block below this one.
                Table TbDadosDocumentos = ImprimirDetalhesTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF);
                TopoActual += (TbDadosDocumentos.Height + 5);


                // The document type is read from the first two characters of cma_codtd,
                // upper-cased, so the code must have at least two characters. This prefix decides
                // whether the VAT table, payment methods and goods message are printed.
                string ComecoDoc = MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper();
                // Starts as an empty table, so document types without VAT still pass a table to
                // the discount and total helpers, which read its width.
                Table TbIVA = new Table();
                if (ComecoDoc == "VD" || ComecoDoc == "ES" || ComecoDoc == "FA" || ComecoDoc == "NC" || ComecoDoc == "ND")
                {
                    // The VAT region defaults to "PT". It is replaced by the region of the
                    // document's first VAT record when that record exists and has a non-blank
                    // region.
                    string RegiaoIVA = "PT";
                    var spodocumentos_iva = MasterDoc.Master.spodocumentos_iva.FirstOrDefault();
                    if (spodocumentos_iva != null)
                        if (!string.IsNullOrWhiteSpace(spodocumentos_iva.diva_codregiao))
                            RegiaoIVA = spodocumentos_iva.diva_codregiao;

                    // The VAT table is drawn at the current cursor, and the cursor is not moved.
                    // The discount and total are then placed beside it instead of below it.
                    TbIVA = ImprimirTabelaIVATalao(Pagina, RegiaoIVA, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF, StyleCabHeader, Configuracao);
                }

                Table TbDesconto = new Table();
                // The discount is drawn at the same y as the VAT table, to its right.
                TbDesconto = ImprimirDescontoTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF, TbIVA);

                // The intended bottom of the total column is the bottom of the VAT table. When no
                // VAT table is passed, it is the bottom of the discount.
                float? TopoTotal = (TbIVA != null ? TopoActual + TbIVA.Height : TopoActual + TbDesconto.Height);
                if (TbIVA != null)
                    TopoActual += TbDesconto.Height + 8;
                else
                    TopoActual += TbDesconto.Height + 5;
                // If the VAT table ends above the point where the total would start anyway, there
                // is nothing to line up with. Null makes the total use its normal 8-high rows.
                // Example: discount at 200 with height 16 moves the cursor to 224. A VAT table of
                // height 60 gives 260, which is kept, so the total fills 224 to 260. A VAT height
                // of 20 gives 220, which becomes null.
                if (TopoTotal.Value < TopoActual) TopoTotal = null;
                Table TbTotal = ImprimirTotalTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, TopoTotal, FontTitulo2PDF, FontDetalhes2PDF, TbIVA);
                // A stretched total ends at the VAT table's bottom, so the cursor jumps to that
                // bottom plus 5. Otherwise it moves past the total's own height.
                if (TopoTotal == null)
                    TopoActual += (TbTotal.Height + 5);
                else
                    TopoActual = TopoTotal.Value + 5;

                // Payment methods are printed only for the VD, ES, RE and ER prefixes.
                if (ComecoDoc == "VD" || ComecoDoc == "ES" || ComecoDoc == "RE" || ComecoDoc == "ER")
                {
                    string DescricoesMP = "";
                    // Builds a comma-separated list by looking up each payment record's method id
                    // in spomeiospagamento. Example: two methods A and B give "A, B, ", which is
                    // then cut to "A, B".
                    foreach (var Meio in MasterDoc.Master.spodocumentos_mpag)
                    {
                        var Meiop = Dados.spomeiospagamento.FirstOrDefault(p => p.mp_id == Meio.mpag_mpid);
                        DescricoesMP += Meiop.mp_descricao + ", ";
                    }
                    // Removes the trailing ", " that the loop adds after the last description.
                    if (!string.IsNullOrWhiteSpace(DescricoesMP)) DescricoesMP = DescricoesMP.Substring(0, DescricoesMP.Length - 2);
                    // With no payment records, the list stays empty and the description stored on
                    // MasterDoc is used instead.
                    if (string.IsNullOrWhiteSpace(DescricoesMP)) DescricoesMP = MasterDoc.DescricaoMPagamento;

                    Table TbMeiosPagamento = ImprimirMeiosPagamentoTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF, DescricoesMP);
                    TopoActual += (TbMeiosPagamento.Height + 5);
                }

                // The observations block is skipped completely when cma_obs is null, empty or
                // whitespace.
                if (!string.IsNullOrWhiteSpace(MasterDoc.Master.cma_obs))
                {
                    Table TbObservacoes = ImprimirObservacoesTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF);
                    TopoActual += (TbObservacoes.Height + 5);
                }

                // The goods-delivered message and its signature line are printed only for the VD
                // and FA prefixes.
                if (ComecoDoc == "VD" || ComecoDoc == "FA")
                {
                    Table TbMensagemBens = ImprimirMensagemBens(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF);
                    TopoActual += (TbMensagemBens.Height + 5);
                }

                // A null status counts as false, so both voided documents and documents with no
                // status get the "anulado" image. The image is drawn 15 from the left,
                // LarguraPagina - 30 wide and zoomed to fit. It spans from TopoLogo to the current
                // cursor.
                if (!MasterDoc.Master.cma_status.GetValueOrDefault(false))
                {
                    Image ImgAnulado = Image.FromFile(ImgAnuladoPath);
                    Pagina.DrawImage(ImgAnulado, 15, TopoLogo, LarguraPagina - 30, TopoActual - TopoLogo, PictureAlignment.Centre, SizeMode.Zoom);
                }

                // The signature line comes after the voided overlay, so the overlay never covers
                // it.
                Table TbAssinatura = ImprimirAssinaturaTalao(Pagina, LarguraPagina, MasterDoc, TopoActual, FontTitulo2PDF, FontDetalhes2PDF, AppCertNumber);
                TopoActual += (TbAssinatura.Height + 5);


                // Dotted cut line, using the same three-column layout as the helpers. It is the
                // last thing drawn, so the cursor is not moved after it.
                Table TbLinhaCort = new Table();
                TbLinhaCort.CellPadding = 0;
                TbLinhaCort.Columns.Add(4);
                TbLinhaCort.Columns.Add(Convert.ToSingle(LarguraPagina - 38));
                TbLinhaCort.Columns.Add(4);
                Row LinhaCortSeparacao = new Row(TbLinhaCort);
                LinhaCortSeparacao.Height = 8;
                LinhaCortSeparacao.Font = FontDetalhes2PDF;
                LinhaCortSeparacao.FontSize = 8;
                LinhaCortSeparacao.ContentAlign = ContentAlignment.MiddleLeft;
                LinhaCortSeparacao.Cells.Add("");
                Cell CellLinhaCort = LinhaCortSeparacao.Cells.Add("..........");
                CellLinhaCort.TextAlign = TextAlignment.Center;
                CellLinhaCort.Font = FontDetalhes2PDF;
                CellLinhaCort.TextColor = PDFColor.Black;
                CellLinhaCort.FontSize = 8;
                LinhaCortSeparacao.Cells.Add("");
                TbLinhaCort.Rows.Add(LinhaCortSeparacao);
                Pagina.DrawTable(15, TopoActual, TbLinhaCort.Height, TbLinhaCort);
                // The ticket PDFs are generated after the page is drawn. Any exception they throw
                // is discarded, so the receipt page is kept whatever happens there.
                try
                {
                    Ticket ticket = new Ticket();
                    pdfTaloesCriados.AddRange(ticket.PrintTickets(Dados, MasterDoc.Master));
                }
                catch { }
            }
        }

        /// <summary>
        /// Prints the fixed goods-and-services notice and a row of underscores for a signature
        /// below it. Every helper uses the same column widths: 4, LarguraPagina - 38 and 4. Drawn
        /// at x 15, the table spans LarguraPagina - 30. Example: width 300 gives a middle column of
        /// 262 and a table from 15 to 285.
        /// </summary>
        private static Table ImprimirMensagemBens(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2)
        {
            Table TbMsgBensRecebidos = new Table();
            TbMsgBensRecebidos.CellPadding = 0;
            TbMsgBensRecebidos.Columns.Add(4);
            TbMsgBensRecebidos.Columns.Add(Convert.ToSingle(LarguraPagina - 38));
            TbMsgBensRecebidos.Columns.Add(4);
            Row RowMsgBensRecebidos = new Row(TbMsgBensRecebidos);
            RowMsgBensRecebidos.Height = 8;
            RowMsgBensRecebidos.Font = FontDetalhes2;
            RowMsgBensRecebidos.FontSize = 8;
            RowMsgBensRecebidos.ContentAlign = ContentAlignment.MiddleLeft;
            RowMsgBensRecebidos.Cells.Add("");
            Cell CellMsgBensRecebidos = RowMsgBensRecebidos.Cells.Add("Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma");
            CellMsgBensRecebidos.TextAlign = TextAlignment.Center;
            CellMsgBensRecebidos.Font = FontDetalhes2;
            CellMsgBensRecebidos.FontSize = 8;
            RowMsgBensRecebidos.Cells.Add("");

            // The second row holds only the underscore line, centred under the notice.
            Row RowAssinaturaLinha = new Row(TbMsgBensRecebidos);
            RowAssinaturaLinha.Height = 8;
            RowAssinaturaLinha.Font = FontDetalhes2;
            RowAssinaturaLinha.FontSize = 8;
            RowAssinaturaLinha.ContentAlign = ContentAlignment.MiddleLeft;
            RowAssinaturaLinha.Cells.Add("");
            Cell CellAssinaturaLinha = RowAssinaturaLinha.Cells.Add("_________________________");
            CellAssinaturaLinha.TextAlign = TextAlignment.Center;
            CellAssinaturaLinha.Font = FontDetalhes2;
            CellAssinaturaLinha.TextColor = PDFColor.Black;
            CellAssinaturaLinha.FontSize = 8;
            RowAssinaturaLinha.Cells.Add("");

            TbMsgBensRecebidos.Rows.Add(RowMsgBensRecebidos);
            TbMsgBensRecebidos.Rows.Add(RowAssinaturaLinha);

            // The table is drawn at the cursor passed in. The caller moves the cursor down using
            // the returned table's height.
            Pagina.DrawTable(15, TopoActual, TbMsgBensRecebidos.Height, TbMsgBensRecebidos);

            return TbMsgBensRecebidos;
        }

        /// <summary>
        /// Prints one left-aligned line that joins four characters from the document hash with the
        /// certificate number passed in by the caller.
        /// </summary>
        private static Table ImprimirAssinaturaTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2, string AppCertNumber)
        {
            Table TbLinhaAssinatura = new Table();
            TbLinhaAssinatura.CellPadding = 0;
            TbLinhaAssinatura.Columns.Add(4);
            TbLinhaAssinatura.Columns.Add(Convert.ToSingle(LarguraPagina - 38));
            TbLinhaAssinatura.Columns.Add(4);

            Row LinhaAssinatura = new Row(TbLinhaAssinatura);
            LinhaAssinatura.Height = 8;
            LinhaAssinatura.Font = FontDetalhes2;
            LinhaAssinatura.FontSize = 8;
            LinhaAssinatura.ContentAlign = ContentAlignment.MiddleLeft;

            // Takes the characters at positions 0, 10, 20 and 30 of cma_cripta, so the hash must
            // have at least 31 characters.
            string TextoAssinatura = MasterDoc.Master.cma_cripta[0].ToString() +
                                        MasterDoc.Master.cma_cripta[10].ToString() +
                                        MasterDoc.Master.cma_cripta[20].ToString() +
                                        MasterDoc.Master.cma_cripta[30].ToString() +
                                        " - Processado por programa certificado nº " +
                                        AppCertNumber + " - e@Sport";

            LinhaAssinatura.Cells.Add("");
            Cell CellAssinatura = LinhaAssinatura.Cells.Add(TextoAssinatura);
            CellAssinatura.TextAlign = TextAlignment.Left;
            CellAssinatura.Font = FontDetalhes2;
            CellAssinatura.FontSize = 8;
            LinhaAssinatura.Cells.Add("");
            TbLinhaAssinatura.Rows.Add(LinhaAssinatura);

            Pagina.DrawTable(15, TopoActual, TbLinhaAssinatura.Height, TbLinhaAssinatura);

            return TbLinhaAssinatura;
        }

        /// <summary>
        /// Prints a titled, bordered box holding the observation text, with a line drawn under the
        /// title row.
        /// </summary>
        private static Table ImprimirObservacoesTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2)
        {
            Table TbObservacoes = new Table();
            TbObservacoes.CellPadding = 0;
            TbObservacoes.Columns.Add(4);
            TbObservacoes.Columns.Add(Convert.ToSingle(LarguraPagina - 38));
            TbObservacoes.Columns.Add(4);
            Row RowTituloObservacoes = new Row(TbObservacoes);
            RowTituloObservacoes.Height = 8;
            RowTituloObservacoes.Font = FontTitulo2;
            RowTituloObservacoes.FontSize = 8;
            RowTituloObservacoes.ContentAlign = ContentAlignment.MiddleLeft;
            RowTituloObservacoes.BackColor = CorpoPagina.CorFundoCabecalhos;
            RowTituloObservacoes.Cells.Add("");
            Cell CellObservacoesTituloObservacoes = RowTituloObservacoes.Cells.Add("Observações");
            CellObservacoesTituloObservacoes.TextAlign = TextAlignment.Center;
            CellObservacoesTituloObservacoes.Font = FontTitulo2;
            CellObservacoesTituloObservacoes.FontSize = 8;
            RowTituloObservacoes.Cells.Add("");

            Row RowObservacoes = new Row(TbObservacoes);
            RowObservacoes.Height = 8;
            RowObservacoes.Font = FontDetalhes2;
            RowObservacoes.FontSize = 8;
            RowObservacoes.ContentAlign = ContentAlignment.MiddleLeft;
            RowObservacoes.Cells.Add("");
            // Both "\r\n" and the HTML "<br />" tag become Environment.NewLine, so observations
            // typed as HTML still break into separate lines.
            Cell CellObservacoes = RowObservacoes.Cells.Add(MasterDoc.Master.cma_obs.Replace("\r\n", Environment.NewLine).Replace("<br />", Environment.NewLine));
            CellObservacoes.TextAlign = TextAlignment.Left;
            CellObservacoes.Font = FontDetalhes2;
            CellObservacoes.FontSize = 8;

            RowObservacoes.Cells.Add("");

            TbObservacoes.Rows.Add(RowTituloObservacoes);

            // Measured after only the title row has been added, so this equals the title row's
            // height. It is the y offset of the line that separates the title from the text.
            float TopoLinhaInfDir = TbObservacoes.Height;

            TbObservacoes.Rows.Add(RowObservacoes);

            TbObservacoes.Border = CorpoPagina.Bordocabecalhos;
            Pagina.DrawTable(15, TopoActual, TbObservacoes.Height, TbObservacoes);
            // The separator line is drawn over the table, across its full width, at the bottom of
            // the title row.
            Pagina.DrawLine(15, TopoActual + TopoLinhaInfDir, 15 + TbObservacoes.Width, TopoActual + TopoLinhaInfDir, 1, LineStyle.Solid, PDFColor.Black);

            return TbObservacoes;
        }

        /// <summary>
        /// Prints a titled, bordered box holding the payment-method text prepared by ImprimirTalao.
        /// It has the same layout and separator line as the observations box.
        /// </summary>
        private static Table ImprimirMeiosPagamentoTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2, string strMeiosPagamento)
        {
            Table TbMPagamento = new Table();
            TbMPagamento.CellPadding = 0;
            TbMPagamento.Columns.Add(4);
            TbMPagamento.Columns.Add(Convert.ToSingle(LarguraPagina - 38));
            TbMPagamento.Columns.Add(4);
            Row RowTituloMPagamento = new Row(TbMPagamento);
            RowTituloMPagamento.Height = 8;
            RowTituloMPagamento.Font = FontTitulo2;
            RowTituloMPagamento.FontSize = 8;
            RowTituloMPagamento.ContentAlign = ContentAlignment.MiddleLeft;
            RowTituloMPagamento.BackColor = CorpoPagina.CorFundoCabecalhos;
            RowTituloMPagamento.Cells.Add("");
            Cell CellObservacoesTituloObservacoes = RowTituloMPagamento.Cells.Add("Meios de Pagamento");
            CellObservacoesTituloObservacoes.TextAlign = TextAlignment.Center;
            CellObservacoesTituloObservacoes.Font = FontTitulo2;
            CellObservacoesTituloObservacoes.FontSize = 8;
            RowTituloMPagamento.Cells.Add("");

            Row RowMPagamento = new Row(TbMPagamento);
            RowMPagamento.Height = 8;
            RowMPagamento.Font = FontDetalhes2;
            RowMPagamento.FontSize = 8;
            RowMPagamento.ContentAlign = ContentAlignment.MiddleLeft;
            RowMPagamento.Cells.Add("");
            Cell CellObservacoes = RowMPagamento.Cells.Add(strMeiosPagamento);
            CellObservacoes.TextAlign = TextAlignment.Left;
            CellObservacoes.Font = FontDetalhes2;
            CellObservacoes.FontSize = 8;
            RowMPagamento.Cells.Add("");


            TbMPagamento.Rows.Add(RowTituloMPagamento);
            // This is the height with only the title row, and it is used as the offset for the
            // separator line under the title.
            float TopoLinhaInfDir = TbMPagamento.Height;
            TbMPagamento.Rows.Add(RowMPagamento);
            TbMPagamento.Border = CorpoPagina.Bordocabecalhos;
            Pagina.DrawTable(15, TopoActual, TbMPagamento.Height, TbMPagamento);
            Pagina.DrawLine(15, TopoActual + TopoLinhaInfDir, 15 + TbMPagamento.Width, TopoActual + TopoLinhaInfDir, 1, LineStyle.Solid, PDFColor.Black);

            return TbMPagamento;
        }

        /// <summary>
        /// Prints the "Valor Total" box to the right of the VAT table. FundoTotal is the y where
        /// the box should end, or null for normal 8-high rows starting at TopoActual.
        /// </summary>
        private static Table ImprimirTotalTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, float? FundoTotal, PDFFont FontTitulo1, PDFFont FontDetalhes1, Table TbIVA)
        {
            Table TbTotal = new Table();
            TbTotal.CellPadding = 0;
            TbTotal.Columns.Add(4);
            // The middle column fills the space left of the right margin. The deduction is the
            // left margin 15, the VAT width, the gap 5, the two 4-wide spacers and the right
            // margin 15. Example: page 300 with VAT width 150 gives 300 - 193 = 107, so the table
            // spans from 170 to 285.
            if (TbIVA != null && TbIVA.Width > 0)
                TbTotal.Columns.Add(Convert.ToSingle(LarguraPagina - (15 + TbIVA.Width + 5 + 8 + 15)));
            else
                TbTotal.Columns.Add(Convert.ToSingle(LarguraPagina - (15 + TbIVA.Width + 8 + 15)));
            TbTotal.Columns.Add(4);
            Row RowTituloTotal = new Row(TbTotal);
            // When the box is stretched, the height between TopoActual and FundoTotal is split
            // equally between the title and value rows. Example: 224 to 260 gives two rows of 18.
            if (FundoTotal == null)
                RowTituloTotal.Height = 8;
            else
                RowTituloTotal.Height = (FundoTotal.Value - TopoActual) / 2;
            RowTituloTotal.Font = FontTitulo1;
            RowTituloTotal.FontSize = 10;
            RowTituloTotal.ContentAlign = ContentAlignment.MiddleLeft;
            RowTituloTotal.BackColor = CorpoPagina.CorFundoCabecalhos;
            RowTituloTotal.Cells.Add("");
            Cell CellTituloTotal = RowTituloTotal.Cells.Add("Valor Total");
            CellTituloTotal.TextAlign = TextAlignment.Center;
            CellTituloTotal.Font = FontTitulo1;
            CellTituloTotal.FontSize = 10;
            RowTituloTotal.Cells.Add("");

            Row RowTotal = new Row(TbTotal);
            if (FundoTotal == null)
                RowTotal.Height = 8;
            else
                RowTotal.Height = (FundoTotal.Value - TopoActual) / 2;
            RowTotal.Font = FontDetalhes1;
            RowTotal.FontSize = 10;
            RowTotal.ContentAlign = ContentAlignment.MiddleLeft;
            RowTotal.Cells.Add("");
            // A null total is printed as 0.00. Values always show two decimal places.
            Cell CellTotal = RowTotal.Cells.Add(MasterDoc.Master.cma_total.GetValueOrDefault(0).ToString("0.00"));
            CellTotal.TextAlign = TextAlignment.Right;
            CellTotal.Font = FontDetalhes1;
            CellTotal.FontSize = 10;
            RowTotal.Cells.Add("");

            TbTotal.Rows.Add(RowTituloTotal);
            // The title row's height gives the y offset of the separator line.
            float TopoLinhaInfDir = TbTotal.Height;
            TbTotal.Rows.Add(RowTotal);
            TbTotal.Border = CorpoPagina.Bordocabecalhos;
            // A stretched table is placed with its bottom on FundoTotal. Its x is 5 to the right
            // of the VAT table when that table has width, and directly after the VAT width
            // otherwise.
            if (FundoTotal == null)
            {
                if (TbIVA != null && TbIVA.Width > 0)
                    Pagina.DrawTable(15 + TbIVA.Width + 5, TopoActual, TbTotal.Height, TbTotal);
                else
                    Pagina.DrawTable(15 + TbIVA.Width, TopoActual, TbTotal.Height, TbTotal);
            }
            else
            {
                if (TbIVA != null && TbIVA.Width > 0)
                    Pagina.DrawTable(15 + TbIVA.Width + 5, FundoTotal.Value - TbTotal.Height, TbTotal.Height, TbTotal);
                else
                    Pagina.DrawTable(15 + TbIVA.Width, FundoTotal.Value - TbTotal.Height, TbTotal.Height, TbTotal);
            }
            // The separator line is always placed at TopoActual plus the title row's height, in
            // both placement branches.
            if (TbIVA != null && TbIVA.Width > 0)
                Pagina.DrawLine(15 + TbIVA.Width + 5, TopoActual + TopoLinhaInfDir, 15 + TbIVA.Width + 5 + TbTotal.Width, TopoActual + TopoLinhaInfDir, 1, LineStyle.Solid, PDFColor.Black);
            else
                Pagina.DrawLine(15 + TbIVA.Width, TopoActual + TopoLinhaInfDir, 15 + TbIVA.Width + TbTotal.Width, TopoActual + TopoLinhaInfDir, 1, LineStyle.Solid, PDFColor.Black);

            return TbTotal;
        }

        /// <summary>
        /// Prints the "Desconto" box at the same y as the VAT table and to its right. It uses the
        /// same width calculation as the total, so both boxes line up in one column.
        /// </summary>
        private static Table ImprimirDescontoTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2, Table TbIVA)
        {

            Table TbDesconto = new Table();
            TbDesconto.CellPadding = 0;
            TbDesconto.Columns.Add(4);
            // When the VAT table has a width, a gap of 5 is kept between it and this box, and the
            // middle column shrinks by 5 to match.
            if (TbIVA != null && TbIVA.Width > 0)
                TbDesconto.Columns.Add(Convert.ToSingle(LarguraPagina - (15 + TbIVA.Width + 5 + 8 + 15)));
            else
                TbDesconto.Columns.Add(Convert.ToSingle(LarguraPagina - (15 + TbIVA.Width + 8 + 15)));
            TbDesconto.Columns.Add(4);

            Row RowTituloDesconto = new Row(TbDesconto);
            RowTituloDesconto.Height = 8;
            RowTituloDesconto.Font = FontTitulo2;
            RowTituloDesconto.FontSize = 8;
            RowTituloDesconto.ContentAlign = ContentAlignment.MiddleLeft;
            RowTituloDesconto.BackColor = CorpoPagina.CorFundoCabecalhos;
            RowTituloDesconto.Cells.Add("");
            Cell CellTituloDesconto = RowTituloDesconto.Cells.Add("Desconto");
            CellTituloDesconto.TextAlign = TextAlignment.Center;
            CellTituloDesconto.Font = FontTitulo2;
            CellTituloDesconto.FontSize = 8;
            RowTituloDesconto.Cells.Add("");

            Row RowDesconto = new Row(TbDesconto);
            RowDesconto.Height = 8;
            RowDesconto.Font = FontDetalhes2;
            RowDesconto.FontSize = 8;
            RowDesconto.ContentAlign = ContentAlignment.MiddleLeft;
            RowDesconto.Cells.Add("");
            // A null discount is printed as 0.00, right-aligned.
            Cell CellDesconto = RowDesconto.Cells.Add(MasterDoc.Master.cma_desconto.GetValueOrDefault(0).ToString("0.00"));
            CellDesconto.TextAlign = TextAlignment.Right;
            CellDesconto.Font = FontDetalhes2;
            CellDesconto.FontSize = 8;
            RowDesconto.Cells.Add("");

            TbDesconto.Rows.Add(RowTituloDesconto);
            float TopoLinhaInfDir = TbDesconto.Height;
            TbDesconto.Rows.Add(RowDesconto);
            TbDesconto.Border = CorpoPagina.Bordocabecalhos;
            // The x position follows the same rule as the column width above. This keeps the box's
            // right edge 15 from the edge of the page.
            if (TbIVA != null && TbIVA.Width > 0)
                Pagina.DrawTable(15 + TbIVA.Width + 5, TopoActual, TbDesconto.Height, TbDesconto);
            else
                Pagina.DrawTable(15 + TbIVA.Width, TopoActual, TbDesconto.Height, TbDesconto);
            if (TbIVA != null && TbIVA.Width > 0)
                Pagina.DrawLine(15 + TbIVA.Width + 5, TopoActual + TopoLinhaInfDir, 15 + TbIVA.Width + 5 + TbDesconto.Width, TopoActual + TopoLinhaInfDir, 1, LineStyle.Solid, PDFColor.Black);
            else
                Pagina.DrawLine(15 + TbIVA.Width, TopoActual + TopoLinhaInfDir, 15 + TbIVA.Width + TbDesconto.Width, TopoActual + TopoLinhaInfDir, 1, LineStyle.Solid, PDFColor.Black);

            return TbDesconto;
        }
        #endregion

    }
}
