/*
 * Builds a one-page A4 PDF form in which a person asks for their personal data to be anonymised,
 * and returns the PDF bytes from dbAutoTrack.PDFWriter's Document.Generate. PrintAnonimizeForm
 * draws from the top of the page down using a running vertical cursor y. First comes a logo or a
 * company-name block, then a title-and-statement table, then two signature tables. Each table is
 * built row by row, measured, drawn at the same left offset, and then y advances by the measured
 * height. The file also has a helper that turns a byte array into a System.Drawing image, and
 * nested static classes of layout constants for headers, footers and body areas in A4 and A5
 * sizes.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using ESPORT.Enums;
using Newtonsoft.Json;
using Shared.Utils.Utilities;
using Spire.Pdf;
using System;
using System.Drawing;
using System.IO;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        // ##############################################
        //         PEDIDO DE ANONIMIZAÇÃO
        // ##############################################
        #region Pedido de Anonimização

        public byte[] PrintAnonimizeForm(string _NomeUtilizador, string _Logo, string _NomeEmpresa, string _NomeIndividuo ,string ind_pais, string ind_ncont, string _NCartao)
        {
            
            // margem is the base unit and every offset is a multiple of it. With margem 30, the
            // starting y (margemesquerda) is 75 and the left x for every drawn element (marginin)
            // is 66.
            float margem = 30;
            float margemesquerda = 2.5f * margem;
            float marginin = 2.2f * margem;

            // Border Normal
            Border B1 = new Border
            {
                LineColor = PDFColor.LightGray,
                LineStyle = LineStyle.Solid,
                LineWidth = 1
            };
                
            // Cores
            PDFColor LIGHT = PDFColor.Gainsboro;
            // Resposta
            float y; // Utilizador para avançar no documento
            // Criar documento pdfWriter
            Document doc = new Document
            {
                Title = "Formulário de pedido de anonimização",
                Author = _NomeUtilizador,
                Creator = "e@Sport",
                LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY"
            };

            // Criar página
            Page page = null;
            PDFGraphics g = null;
            page = new Page(PageSize.A4);
            // Adicionar página ao documento
            doc.Pages.Add(page);
            // Obter PDFGraphics a partir do objeto page
            g = page.Graphics;
            // Utilizador-y o espaço vertical disponível no header da página
            y = margemesquerda;
            // Holds the measured height of whichever table was built most recently. It is
            // overwritten before each draw and then added to y, so each block starts where the
            // previous one ended.
            float tableHeight = 0.00f;

            

            // Criar objeto de imagem a incluir na página
            Image imgCliente = null;
            // Any failure while decoding the base64 logo is swallowed, so imgCliente stays null
            // and the company name is printed as text instead.
            try
            {
                // A null logo skips decoding entirely. An empty string is still passed to the
                // decoder, and a failure there falls into the catch below.
                if (_Logo != null)
                    imgCliente = ImageUtilities.GetImageFromBase64(_Logo);
            }
            catch (Exception)
            { }


            // Criar uma tabela para colocar o nome da empresa caso não haja logo
            // Adicionar tabela à página
            
            Table tbl1 = null;
            if (imgCliente != null)
            {
                // The logo is fitted, left aligned, into a box 510 wide (17 × 30) and 75 high (2.5
                // × 30).
                g.DrawImage(imgCliente, marginin, y, 17 * margem, 2.5f * margem, PictureAlignment.Left,
                        dbAutoTrack.PDFWriter.SizeMode.Fit);

            }

            else
            {
                // Fallback header used when there is no image: a single column of the same 510
                // width as the logo box.
                tbl1 = new Table();
                tbl1.Columns.Add(17 * margem);
                tbl1.ContentAlign = ContentAlignment.MiddleLeft;

                // linha com o nome da empresa
                Row rr = new Row(tbl1);
                // The row height matches the logo box height of 75. Because the cell wraps, a long
                // company name can make the measured table taller than that.
                rr.Height = 2.5f * margem;
                // Uses the shared 16pt bold header font from HeaderPagina, so the company name
                // looks the same as in other generated headers.
                rr.Font = new PDFFont(HeaderPagina.FontNomeEmpresa, true);
                rr.FontSize = 16;
                // cell        
                Cell celn = rr.Cells.Add(_NomeEmpresa);
                celn.TextAlign = TextAlignment.Left;
                celn.Font = new PDFFont(HeaderPagina.FontNomeEmpresa, true);
                celn.FontSize = 16;
                celn.Wrap = true;
                tbl1.Rows.Add(rr);

                // Height must be measured before it is read. It is copied into tableHeight here
                // because tbl1 is reassigned to the result of DrawTable on the next step.
                tbl1.MeasureHeight();

                tableHeight = tbl1.Height;

                // Desenhar a tabela no documento pdf
                tbl1 = g.DrawTable(marginin, y, tbl1.Height, tbl1);
            }
            // Avançar o eixo do y
            
            //Titulo do documento
            if (tbl1 != null)
                {
                    // Text path: y advances by the measured header height plus a 15-unit gap (0.5
                    // × 30).
                    y += tableHeight + (0.5f * margem);
                }
                else
                {
                    // Logo path: y advances by the fixed box height plus the gap, 75 + 15 = 90, so
                    // the title table starts at y = 165.
                    y += 2.5f * margem + (0.5f * margem);
                }

            // Criar tabela para o NIF e data
            Table tbSign = new Table();
            #region Header Tabela Titulo
            // One column 465 wide (15.5 × 30) with no padding. It holds the title, subtitle,
            // statement, portability option and date, separated by empty spacer rows.
            tbSign.CellPadding = 0f;
            tbSign.Columns.Add(15.5f * margem);
           
            // Title row, 30 high, in uppercase bold 16pt with a light gray border and a Gainsboro
            // background (B1 and LIGHT).
            Row rowTitulo = new Row(tbSign);
            rowTitulo.Font = new PDFFont(new Font("Gill Sans MT", 16, FontStyle.Bold), true);
            rowTitulo.ContentAlign = ContentAlignment.MiddleCenter;
            rowTitulo.Height = 30;

            Cell celTitulo = rowTitulo.Cells.Add("Formulário de pedido de anonimização".ToUpper());
            celTitulo.TextAlign = TextAlignment.Center;
            celTitulo.FontSize = 16;
            celTitulo.Border = B1;
            celTitulo.BackColor = LIGHT;

            tbSign.Rows.Add(rowTitulo);

            // Empty spacer row of 15 (0.5 × 30). The rows named Linha are spacers only and carry
            // no cells.
            Row Linha0 = new Row(tbSign);
            Linha0.Height = 0.5f * margem;

            tbSign.Rows.Add(Linha0);

            // Subtitle row. It sets no height, so its height comes from measurement of its
            // content.
            Row rowTituloList = new Row(tbSign);
            rowTituloList.Font = new PDFFont(new Font("Gill Sans MT", 14, FontStyle.Bold), true);
            rowTituloList.ContentAlign = ContentAlignment.MiddleLeft;

            Cell celt2 = rowTituloList.Cells.Add("(Exercicio do direito ao esquecimento)");
            celt2.TextAlign = TextAlignment.Center;
            celt2.FontSize = 14;

            tbSign.Rows.Add(rowTituloList);

            Row Linha1 = new Row(tbSign);
            // A spacer of 21 (0.7 × 30) separates the subtitle from the statement text.
            Linha1.Height = 0.7f * margem;
            tbSign.Rows.Add(Linha1);

            Row rowTxt = new Row(tbSign);
            rowTxt.Font = new PDFFont(new Font("Gill Sans MT", 10, FontStyle.Regular), true);
            rowTxt.ContentAlign = ContentAlignment.MiddleLeft;

            // The statement is built by plain concatenation of the caller's values. In C# a null
            // argument concatenates as an empty string, so missing data leaves gaps in the
            // sentence rather than throwing. The newline pairs split the text into three
            // paragraphs inside one cell.
            rowTxt.Cells.Add("Eu, "  + _NomeIndividuo + ", NIF "+ind_pais+"-"+ind_ncont+", titular do cartão nº " + _NCartao + ", venho por este meio apresentar a minha vontade de exercer o Direito ao Esquecimento, de acordo com o disposto no Regulamento Geral de Proteção de Dados, retirando desta forma todo e qualquer consentimento para que a " + _NomeEmpresa + " utilize, processe ou divulgue a minha informação pessoal." + Environment.NewLine + Environment.NewLine + "Declaro também que tomei conhecimento que os dados de sensibilidade fiscal, como por exemplo faturas, serão mantidos com o propósito de assegurar o cumprimento do contrato celebrado entre mim e esta Instituição e para o cumprimento dos requisitos legais em vigor na presente data." + Environment.NewLine + Environment.NewLine + "Fui também informado que este pedido será apreciado pelo Encarregado de Proteção de Dados, que se encarregará de dar seguimento ao mesmo.");

            tbSign.Rows.Add(rowTxt);

            Row Linha2 = new Row(tbSign);
            Linha2.Height = 0.7f * margem;

            tbSign.Rows.Add(Linha2);

            Row rowPortab = new Row(tbSign);
            rowPortab.Font = new PDFFont(new Font("Gill Sans MT", 10, FontStyle.Regular), true);
            rowPortab.ContentAlign = ContentAlignment.MiddleLeft;

            // Optional portability request. It is printed with an empty box character in front, so
            // the person can mark the box by hand on paper.
            rowPortab.Cells.Add("⬜ Desejo ainda exercer o Direito à Portabilidade, pretendendo assim receber os dados pessoais por mim fornecidos e atualmente constantes de registo informático, em formato estruturado, de uso corrente e de leitura automática.");

            tbSign.Rows.Add(rowPortab);


            // An intermediate measurement taken before the remaining rows are added. The height
            // actually used comes from the second MeasureHeight call, made once every row is in
            // place.
            tbSign.MeasureHeight();

            Row Linha3 = new Row(tbSign);
            // A 30-unit spacer (1 × 30) sits between the statements and the date line.
            Linha3.Height = 1f * margem;
            tbSign.Rows.Add(Linha3);


            Row rowData = new Row(tbSign);
            rowData.Font = new PDFFont(new Font("Gill Sans MT", 8, FontStyle.Regular), true);
            rowData.ContentAlign = ContentAlignment.MiddleRight;
            // DayOfWeek.ToString() gives the enum name (for example "Monday") whatever the
            // culture. ToLongDateString follows the current thread culture, so the two halves can
            // be in different languages.
            Cell celt = rowData.Cells.Add(DateTime.Today.DayOfWeek.ToString() + ", " + DateTime.Today.ToLongDateString());
            celt.TextAlign = TextAlignment.Right;
            celt.FontSize = 8;
            tbSign.Rows.Add(rowData);

            Row Linha4 = new Row(tbSign);
            Linha4.Height = 1f * margem;
            tbSign.Rows.Add(Linha4);

            #endregion



            // Obter altura da tabela
            tbSign.MeasureHeight();
            // Taken after the final measurement, so it includes every row added above. The cursor
            // is then moved past the table once it has been drawn.
            tableHeight = tbSign.Height;
            // Desenhar a tabela no documento pdf
            tbSign = g.DrawTable(marginin, y, tbSign);

            //Utilizador-y o avançar para colocar a informação no rodapé

            y += tableHeight;


            // Criar tabela para assinaturas
            Table tbSignArea = new Table();
            #region Header Tabela
            // Three columns: 224 for the person's signature, a 16 gap, and 224 for the employee.
            // The total of 464 is close to the 465 width of the text table above.
            tbSignArea.CellPadding = 4f;
            tbSignArea.Columns.Add(224f);
            tbSignArea.Columns.Add(16f);
            tbSignArea.Columns.Add(224f);

            // Header row, 24 high (0.8 × 30). The labelled cells get the gray border and
            // background, while the empty middle cell keeps the gap blank.
            Row rowSTitles = new Row(tbSignArea);
            rowSTitles.Height = 0.8f * margem;
            rowSTitles.ContentAlign = ContentAlignment.MiddleLeft;
            // Cell Titles
            Cell celArea = rowSTitles.Cells.Add("Assinatura");
            celArea.Font = new PDFFont(new Font("Gill Sans MT", 10, FontStyle.Bold), true);
            celArea.Border = B1;
            celArea.BackColor = LIGHT;
            celArea.TextAlign = TextAlignment.Center;
            celArea.FontSize = 10;
            rowSTitles.Cells.Add("");
            Cell celEmployee = rowSTitles.Cells.Add("Funcionário");
            celEmployee.Font = new PDFFont(new Font("Gill Sans MT", 10, FontStyle.Bold), true);
            celEmployee.Border = B1;
            celEmployee.BackColor = LIGHT;
            celEmployee.TextAlign = TextAlignment.Center;
            celEmployee.FontSize = 10;
            tbSignArea.Rows.Add(rowSTitles);

            // Empty 30-unit row left as space for the handwritten signatures.
            Row Linha5 = new Row(tbSignArea);
            Linha5.Height = 1f * margem;
            tbSignArea.Rows.Add(Linha5);

            Row rowAssin = new Row(tbSignArea);
            // A near-zero row height and 1pt fonts in its cells keep this row a thin strip. Its
            // bordered empty cells draw the lines to sign on below the blank space.
            rowAssin.Height = 0.1f;
            rowAssin.ContentAlign = ContentAlignment.MiddleLeft;

            Border border = new Border
            (1f,
                PDFColor.Black,
                LineStyle.Solid
            );

            // Cell Data
            Cell celss = rowAssin.Cells.Add("");
            // Font size 1 keeps the empty cell from pushing the row taller than its 0.1 height.
            celss.Font = new PDFFont(new Font("Gill Sans MT", 1, FontStyle.Bold), true);
            celss.Border = border;
            celss.TextAlign = TextAlignment.Center;

            // Unbordered middle cell, so no line is drawn across the 16-unit gap.
            rowAssin.Cells.Add("");

            Cell celssV = rowAssin.Cells.Add("");
            celssV.Font = new PDFFont(new Font("Gill Sans MT", 1, FontStyle.Bold), true);
            celssV.Border = border;
            celssV.TextAlign = TextAlignment.Center;


            tbSignArea.Rows.Add(rowAssin);

            Row Linha6 = new Row(tbSignArea);
            // A trailing 60-unit spacer (2 × 30) separates this signature block from the date/DPO
            // block below.
            Linha6.Height = 2f * margem;
            tbSignArea.Rows.Add(Linha6);

            #endregion

            // Obter altura da tabela
            tbSignArea.MeasureHeight();
            // Measured before drawing so that y can be moved past the whole block, trailing spacer
            // included.
            tableHeight = tbSignArea.Height;
            // Desenhar a tabela no documento pdf
            g.DrawTable(marginin, y, tbSignArea);
            y += tableHeight;




            //Table para o resto das assinaturas
            Table tbSignAreaRest = new Table();
            #region Header Tabela
            // Same layout as the signature table but with uneven columns. Date is 90 (3 × 30), the
            // gap is 16, and the DPO column takes the rest of a 480 total: 480 − (16 + 90) = 374.
            tbSignAreaRest.CellPadding = 4f;
            tbSignAreaRest.Columns.Add(3 * margem);
            tbSignAreaRest.Columns.Add(16f);
            tbSignAreaRest.Columns.Add(480f - (16f + (3 * margem)));

            // Header row for the date and data protection officer boxes, styled the same way as
            // the signature headers.
            Row rowSTitlesRest = new Row(tbSignAreaRest);
            rowSTitlesRest.Height = 0.8f * margem;
            rowSTitlesRest.ContentAlign = ContentAlignment.MiddleLeft;
            // Cell Titles
            Cell celDate = rowSTitlesRest.Cells.Add("Data");
            celDate.Font = new PDFFont(new Font("Gill Sans MT", 10, FontStyle.Bold), true);
            celDate.Border = B1;
            celDate.BackColor = LIGHT;
            celDate.TextAlign = TextAlignment.Center;
            celDate.FontSize = 10;
            rowSTitlesRest.Cells.Add("");
            Cell celDPO = rowSTitlesRest.Cells.Add("Encarregado de proteção de dados");
            celDPO.Font = new PDFFont(new Font("Gill Sans MT", 10, FontStyle.Bold), true);
            celDPO.Border = B1;
            celDPO.BackColor = LIGHT;
            celDPO.TextAlign = TextAlignment.Center;
            celDPO.FontSize = 10;
            tbSignAreaRest.Rows.Add(rowSTitlesRest);

            Row Linha7 = new Row(tbSignAreaRest);
            Linha7.Height = 1f * margem;
            tbSignAreaRest.Rows.Add(Linha7);

            Row rowAssinRest = new Row(tbSignAreaRest);
            // Another thin line row. Its cells reuse the black 1pt border, so the date and DPO
            // signature lines match the ones above.
            rowAssinRest.Height = 0.1f;
            rowAssinRest.ContentAlign = ContentAlignment.MiddleLeft;

            // Cell Data
            Cell celssV1 = rowAssinRest.Cells.Add("");
            celssV1.Font = new PDFFont(new Font("Gill Sans MT", 1, FontStyle.Bold), true);
            celssV1.Border = border;
            celssV1.TextAlign = TextAlignment.Center;

            // Empty cell under the 16 gap, left without a border so the two lines stay separate.
            rowAssinRest.Cells.Add("");

            Cell celssV2 = rowAssinRest.Cells.Add("");
            celssV2.Font = new PDFFont(new Font("Gill Sans MT", 1, FontStyle.Bold), true);
            celssV2.Border = border;
            celssV2.TextAlign = TextAlignment.Center;

            tbSignAreaRest.Rows.Add(rowAssinRest);

            // Measured inside the region so the height is ready when it is read after the block.
            tbSignAreaRest.MeasureHeight();

            #endregion

            // Obter altura da tabela
            tableHeight = tbSignAreaRest.Height;
            // Desenhar a tabela no documento pdf
            g.DrawTable(marginin, y, tbSignAreaRest);
            // The cursor now sits below the last block. Nothing further is drawn before the
            // document is generated.
            y += tableHeight;

            // Gerar documento

            return doc.Generate();
        }


        #endregion

        /// <summary>
        /// Decodes raw image bytes such as a database blob into a System.Drawing.Image. It returns
        /// null when the bytes cannot be read as an image.
        /// </summary>
        public static System.Drawing.Image GetImageFromBlob(byte[] img)
        {
            // Every exception is swallowed, including a null array passed to the MemoryStream
            // constructor and data that is not an image. The caller only ever sees null in these
            // cases.
            try
            {
                // The stream must stay open for the lifetime of the returned image.
                MemoryStream ms = new MemoryStream(img);
                // The stream is deliberately not disposed here, so it stays referenced by the
                // returned image.
                return Image.FromStream(ms);
            }
            catch
            {
            }

            return null;
        }
        #region Constants
        /// <summary>
        /// Constants for the page header in A4 and A5 sizes, including top offsets, heights,
        /// widths, padding, separator style and fonts. Only FontNomeEmpresa is used in the form
        /// above.
        /// </summary>
        private static class HeaderPagina
        {
            // GERAL
            public const Int32 MargemEsquerdaA4 = 50;

            // TITULO / LINHA
            public const Int32 TopoHeaderA4 = 30;
            /// <summary>
            /// In A4 the header ends at 30 + 205 = 235, which is exactly where CorpoPagina starts
            /// the detail area.
            /// </summary>
            public const Int32 AlturaHeaderA4 = 205;
            public const Int32 LarguraHeaderA4 = 530;

            public const Int32 AlturaLinhaA4 = 10;
            public const Single PaddingDadosEmpresaA4 = 0f;
            public const Single PaddingDadosDocumentoA4 = 4f;

            // A5
            public const Int32 MargemEsquerdaA5 = 50;

            // TITULO / LINHA
            public const Int32 TopoHeaderA5 = 15;
            public const Int32 AlturaHeaderA5 = 110;
            /// <summary>
            /// Static rather than const, so this value and the other non-const fields can be
            /// reassigned at runtime and any change is seen by every caller in the process.
            /// </summary>
            public static float AlturaLogoNomeEmpresaA5 = 39.3f;

            public const Int32 LarguraHeaderA5 = 530;

            public const Int32 AlturaLinhaA5 = 5;
            public const Single PaddingDadosEmpresaA5 = 0f;
            public const Single PaddingDadosDocumentoA5 = 4f;

            /// <summary>
            /// A separator thickness of 0 goes together with CorSeparador and EstiloSeparador
            /// whenever a separator is drawn.
            /// </summary>
            public const Single EspessuraSeparador = 0f;
            public static PDFColor CorSeparador = PDFColor.Black;
            public const LineStyle EstiloSeparador = LineStyle.Solid;
            public const String FontName = "Gill Sans MT";

            /// <summary>
            /// Plain System.Drawing fonts. The fallback company-name header wraps FontNomeEmpresa
            /// in a PDFFont at draw time.
            /// </summary>
            public static Font FontNomeEmpresa = new Font(FontName, 16, FontStyle.Bold);
            public static Font FontNomeEmpresaA5 = new Font(FontName, 14, FontStyle.Bold);
            /// <summary>
            /// Already wrapped in a PDFFont, unlike the two fonts above, so it can be assigned
            /// directly to PDF rows and cells.
            /// </summary>
            public static PDFFont FontTitulos = new PDFFont(new Font(FontName, 10, FontStyle.Bold), true);

            //A5
            public static PDFFont FontTitulosA5 = new PDFFont(new Font(FontName, 8, FontStyle.Bold), true);
            /// <summary>
            /// Regular 6pt font, the smallest size declared in this class.
            /// </summary>
            public static Font FontLimites = new Font(FontName, 6, FontStyle.Regular);

            /// <summary>
            /// Same Gainsboro background that the anonymisation form uses for its labelled cells
            /// through LIGHT.
            /// </summary>
            public static PDFColor CorFundoCabecalhos = PDFColor.Gainsboro;
            public static PDFColor CorFundoCabecalhos2 = PDFColor.WhiteSmoke;
            /// <summary>
            /// A black 1pt border, whereas the form's own B1 border is light gray.
            /// </summary>
            public static Border Bordocabecalhos = new Border
            {
                LineColor = PDFColor.Black,
                LineStyle = LineStyle.Solid,
                LineWidth = 1
            };

        }

        /// <summary>
        /// Footer layout values for A4 and A5: the footer top, several fixed footer heights chosen
        /// by suffix (SemMB/ComMB and the document-type prefixes), line heights, and signature and
        /// logo sizes.
        /// </summary>
        private static class FooterPagina
        {
            /// <summary>
            /// Static and mutable, so a change made by one caller carries over to later documents
            /// in the same process.
            /// </summary>
            public static Int32 TopoFooterA4 = 620;
            /// <summary>
            /// Starts at 0. This field and the A5 counterpart have no fixed value and are meant to
            /// be assigned at runtime, while the suffixed constants provide the fixed heights.
            /// </summary>
            public static Int32 AlturaFooterA4 = 0;
            /// <summary>
            /// Each height suffix appears in both a SemMB and a ComMB form, and ComMB is the larger
            /// one for the FAC_NC_ND and VD_ES pairs.
            /// </summary>
            public const Int32 AlturaFooterA4_FAC_NC_NDSemMB = 160;
            public const Int32 AlturaFooterA4_FAC_NC_NDComMB = 175;
            public const Int32 AlturaFooterA4_VD_ESSemMB = 228;
            public const Int32 AlturaFooterA4_VD_ESComMB = 238;
            public const Int32 AlturaFooterA4_RE_ERComMB = 238;
            public const Int32 AlturaFooterA4_RE_ERSemMB = 185;
            public const Int32 MargemEsquerdaA4 = 50;
            public const Int32 LarguraFooterA4 = 530;
            public const Int32 AlturaLinhaA4 = 15;
            public const Single PaddingTabelasA4 = 0f;
            public const Single AlturaAssinaturaCarimboA4 = 30f;
            public const Int32 AlturaLinhaPaginacaoA4 = 25;
            public const Single AlturaLogoMB = 18f;

            public static Int32 MargemFundoA4 = 10;
            public static Int32 TopoFooterA5 = 310;
            public static Int32 AlturaFooterA5 = 0;
            /// <summary>
            /// Unlike the A4 heights, the A5 footer heights are static fields rather than
            /// constants, so they can be changed at runtime.
            /// </summary>
            public static Int32 AlturaFooterA5_FAC_NC_NDSemMB = 113;
            public static Int32 AlturaFooterA5_FAC_NC_NDComMB = 122;
            public static Int32 AlturaFooterA5_VD_ESSemMB = 145;
            public static Int32 AlturaFooterA5_VD_ESComMB = 155;
            public static Int32 AlturaFooterA5_RE_ERComMB = 155;
            /// <summary>
            /// The A5 RE_ER pair is the exception to the rule: SemMB here is 181, which is larger
            /// than ComMB at 155.
            /// </summary>
            public static Int32 AlturaFooterA5_RE_ERSemMB = 181;
            public const Int32 MargemEsquerdaA5 = 50;

            public static Int32 LarguraFooterA5 = 530;



            public static Int32 AlturaLinhaA5 = 11;
            public static Single AlturaAssinaturaCarimboA5 = 22f;
            public static Int32 AlturaLinhaPaginacaoA5 = 16;
            public static Single AlturaLogoMBA5 = 12f;

            public const Single PaddingTabelasA5 = 0f;
            public static Int32 MargemFundoA5 = 10;
            /// <summary>
            /// Uses a 0.5 line width, half the width of Bordocabecalhos below, for the smaller A5
            /// page.
            /// </summary>
            public static Border BordocabecalhosA5 = new Border
            {
                LineColor = PDFColor.Black,
                LineStyle = LineStyle.Solid,
                LineWidth = (float)0.5
            };
            public static PDFColor CorSeparador = PDFColor.Black;
            public const LineStyle EstiloSeparador = LineStyle.Solid;
            public const String FontName = "Gill Sans MT";

            public static PDFColor CorFundoCabecalhos = PDFColor.Gainsboro;
            public static Border Bordocabecalhos = new Border
            {
                LineColor = PDFColor.Black,
                LineStyle = LineStyle.Solid,
                LineWidth = 1
            };

        }

        /// <summary>
        /// Layout values for the body and detail area. In A4 the details start at 235, the end of
        /// the header, and have 387 units of height for detail lines of 15. The final group holds
        /// margins, a border and row heights for the section named Talao.
        /// </summary>
        private static class CorpoPagina
        {
            // GERAL
            public const Int32 MargemEsquerdaA4 = 50;

            // DETALHES
            public const Int32 TopoDetalhesA4 = 235;
            /// <summary>
            /// With the detail area starting at 235, A4 details run down to 235 + 387 = 622.
            /// </summary>
            public static Int32 AlturaDetalhesA4 = 387;
            public static Int32 AlturaDetalhesA5 = 190;
            public static PDFColor CorFundoCabecalhos = PDFColor.Gainsboro;

            public const Int32 AlturaLinhasDetalheA4 = 15;
            public const Int32 MargemEsquerdaA5 = 50;
            public const Int32 TopoDetalhesA5 = 123;
            public const Int32 AlturaLinhasDetalheA5 = 7;

            /// <summary>
            /// Black colour for the detail borders, which are drawn with a thickness of 0
            /// (BorderDetalhes) and a solid line (LinhaBorderDetails).
            /// </summary>
            public static RGBColor CorBorderDetalhes = PDFColor.Black;
            public const Single BorderDetalhes = 0f;
            public const LineStyle LinhaBorderDetails = LineStyle.Solid;
            public const String FontName = "Gill Sans MT";
            public static Border Bordocabecalhos = new Border
            {
                LineColor = PDFColor.Black,
                LineStyle = LineStyle.Solid,
                LineWidth = 1
            };


            // Tabelas que contem os campos de detalhe
            //************************************************************
            public const Int32 MargemEsquerdaTalao = 15;
            /// <summary>
            /// The Talao tables are inset 15 on each side and have no extra top margin.
            /// </summary>
            public const Int32 MargemDireitaTalao = 15;
            public const Int32 MargemTopoTalao = 0;

            //Informação talão
            public static Border BordocabecalhosTalao = new Border
            {
                LineColor = PDFColor.Black,
                LineStyle = LineStyle.Solid,
                LineWidth = (float)0.5
            };

            // Headers tabelas
            public const Int32 AlturaLinhasHeaderTalao = 10;
            /// <summary>
            /// Talao detail rows are 8 high, slightly shorter than the 10-high header rows above
            /// them.
            /// </summary>
            public const Int32 AlturaLinhasDetalheTalao = 8;
            /// <summary>
            /// The 8pt size goes together with the compact Talao row heights above.
            /// </summary>
            public const float TamanhoFontPeq = 8;

            //************************************************************
        }




        #endregion
    }
}
