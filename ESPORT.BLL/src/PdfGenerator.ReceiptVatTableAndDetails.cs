/*
 * Builds two tables of a receipt with the dbAutoTrack PDFWriter Table API and draws them on a PDF
 * page: a VAT summary and the list of document lines. Both methods follow one pattern. They define
 * fixed columns, with a narrow 4-wide spacer column on each side of every content column, and
 * build each row cell by cell. They add the rows while reading Tabela.Height at chosen points,
 * draw the table at x=15 and TopoActual, and then paint black rules at those heights and at
 * computed column edges. The VAT method takes rate labels from the spoiva list it is given, while
 * the details method opens its own data context to look up a VAT description per line. The only
 * shared state they read is the static PdfGenerator.CorpoPagina styling (header fill, border,
 * detail row height).
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web;
using System.Xml.Serialization;
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Shared.Utils.Utilities;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// Builds a nine-column VAT summary and draws it at x=15, y=TopoActual, then returns the
        /// table. It has a header, four rate rows and a Total row. Each rate row shows a rate
        /// label, its incidence (IncIVA*) and its VAT value (ValIVA*) from MasterDoc, printed with
        /// "0.00" in the current culture. Estilo is used only by the Total cell.
        /// </summary>
        private static Table ImprimirTabelaIVATalao(PDFGraphics Pagina, string codRegiaoIVA, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2, TableStyle Estilo, List<spoiva> LstIVAs)
        {
            Table Tabela = new Table();
            // Padding is zero, so all spacing between texts comes from the 4-wide spacer columns.
            Tabela.CellPadding = 0;
            // Content columns 1, 4 and 7 (widths 16, 40 and 36) each sit between spacer columns,
            // so the table is 116 wide and every row must supply its nine cells in this order to
            // line up.
            Tabela.Columns.Add(4);
            Tabela.Columns.Add(Convert.ToSingle(16));
            Tabela.Columns.Add(4);
            Tabela.Columns.Add(4);
            Tabela.Columns.Add(Convert.ToSingle(40));
            Tabela.Columns.Add(4);
            Tabela.Columns.Add(4);
            Tabela.Columns.Add(Convert.ToSingle(36));
            Tabela.Columns.Add(4);
            // The header uses the heading fill, and its empty-string cells push the three titles
            // into columns 1, 4 and 7.
            Row linhaCabecIVA = new Row(Tabela);
            linhaCabecIVA.Height = 8;
            linhaCabecIVA.Font = FontTitulo2;
            linhaCabecIVA.FontSize = 8;
            linhaCabecIVA.ContentAlign = ContentAlignment.MiddleLeft;
            linhaCabecIVA.BackColor = PdfGenerator.CorpoPagina.CorFundoCabecalhos;
            linhaCabecIVA.Cells.Add("");
            Cell CelulaCabecIVA = linhaCabecIVA.Cells.Add("% IVA");
            CelulaCabecIVA.TextAlign = TextAlignment.MiddleCenter;
            CelulaCabecIVA.Font = FontTitulo2;
            CelulaCabecIVA.FontSize = 8;
            linhaCabecIVA.Cells.Add("");
            linhaCabecIVA.Cells.Add("");
            Cell CelulaCabecIVA2 = linhaCabecIVA.Cells.Add("Incidência");
            CelulaCabecIVA2.TextAlign = TextAlignment.MiddleCenter;
            CelulaCabecIVA2.Font = FontTitulo2;
            CelulaCabecIVA2.FontSize = 8;
            linhaCabecIVA.Cells.Add("");
            linhaCabecIVA.Cells.Add("");
            Cell CelulaCabecIVA3 = linhaCabecIVA.Cells.Add("Valor IVA");
            CelulaCabecIVA3.TextAlign = TextAlignment.MiddleCenter;
            CelulaCabecIVA3.Font = FontTitulo2;
            CelulaCabecIVA3.FontSize = 8;
            linhaCabecIVA.Cells.Add("");

            // The zero-rate row has a fixed "0" label and, unlike the three rows below, does no
            // lookup in LstIVAs.
            Row linhaIVA0 = new Row(Tabela);
            linhaIVA0.Height = 8;
            linhaIVA0.Font = FontDetalhes2;
            linhaIVA0.FontSize = 8;
            linhaIVA0.ContentAlign = ContentAlignment.MiddleLeft;
            linhaIVA0.Cells.Add("");
            Cell CelulaIVA0 = linhaIVA0.Cells.Add("0");
            CelulaIVA0.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA0.Font = FontDetalhes2;
            CelulaIVA0.FontSize = 8;
            linhaIVA0.Cells.Add("");
            linhaIVA0.Cells.Add("");
            Cell CelulaIVA1 = linhaIVA0.Cells.Add(MasterDoc.IncIVA0.ToString("0.00"));
            CelulaIVA1.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA1.Font = FontDetalhes2;
            CelulaIVA1.FontSize = 8;
            linhaIVA0.Cells.Add("");
            linhaIVA0.Cells.Add("");
            Cell CelulaIVA2 = linhaIVA0.Cells.Add(MasterDoc.ValIVA0.ToString("0.00"));
            CelulaIVA2.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA2.Font = FontDetalhes2;
            CelulaIVA2.FontSize = 8;
            linhaIVA0.Cells.Add("");

            Row linhaIVA6 = new Row(Tabela);
            linhaIVA6.Height = 8;
            linhaIVA6.Font = FontDetalhes2;
            linhaIVA6.FontSize = 8;
            linhaIVA6.ContentAlign = ContentAlignment.MiddleLeft;
            linhaIVA6.Cells.Add("");
            // This is the label kept when LstIVAs has no entry for this region with tax code
            // "RED". The next two rows repeat the pattern with "INT"/"13" and "NOR"/"23".
            string IVA = "6";
            // Both comparisons ignore case. codRegiaoIVA is the receiver of Equals, so it must not
            // be null whenever LstIVAs has entries, while a null iva_codregiao simply fails to
            // match. With several matches, the first in list order wins.
            var IVA_REDUZIDA = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) && "RED".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (IVA_REDUZIDA != null)
            {
                int? Taxa = null;
                // Convert.ToInt32 turns the stored rate into a whole number for the label. Any
                // exception is swallowed and leaves Taxa null, so the fallback below prints the
                // raw value's ToString instead.
                try { Taxa = Convert.ToInt32(IVA_REDUZIDA.iva_valor); }
                catch (Exception) { }
                if (Taxa.HasValue) { IVA = Taxa.ToString(); }
                else { IVA = IVA_REDUZIDA.iva_valor.ToString(); }
            }
            Cell CelulaIVA3 = linhaIVA6.Cells.Add(IVA);
            CelulaIVA3.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA3.Font = FontDetalhes2;
            CelulaIVA3.FontSize = 8;
            linhaIVA6.Cells.Add("");
            linhaIVA6.Cells.Add("");
            Cell CelulaIVA4 = linhaIVA6.Cells.Add(MasterDoc.IncIVA6.ToString("0.00"));
            CelulaIVA4.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA4.Font = FontDetalhes2;
            CelulaIVA4.FontSize = 8;
            linhaIVA6.Cells.Add("");
            linhaIVA6.Cells.Add("");
            Cell CelulaIVA5 = linhaIVA6.Cells.Add(MasterDoc.ValIVA6.ToString("0.00"));
            CelulaIVA5.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA5.Font = FontDetalhes2;
            CelulaIVA5.FontSize = 8;
            linhaIVA6.Cells.Add("");

            Row linhaIVA13 = new Row(Tabela);
            linhaIVA13.Height = 8;
            linhaIVA13.Font = FontDetalhes2;
            linhaIVA13.FontSize = 8;
            linhaIVA13.ContentAlign = ContentAlignment.MiddleLeft;
            linhaIVA13.Cells.Add("");
            IVA = "13";
            // Same lookup as the row above but with tax code "INT"; without a match the label
            // stays "13".
            var IVA_INTERMEDIA = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) && "INT".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (IVA_INTERMEDIA != null)
            {
                int? Taxa = null;
                try { Taxa = Convert.ToInt32(IVA_INTERMEDIA.iva_valor); }
                catch (Exception) { }
                if (Taxa.HasValue) { IVA = Taxa.ToString(); }
                else { IVA = IVA_INTERMEDIA.iva_valor.ToString(); }
            }
            Cell CelulaIVA6 = linhaIVA13.Cells.Add(IVA);
            CelulaIVA6.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA6.Font = FontDetalhes2;
            CelulaIVA6.FontSize = 8;
            linhaIVA13.Cells.Add("");
            linhaIVA13.Cells.Add("");
            Cell CelulaIVA7 = linhaIVA13.Cells.Add(MasterDoc.IncIVA13.ToString("0.00"));
            CelulaIVA7.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA7.Font = FontDetalhes2;
            CelulaIVA7.FontSize = 8;
            linhaIVA13.Cells.Add("");
            linhaIVA13.Cells.Add("");
            Cell CelulaIVA8 = linhaIVA13.Cells.Add(MasterDoc.ValIVA13.ToString("0.00"));
            CelulaIVA8.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA8.Font = FontDetalhes2;
            CelulaIVA8.FontSize = 8;
            linhaIVA13.Cells.Add("");

            Row linhaIVA23 = new Row(Tabela);
            linhaIVA23.Height = 8;
            linhaIVA23.Font = FontDetalhes2;
            linhaIVA23.FontSize = 8;
            linhaIVA23.ContentAlign = ContentAlignment.MiddleLeft;
            linhaIVA23.Cells.Add("");
            IVA = "23";
            // Same lookup with tax code "NOR"; without a match the label stays "23".
            var IVA_NORMAL = LstIVAs.FirstOrDefault(i => codRegiaoIVA.Equals(i.iva_codregiao, StringComparison.InvariantCultureIgnoreCase) && "NOR".Equals(i.iva_codtaxa, StringComparison.InvariantCultureIgnoreCase));
            if (IVA_NORMAL != null)
            {
                int? Taxa = null;
                try { Taxa = Convert.ToInt32(IVA_NORMAL.iva_valor); }
                catch (Exception) { }
                if (Taxa.HasValue) { IVA = Taxa.ToString(); }
                else { IVA = IVA_NORMAL.iva_valor.ToString(); }
            }
            Cell CelulaIVA9 = linhaIVA23.Cells.Add(IVA);
            CelulaIVA9.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA9.Font = FontDetalhes2;
            CelulaIVA9.FontSize = 8;
            linhaIVA23.Cells.Add("");
            linhaIVA23.Cells.Add("");
            Cell CelulaIVA10 = linhaIVA23.Cells.Add(MasterDoc.IncIVA23.ToString("0.00"));
            CelulaIVA10.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA10.Font = FontDetalhes2;
            CelulaIVA10.FontSize = 8;
            linhaIVA23.Cells.Add("");
            linhaIVA23.Cells.Add("");
            Cell CelulaIVA11 = linhaIVA23.Cells.Add(MasterDoc.ValIVA23.ToString("0.00"));
            CelulaIVA11.TextAlign = TextAlignment.MiddleRight;
            CelulaIVA11.Font = FontDetalhes2;
            CelulaIVA11.FontSize = 8;
            linhaIVA23.Cells.Add("");

            Row linhaTotalIVA = new Row(Tabela);
            linhaTotalIVA.Height = 8;
            linhaTotalIVA.Font = FontTitulo2;
            linhaTotalIVA.FontSize = 8;
            linhaTotalIVA.ContentAlign = ContentAlignment.MiddleLeft;
            linhaTotalIVA.BackColor = PdfGenerator.CorpoPagina.CorFundoCabecalhos;
            linhaTotalIVA.Cells.Add("");
            // "Total" spans four columns (1 to 4) and takes Estilo, so six Add calls fill all nine
            // columns. Because it also covers the first inner divider, that divider stops at the
            // top of this row.
            Cell CelulaTotIVA1 = linhaTotalIVA.Cells.Add("Total", 4, Estilo);
            CelulaTotIVA1.TextAlign = TextAlignment.MiddleRight;
            CelulaTotIVA1.Font = FontTitulo2;
            CelulaTotIVA1.FontSize = 8;
            linhaTotalIVA.Cells.Add("");
            linhaTotalIVA.Cells.Add("");
            // The total cell shows ValIVA6 + ValIVA13 + ValIVA23, formatted to two decimals; for
            // example 1.20 + 0.65 + 4.60 prints "6.45".
            Cell CelulaTotIVA2 = linhaTotalIVA.Cells.Add((MasterDoc.ValIVA6 + MasterDoc.ValIVA13 + MasterDoc.ValIVA23).ToString("0.00"));
            CelulaTotIVA2.TextAlign = TextAlignment.MiddleRight;
            CelulaTotIVA2.Font = FontTitulo2;
            CelulaTotIVA2.FontSize = 8;
            linhaTotalIVA.Cells.Add("");

            // Rows are added in display order, and Tabela.Height is read between the adds. After
            // the header it gives the header's bottom offset (LinhaCorpoIVA), and just before the
            // Total row it gives that row's top offset (LinhaTotIVA). Moving these reads or adds
            // moves the rules drawn below.
            Tabela.Rows.Add(linhaCabecIVA);
            float LinhaCorpoIVA = Tabela.Height;
            Tabela.Rows.Add(linhaIVA0);
            Tabela.Rows.Add(linhaIVA6);
            Tabela.Rows.Add(linhaIVA13);
            Tabela.Rows.Add(linhaIVA23);
            float LinhaTotIVA = Tabela.Height;
            Tabela.Rows.Add(linhaTotalIVA);

            // The divider x positions are the left offset 15 plus the widths up to each content
            // column's trailing spacer. With the widths above, Coluna1NReg = 15+4+16+4 = 39 and
            // Coluna2NReg = 39+4+40+4 = 87.
            float Coluna1NReg = (float)(15 + Tabela.Columns[0].Width + Tabela.Columns[1].Width + Tabela.Columns[2].Width);
            float Coluna2NReg = (float)(Coluna1NReg + Tabela.Columns[3].Width + Tabela.Columns[4].Width + Tabela.Columns[5].Width);

            Tabela.Border = PdfGenerator.CorpoPagina.Bordocabecalhos;

            // The table is drawn before the lines so the rules paint over it. Every x here assumes
            // the same left offset of 15.
            Pagina.DrawTable((float)15, TopoActual, (float)Tabela.Height, Tabela);
            // These horizontal rules sit under the header and above the Total row and span the
            // full table width from x=15.
            Pagina.DrawLine((float)15, (float)TopoActual + LinhaCorpoIVA, (float)15 + Tabela.Width, (float)TopoActual + LinhaCorpoIVA, 1, LineStyle.Solid, PDFColor.Black);
            Pagina.DrawLine((float)15, (float)TopoActual + LinhaTotIVA, (float)15 + Tabela.Width, (float)TopoActual + LinhaTotIVA, 1, LineStyle.Solid, PDFColor.Black);
            // The first divider ends at the top of the Total row, where the merged "Total" cell
            // begins. The second runs down to the bottom of the table.
            Pagina.DrawLine(Coluna1NReg, (float)TopoActual, Coluna1NReg, (float)TopoActual + LinhaTotIVA, 1, LineStyle.Solid, PDFColor.Black);
            Pagina.DrawLine(Coluna2NReg, (float)TopoActual, Coluna2NReg, (float)TopoActual + Tabela.Height, 1, LineStyle.Solid, PDFColor.Black);
            return Tabela;
        }

        /// <summary>
        /// Builds and draws the line-item table and returns it. It has a header, one block per
        /// entry of MasterDoc.LstDetalhes, blank filler rows when there are few lines, and then
        /// divider lines. An entry with non-blank Texto becomes an underlined text row. Otherwise
        /// its Detalhe record becomes an item row, plus an observation row when it has one.
        /// </summary>
        private static Table ImprimirDetalhesTalao(PDFGraphics Pagina, float LarguraPagina, MasterDocumento MasterDoc, float TopoActual, PDFFont FontTitulo2, PDFFont FontDetalhes2)
        {
            // The context is used only to look up a VAT description for each item row, one query
            // per item. It is disposed when the method leaves, including when drawing throws.
            using (var ESCtx = EFLoader.LoadInstance())
            {
                Table Tabela = new Table();
                Tabela.CellPadding = 0;
                Tabela.Columns.Add(4);
                Tabela.Columns.Add(Convert.ToSingle(85));
                Tabela.Columns.Add(4);
                Tabela.Columns.Add(4);
                Tabela.Columns.Add(Convert.ToSingle(20));
                Tabela.Columns.Add(4);
                Tabela.Columns.Add(4);
                Tabela.Columns.Add(Convert.ToSingle(27));
                Tabela.Columns.Add(4);
                Tabela.Columns.Add(4);
                // largInicial adds columns 0 to 8: 4+85+4+4+20+4+4+27+4 = 156.
                float largInicial = Tabela.Columns[0].Width + Tabela.Columns[1].Width + Tabela.Columns[2].Width + Tabela.Columns[3].Width + Tabela.Columns[4].Width + Tabela.Columns[5].Width + Tabela.Columns[6].Width + Tabela.Columns[7].Width + Tabela.Columns[8].Width;
                // The Total column (index 10) takes the rest of the page: LarguraPagina − 194. The
                // whole table is then LarguraPagina − 30 wide and, drawn at x=15, ends at
                // LarguraPagina − 15. For example, LarguraPagina 300 gives a 106-wide column and a
                // table spanning 15 to 285. A page narrower than 194 makes this width negative.
                Tabela.Columns.Add(Convert.ToSingle(LarguraPagina - (38f + largInicial)));
                Tabela.Columns.Add(4);
                Tabela.FontSize = 8;

                // Twelve header cells map one to one onto the twelve columns, with titles at 1, 4,
                // 7 and 10 and empty spacers elsewhere.
                Row linhaCabecDoc = new Row(Tabela);
                linhaCabecDoc.Height = CorpoPagina.AlturaLinhasDetalheTalao;
                linhaCabecDoc.Font = FontTitulo2;
                linhaCabecDoc.FontSize = 8;
                linhaCabecDoc.ContentAlign = ContentAlignment.MiddleLeft;
                linhaCabecDoc.BackColor = PdfGenerator.CorpoPagina.CorFundoCabecalhos;
                linhaCabecDoc.Cells.Add("");
                Cell CelulaCabecDoc = linhaCabecDoc.Cells.Add("Descrição");
                CelulaCabecDoc.TextAlign = TextAlignment.MiddleCenter;
                CelulaCabecDoc.Font = FontTitulo2;
                CelulaCabecDoc.FontSize = 8;
                linhaCabecDoc.Cells.Add("");
                linhaCabecDoc.Cells.Add("");
                Cell CelulaCabecDoc2 = linhaCabecDoc.Cells.Add("Qt.");
                CelulaCabecDoc2.TextAlign = TextAlignment.MiddleCenter;
                CelulaCabecDoc2.Font = FontTitulo2;
                CelulaCabecDoc2.FontSize = 8;
                linhaCabecDoc.Cells.Add("");
                linhaCabecDoc.Cells.Add("");
                Cell CelulaCabecDoc3 = linhaCabecDoc.Cells.Add("P.Unit.");
                CelulaCabecDoc3.TextAlign = TextAlignment.MiddleCenter;
                CelulaCabecDoc3.Font = FontTitulo2;
                CelulaCabecDoc3.FontSize = 8;
                linhaCabecDoc.Cells.Add("");
                linhaCabecDoc.Cells.Add("");
                Cell CelulaCabecDoc4 = linhaCabecDoc.Cells.Add("Total");
                CelulaCabecDoc4.TextAlign = TextAlignment.MiddleCenter;
                CelulaCabecDoc4.Font = FontTitulo2;
                CelulaCabecDoc4.FontSize = 8;
                linhaCabecDoc.Cells.Add("");

                Tabela.Rows.Add(linhaCabecDoc);
                // This is read right after the header is added, so it is the header's bottom
                // offset and places the horizontal rule under it.
                float LinhaCorpoDoc = Tabela.Height;
                // Linha counts item, observation and text rows, but not the 4-high spacer rows. It
                // decides how many filler rows follow the loop.
                int Linha = 0;
                foreach (DetalheMaster Detalhe in MasterDoc.LstDetalhes)
                {
                    if (string.IsNullOrWhiteSpace(Detalhe.Texto))
                    {
                        #region Documento
                        Row linhaDoc = new Row(Tabela);
                        linhaDoc.Height = CorpoPagina.AlturaLinhasDetalheTalao;
                        linhaDoc.Font = FontDetalhes2;
                        linhaDoc.FontSize = 8;
                        linhaDoc.ContentAlign = ContentAlignment.BottomLeft;
                        linhaDoc.Cells.Add("");
                        // A bracketed adjustment note is added only when cde_valormulta,
                        // cde_valordesconto or cde_valordescquant is non-zero; nulls count as 0.
                        if (Detalhe.Detalhe.cde_valormulta.GetValueOrDefault(0) != 0 || Detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) != 0 || Detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0) != 0)
                        {
                            string Decr = Detalhe.Detalhe.cde_descricao;
                            string Desc = "";
                            if (Detalhe.Detalhe.cde_valormulta.GetValueOrDefault(0) != 0) { Desc = "Agrav. " + Detalhe.Detalhe.cde_valormulta.GetValueOrDefault(0).ToString("0.00"); }
                            // A separating space goes in only when the "Agrav." part exists and
                            // the two discount fields sum to non-zero. For example, multa 0.75,
                            // desconto -1.50 and descquant 0 give "Agrav. 0.75 Desc. -1.50".
                            Desc += (Desc != "" && Detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) + Detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0) != 0) ? " " : "";
                            // The two discount fields are shown as one summed value. If they
                            // cancel (2 and -2), no "Desc." part appears even though the outer
                            // test passed.
                            if (Detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) + Detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0) != 0) { Desc += "Desc. " + (Detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) + Detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0)).ToString("0.00"); }
                            // This covers the case where the outer test passed only because the
                            // discounts cancel while cde_valormulta is zero. Desc then stays empty
                            // and no empty brackets are written.
                            if (!string.IsNullOrWhiteSpace(Desc)) { Decr = Decr + " (" + Desc + ")"; }
                            // Appends " - " and the description of the first spoiva row whose
                            // iva_cod equals cde_codti. When no row matches, Iva is null and the
                            // member access throws. The catch then keeps the text without the
                            // suffix, as it does for any query failure.
                            try { var Iva = ESCtx.spoiva.FirstOrDefault(p => p.iva_cod == Detalhe.Detalhe.cde_codti); Decr = Decr + " - " + Iva.iva_descricao; }
                            catch (Exception) { }
                            Cell Celula = linhaDoc.Cells.Add(Decr);
                            Celula.TextAlign = TextAlignment.TopLeft;
                            Celula.Font = FontDetalhes2;
                            Celula.FontSize = 8;
                        }
                        else
                        {
                            // Same VAT suffix lookup, without a note, for lines whose three
                            // adjustment fields are all zero or null.
                            string Descr = Detalhe.Detalhe.cde_descricao;
                            try { var Iva = ESCtx.spoiva.FirstOrDefault(p => p.iva_cod == Detalhe.Detalhe.cde_codti); Descr = Descr + " - " + Iva.iva_descricao; }
                            catch (Exception) { }
                            Cell Celula = linhaDoc.Cells.Add(Descr);
                            Celula.TextAlign = TextAlignment.TopLeft;
                            Celula.Font = FontDetalhes2;
                            Celula.FontSize = 8;
                        }
                        linhaDoc.Cells.Add("");
                        linhaDoc.Cells.Add("");
                        // Quantity and unit price count as 0 when null and print with two decimals
                        // in the current culture.
                        Cell CelulaDoc = linhaDoc.Cells.Add(Detalhe.Detalhe.cde_quant.GetValueOrDefault(0).ToString("0.00"));
                        CelulaDoc.TextAlign = TextAlignment.MiddleRight;
                        CelulaDoc.Font = FontDetalhes2;
                        CelulaDoc.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        linhaDoc.Cells.Add("");
                        Cell CelulaDoc2 = linhaDoc.Cells.Add(Detalhe.Detalhe.cde_punit.GetValueOrDefault(0).ToString("0.00"));
                        CelulaDoc2.TextAlign = TextAlignment.MiddleRight;
                        CelulaDoc2.Font = FontDetalhes2;
                        CelulaDoc2.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        linhaDoc.Cells.Add("");
                        // The line total is quant × punit plus cde_valordesconto,
                        // cde_valordescquant and cde_valormulta as stored, rounded to 2 places
                        // with midpoints away from zero. A discount lowers it only when stored as
                        // a negative value. For example, 2 × 10.00 − 1.50 + 0 + 0.75 = 19.25.
                        Cell CelulaDoc3 = linhaDoc.Cells.Add(Math.Round(((Detalhe.Detalhe.cde_quant.GetValueOrDefault(0) * Detalhe.Detalhe.cde_punit.GetValueOrDefault(0)) + Detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) + Detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0) + Detalhe.Detalhe.cde_valormulta.GetValueOrDefault(0)), 2, MidpointRounding.AwayFromZero).ToString("0.00"));
                        CelulaDoc3.TextAlign = TextAlignment.MiddleRight;
                        CelulaDoc3.Font = FontDetalhes2;
                        CelulaDoc3.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        Tabela.Rows.Add(linhaDoc);
                        Linha++;
                        // An observation row follows the item only when cde_obs has visible text.
                        // It has just three cells, so the note sits in the description column.
                        if (!string.IsNullOrWhiteSpace(Detalhe.Detalhe.cde_obs))
                        {
                            Row linhaObs = new Row(Tabela);
                            linhaObs.Height = CorpoPagina.AlturaLinhasDetalheTalao;
                            linhaObs.Font = FontDetalhes2;
                            linhaObs.FontSize = 8;
                            linhaObs.ContentAlign = ContentAlignment.BottomLeft;
                            linhaObs.Cells.Add("");
                            Cell CelulaObs = linhaObs.Cells.Add(Detalhe.Detalhe.cde_obs);
                            CelulaObs.TextAlign = TextAlignment.TopLeft;
                            CelulaObs.Font = FontDetalhes2;
                            CelulaObs.FontSize = 8;
                            linhaObs.Cells.Add("");
                            Tabela.Rows.Add(linhaObs);
                            Linha++;
                        }
                        #endregion
                        // A 4-high spacer follows every item entry except the one at the last
                        // position of LstDetalhes. IndexOf searches the list from the start on
                        // each check.
                        if (MasterDoc.LstDetalhes.IndexOf(Detalhe) != MasterDoc.LstDetalhes.Count - 1)
                        {
                            Row LinhaEspaco = new Row(Tabela);
                            LinhaEspaco.Height = 4;
                            LinhaEspaco.Font = FontDetalhes2;
                            LinhaEspaco.FontSize = 8;
                            LinhaEspaco.ContentAlign = ContentAlignment.BottomLeft;
                            Tabela.Rows.Add(LinhaEspaco);
                        }
                    }
                    else
                    {
                        #region Texto
                        // A text entry gets its spacer before it instead, unless it is first in
                        // the list.
                        if (MasterDoc.LstDetalhes.IndexOf(Detalhe) > 0)
                        {
                            Row LinhaEspaco = new Row(Tabela);
                            LinhaEspaco.Height = 4;
                            LinhaEspaco.Font = FontDetalhes2;
                            LinhaEspaco.FontSize = 8;
                            LinhaEspaco.ContentAlign = ContentAlignment.BottomLeft;
                            Tabela.Rows.Add(LinhaEspaco);
                        }
                        // Text rows use the detail row height and underline their single text cell
                        // in the description column.
                        Row linhaTexto = new Row(Tabela);
                        linhaTexto.Height = CorpoPagina.AlturaLinhasDetalheTalao;
                        linhaTexto.Font = FontDetalhes2;
                        linhaTexto.FontSize = 8;
                        linhaTexto.ContentAlign = ContentAlignment.BottomLeft;
                        linhaTexto.Cells.Add("");
                        Cell CelulaTexto = linhaTexto.Cells.Add(Detalhe.Texto);
                        CelulaTexto.TextAlign = TextAlignment.TopLeft;
                        CelulaTexto.Font = FontDetalhes2;
                        CelulaTexto.TextUnderline = true;
                        CelulaTexto.FontSize = 8;
                        linhaTexto.Cells.Add("");
                        Tabela.Rows.Add(linhaTexto);
                        Linha++;
                        #endregion
                    }
                }
                //Fizemos isto para que o template fique com mais linhas,e visualmente mais bonito
                if (Linha < 3)
                {
                    // The loop runs from Linha to 3 and adds 4 − Linha empty rows. Linha 0 gives 4
                    // and Linha 2 gives 2, so a table with fewer than three content rows ends with
                    // four. With Linha 3 or more, nothing is added.
                    for (int i = Linha; i < 4; i++)
                    {
                        // Filler rows copy the twelve-cell item layout with empty text, so they
                        // take the same height and column layout as real item rows.
                        Row linhaDoc = new Row(Tabela);
                        linhaDoc.Height = CorpoPagina.AlturaLinhasDetalheTalao;
                        linhaDoc.Font = FontDetalhes2;
                        linhaDoc.ContentAlign = ContentAlignment.MiddleLeft;
                        linhaDoc.Cells.Add("");
                        Cell Celula = linhaDoc.Cells.Add("");
                        Celula.TextAlign = TextAlignment.TopLeft;
                        Celula.Font = FontDetalhes2;
                        Celula.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        linhaDoc.Cells.Add("");
                        Cell CelulaDoc = linhaDoc.Cells.Add("");
                        CelulaDoc.TextAlign = TextAlignment.MiddleRight;
                        CelulaDoc.Font = FontDetalhes2;
                        CelulaDoc.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        linhaDoc.Cells.Add("");
                        Cell CelulaDoc2 = linhaDoc.Cells.Add("");
                        CelulaDoc2.TextAlign = TextAlignment.MiddleRight;
                        CelulaDoc2.Font = FontDetalhes2;
                        CelulaDoc2.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        linhaDoc.Cells.Add("");
                        Cell CelulaDoc3 = linhaDoc.Cells.Add("");
                        CelulaDoc3.TextAlign = TextAlignment.MiddleRight;
                        CelulaDoc3.Font = FontDetalhes2;
                        CelulaDoc3.FontSize = 8;
                        linhaDoc.Cells.Add("");
                        Tabela.Rows.Add(linhaDoc);
                    }
                }

                // The border is set after all rows, filler included, are in place and before the
                // table is drawn.
                Tabela.Border = PdfGenerator.CorpoPagina.Bordocabecalhos;

                // Divider x positions after the description, quantity and unit-price columns:
                // 15+4+85+4 = 108, then 108+4+20+4 = 136 and 136+4+27+4 = 171.
                float Coluna1NReg = (float)(15 + Tabela.Columns[0].Width + Tabela.Columns[1].Width + Tabela.Columns[2].Width);
                float Coluna2NReg = (float)(Coluna1NReg + Tabela.Columns[3].Width + Tabela.Columns[4].Width + Tabela.Columns[5].Width);
                float Coluna3NReg = (float)(Coluna2NReg + Tabela.Columns[6].Width + Tabela.Columns[7].Width + Tabela.Columns[8].Width);
                // The table is drawn first so the rules paint on top. The header rule spans 15 to
                // LarguraPagina − 15, the full table width, and the three dividers run from the
                // top to the bottom of the table, filler rows included.
                Pagina.DrawTable((float)15, TopoActual, (float)Tabela.Height, Tabela);
                Pagina.DrawLine((float)15, (float)TopoActual + LinhaCorpoDoc, (float)(LarguraPagina - 15), (float)TopoActual + LinhaCorpoDoc, 1, LineStyle.Solid, PDFColor.Black);
                Pagina.DrawLine(Coluna1NReg, (float)TopoActual, Coluna1NReg, (float)TopoActual + Tabela.Height, 1, LineStyle.Solid, PDFColor.Black);
                Pagina.DrawLine(Coluna2NReg, (float)TopoActual, Coluna2NReg, (float)TopoActual + Tabela.Height, 1, LineStyle.Solid, PDFColor.Black);
                Pagina.DrawLine(Coluna3NReg, (float)TopoActual, Coluna3NReg, (float)TopoActual + Tabela.Height, 1, LineStyle.Solid, PDFColor.Black);
                return Tabela;
            }
        }
    }
}
