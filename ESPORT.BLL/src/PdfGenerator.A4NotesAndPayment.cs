/*
 * Draws the boxes of an A4 page footer that stack upward from a signature and pagination table: an
 * observations box, a payment-means box with an amount-in-words box beside it, and a Multibanco
 * payment-data box. Each method builds a dbAutoTrack Table with padding columns and a shaded
 * header row. It finds its top y by starting at the footer bottom (TopoFooterA4 + AlturaFooterA4)
 * and subtracting the heights of the tables already placed below it, then draws at x 50. Each
 * returns its table, and the caller passes those tables into the later calls as height and width
 * inputs. So observations must be drawn before payment means, and payment means before the
 * amount-in-words and Multibanco boxes. Each method wraps GDI+ fonts in PDFFont objects and
 * disposes the GDI+ fonts at once, keeping only the PDFFont instances.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        #region ImprimirObservacoes

        /// <summary>
        /// Draws the observations box just above the signature and pagination table, sized to leave
        /// room on its right for the stamp table. The returned table's height sets where the boxes
        /// above it go.
        /// </summary>
        private static Table ImprimirObservacoesA4(PDFGraphics graphics, string strObs, Table tbAssinaturaPaginacao, Table tbAssinaturaCarimbo)
        {

            // The System.Drawing fonts are disposed as soon as they are wrapped, so later code
            // uses only tableFont and tableFontBold.
            Font uiTableFont = new Font("Gill Sans MT", 8);
            PDFFont tableFont = new PDFFont(uiTableFont, true);

            Font uiTableFontBold = new Font("Gill Sans MT", 8, FontStyle.Bold);
            PDFFont tableFontBold = new PDFFont(uiTableFontBold, true);
            uiTableFont.Dispose();
            uiTableFontBold.Dispose();


            Table tbObservacoes = new Table();
            tbObservacoes.Columns.Add(Convert.ToSingle(4));
            // The middle width is 530 - (stamp width + 8 + 5); the 8 covers the two 4-point
            // padding columns, so the full table is 530 - stamp width - 5 wide. Example: a
            // 150-wide stamp gives a middle of 367 and a total of 375, leaving a 5-point gap
            // before the stamp.
            tbObservacoes.Columns.Add(Convert.ToSingle(530 - (tbAssinaturaCarimbo.Width + 8 + 5)));
            tbObservacoes.Columns.Add(Convert.ToSingle(4));
            tbObservacoes.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;


            // The header row holds a shaded title between two empty padding cells, and its height
            // is the shared A4 line height.
            Row Row1 = new Row(tbObservacoes);
            Row1.Height = FooterPagina.AlturaLinhaA4;
            Row1.Font = tableFontBold;
            Row1.BackColor = FooterPagina.CorFundoCabecalhos;

            Row1.Cells.Add("");
            Cell cellheader1 = Row1.Cells.Add("Observações");
            cellheader1.TextAlign = TextAlignment.Left;
            cellheader1.Font = tableFontBold;
            cellheader1.FontSize = 10;
            Row1.Cells.Add("");

            Row Row2 = new Row(tbObservacoes);
            // The content row has a fixed height of 30, and the observation text is set to wrap
            // inside the middle cell.
            Row2.Height = 30;
            Row2.Font = tableFont;

            Row2.Cells.Add("");
            Cell cellheader2 = Row2.Cells.Add(strObs);
            cellheader2.TextAlign = TextAlignment.Left;
            cellheader2.Font = tableFontBold;
            cellheader2.Wrap = true;
            Row2.Cells.Add("");

            tbObservacoes.Rows.Add(Row1);
            tbObservacoes.Rows.Add(Row2);
            tbObservacoes.Border = FooterPagina.Bordocabecalhos;

            // The top edge is the footer bottom minus the signature table, a 5-point gap and this
            // box's own height. Example: a footer top of 700 and height of 120 give a bottom of
            // 820; a 40-high signature table and a 50-high box give y = 725.
            float yRetangulo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObservacoes.Height);
            graphics.DrawTable(50, yRetangulo, tbObservacoes.Height, tbObservacoes);
            // Draws a rule under the header row across the full table width, separating the title
            // from the text.
            graphics.DrawLine(50, yRetangulo + Row1.Height, 50 + tbObservacoes.Width, yRetangulo + Row1.Height);

            return tbObservacoes;
        }
        #endregion

        #region ImprimirMeiosPagamento

        /// <summary>
        /// Draws the payment-means box as the left half of the row above the observations box. Its
        /// returned width sets the x position of the amount-in-words box.
        /// </summary>
        private static Table ImprimirMeiosPagamentoA4(PDFGraphics graphics, string strDescricaoMeios, Table tbAssinaturaPaginacao, Table tbObservacoes)
        {

            Font uiTableFontBold = new Font("Gill Sans MT" , 10, FontStyle.Bold);
            Font uiTableFont = new Font("Gill Sans MT", 10);
            PDFFont tableFontBold = new PDFFont(uiTableFontBold, true);
            PDFFont tableFont = new PDFFont(uiTableFont, true);
            uiTableFontBold.Dispose();
            uiTableFont.Dispose();

            Table tbMeiosPagamento = new Table();
            tbMeiosPagamento.Columns.Add(4);
            // The table is 4 + 254.5 + 4 = 262.5 wide. With the 5-point gap and the equally wide
            // amount-in-words table, the pair spans exactly 530 points, from x 50 to 580.
            tbMeiosPagamento.Columns.Add(Convert.ToSingle(254.5));
            tbMeiosPagamento.Columns.Add(4);

            Row Row1 = new Row(tbMeiosPagamento);
            Row1.Height = FooterPagina.AlturaLinhaA4;
            Row1.Font = tableFontBold;
            Row1.BackColor = FooterPagina.CorFundoCabecalhos;
            Row1.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Row1.Cells.Add("");
            Cell cellheader = Row1.Cells.Add("Meios de pagamento");
            cellheader.BackColor = FooterPagina.CorFundoCabecalhos;
            cellheader.TextAlign = TextAlignment.Left;
            cellheader.Font = tableFontBold;
            cellheader.FontSize = 10;
            Row1.Cells.Add("");

            Row Row2 = new Row(tbMeiosPagamento);
            // The content row is 45 high, the same as in the amount-in-words box, so both boxes
            // end up the same height.
            Row2.Height = 45;
            Row2.Font = tableFont;
            Row2.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Row2.Cells.Add("");
            Cell cell = Row2.Cells.Add(strDescricaoMeios);
            cell.TextAlign = TextAlignment.Left;
            cell.Font = tableFont;
            cell.FontSize = 10;
            Row2.Cells.Add("");

            tbMeiosPagamento.Rows.Add(Row1);
            tbMeiosPagamento.Rows.Add(Row2);
            tbMeiosPagamento.Border = FooterPagina.Bordocabecalhos;

            // Subtracting the signature height, 9, the observations height, 5 and its own height
            // places this box's bottom 9 points above the observations box's top. Example: with a
            // bottom of 820, signature 40, observations 50 and this box 60, the top is at 656.
            float yRetangulo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 9 + tbObservacoes.Height + 5 + tbMeiosPagamento.Height);
            graphics.DrawTable(50, yRetangulo , tbMeiosPagamento.Height , tbMeiosPagamento);
            graphics.DrawLine(50, yRetangulo + Row1.Height, 50 + tbMeiosPagamento.Width, yRetangulo + Row1.Height);

            return tbMeiosPagamento;
        }
        #endregion

        #region ImprimirValorExtenso

        /// <summary>
        /// Draws the amount-in-words box to the right of the payment-means box, vertically aligned
        /// with it.
        /// </summary>
        private static Table ImprimirValorExtensoA4(PDFGraphics graphics, string strExtenso, Table tbAssinaturaPaginacao, Table tbObservacoes, Table tbMeiosPagamento)
        {

            Font uiTableFont = new Font("Gill Sans MT", 10);
            PDFFont tableFont = new PDFFont(uiTableFont, true);

            Font uiTableFontBold = new Font("Gill Sans MT", 10, FontStyle.Bold);
            PDFFont tableFontBold = new PDFFont(uiTableFontBold, true);
            uiTableFont.Dispose();
            uiTableFontBold.Dispose();

            Table tbExtenso = new Table();
            tbExtenso.Columns.Add(4);
            tbExtenso.Columns.Add(Convert.ToSingle(System.Convert.ToSingle(254.5)));
            tbExtenso.Columns.Add(4);
            tbExtenso.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Row Row1 = new Row(tbExtenso);
            Row1.Height = FooterPagina.AlturaLinhaA4;
            Row1.Font = tableFont;
            Row1.BackColor = FooterPagina.CorFundoCabecalhos;

            Row1.Cells.Add("");
            Cell cellheader = Row1.Cells.Add("Extenso");
            cellheader.TextAlign = TextAlignment.Left;
            cellheader.Font = tableFontBold;
            cellheader.FontSize = 10;

            Row Row2 = new Row(tbExtenso);
            Row2.Height = 45;
            Row2.Font = tableFont;

            Row2.Cells.Add("");
            Cell cell = Row2.Cells.Add(strExtenso);
            cell.TextAlign = TextAlignment.Left;
            cell.Font = tableFont;
            cell.FontSize = 10;

            tbExtenso.Border = FooterPagina.Bordocabecalhos;

            tbExtenso.Rows.Add(Row1);
            tbExtenso.Rows.Add(Row2);

            // This uses the same vertical formula as the payment-means box but with this box's own
            // height, so the two tops line up when their heights match.
            float yRetangulo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 9 + tbObservacoes.Height + 5 + tbExtenso.Height);

            // x is 50 plus the payment-means width plus a 5-point gap: 50 + 262.5 + 5 = 317.5.
            graphics.DrawTable(50 + tbMeiosPagamento.Width + 5, yRetangulo , tbExtenso.Height, tbExtenso);
            graphics.DrawLine(50 + tbMeiosPagamento.Width + 5, yRetangulo + Row1.Height, 50 + tbMeiosPagamento.Width + 5 + tbExtenso.Width, yRetangulo + Row1.Height);

            return tbExtenso;
        }
        #endregion

        #region ImprimirDadosMB

        /// <summary>
        /// Builds and draws the Multibanco box with the logo, title, entity, reference and optional
        /// U.L. reference. Image.FromFile throws if MBLogoPath does not name a readable image file.
        /// </summary>
        private static Table ImprimirDadosMBA4(PDFGraphics graphics, MasterDocumento MasterDoc, string MBLogoPath, Table tbAssinaturaPaginacao, Table tbObs, Table tbMeios)
        {
            Font uiTableFont = new Font("Gill Sans MT", 10);
            Font uiTableFontBold = new Font("Gill Sans MT", 10, FontStyle.Bold);
            PDFFont tableFont = new PDFFont(uiTableFont, true);
            PDFFont tableFontBold = new PDFFont(uiTableFontBold, true);
            uiTableFont.Dispose();
            uiTableFontBold.Dispose();

            Table tbDadosMbPagamento = new Table();
            // The nine columns form three padded groups: 4/22/4 for the logo, 4/50/4 and 4/58/4.
            // Together they are 154 points wide.
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(4));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(22));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(4));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(4));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(50));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(4));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(4));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(58));
            tbDadosMbPagamento.Columns.Add(Convert.ToSingle(4));
            tbDadosMbPagamento.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Row RowMB1 = new Row(tbDadosMbPagamento);
            RowMB1.Height = 4;
            RowMB1.Font = tableFont;
            // Spacer rows use one empty cell spanning all nine columns.
            RowMB1.Cells.Add("", 9, new TableStyle(tableFont, 10, PDFColor.Black));

            Row RowMB2 = new Row(tbDadosMbPagamento);
            RowMB2.Height = FooterPagina.AlturaLogoMB;
            RowMB2.Font = tableFont;
            var mbLogo = Image.FromFile(MBLogoPath);

            RowMB2.Cells.Add("");
            // In the logo row, the logo fills column 2 and is zoomed to the logo height. The title
            // cell spans four columns, 5 to 8, so the row has exactly nine cells.
            RowMB2.Cells.Add(mbLogo, FooterPagina.AlturaLogoMB, PictureAlignment.Center, SizeMode.Zoom, null, " ", false, 1, new TableStyle(tableFont, 10, PDFColor.Black)).ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            RowMB2.Cells.Add("");
            RowMB2.Cells.Add("");
            Cell cellLogoMb = RowMB2.Cells.Add("PAGAMENTO POR MULTIBANCO", 4, new TableStyle(tableFont, 10, PDFColor.Black));
            cellLogoMb.TextAlign = TextAlignment.Left;
            cellLogoMb.Font = tableFontBold;
            cellLogoMb.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            RowMB2.Cells.Add("");

            Row RowMB3 = new Row(tbDadosMbPagamento);
            RowMB3.Height = FooterPagina.AlturaLinhaA4;
            RowMB3.Font = tableFont;
            RowMB3.Cells.Add("", 9, new TableStyle(tableFont, 10, PDFColor.Black));

            Row RowMB4Entidade = new Row(tbDadosMbPagamento);
            RowMB4Entidade.Height = FooterPagina.AlturaLinhaA4;
            RowMB4Entidade.Font = tableFont;
            RowMB4Entidade.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB4Entidade.Cells.Add("");
            // Data rows put the label across columns 2 to 5 and the value in column 8, with empty
            // cells filling the other positions, so each row keeps nine columns.
            Cell entidadeHeader = RowMB4Entidade.Cells.Add("ENTIDADE", 4, new TableStyle(tableFont, 10, PDFColor.Black));
            entidadeHeader.TextAlign = TextAlignment.Left;
            entidadeHeader.Font = tableFont;
            entidadeHeader.FontSize = 10;
            entidadeHeader.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB4Entidade.Cells.Add("");
            RowMB4Entidade.Cells.Add("");
            Cell entidade = RowMB4Entidade.Cells.Add(MasterDoc.DadosMB.Entidade);
            entidade.TextAlign = TextAlignment.Right;
            entidade.Font = tableFontBold;
            entidade.FontSize = 10;
            entidade.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB4Entidade.Cells.Add("");

            Row RowMB5Referencia = new Row(tbDadosMbPagamento);
            RowMB5Referencia.Height = FooterPagina.AlturaLinhaA4;
            RowMB5Referencia.Font = tableFont;
            RowMB5Referencia.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB5Referencia.Cells.Add("");
            Cell referenciaHeader = RowMB5Referencia.Cells.Add("REFERÊNCIA", 4, new TableStyle(tableFont, 10, PDFColor.Black));
            referenciaHeader.TextAlign = TextAlignment.Left;
            referenciaHeader.Font = tableFont;
            referenciaHeader.FontSize = 10;
            referenciaHeader.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB5Referencia.Cells.Add("");
            RowMB5Referencia.Cells.Add("");

            Cell referencia = RowMB5Referencia.Cells.Add(MasterDoc.DadosMB.Referencia);
            referencia.TextAlign = TextAlignment.Right;
            referencia.Font = tableFontBold;
            referencia.FontSize = 10;
            referencia.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB5Referencia.Cells.Add("");

            Row RowMB6RefenciaUL = new Row(tbDadosMbPagamento);
            RowMB6RefenciaUL.Height = FooterPagina.AlturaLinhaA4;
            RowMB6RefenciaUL.Font = tableFont;
            RowMB6RefenciaUL.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB6RefenciaUL.Cells.Add("");

            Cell referenciaULHeader;
            // An empty, whitespace-only or all-zero "000000000" U.L. reference blanks both the
            // label and the value. The row itself stays in place, so the box height does not
            // depend on it.
            if (String.IsNullOrWhiteSpace(MasterDoc.DadosMB.ReferenciaUL) || MasterDoc.DadosMB.ReferenciaUL == "000000000")
            {
                referenciaULHeader = RowMB6RefenciaUL.Cells.Add("", 4, new TableStyle(tableFont, 10, PDFColor.Black));
            }
            else
            {
                referenciaULHeader = RowMB6RefenciaUL.Cells.Add("REFERÊNCIA U.L.", 4, new TableStyle(tableFont, 10, PDFColor.Black));
            }
            referenciaULHeader.TextAlign = TextAlignment.Left;
            referenciaULHeader.Font = tableFont;
            referenciaULHeader.FontSize = 10;
            referenciaULHeader.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB6RefenciaUL.Cells.Add("");
            RowMB6RefenciaUL.Cells.Add("");

            Cell referenciaUL;
            if (String.IsNullOrWhiteSpace(MasterDoc.DadosMB.ReferenciaUL) || MasterDoc.DadosMB.ReferenciaUL == "000000000")
            {
                referenciaUL = RowMB6RefenciaUL.Cells.Add("");
            }
            else
            {
                referenciaUL = RowMB6RefenciaUL.Cells.Add(MasterDoc.DadosMB.ReferenciaUL);
            }
            referenciaUL.TextAlign = TextAlignment.Right;
            referenciaUL.Font = tableFontBold;
            referenciaUL.FontSize = 10;
            referenciaUL.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RowMB6RefenciaUL.Cells.Add("");

            Row RowMB7 = new Row(tbDadosMbPagamento);
            RowMB7.Height = 4;
            RowMB7.Font = tableFont;
            RowMB7.Cells.Add("", 9, new TableStyle(tableFont, 10, PDFColor.Black));


            // Measures the logo row's real height by adding it, taking the change in table height,
            // and removing it again. It then rounds that height up to a whole number of A4 lines.
            // Example: with a line height of 12 and a measured height of 30, Ceiling(2.5) = 3, so
            // the row becomes 36.
            float altura = tbDadosMbPagamento.Height;
            tbDadosMbPagamento.Rows.Add(RowMB2);
            float nAltura = tbDadosMbPagamento.Height - altura;
            tbDadosMbPagamento.Rows.Remove(RowMB2);
            int linhas = Convert.ToInt32(Math.Ceiling(nAltura / FooterPagina.AlturaLinhaA4));
            RowMB2.Height = FooterPagina.AlturaLinhaA4 * Convert.ToSingle(linhas);


            // The rows are added only after the logo row's height has been fixed, so the table
            // height used for placement already includes the rounding.
            tbDadosMbPagamento.Rows.Add(RowMB2);
            tbDadosMbPagamento.Rows.Add(RowMB3);
            tbDadosMbPagamento.Rows.Add(RowMB4Entidade);
            tbDadosMbPagamento.Rows.Add(RowMB5Referencia);
            tbDadosMbPagamento.Rows.Add(RowMB6RefenciaUL);
            tbDadosMbPagamento.Border = FooterPagina.Bordocabecalhos;

            // yRetangulo starts at the footer bottom minus the signature table, 5, the
            // observations box and 5. Example: 820 - (40 + 5 + 50 + 5) = 720.
            float yRetangulo = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);
            // The payment-means height and another 5-point gap are subtracted only when that box
            // has a positive height. With a 60-high payment-means box, 720 becomes 655.
            if (tbMeios.Height > 0)
                yRetangulo = yRetangulo - tbMeios.Height - 5;
            // After the final 5-point gap, yRetangulo marks this box's bottom edge, so the table
            // is drawn starting at yRetangulo minus its own height. In the example the bottom is
            // 650.
            yRetangulo = yRetangulo - 5;
            graphics.DrawTable(50, yRetangulo - tbDadosMbPagamento.Height, tbDadosMbPagamento.Height, tbDadosMbPagamento);

            return tbDadosMbPagamento;
        }

        #endregion
    }
}
