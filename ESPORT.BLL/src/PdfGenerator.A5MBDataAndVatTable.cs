/*
 * Draws two tables side by side near the bottom of an A5 page footer: a Multibanco payment block
 * at x 50 and a VAT summary table 5 units to its right. ImprimirDadosMBA5 builds, draws and
 * returns the payment table. ImprimirTabelaIVAcomMBA5 takes that returned table and uses its Width
 * to place itself, so it needs the first method's result. Both methods compute the same bottom
 * edge by stacking upward from the footer's bottom past the signature/pagination, observations and
 * optional payment-methods tables, so the two tables end level. Each method adds rows one at a
 * time, measures how much height a row adds, and snaps that row to a whole multiple of
 * FooterPagina.AlturaLinhaA5.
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
    /// <summary>
    /// Objeto Gerador de PDF's
    /// </summary>
    public partial class PdfGenerator
    {
        #region dbAutoTrack.PDFWriter (A5)

        /// <summary>
        /// Builds a 9-column table with the MB logo and title, a spacer row, and the entity,
        /// reference and U.L. reference lines, then draws it and returns it. MasterDoc.DadosMB must
        /// be non-null. MBLogoPath must name a loadable image file, because Image.FromFile throws
        /// on a missing or invalid file. The three tables passed in are only read for their Height,
        /// to find where this table must end.
        /// </summary>
        private static Table ImprimirDadosMBA5(PDFGraphics graphics, MasterDocumento MasterDoc, string MBLogoPath,
            Table tbAssinaturaPaginacao, Table tbObs,
            Table tbMeios)
        {
            // These GDI fonts are needed only to build the two PDFFont objects. The rows and cells
            // use the PDF fonts afterward, which is why the GDI fonts are disposed right after.
            Font Fonte = new Font("Gill Sans MT", 8);
            Font FonteNegrito = new Font("Gill Sans MT", 8, FontStyle.Bold);

            PDFFont pdfFont = new PDFFont(Fonte, true);

            PDFFont pdfFontNegrito = new PDFFont(FonteNegrito, true);

            FonteNegrito.Dispose();
            Fonte.Dispose();

            Table tbDadosMB = new Table();

            // The widths add up to 154. Column 0 and column 8 act as margins, and column 1 holds
            // the logo. In the detail rows, labels span columns 1 to 4 and values sit in column 7,
            // the widest column. Every row's cell spans must total 9.
            tbDadosMB.Columns.Add(Convert.ToSingle(4));
            tbDadosMB.Columns.Add(Convert.ToSingle(22));
            tbDadosMB.Columns.Add(Convert.ToSingle(4));
            tbDadosMB.Columns.Add(Convert.ToSingle(4));
            tbDadosMB.Columns.Add(Convert.ToSingle(50));
            tbDadosMB.Columns.Add(Convert.ToSingle(4));
            tbDadosMB.Columns.Add(Convert.ToSingle(4));
            tbDadosMB.Columns.Add(Convert.ToSingle(58));
            tbDadosMB.Columns.Add(Convert.ToSingle(4));

            tbDadosMB.ContentAlign = ContentAlignment.MiddleLeft;

            Row EspacoVazio = new Row(tbDadosMB);
            EspacoVazio.Height = 2f;
            EspacoVazio.Font = pdfFont;
            EspacoVazio.Cells.Add("", 9, new TableStyle(pdfFont, 8f, PDFColor.Black));

            Row PagamentoMB = new Row(tbDadosMB);
            // This height only sizes the logo row for the first measurement. It is replaced after
            // the measurement step further down.
            PagamentoMB.Height = FooterPagina.AlturaLogoMBA5;
            PagamentoMB.Font = pdfFont;

            var MBLogo = Image.FromFile(MBLogoPath);

            PagamentoMB.Cells.Add("");
            // The logo goes in column 1 and is scaled to AlturaLogoMBA5 inside its cell.
            PagamentoMB.Cells.Add(MBLogo, FooterPagina.AlturaLogoMBA5, PictureAlignment.CenterCenter, SizeMode.Normalized, null, " ", false, 1, new TableStyle(pdfFont, 8f, PDFColor.Black)).ContentAlign =
                ContentAlignment.MiddleCenter;
            PagamentoMB.Cells.Add("");
            PagamentoMB.Cells.Add("");

            // The title spans columns 4 to 7. With the leading empty cell, the logo cell and the
            // two empty cells before it, plus the trailing empty cell, the row totals 9 columns.
            Cell lblEntidade = PagamentoMB.Cells.Add("PAGAMENTO POR MULTIBANCO", 4, new TableStyle(pdfFont, 8f, PDFColor.Black));
            lblEntidade.TextAlign = TextAlignment.Left;
            lblEntidade.Font = pdfFontNegrito;
            lblEntidade.ContentAlign = ContentAlignment.MiddleCenter;
            PagamentoMB.Cells.Add("");

            // Blank row spanning all 9 columns. It separates the title row from the entity line.
            Row MBRowEntidade = new Row(tbDadosMB);
            MBRowEntidade.Height = FooterPagina.AlturaLinhaA5;
            MBRowEntidade.Font = pdfFont;
            MBRowEntidade.Cells.Add("", 9, new TableStyle(pdfFont, 8f, PDFColor.Black));

            Row otherRow = new Row(tbDadosMB);
            otherRow.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            otherRow.Font = pdfFont;
            otherRow.ContentAlign = ContentAlignment.MiddleLeft;
            otherRow.Cells.Add("");
            // Label spanning columns 1 to 4. The three following single cells fill columns 5 to 7,
            // and column 7 receives the value.
            Cell lblEntidadeNumero = otherRow.Cells.Add("ENTIDADE", 4, new TableStyle(pdfFont, 8f, PDFColor.Black));
            lblEntidadeNumero.TextAlign = TextAlignment.Left;
            lblEntidadeNumero.Font = pdfFont;
            lblEntidadeNumero.FontSize = 8;
            lblEntidadeNumero.ContentAlign = ContentAlignment.MiddleLeft;
            otherRow.Cells.Add("");
            otherRow.Cells.Add("");

            // The entity value is right-aligned and bold in column 7, so it lines up with the
            // reference values below.
            Cell valueEntidadeNumero = otherRow.Cells.Add(MasterDoc.DadosMB.Entidade);
            valueEntidadeNumero.TextAlign = TextAlignment.Right;
            valueEntidadeNumero.Font = pdfFontNegrito;
            valueEntidadeNumero.FontSize = 8;
            valueEntidadeNumero.ContentAlign = ContentAlignment.MiddleLeft;

            otherRow.Cells.Add("");

            Row otherRowa = new Row(tbDadosMB);
            otherRowa.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            otherRowa.Font = pdfFont;
            otherRowa.ContentAlign = ContentAlignment.MiddleLeft;
            otherRowa.Cells.Add("");
            Cell lblOtherRowa = otherRowa.Cells.Add("REFERENCIA", 4, new TableStyle(pdfFont, 8f, PDFColor.Black));
            lblOtherRowa.TextAlign = TextAlignment.Left;
            lblOtherRowa.Font = pdfFont;
            lblOtherRowa.FontSize = 8;
            lblOtherRowa.ContentAlign = ContentAlignment.MiddleLeft;
            otherRowa.Cells.Add("");
            otherRowa.Cells.Add("");

            Cell valueOtherRowa = otherRowa.Cells.Add(MasterDoc.DadosMB.Referencia);
            valueOtherRowa.TextAlign = TextAlignment.Right;
            valueOtherRowa.Font = pdfFontNegrito;
            valueOtherRowa.FontSize = 8;
            valueOtherRowa.ContentAlign = ContentAlignment.MiddleLeft;

            otherRowa.Cells.Add("");

            Row otherRowb = new Row(tbDadosMB);
            otherRowb.Height = Convert.ToSingle(FooterPagina.AlturaLinhaA5);
            otherRowb.Font = pdfFont;
            otherRowb.ContentAlign = ContentAlignment.MiddleLeft;
            otherRowb.Cells.Add("");
            Cell lblOtherRowb;
            // A blank, whitespace-only or "000000000" U.L. reference leaves both the label and the
            // value empty. The row is still added, so the table's height does not depend on
            // whether a U.L. reference exists.
            if (string.IsNullOrWhiteSpace(MasterDoc.DadosMB.ReferenciaUL) || MasterDoc.DadosMB.ReferenciaUL == "000000000")
            {
                lblOtherRowb = otherRowb.Cells.Add("", 4, new TableStyle(pdfFont, 8f, PDFColor.Black));
            }
            else
            {
                lblOtherRowb = otherRowb.Cells.Add("REFERÊNCIA U.L.", 4, new TableStyle(pdfFont, 8f, PDFColor.Black));
            }

            lblOtherRowb.TextAlign = TextAlignment.Left;
            lblOtherRowb.Font = pdfFont;
            lblOtherRowb.FontSize = 8;
            lblOtherRowb.ContentAlign = ContentAlignment.MiddleLeft;
            otherRowb.Cells.Add("");
            otherRowb.Cells.Add("");

            Cell valueOtherRowb;
            // This condition must stay identical to the one above. Otherwise a label could appear
            // without its value, or a value without its label.
            if (string.IsNullOrWhiteSpace(MasterDoc.DadosMB.ReferenciaUL) || MasterDoc.DadosMB.ReferenciaUL == "000000000")
            {
                valueOtherRowb = otherRowb.Cells.Add("");
            }
            else
            {
                valueOtherRowb = otherRowb.Cells.Add(MasterDoc.DadosMB.ReferenciaUL);
            }
            valueOtherRowb.TextAlign = TextAlignment.Right;
            valueOtherRowb.Font = pdfFontNegrito;
            valueOtherRowb.FontSize = 8;
            valueOtherRowb.ContentAlign = ContentAlignment.MiddleLeft;

            otherRowb.Cells.Add("");

            Row EspacoVazioFim = new Row(tbDadosMB);
            EspacoVazioFim.Height = 2f;
            EspacoVazioFim.Font = pdfFont;
            EspacoVazioFim.Cells.Add("", 9, new TableStyle(pdfFont, 8f, PDFColor.Black));

            // Measures how much height the logo row really adds. The method records the table
            // height with no rows, adds the row, takes the difference, and removes the row again.
            var AlturaProviavelPagamentoMB = tbDadosMB.Height;

            tbDadosMB.Rows.Add(PagamentoMB);

            var Difrenca = tbDadosMB.Height - AlturaProviavelPagamentoMB;

            // The row is removed before resizing so that the re-add below inserts it exactly once
            // and as the first row.
            tbDadosMB.Rows.Remove(PagamentoMB);

            // The measured height is rounded up to a whole number of A5 lines. For example, with a
            // line height of 10 and a measured increase of 23, Ceiling(2.3) gives 3, and the row
            // becomes 30 high.
            int linhas = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Difrenca / FooterPagina.AlturaLinhaA5)));
            PagamentoMB.Height = (FooterPagina.AlturaLinhaA5 * Convert.ToSingle(linhas)); //Ajustar tamanho da linha da tabela

            // Rows from top to bottom: logo and title, spacer, entity, reference, U.L. reference.
            tbDadosMB.Rows.Add(PagamentoMB);
            tbDadosMB.Rows.Add(MBRowEntidade);
            tbDadosMB.Rows.Add(otherRow);
            tbDadosMB.Rows.Add(otherRowa);
            tbDadosMB.Rows.Add(otherRowb);

            tbDadosMB.Border = FooterPagina.Bordocabecalhos;

            // Starts at the footer's bottom edge (top plus height) and subtracts the
            // signature/pagination and observations tables, each followed by a 2.5 gap. For
            // example, with a top of 400, a height of 180, a signature table of 20 and an
            // observations table of 30, the result is 580 - 55 = 525.
            float y1 = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));

            // A payment-methods table of height 0 reserves neither its height nor its 2.5 gap.
            if (tbMeios.Height > 0)
            {
                y1 = y1 - (tbMeios.Height + Convert.ToSingle(2.5));
            }

            // A final 2.5 gap, so this table ends 2.5 above the lowest table it stacks on.
            y1 = y1 - Convert.ToSingle(2.5);

            // The top edge is passed as y1 minus the table's height, so the table's bottom edge
            // lands on y1.
            graphics.DrawTable(50, y1 - tbDadosMB.Height, tbDadosMB.Height, tbDadosMB); //AJUSTAR TANHO TABELA

            // The caller passes this table to ImprimirTabelaIVAcomMBA5, which uses its Width for
            // horizontal placement.
            return tbDadosMB;
        }

        /// <summary>
        /// Builds and draws a VAT summary table with a header and four rate rows: exempt, reduced,
        /// intermediate and normal. Each row shows the rate, the taxable base (incidência) and the
        /// tax amount. The table is placed 5 units to the right of tbDadosMB and bottom-aligned
        /// with it, and divider lines are drawn over it. codRegiaoIVA must be non-null, because its
        /// Equals method is called in each rate lookup.
        /// </summary>
        private static Table ImprimirTabelaIVAcomMBA5(PDFGraphics graphics, string codRegiaoIVA,
            decimal incidenciaIsento, decimal valorIsento,
            decimal incidenciaReduzido, decimal valorReduzido,
            decimal incidenciaIntermedio, decimal valorIntermedio,
            decimal incidenciaNormal, decimal valorNormal,
            Table tbAssinaturaPaginacao, Table tbObs,
            Table tbMeios, Table tbDadosMB, List<spoiva> LstIVAs)
        {
            Font FonteCabecalho = new Font("Gill Sans MT", 8, FontStyle.Bold);
            Font FonteValores = new Font("Gill Sans MT", 8);

            PDFFont pdfFontCabecalho = new PDFFont(FonteCabecalho, true);

            PDFFont pdfFontValores = new PDFFont(FonteValores, true);

            FonteCabecalho.Dispose();
            FonteValores.Dispose();

            Table tbIVA = new Table();
            tbIVA.CellPadding = 0f;

            // Columns 1, 4 and 7 hold the rate, the base and the amount. The 4-wide columns around
            // them act as spacers. The boundaries after column 2 and after column 5 are where the
            // vertical dividers are drawn further down.
            tbIVA.Columns.Add(Convert.ToSingle(4));
            tbIVA.Columns.Add(Convert.ToSingle(21));
            tbIVA.Columns.Add(Convert.ToSingle(4));
            tbIVA.Columns.Add(Convert.ToSingle(4));
            tbIVA.Columns.Add(Convert.ToSingle(65));
            tbIVA.Columns.Add(Convert.ToSingle(4));
            tbIVA.Columns.Add(Convert.ToSingle(4));
            tbIVA.Columns.Add(Convert.ToSingle(65));
            tbIVA.Columns.Add(Convert.ToSingle(4));

            tbIVA.ContentAlign = ContentAlignment.MiddleLeft;

            // The header is bold, centred and filled with the shared header colour. Text appears
            // only in columns 1, 4 and 7.
            Row rowCabecalho = new Row(tbIVA);
            rowCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;
            rowCabecalho.Height = FooterPagina.AlturaLinhaA5;
            rowCabecalho.Font = pdfFontCabecalho;
            rowCabecalho.TextAlign = TextAlignment.Center;
            rowCabecalho.Cells.Add("");
            Cell CabeçalhoIVA = rowCabecalho.Cells.Add("% IVA");
            CabeçalhoIVA.FontSize = 8;
            rowCabecalho.Cells.Add("");
            rowCabecalho.Cells.Add("");
            Cell CabeçalhoIncidencia = rowCabecalho.Cells.Add("Incidência");
            CabeçalhoIncidencia.FontSize = 8;
            rowCabecalho.Cells.Add("");
            rowCabecalho.Cells.Add("");
            Cell CabeçalhoValor = rowCabecalho.Cells.Add("Valor");
            CabeçalhoValor.FontSize = 8;
            rowCabecalho.Cells.Add("");

            Row rowIsento = new Row(tbIVA);
            rowIsento.Height = FooterPagina.AlturaLinhaA5;
            rowIsento.Font = pdfFontValores;
            rowIsento.TextAlign = TextAlignment.Right;
            rowIsento.Cells.Add("");
            // The exempt rate is always shown as "0". Unlike the other rates, it is not looked up
            // in LstIVAs.
            Cell LinhaCabecalhoIVA = rowIsento.Cells.Add("0");
            LinhaCabecalhoIVA.FontSize = 8;
            rowIsento.Cells.Add("");
            rowIsento.Cells.Add("");
            // The "0.00" format uses the current culture's decimal separator. For example, 12.5
            // shows as "12.50€" under an invariant culture and as "12,50€" under a Portuguese one.
            Cell LinhaIncidencia = rowIsento.Cells.Add(incidenciaIsento.ToString("0.00") + "€");
            LinhaIncidencia.FontSize = 8;
            rowIsento.Cells.Add("");
            rowIsento.Cells.Add("");
            Cell LinhaValor = rowIsento.Cells.Add(valorIsento.ToString("0.00") + "€");
            LinhaValor.FontSize = 8;
            rowIsento.Cells.Add("");

            Row rowReduzido = new Row(tbIVA);
            rowReduzido.Height = FooterPagina.AlturaLinhaA5;
            rowReduzido.Font = pdfFontValores;
            rowReduzido.TextAlign = TextAlignment.Right;
            rowReduzido.Cells.Add("");

            // This default is shown when LstIVAs has no entry for the region with code "RED".
            // Otherwise the first entry whose region and code both match, ignoring case, is used.
            string taxaReduzido = "6";
            var taxa_Reduzida = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase)
                                                             && "RED".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));

            if (taxa_Reduzida != null)
            {
                int? value = null;
                // The rate is shown as an integer when Convert.ToInt32 succeeds. Any exception is
                // swallowed, and the raw iva_valor text is shown instead.
                try
                {
                    value = Convert.ToInt32(taxa_Reduzida.iva_valor);

                }
                catch (Exception)
                {
                }

                if (value != null)
                {
                    taxaReduzido = value.ToString();
                }
                else
                {
                    taxaReduzido = taxa_Reduzida.iva_valor.ToString();
                }
            }

            Cell LinhaReduzido = rowReduzido.Cells.Add(taxaReduzido);
            LinhaReduzido.FontSize = 8;
            rowReduzido.Cells.Add("");
            rowReduzido.Cells.Add("");
            Cell LinhaValorReduzido = rowReduzido.Cells.Add(incidenciaReduzido.ToString("0.00") + "€");
            LinhaValorReduzido.FontSize = 8;
            rowReduzido.Cells.Add("");
            rowReduzido.Cells.Add("");
            Cell LinhaValorIncidenciaReduzido = rowReduzido.Cells.Add(valorReduzido.ToString("0.00") + "€");
            LinhaValorIncidenciaReduzido.FontSize = 8;
            rowReduzido.Cells.Add("");

            Row rowIntermedio = new Row(tbIVA);
            rowIntermedio.Height = FooterPagina.AlturaLinhaA5;
            rowIntermedio.Font = pdfFontValores;
            rowIntermedio.TextAlign = TextAlignment.Right;
            rowIntermedio.Cells.Add("");

            // Same lookup as the reduced rate, using the code "INT" and the default "13".
            string taxaIntermedia = "13";
            var taxa_Intermedia = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase)
                                                             && "INT".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));

            if (taxa_Intermedia != null)
            {
                int? value = null;
                try
                {
                    value = Convert.ToInt32(taxa_Intermedia.iva_valor);

                }
                catch (Exception)
                {
                }

                if (value != null)
                {
                    taxaIntermedia = value.ToString();
                }
                else
                {
                    taxaIntermedia = taxa_Intermedia.iva_valor.ToString();
                }
            }
            Cell LinhaIntermedio = rowIntermedio.Cells.Add(taxaIntermedia);
            LinhaIntermedio.FontSize = 8;
            rowIntermedio.Cells.Add("");
            rowIntermedio.Cells.Add("");
            Cell LinhaValorIncidenciaIntermedio = rowIntermedio.Cells.Add(incidenciaIntermedio.ToString("0.00") + "€");
            LinhaValorIncidenciaIntermedio.FontSize = 8;
            rowIntermedio.Cells.Add("");
            rowIntermedio.Cells.Add("");
            Cell LinhaValorIntermedio = rowIntermedio.Cells.Add(valorIntermedio.ToString("0.00") + "€");
            LinhaValorIntermedio.FontSize = 8;
            rowIntermedio.Cells.Add("");

            Row rowNormal = new Row(tbIVA);
            rowNormal.Height = FooterPagina.AlturaLinhaA5;
            rowNormal.Font = pdfFontValores;
            rowNormal.TextAlign = TextAlignment.Right;
            rowNormal.Cells.Add("");

            // Same lookup again, using the code "NOR" and the default "23".
            string taxaNormal = "23";

            var taxa_Normal = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase)
                                                             && "NOR".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));

            if (taxa_Normal != null)
            {
                int? value = null;
                try
                {
                    value = Convert.ToInt32(taxa_Normal.iva_valor);

                }
                catch (Exception)
                {
                }

                if (value != null)
                {
                    taxaNormal = value.ToString();
                }
                else
                {
                    taxaNormal = taxa_Normal.iva_valor.ToString();
                }
            }

            Cell LinhaNormal = rowNormal.Cells.Add(taxaNormal);
            LinhaNormal.FontSize = 8;
            rowNormal.Cells.Add("");
            rowNormal.Cells.Add("");
            Cell LinhaValorIncidenciaNormal = rowNormal.Cells.Add(incidenciaNormal.ToString("0.00") + "€");
            LinhaValorIncidenciaNormal.FontSize = 8;
            rowNormal.Cells.Add("");
            rowNormal.Cells.Add("");
            Cell LinhaValorNormal = rowNormal.Cells.Add(valorNormal.ToString("0.00") + "€");
            LinhaValorNormal.FontSize = 8;
            rowNormal.Cells.Add("");

            tbIVA.Border = FooterPagina.Bordocabecalhos;
            // x1 and x2 are the page x-coordinates of the table's left and right edges. x1 repeats
            // the 50 + width + 5 used for drawing below, so both must change together.
            float x1 = 50 + tbDadosMB.Width + 5;
            float x2 = 50 + tbDadosMB.Width + 5 + tbIVA.Width;

            // x3 is the boundary between the rate block (columns 0 to 2) and the base block. x4 is
            // the boundary between the base block (columns 3 to 5) and the amount block.
            float x3 = x1 + tbIVA.Columns[0].Width + tbIVA.Columns[1].Width + tbIVA.Columns[2].Width;
            float x4 = x3 + tbIVA.Columns[3].Width + tbIVA.Columns[4].Width + tbIVA.Columns[5].Width;

            // Each row is measured by the height it adds to the rows already present, then snapped
            // to whole A5 lines, as in the MB table.
            float AlturaProvavelTabela = tbIVA.Height;

            tbIVA.Rows.Add(rowCabecalho);

            var Difrenca = tbIVA.Height - AlturaProvavelTabela;

            tbIVA.Rows.Remove(rowCabecalho);

            int linhas = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Difrenca / FooterPagina.AlturaLinhaA5)));
            rowCabecalho.Height = (FooterPagina.AlturaLinhaA5 * Convert.ToSingle(linhas)); //Ajustar tamanho da linha da tabela

            tbIVA.Rows.Add(rowCabecalho);

            // y1 to y4 are offsets from the table's top edge, not page coordinates. Each one marks
            // the bottom of a row: the header, then the exempt, reduced and intermediate rows.
            float y1 = tbIVA.Height;

            AlturaProvavelTabela = tbIVA.Height;

            tbIVA.Rows.Add(rowIsento);

            Difrenca = tbIVA.Height - AlturaProvavelTabela;

            tbIVA.Rows.Remove(rowIsento);

            linhas = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Difrenca / FooterPagina.AlturaLinhaA5)));
            rowIsento.Height = (FooterPagina.AlturaLinhaA5 * Convert.ToSingle(linhas)); //Ajustar tamanho da linha da tabela

            tbIVA.Rows.Add(rowIsento);

            float y2 = tbIVA.Height;

            AlturaProvavelTabela = tbIVA.Height;

            tbIVA.Rows.Add(rowReduzido);

            Difrenca = tbIVA.Height - AlturaProvavelTabela;

            tbIVA.Rows.Remove(rowReduzido);

            linhas = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Difrenca / FooterPagina.AlturaLinhaA5)));
            rowReduzido.Height = (FooterPagina.AlturaLinhaA5 * Convert.ToSingle(linhas)); //Ajustar tamanho da linha da tabela

            tbIVA.Rows.Add(rowReduzido);

            float y3 = tbIVA.Height;

            AlturaProvavelTabela = tbIVA.Height;

            tbIVA.Rows.Add(rowIntermedio);

            Difrenca = tbIVA.Height - AlturaProvavelTabela;

            tbIVA.Rows.Remove(rowIntermedio);

            linhas = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Difrenca / FooterPagina.AlturaLinhaA5)));
            rowIntermedio.Height = (FooterPagina.AlturaLinhaA5 * Convert.ToSingle(linhas)); //Ajustar tamanho da linha da tabela

            tbIVA.Rows.Add(rowIntermedio);

            float y4 = tbIVA.Height;

            AlturaProvavelTabela = tbIVA.Height;

            tbIVA.Rows.Add(rowNormal);

            Difrenca = tbIVA.Height - AlturaProvavelTabela;

            tbIVA.Rows.Remove(rowNormal);

            linhas = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Difrenca / FooterPagina.AlturaLinhaA5)));
            rowNormal.Height = (FooterPagina.AlturaLinhaA5 * Convert.ToSingle(linhas)); //Ajustar tamanho da linha da tabela

            tbIVA.Rows.Add(rowNormal);

            // This must match the bottom-edge calculation in ImprimirDadosMBA5, or the two
            // side-by-side tables would no longer end level.
            float y1y2 = FooterPagina.TopoFooterA5 + FooterPagina.AlturaFooterA5 - (tbAssinaturaPaginacao.Height + Convert.ToSingle(2.5) + tbObs.Height + Convert.ToSingle(2.5));

            if (tbMeios.Height > 0)
            {
                y1y2 = y1y2 - (tbMeios.Height + Convert.ToSingle(2.5));
            }

            y1y2 = y1y2 - Convert.ToSingle(2.5);

            // Drawn at the same x as x1, with its top at y1y2 minus the table height.
            graphics.DrawTable(50 + tbDadosMB.Width + 5, y1y2 - tbIVA.Height, tbIVA.Height, tbIVA);
            // Horizontal 0.5-thick dividers under the header and under the first three rate rows.
            // No divider is drawn under the normal-rate row.
            graphics.DrawLine(x1, y1y2 - tbIVA.Height + y1, x2, y1y2 - tbIVA.Height + y1, 0.5f);
            graphics.DrawLine(x1, y1y2 - tbIVA.Height + y2, x2, y1y2 - tbIVA.Height + y2, 0.5f);
            graphics.DrawLine(x1, y1y2 - tbIVA.Height + y3, x2, y1y2 - tbIVA.Height + y3, 0.5f);
            graphics.DrawLine(x1, y1y2 - tbIVA.Height + y4, x2, y1y2 - tbIVA.Height + y4, 0.5f);
            // Vertical dividers running the table's full height, between the rate, base and amount
            // blocks.
            graphics.DrawLine(x3, y1y2 - tbIVA.Height, x3, y1y2, 0.5f);
            graphics.DrawLine(x4, y1y2 - tbIVA.Height, x4, y1y2, 0.5f);
            return tbIVA;
        }

        #endregion

    }
}
