/*
 * Lays out the A5 version of a printed document with the dbAutoTrack PDF writer. Three static
 * methods draw fixed header boxes directly onto the page. The first, at the top right, holds the
 * document type, number, copy and issue data. The taxpayer/user-number box and the user address
 * box sit above it in a column whose bottom edge is at y 117.5. ImprimirNIFNUtenteA5 must run
 * before ImprimirDadosUtenteA5, because the address box is sized and placed from the finished NIF
 * table. The instance methods build an 18-column details table row by row and return it undrawn.
 * Every content row is measured, rounded up to a multiple of CorpoPagina.AlturaLinhasDetalheA5 and
 * counted in the shared _index field.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {

        /// <summary>
        /// Builds a four-column box from three rows: type and number, copy labels, then issue
        /// date/time and operator. It draws the box at x 279.2 (50 + 229.2) and y 15 and returns
        /// the table so callers can read its size.
        /// </summary>
        private static Table ImprimirDadosDocumentoA5(PDFGraphics graphics, string strTipoDoc, string strDocumento, string strVia, string strCopia, DateTime dtDataEmissao, string strOpoerador, Table tbDadosEmpresa, Table tbDadosUtente)
        {
            // The PDFFont is built from the System.Drawing font before that font is disposed, and
            // only pdfFnt is used afterwards.
            Font fnt = new Font("Gill Sans MT", 8);
            PDFFont pdfFnt = new PDFFont(fnt, true);
            fnt.Dispose();
            Table tbDados = new Table();
            // Spacer, text, spacer, text: 4 + 176.4 + 4 + 116.4 = 300.8 wide, the same total as
            // the two user boxes. Each row below therefore adds exactly four cells in this order.
            tbDados.Columns.Add(4);
            tbDados.Columns.Add(Convert.ToSingle(176.4));
            tbDados.Columns.Add(4);
            tbDados.Columns.Add(Convert.ToSingle(116.4));
            tbDados.ContentAlign = ContentAlignment.MiddleLeft;

            Row rowNum = new Row(tbDados);
            rowNum.Height = 5;
            rowNum.Font = HeaderPagina.FontTitulos;
            rowNum.FontSize = 8;
            rowNum.BackColor = HeaderPagina.CorFundoCabecalhos;
            rowNum.Cells.Add("");
            Cell cell1F2 = rowNum.Cells.Add(strTipoDoc);
            cell1F2.TextAlign = TextAlignment.Left;
            cell1F2.Font = HeaderPagina.FontTitulos;
            cell1F2.FontSize = 8;
            cell1F2.Wrap = true;
            rowNum.Cells.Add("");
            Cell cell1F4 = rowNum.Cells.Add(strDocumento);
            cell1F4.TextAlign = TextAlignment.Left;
            cell1F4.Font = HeaderPagina.FontTitulos;
            cell1F4.FontSize = 8;
            cell1F4.Wrap = true;

            Row rowTP = new Row(tbDados);
            rowTP.Height = 5;
            rowTP.Font = pdfFnt;
            rowTP.FontSize = 8;
            rowTP.BackColor = HeaderPagina.CorFundoCabecalhos;
            rowTP.Cells.Add("");
            Cell cell2F2 = rowTP.Cells.Add(strVia);
            cell2F2.TextAlign = TextAlignment.Left;
            cell2F2.Font = pdfFnt;
            // Copy labels stay on one line, unlike the title cells above, which may wrap.
            cell2F2.Wrap = false;
            rowTP.Cells.Add("");
            Cell cell2F4 = rowTP.Cells.Add(strCopia);
            cell2F4.TextAlign = TextAlignment.Left;
            cell2F4.Font = pdfFnt;
            cell2F4.Wrap = false;            

            Row rowH = new Row(tbDados);
            rowH.Height = 10;
            rowH.Font = pdfFnt;
            rowH.FontSize = 8;
            rowH.BackColor = HeaderPagina.CorFundoCabecalhos;
      
            //// linha 1 coluna 1
            rowH.Cells.Add("");

            //// linha 1 coluna 2
            Cell cell1 = rowH.Cells.Add("Data de Emissão " + dtDataEmissao.ToShortDateString() + " " + dtDataEmissao.ToShortTimeString());
            cell1.TextAlign = TextAlignment.Left;
            cell1.Font = pdfFnt;
            cell1.Wrap = false;

            //// linha 1 coluna 3
            rowH.Cells.Add("");

            //// linha 1 coluna 4
            Cell cell = rowH.Cells.Add("Operador: " + strOpoerador);
            cell.TextAlign = TextAlignment.Left;
            cell.Font = pdfFnt;
            cell.Wrap = true;

            // Rows are added in the order they are drawn, which the separator line below depends
            // on.
            tbDados.Rows.Add(rowNum);
            tbDados.Rows.Add(rowTP);
            tbDados.Rows.Add(rowH);
            tbDados.Border = HeaderPagina.Bordocabecalhos;
            graphics.DrawTable((50 + Convert.ToSingle(229.2)), 15, tbDados.Height, tbDados);
            // The separator runs across the full table width at the bottom of the second row. With
            // the set heights that is y = 15 + 5 + 5 = 25, between the copy row and the
            // date/operator row.
            graphics.DrawLine((50 + Convert.ToSingle(229.2)), 15 + rowNum.Height + rowTP.Height, (50 + Convert.ToSingle(229.2)) + tbDados.Width, 15 + rowNum.Height + rowTP.Height, 0.5f, LineStyle.Solid, PDFColor.Black);
            return tbDados;
        }

        /// <summary>
        /// Builds the taxpayer/user-number box from a 2-high padding row, a 7-high row and an
        /// optional 7-high row. A closing 2-high padding row follows, and the box is drawn with its
        /// bottom at y 117.5.
        /// </summary>
        private static Table ImprimirNIFNUtenteA5(PDFGraphics graphics, string strNUtente, string strNIFUtente, string LabelAdicional, string ValorAdicional)
        {
            Font fnt = new Font("Gill Sans MT", 8);
            PDFFont pdfFnt = new PDFFont(fnt, true);
            fnt.Dispose();
            Table tbNIFNutente = new Table();
            tbNIFNutente.CellPadding = 0;
            // Six columns, 4 + 180.8 + 4 + 4 + 104 + 4 = 300.8, so this box lines up under the
            // document data box. The content rows add six cells each.
            tbNIFNutente.Columns.Add(4);
            tbNIFNutente.Columns.Add(Convert.ToSingle(180.8));
            tbNIFNutente.Columns.Add(4);
            tbNIFNutente.Columns.Add(4);
            tbNIFNutente.Columns.Add(Convert.ToSingle(104));
            tbNIFNutente.Columns.Add(4);
            Row rowNIFNUtente1 = new Row(tbNIFNutente);
            rowNIFNUtente1.Height = 2;
            rowNIFNUtente1.Font = pdfFnt;
            rowNIFNUtente1.BackColor = HeaderPagina.CorFundoCabecalhos2;
            // One cell spanning five columns gives an empty coloured band instead of six separate
            // cells.
            rowNIFNUtente1.Cells.Add("", 5, new TableStyle(pdfFnt, 8, PDFColor.Black));
            Row rowNIFNUtente2 = new Row(tbNIFNutente);
            rowNIFNUtente2.Height = 7;
            rowNIFNUtente2.Font = pdfFnt;
            rowNIFNUtente2.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowNIFNUtente2.Cells.Add("");
            Cell cell1Row2NIFUtente = rowNIFNUtente2.Cells.Add("Nº Contribuinte " + strNIFUtente);
            cell1Row2NIFUtente.TextAlign = TextAlignment.Left;
            cell1Row2NIFUtente.Font = pdfFnt;
            cell1Row2NIFUtente.FontSize = 8;            
            rowNIFNUtente2.Cells.Add("");
            rowNIFNUtente2.Cells.Add("");
            Cell cell2Row2NumUtente = rowNIFNUtente2.Cells.Add("Utente Nº " + strNUtente);
            cell2Row2NumUtente.TextAlign = TextAlignment.Left;
            cell2Row2NumUtente.Font = pdfFnt;
            cell2Row2NumUtente.FontSize = 8;
            rowNIFNUtente2.Cells.Add("");

            Row rowNIFNUtente3 = null;
            // Both the label and the value must be non-blank to print the extra line. Otherwise
            // the else branch adds an empty row of the same 7 height, so the box stays 2 + 7 + 7 +
            // 2 = 18 high either way.
            if (!string.IsNullOrWhiteSpace(ValorAdicional) && !string.IsNullOrWhiteSpace(LabelAdicional))
            {
                rowNIFNUtente3 = new Row(tbNIFNutente);
                rowNIFNUtente3.Height = 7;
                rowNIFNUtente3.Font = pdfFnt;
                rowNIFNUtente3.BackColor = HeaderPagina.CorFundoCabecalhos2;

                rowNIFNUtente3.Cells.Add("");
                Cell cell2Row2Adicional = rowNIFNUtente3.Cells.Add(LabelAdicional + " " + ValorAdicional);
                cell2Row2Adicional.TextAlign = TextAlignment.Left;
                cell2Row2Adicional.Font = pdfFnt;
                cell2Row2Adicional.FontSize = 8;
                rowNIFNUtente3.Cells.Add("");
                rowNIFNUtente3.Cells.Add("");
                Cell cell1Row2Adicional = rowNIFNUtente3.Cells.Add("");
                cell1Row2Adicional.TextAlign = TextAlignment.Left;
                cell1Row2Adicional.Font = pdfFnt;
                rowNIFNUtente3.Cells.Add("");
            }
            else
            {
                rowNIFNUtente3 = new Row(tbNIFNutente);
                rowNIFNUtente3.Height = 7;
                rowNIFNUtente3.Font = pdfFnt;
                rowNIFNUtente3.BackColor = HeaderPagina.CorFundoCabecalhos2;
                rowNIFNUtente3.Cells.Add("");
                Cell cell2Row2Adicional = rowNIFNUtente3.Cells.Add("");
                cell2Row2Adicional.TextAlign = TextAlignment.Left;
                cell2Row2Adicional.Font = pdfFnt;
                cell2Row2Adicional.FontSize = 8;
                rowNIFNUtente3.Cells.Add("");
                rowNIFNUtente3.Cells.Add("");
                Cell cell1Row2Adicional = rowNIFNUtente3.Cells.Add("");
                cell1Row2Adicional.TextAlign = TextAlignment.Left;
                cell1Row2Adicional.Font = pdfFnt;
                rowNIFNUtente3.Cells.Add("");
            }

            Row rowNIFNUtente4 = new Row(tbNIFNutente);
            rowNIFNUtente4.Height = 2;
            rowNIFNUtente4.Font = pdfFnt;
            rowNIFNUtente4.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowNIFNUtente4.Cells.Add("", 5, new TableStyle(pdfFnt, 8, PDFColor.Black));

            tbNIFNutente.Rows.Add(rowNIFNUtente1);
            tbNIFNutente.Rows.Add(rowNIFNUtente2);
            if (rowNIFNUtente3 != null)
            {
                tbNIFNutente.Rows.Add(rowNIFNUtente3);
            }            
            tbNIFNutente.Rows.Add(rowNIFNUtente4);
            tbNIFNutente.Border = HeaderPagina.Bordocabecalhos;
            // Top y = 125 - (height + 7.5). For a height of 18 that is 125 - 25.5 = 99.5, leaving
            // the bottom edge at 117.5.
            graphics.DrawTable((50 + Convert.ToSingle(229.2)), 125 - (tbNIFNutente.Height + Convert.ToSingle(7.5)), tbNIFNutente.Height, tbNIFNutente);
            return tbNIFNutente;
        }

        /// <summary>
        /// Builds the address box (name, street, postcode plus locality) and stacks it directly on
        /// top of the NIF box passed in. Its padding rows are sized so both boxes fill a fixed 70.7
        /// band.
        /// </summary>
        private static Table ImprimirDadosUtenteA5(PDFGraphics graphics, string strNUtente, string strNomeUtente, string strMoradaUtente, string strCodPostalUtente, string strLocalidadeUtente, Table tbDadosEmpresa, Table tbNIFNutente)
        {
            Font fnt = new Font("Gill Sans MT", 8);
            PDFFont pdfFnt = new PDFFont(fnt, true);
            fnt.Dispose();
            Table tbDadosUtente = new Table();
            tbDadosUtente.CellPadding = 0;
            // Same 300.8 total as the NIF box, but the text starts in the third column and spans
            // three (180.8 + 4 + 104). Each text line is indented one spacer further.
            tbDadosUtente.Columns.Add(4);
            tbDadosUtente.Columns.Add(4);
            tbDadosUtente.Columns.Add(Convert.ToSingle(180.8));
            tbDadosUtente.Columns.Add(4);
            tbDadosUtente.Columns.Add(Convert.ToSingle(104));
            tbDadosUtente.Columns.Add(4);

            Row rowDU1 = new Row(tbDadosUtente);
            // Height 0 is a placeholder; the real top and bottom padding is set after the
            // calculation below.
            rowDU1.Height = 0;
            rowDU1.Font = pdfFnt;

            rowDU1.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowDU1.Cells.Add("", 5, new TableStyle(pdfFnt, 8, PDFColor.Black));

            Row rowDU2 = new Row(tbDadosUtente);
            rowDU2.Height = 5;
            rowDU2.Font = pdfFnt;
            rowDU2.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowDU2.Cells.Add("");
            rowDU2.Cells.Add("");
            // The three-column span with a zero, transparent border keeps long names inside one
            // borderless cell.
            Cell cell1Row2Est = rowDU2.Cells.Add(strNomeUtente, 3, new TableStyle(pdfFnt, 8, new Border(0, PDFColor.Transparent)));
            cell1Row2Est.TextAlign = TextAlignment.Left;
            cell1Row2Est.Font = pdfFnt;
            cell1Row2Est.Wrap = true;
            rowDU2.Cells.Add("");

            Row rowDU3 = new Row(tbDadosUtente);
            rowDU3.Height = 5;
            rowDU3.Font = pdfFnt;
            rowDU3.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowDU3.Cells.Add("");
            rowDU3.Cells.Add("");
            Cell cell1Row3Morada = rowDU3.Cells.Add(strMoradaUtente, 3, new TableStyle(pdfFnt, 8, new Border(0, PDFColor.Transparent)));
            cell1Row3Morada.TextAlign = TextAlignment.Left;
            cell1Row3Morada.Font = pdfFnt;
            cell1Row3Morada.Wrap = true;
            rowDU3.Cells.Add("");

            Row rowDU4 = new Row(tbDadosUtente);
            rowDU4.Height = 5;
            rowDU4.Font = pdfFnt;
            rowDU4.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowDU4.Cells.Add("");
            rowDU4.Cells.Add("");
            Cell cell1Row4CodPostal = rowDU4.Cells.Add(strCodPostalUtente + " " + strLocalidadeUtente, 3, new TableStyle(pdfFnt, 8, new Border(0, PDFColor.Transparent)));
            cell1Row4CodPostal.TextAlign = TextAlignment.Left;
            cell1Row4CodPostal.Font = pdfFnt;
            cell1Row4CodPostal.Wrap = true;
            rowDU4.Cells.Add("");

            Row rowDU5 = new Row(tbDadosUtente);
            rowDU5.Height = 0;
            rowDU5.Font = pdfFnt;

            rowDU5.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rowDU5.Cells.Add("", 5, new TableStyle(pdfFnt, 8, PDFColor.Black));

            // If the calculation throws, fNifHeight stays 0 and both padding rows collapse to
            // nothing.
            float fNifHeight = 0;
            try
            {
                float fTabelaTelemoveisHeight = rowDU2.Height + rowDU3.Height + rowDU4.Height;
                // Padding = (70.7 - NIF height - 15 - three text rows) / 2. For an 18-high NIF
                // box: (70.7 - 18 - 15 - 15) / 2 = 11.35.
                fNifHeight = (70.7f - tbNIFNutente.Height - 15 - fTabelaTelemoveisHeight) / 2;
            }
            catch (Exception)
            {

            }
            
            // The top pad gets the full value and the bottom pad a quarter. With 11.35 that is
            // 11.35 above the name and 2.8375 below the locality.
            rowDU1.Height = fNifHeight;
            rowDU5.Height = fNifHeight / 4;

            tbDadosUtente.Rows.Add(rowDU1);
            tbDadosUtente.Rows.Add(rowDU2);
            tbDadosUtente.Rows.Add(rowDU3);
            tbDadosUtente.Rows.Add(rowDU4);
            tbDadosUtente.Rows.Add(rowDU5);
            tbDadosUtente.Border = HeaderPagina.Bordocabecalhos;
            // The top is offset by both tables' heights plus 7.5, so this box ends exactly where
            // the NIF box drawn by ImprimirNIFNUtenteA5 begins.
            graphics.DrawTable((50 + Convert.ToSingle(229.2)), 125 - (tbDadosUtente.Height + tbNIFNutente.Height + Convert.ToSingle(7.5)), tbDadosUtente.Height, tbDadosUtente);

            return tbDadosUtente;
        }

        #region Detalhes ////////////////////////////////////////////////////

        /// <summary>
        /// Adds the header row. Each of the six captions spans three columns, so it covers one
        /// spacer/text/spacer group set up by CriarColunasDetalheA5. The header does not change
        /// _index.
        /// </summary>
        private void CriarHeaderDetalhesA5(Table Tabela, TableStyle Estilo)
        {
            Row rowHeader = new Row(Tabela, Estilo);

            rowHeader.Height = Convert.ToSingle(12.5);

            rowHeader.Cells.Add("Descrição do Serviço", 3, Estilo);
            rowHeader.Cells.Add("Qt.", 3, Estilo);
            rowHeader.Cells.Add("%" + Environment.NewLine + "IVA", 3, Estilo);
            rowHeader.Cells.Add("P.Unit.", 3, Estilo);
            rowHeader.Cells.Add("Agravamento (+)" + Environment.NewLine + "Desconto (-)", 3, Estilo);
            rowHeader.Cells.Add("Total" + Environment.NewLine + "(IVA incluido)", 3, Estilo);

            Tabela.Rows.Add(rowHeader);
        }

        /// <summary>
        /// Creates six groups of spacer, text and spacer, 18 columns 530 wide in total. Every
        /// detail row must add cells covering exactly 18 columns in this order.
        /// </summary>
        private void CriarColunasDetalheA5(Table Tabela)
        {
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(211)); //descricao do serv.
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(27)); //qt
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(34)); //% IVA
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(71)); //P.unit
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(70)); //Agra/desc
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(69)); //Total(iva)
            Tabela.Columns.Add(Convert.ToSingle(4));
        }

        /// <summary>
        /// Adds an empty row: a spacer, one empty cell spanning the 16 inner columns, and a spacer.
        /// It uses the same measure-and-round steps as the other row builders.
        /// </summary>
        private void CriarLinhaDetalheEmBrancoA5(Table Tabela, TableStyle Estilo)
        {
            TableStyle s = new TableStyle(Estilo.Font, 8, PDFColor.Black, TextAlignment.Left);

            Row row = new Row(Tabela, Estilo);
            row.Height = CorpoPagina.AlturaLinhasDetalheA5;
            row.ContentAlign = ContentAlignment.BottomLeft;
            row.KeepTogether = true;

            // The table height before the row is added; the difference afterwards is the height
            // the row really takes once wrapping is applied.
            float alt = Tabela.Height;

            row.Cells.Add("");
            row.Cells.Add("", 16, s).ContentAlign = ContentAlignment.BottomLeft;
            row.Cells.Add("");

            Tabela.Rows.Add(row);

            float altAcrescentar = Tabela.Height - alt; //valor a acrescentar alturas

            // The row is removed after measuring so it can be re-added with the rounded height.
            Tabela.Rows.Remove(row);

            // Rounds the measured growth up to whole line units. For example, a growth of 1.3
            // units gives Ceiling 2 and a row two units high, while a growth of zero would give
            // height zero.
            int iMultSeteMm = Convert.ToInt32(Math.Ceiling(altAcrescentar / CorpoPagina.AlturaLinhasDetalheA5));

            /*ajustar a row a um nr multiplo de 7mm*/
            row.Height = CorpoPagina.AlturaLinhasDetalheA5 * Convert.ToSingle(iMultSeteMm);

            Tabela.Rows.Add(row);
            //index já contempla esta linha porque foi aqui que foi escrita
            this._index++;
        }

        /// <summary>
        /// Adds a text-only row: the text spans the 16 inner columns and is top-left aligned. It is
        /// used for observations, text entries and exemption lines, and long text wraps into
        /// several line units.
        /// </summary>
        private void CriarLinhaDetalheA5(Table Tabela, TableStyle Estilo, string ArtigoIsencaoIVA)
        {
            TableStyle s = new TableStyle(Estilo.Font, 8, PDFColor.Black, TextAlignment.Left);

            Row row = new Row(Tabela, Estilo);
            row.Height = CorpoPagina.AlturaLinhasDetalheA5;
            row.ContentAlign = ContentAlignment.TopLeft;
            row.KeepTogether = true;

            float alt = Tabela.Height;

            row.Cells.Add("");
            // The cell takes the row's TopLeft alignment so wrapped lines start at the top of the
            // rounded height.
            row.Cells.Add(ArtigoIsencaoIVA, 16, s).ContentAlign = row.ContentAlign;
            row.Cells.Add("");

            Tabela.Rows.Add(row);

            float altAcrescentar = Tabela.Height - alt; //valor a acrescentar alturas

            Tabela.Rows.Remove(row);

            int iMultSeteMm = Convert.ToInt32(Math.Ceiling(altAcrescentar / CorpoPagina.AlturaLinhasDetalheA5));

            /*ajustar a row a um nr multiplo de 7mm*/
            row.Height = CorpoPagina.AlturaLinhasDetalheA5 * Convert.ToSingle(iMultSeteMm);

            Tabela.Rows.Add(row);
            //index já contempla esta linha porque foi aqui que foi escrita
            this._index++;
        }

        /// <summary>
        /// Adds one priced line with six values in the six column groups: 18 cells, matching
        /// CriarColunasDetalheA5. Null amounts print as 0.00 and every amount carries the € suffix.
        /// </summary>
        private void CriarLinhaDetalheA5(Table Tabela, TableStyle Estilo, string DescricaoServico, decimal? Quantidade, string P_IVA, decimal? PUnit,
            decimal? Agravamento, decimal? Desconto, decimal? Total)
        {
            TableStyle s = new TableStyle(Estilo.Font, 8, PDFColor.Black, TextAlignment.Left);
            TableStyle sR = new TableStyle(Estilo.Font, 8, PDFColor.Black, TextAlignment.Right);

            Row row = new Row(Tabela, Estilo);
            row.Height = CorpoPagina.AlturaLinhasDetalheA5;
            row.ContentAlign = ContentAlignment.TopLeft;
            row.KeepTogether = true;

            float alt = Tabela.Height;

            row.Cells.Add("");
            row.Cells.Add(DescricaoServico, s).ContentAlign = ContentAlignment.TopLeft;
            row.Cells.Add("");
            row.Cells.Add("");
            row.Cells.Add(Quantidade.GetValueOrDefault(0).ToString("0.00"), sR).ContentAlign = ContentAlignment.TopLeft;
            row.Cells.Add("");
            row.Cells.Add("");
            row.Cells.Add(P_IVA, sR).ContentAlign = ContentAlignment.TopLeft;
            row.Cells.Add("");
            row.Cells.Add("");
            row.Cells.Add(PUnit.GetValueOrDefault(0).ToString("0.00") + "€", sR).ContentAlign = ContentAlignment.TopLeft;
            row.Cells.Add("");
            row.Cells.Add("");

            /*Agravamento e Desconto 2 linhas*/
            string strDesconto = Agravamento.GetValueOrDefault(0) == 0 ? "" : Agravamento.GetValueOrDefault(0).ToString("0.00") + "€";
            strDesconto += strDesconto != "" && Desconto.GetValueOrDefault(0) != 0 ? Environment.NewLine : "";
            strDesconto += Desconto.GetValueOrDefault(0) == 0 ? "" : Desconto.GetValueOrDefault(0).ToString("0.00") + "€";

            // Without a newline IndexOf returns -1, giving 0. When both values print, the first
            // line is non-empty, so the result is at least 2. In "2.00€" plus a newline, IndexOf
            // is 5, giving 6.
            int iLinhasAgraDesc = strDesconto.IndexOf(Environment.NewLine) + 1;

            row.Cells.Add(strDesconto, sR).ContentAlign = ContentAlignment.TopLeft;
            row.Cells.Add("");
            row.Cells.Add("");

            if (iLinhasAgraDesc > 1) //o agra/desc tem duas linhas, o total fica alinhado com a segunda
            { row.Cells.Add(Environment.NewLine + Total.GetValueOrDefault(0).ToString("0.00") + "€", sR).ContentAlign = ContentAlignment.TopLeft; }
            else
            { row.Cells.Add(Total.GetValueOrDefault(0).ToString("0.00") + "€", sR).ContentAlign = ContentAlignment.TopLeft; }

            row.Cells.Add("");

            Tabela.Rows.Add(row);

            // Measured after all 18 cells are in place, so a wrapped description or a two-line
            // adjustment makes the row grow.
            float altAcrescentar = Tabela.Height - alt; //valor a acrescentar alturas

            Tabela.Rows.Remove(row);

            int iMultSeteMm = Convert.ToInt32(Math.Ceiling(altAcrescentar / CorpoPagina.AlturaLinhasDetalheA5));

            /*ajustar a row a um nr multiplo de 7mm*/
            row.Height = CorpoPagina.AlturaLinhasDetalheA5 * Convert.ToSingle(iMultSeteMm);

            Tabela.Rows.Add(row);
            //index já contempla esta linha porque foi aqui que foi escrita
            this._index++;
        }

        /// <summary>
        /// Builds the full details table: columns, header, then one row per entry. Entries without
        /// Texto become priced lines, with an optional observation row beneath. Entries with Texto
        /// become bold text rows. A block of exemption lines may follow. The table is returned
        /// without being drawn.
        /// </summary>
        private Table ContruirDetalhesA5(List<DetalheMaster> LstDetalhes, List<IsencaoIVA> IsencoesIVA, string cod = null)
        {
            Font font = new Font("Gill Sans MT", 8, FontStyle.Bold);
            Font fontR = new Font("Gill Sans MT", 8);

            PDFFont pdfFont = new PDFFont(font, true);
            PDFFont pdfFontR = new PDFFont(fontR, true);

            font.Dispose();
            fontR.Dispose();

            // A zero-width border in the details border colour, used only by the header style tbs,
            // which also sets the header background.
            Border b = new Border(0, CorpoPagina.CorBorderDetalhes);
            TableStyle tbs = new TableStyle(pdfFont, 8, PDFColor.Black, TextAlignment.Center, ContentAlignment.MiddleCenter, true, PDFColor.Transparent, false, CorpoPagina.CorFundoCabecalhos, b, false, true);
            TableStyle g = new TableStyle(pdfFontR, 8, PDFColor.Black);
            TableStyle s = new TableStyle(pdfFont, 8, PDFColor.Black);

            // g, the regular font, is the table default. s, the bold font, is used only for Texto
            // rows.
            Table Tabela = new Table(g);

            this.CriarColunasDetalheA5(Tabela);
            this.CriarHeaderDetalhesA5(Tabela, tbs);

            foreach (DetalheMaster detalhe in LstDetalhes)
            {
                // A blank Texto means the entry is a priced line built from Detalhe.
                if (string.IsNullOrWhiteSpace(detalhe.Texto))
                {
                    this.CriarLinhaDetalheA5(Tabela, g, detalhe.Detalhe.cde_descricao,
                        new decimal?(detalhe.Detalhe.cde_quant.GetValueOrDefault(0)),
                        detalhe.Detalhe.cde_perciva.GetValueOrDefault(0) == 0 ? detalhe.Detalhe.cde_perciva.GetValueOrDefault(0).ToString("0") + " (" + detalhe.Detalhe.cde_codti.ToString() + ")" : detalhe.Detalhe.cde_perciva.GetValueOrDefault(0).ToString("0"),
                        new decimal?(detalhe.Detalhe.cde_punit.GetValueOrDefault(0)),
                        new decimal?(detalhe.Detalhe.cde_valormulta.GetValueOrDefault(0)),
                        new decimal?(detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) + detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0)),
                        new decimal?(Math.Round(detalhe.Detalhe.cde_quant.GetValueOrDefault(0) * detalhe.Detalhe.cde_punit.GetValueOrDefault(0) + detalhe.Detalhe.cde_valordesconto.GetValueOrDefault(0) + detalhe.Detalhe.cde_valordescquant.GetValueOrDefault(0) + detalhe.Detalhe.cde_valormulta.GetValueOrDefault(0), 2, MidpointRounding.AwayFromZero))
                        );

                    if (!string.IsNullOrWhiteSpace(detalhe.Detalhe.cde_obs))
                    {
                        // The priced row loses 2.5 and the observation row gains 2.5. The
                        // observation sits closer to its line while the pair keeps its combined
                        // height. The observation is measured before the 2.5 is added back.
                        float alturaParaReduzir = 2.5f;
                        Tabela.Rows[Tabela.Rows.Count - 1].Height -= alturaParaReduzir;

                        this.CriarLinhaDetalheA5(Tabela, g, detalhe.Detalhe.cde_obs);

                        Tabela.Rows[Tabela.Rows.Count - 1].Height += alturaParaReduzir;
                    }
                }
                else
                {
                    // Every Texto entry after the first adds 2.5 of space to the row above it.
                    // IndexOf returns the first equal entry, so a repeat of the first entry gets
                    // no gap.
                    if (LstDetalhes.IndexOf(detalhe) > 0)
                    {
                        float alturaASomar = 2.5f;
                        Tabela.Rows[Tabela.Rows.Count - 1].Height += alturaASomar;
                    }

                    this.CriarLinhaDetalheA5(Tabela, s, detalhe.Texto);
                }
            }

            #region Isenções IVA
            // A null or empty list adds nothing. Otherwise five blank rows separate the items from
            // the exemption lines, and each exemption is one "(code) description" row.
            if (IsencoesIVA != null && IsencoesIVA.Count > 0)
            {
                for (int i = 0; i < 5; i++)
                    this.CriarLinhaDetalheEmBrancoA5(Tabela, g);

                foreach (var isencao in IsencoesIVA)
                {
                    string strDesignacao = "(" + isencao.IVACod.ToString() + ") " + isencao.IVADescricao;
                    this.CriarLinhaDetalheA5(Tabela, g, strDesignacao);
                }
            }
            #endregion

            return Tabela;
        }

        #endregion ////////////////////////////////////////////////////////
    }
}
