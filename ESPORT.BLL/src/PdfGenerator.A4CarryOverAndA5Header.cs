/*
 * Draws two parts of a printed document with the dbAutoTrack PDFWriter: the A4 footer for a page
 * whose content goes on to the next page, and the A5 page header. The A4 footer is built
 * bottom-up. The signature and pagination table is drawn first, and each later helper receives the
 * tables already drawn and places itself above them by subtracting their heights (plus 5-point
 * gaps) from the footer's bottom edge, FooterPagina.TopoFooterA4 + AlturaFooterA4. The A5 header
 * works top-down from y 15: logo or company name, the company data block beneath it, then the
 * customer and document blocks, which receive the tables above them. Each entry point opens its
 * own ESDataModel through EFLoader for lookups.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Newtonsoft.Json;
using Shared.Utils.Extensions;
using Spire.Pdf;
using Spire.Pdf.Collections;
using Spire.Pdf.Fields;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        #region [ AdicionarFooterPaginasIntermediasA4 ]
        /// <summary>
        /// Builds the A4 footer for a page whose content continues. It draws the signature and page
        /// number, an optional stamp area, the observations block, payment means and the amount in
        /// words for some document types, and finally a "continues on next page" band. That band
        /// sits either alone or beside the ATM/MB payment data.
        /// </summary>
        private void AdicionarFooterPaginasIntermediasA4(dbAutoTrack.PDFWriter.Graphics.PDFGraphics graphics,
                                                         int pageno,
                                                         int pagecount, decimal ValorTransporte,
                                                         bool TabelaIVA,
                                                         bool AssinaturaCarimbo,
                                                         bool MeiosPagamento,
                                                         MasterDocumento MasterDoc,
                                                         string AppCertNumber,
                                                         bool ImprimeDadosMB, string MBLogoPath)
        {
            // The context is created per call and disposed once every part of the footer has been
            // drawn.
            using (ESDataModel db = EFLoader.LoadInstance())
            {

                // This normalises the stored observations in place, turning both CRLF pairs and
                // "<br />" tags into Environment.NewLine, so any later reader of
                // MasterDoc.Master.cma_obs sees the changed text.
                if (!string.IsNullOrWhiteSpace(MasterDoc.Master.cma_obs))
                {
                    MasterDoc.Master.cma_obs = MasterDoc.Master.cma_obs.Replace("\r\n", Environment.NewLine).Replace("<br />", Environment.NewLine);
                }

                string TextoFooter = MasterDoc.Master.cma_obs;
                if (MasterDoc.Master.cma_motivo != null && !string.IsNullOrWhiteSpace(MasterDoc.Master.cma_motivo))
                {
                    TextoFooter = TextoFooter + Environment.NewLine + "Motivo da anulação: " + MasterDoc.Master.cma_motivo;
                }


                // Takes the characters at positions 0, 10, 20 and 30 of cma_cripta and appends the
                // certification text, giving a string such as "abcd - Processado por programa
                // certificado nº …". cma_cripta must therefore hold at least 31 characters, or the
                // indexer throws.
                string TextoFooter2 = string.Concat(MasterDoc.Master.cma_cripta[0],
                                                    MasterDoc.Master.cma_cripta[10],
                                                    MasterDoc.Master.cma_cripta[20],
                                                    MasterDoc.Master.cma_cripta[30],
                                                    " - Processado por programa certificado nº " + AppCertNumber + " - e@Sport");

                decimal IncIVA0 = MasterDoc.IncIVA0;
                decimal ValIVA0 = MasterDoc.ValIVA0;
                decimal IncIVA6 = MasterDoc.IncIVA6;
                decimal ValIVA6 = MasterDoc.ValIVA6;
                decimal IncIVA13 = MasterDoc.IncIVA13;
                decimal ValIVA13 = MasterDoc.ValIVA13;
                decimal IncIVA23 = MasterDoc.IncIVA23;
                decimal ValIVA23 = MasterDoc.ValIVA23;

                decimal totalEsqLiquido = MasterDoc.Master.cma_iliquido.GetValueOrDefault(0);
                decimal totalEdireita = MasterDoc.Master.cma_desconto.GetValueOrDefault();

                if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ES" || MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ER" ||
                    MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "NC")
                {
                    if (totalEdireita < 0)
                    {
                        totalEsqLiquido = totalEsqLiquido + totalEdireita;
                        totalEdireita = 0;
                    }
                }
                else
                {
                    if (totalEdireita > 0)
                    {
                        totalEsqLiquido = totalEsqLiquido + totalEdireita;
                        totalEdireita = 0;
                    }
                }
                decimal totalIVA = MasterDoc.Master.cma_ivaisento.GetValueOrDefault(0) + MasterDoc.Master.cma_ivareduzido.GetValueOrDefault(0) + MasterDoc.Master.cma_ivaintermedio.GetValueOrDefault(0) + MasterDoc.Master.cma_ivanormal.GetValueOrDefault(0) + MasterDoc.Master.cma_ivaoutros.GetValueOrDefault(0);
                decimal totalDoc = MasterDoc.Master.cma_total.GetValueOrDefault(0);

                string meiospagament = "";
                foreach (spodocumentos_mpag Meio in MasterDoc.Master.spodocumentos_mpag)
                {
                    ESPORT.DataModel.spomeiospagamento elem = (from p in db.spomeiospagamento where p.mp_id == Meio.mpag_mpid select p).FirstOrDefault();
                    meiospagament = meiospagament + elem.mp_descricao + ", ";
                }
                if (!string.IsNullOrWhiteSpace(meiospagament))
                {
                    meiospagament = meiospagament.Substring(0, meiospagament.Length - 2);
                }
                if (string.IsNullOrWhiteSpace(meiospagament))
                {
                    meiospagament = MasterDoc.DescricaoMPagamento;
                }

                string ValorExtenso = MasterDoc.ValorExtenso;

                #region [ Assinatura e Número de Página ]
                // The signature and pagination table is drawn first because every later block
                // computes its vertical position from this table's height.
                Table ValorSuperiorDepoisTes = ImprimirAssinaturaPaginacaoA4(graphics, pageno, pagecount, TextoFooter2);
                // Without a stamp, this empty table is what gets passed on, so the stamp
                // contributes no area of its own to the observations layout.
                Table tbAssinaturaEstampa = new Table();
                if (AssinaturaCarimbo)
                {
                    tbAssinaturaEstampa = ImprimirAssinaturaCarimboA4(graphics, ValorSuperiorDepoisTes);
                }
                #endregion

                #region [ Motivo de Anulação e Observações ]
                // The observations helper is given an empty string as its text. Its returned table
                // is needed by every block stacked above it.
                Table ValorSuperiorDepoisObs = ImprimirObservacoesA4(graphics, "", ValorSuperiorDepoisTes, tbAssinaturaEstampa);
                #endregion

                Table ValorSuperiorTabelaIVA = new Table();
                Table tbMeiosPag = new Table();

                // Only the first two characters of the document type code are compared,
                // upper-cased. A code shorter than two characters makes Substring throw.
                string TipDoc = MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper();

                // Only VD, ES, RE and ER documents get the payment means and amount-in-words
                // blocks. For any other type ValorSuperiorTabelaIVA stays a new empty Table, and
                // the transport band adds its offset only when that table's Height is above 0.
                if (TipDoc == "VD" || TipDoc == "ES" || TipDoc == "RE" || TipDoc == "ER")
                {



                    #region [ Meios de Pagamento ]
                    ValorSuperiorTabelaIVA = ImprimirMeiosPagamentoA4(graphics, "", ValorSuperiorDepoisTes, ValorSuperiorDepoisObs);
                    #endregion

                    #region [ Valor por Extenso ]
                    // The amount in words is positioned using the payment means table just
                    // returned, so the call order of these two helpers matters.
                    ImprimirValorExtensoA4(graphics, "", ValorSuperiorDepoisTes, ValorSuperiorDepoisObs, ValorSuperiorTabelaIVA);
                    #endregion
                }



                // The band is drawn full width when MB data is not requested or is absent.
                // Otherwise the MB block is drawn first and a narrower band is placed beside it at
                // the same height.
                if (!ImprimeDadosMB || MasterDoc.DadosMB == null)
                {
                    #region [ Transporte ]
                    ImprimirTransporte(graphics, ValorTransporte, TabelaIVA, ValorSuperiorDepoisTes, ValorSuperiorDepoisObs, ValorSuperiorTabelaIVA);
                    #endregion
                }
                else
                {
                    #region [ Transporte ]
                    Table ValorSuperiorDadosMB = new Table();
                    // Returns the MB table so that ImprimirTransporteComMB can copy its height
                    // into the band's row.
                    ValorSuperiorDadosMB = ImprimirDadosMBA4(graphics, MasterDoc, MBLogoPath, ValorSuperiorDepoisTes, ValorSuperiorDepoisObs, ValorSuperiorTabelaIVA);
                    ImprimirTransporteComMB(graphics, ValorTransporte, ValorSuperiorDepoisTes, ValorSuperiorDepoisObs, ValorSuperiorTabelaIVA, ValorSuperiorDadosMB);
                    #endregion
                }


            }
        }
        #endregion

        #region [ ImprimirTransporte ]
        /// <summary>
        /// Draws the full-width "Continua na próxima página" band and returns its table. ComIVA
        /// chooses the row height, and the three tables passed in only serve to work out where the
        /// band sits vertically.
        /// </summary>
        private static Table ImprimirTransporte(PDFGraphics graphics,
                                                decimal ValorTransporte,
                                                bool ComIVA,
        Table tbAssinaturaPaginacao,
        Table tbObs,
        Table tbMeios)
        {
            // Four System.Drawing fonts are built only to create PDFFont objects. Each is disposed
            // straight after its PDFFont exists, and only psVerde is then applied to the row.
            System.Drawing.Font fNegrito = new System.Drawing.Font("Gill Sans MT", 10, FontStyle.Bold);
            System.Drawing.Font fNormal = new System.Drawing.Font("Gill Sans MT", 10, FontStyle.Regular);
            System.Drawing.Font fTComprado = new System.Drawing.Font("Gill Sans MT", 10, FontStyle.Bold);
            System.Drawing.Font fVerde = new System.Drawing.Font("Gill Sans MT", 10, FontStyle.Bold);

            PDFFont psNegrito = new PDFFont(fNegrito, true);
            PDFFont psNormal = new PDFFont(fNormal, true);
            PDFFont psTComprado = new PDFFont(fTComprado, true);
            PDFFont psVerde = new PDFFont(fVerde, true);

            fNegrito.Dispose();
            fNormal.Dispose();
            fTComprado.Dispose();
            fVerde.Dispose();

            // The band has three columns of 4, 522 and 4 points. The two narrow columns are empty
            // cells painted in the header background colour, framing the centred text.
            Table tableTransporte = new Table();
            tableTransporte.CellPadding = (0.0F);
            tableTransporte.Columns.Add(4);
            tableTransporte.Columns.Add(Convert.ToSingle(522));
            tableTransporte.Columns.Add(4);
            tableTransporte.ContentAlign = ContentAlignment.MiddleLeft;
            // Later the x position is taken as 580 minus the table width, so the band's right edge
            // lines up at x 580.
            float right = 580 - tableTransporte.Width;
            float W1 = tableTransporte.Columns[0].Width;
            float W2 = tableTransporte.Columns[1].Width;
            float W3 = tableTransporte.Columns[2].Width;
            Row nNormTrans = new Row(tableTransporte);

            // With an IVA table the band is 75 points high, otherwise 60.
            if (ComIVA == true)
            {
                nNormTrans.Height = 75;
            }
            else
            {
                nNormTrans.Height = 60;
            }
            nNormTrans.ContentAlign = ContentAlignment.MiddleCenter;
            nNormTrans.Font = psVerde;

            nNormTrans.FontSize = Convert.ToSingle(10);

            Cell cVazio71 = nNormTrans.Cells.Add("");
            cVazio71.BackColor = FooterPagina.CorFundoCabecalhos;
            Cell tTotal8 = nNormTrans.Cells.Add("Continua na próxima página");
            tTotal8.TextAlign = TextAlignment.Center;
            tTotal8.BackColor = FooterPagina.CorFundoCabecalhos;
            tTotal8.FontSize = 10.0F;
            Cell cVazio81 = nNormTrans.Cells.Add("");
            cVazio81.BackColor = FooterPagina.CorFundoCabecalhos;

            tableTransporte.Rows.Add(nNormTrans);
            tableTransporte.Border = FooterPagina.Bordocabecalhos;

            // Starts from the footer's bottom edge and moves up past the signature and
            // observations blocks, with a 5-point gap after each. For example, with a bottom edge
            // of 820, a signature table of 30 and observations of 40, this gives 820 − (30 + 5 +
            // 40 + 5) = 740.
            float top = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 -
                       (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);

            // The payment means block only pushes the band up when it actually has height. An
            // empty Table passed for other document types leaves top unchanged.
            if (tbMeios.Height > 0)
            {
                top = top - (tbMeios.Height + 5);
            }

            // One more 5-point gap, and then the band is drawn with its bottom at top. Continuing
            // the example with no payment means, top becomes 735 and the 60-point band is drawn at
            // y 675.
            top = top - 5;
            graphics.DrawTable(580 - tableTransporte.Width, top - tableTransporte.Height, tableTransporte.Height,
                               tableTransporte);
            return tableTransporte;
        }
        #endregion

        #region [ ImprimirTransporteComMB ]
        /// <summary>
        /// Same band as ImprimirTransporte but narrower, for placing beside the MB payment block.
        /// The row height follows tbDadosMB rather than a fixed value.
        /// </summary>
        private static Table ImprimirTransporteComMB(dbAutoTrack.PDFWriter.Graphics.PDFGraphics graphics,
                                                    decimal ValorTransporte,
            Table tbAssinaturaPaginacao,
            Table tbObs,
            Table tbMeios,
            Table tbDadosMB)
        {

            float fontSize = 10f;
            System.Drawing.Font fNegrito = new System.Drawing.Font("Gill Sans MT", fontSize, FontStyle.Bold);
            System.Drawing.Font fNormal = new System.Drawing.Font("Gill Sans MT", fontSize, FontStyle.Regular);
            System.Drawing.Font fTComprado = new System.Drawing.Font("Gill Sans MT", fontSize, FontStyle.Bold);
            System.Drawing.Font fVerde = new System.Drawing.Font("Gill Sans MT", fontSize, FontStyle.Bold);

            PDFFont psNegrito = new PDFFont(fNegrito, true);
            PDFFont psNormal = new PDFFont(fNormal, true);
            PDFFont psTComprado = new PDFFont(fTComprado, true);
            PDFFont psVerde = new PDFFont(fVerde, true);

            fNegrito.Dispose();
            fNormal.Dispose();
            fTComprado.Dispose();
            fVerde.Dispose();

            // Columns of 4, 362 and 4 points leave the left part of the footer free for the MB
            // data. The right edge is again fixed at x 580.
            Table tableTransporte = new Table();
            tableTransporte.CellPadding = (0.0F);
            tableTransporte.Columns.Add(4);
            tableTransporte.Columns.Add(Convert.ToSingle(362));
            tableTransporte.Columns.Add(4);
            tableTransporte.ContentAlign = ContentAlignment.MiddleLeft;
            float right = 580 - tableTransporte.Width;
            float W1 = tableTransporte.Columns[0].Width;
            float W2 = tableTransporte.Columns[1].Width;
            float W3 = tableTransporte.Columns[2].Width;
            Row nNormTrans = new Row(tableTransporte);

            // Copying the MB table's height makes the band and the MB block the same height.
            nNormTrans.Height = tbDadosMB.Height;

            nNormTrans.ContentAlign = ContentAlignment.MiddleCenter;
            nNormTrans.Font = psVerde;

            nNormTrans.FontSize = Convert.ToSingle(fontSize);

            Cell cVazio71 = nNormTrans.Cells.Add("");
            cVazio71.BackColor = FooterPagina.CorFundoCabecalhos;
            Cell tTotal8 = nNormTrans.Cells.Add("Continua na próxima página");
            tTotal8.TextAlign = TextAlignment.Center;
            tTotal8.BackColor = FooterPagina.CorFundoCabecalhos;
            tTotal8.FontSize = fontSize;
            Cell cVazio81 = nNormTrans.Cells.Add("");
            cVazio81.BackColor = FooterPagina.CorFundoCabecalhos;

            tableTransporte.Rows.Add(nNormTrans);
            tableTransporte.Border = FooterPagina.Bordocabecalhos;

            // Vertical placement uses the same formula as ImprimirTransporte. The MB table only
            // affects the height, not the position.
            float top = FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 -
           (tbAssinaturaPaginacao.Height + 5 + tbObs.Height + 5);

            if (tbMeios.Height > 0)
            {
                top = top - (tbMeios.Height + 5);
            }

            top = top - 5;
            graphics.DrawTable(580 - tableTransporte.Width, top - tableTransporte.Height, tableTransporte.Height,
                               tableTransporte);
            return tableTransporte;
        }
        #endregion

        #region [ AdicionarCabecalhoPaginasA5 ]
        /// <summary>
        /// Draws the A5 page header: logo or company name, company data, the customer block for
        /// every document code except QRC, and the document data. Each block is given the tables
        /// drawn before it so it can position itself below them.
        /// </summary>
        private void AdicionarCabecalhoPaginasA5(dbAutoTrack.PDFWriter.Graphics.PDFGraphics graphics,
                                                 MasterDocumento MasterDoc)
        {
            string nomeEmpresa = MasterDoc.Empresa.Empresa.emp_businessname;
            string nomeFiscalEmpresa = MasterDoc.Empresa.Empresa.emp_companyname;
            string morEmpresa = MasterDoc.Empresa.Empresa.emp_addressdetail;
            string codpostalEmpresa = MasterDoc.Empresa.Empresa.emp_postalcode;
            string localEmpresa = MasterDoc.Empresa.Empresa.emp_city;
            string telEmpresa = MasterDoc.Empresa.Empresa.emp_telephone;
            string telEmpresaInfo = MasterDoc.Empresa.Empresa.emp_telephoneinfo;
            string faxEmpresa = MasterDoc.Empresa.Empresa.emp_fax;
            string emailEmpresa = MasterDoc.Empresa.Empresa.emp_email;
            string webEmpresa = MasterDoc.Empresa.Empresa.emp_website;
            // The tax number is shown as country, a dash, then the number, for example
            // "PT-500000000".
            string niiEmpresa = MasterDoc.Empresa.Empresa.emp_taxregistrationcountry + "-" + MasterDoc.Empresa.Empresa.emp_taxregistrationnumber;

            string emp_conservatorycity = MasterDoc.Empresa.Empresa.emp_conservatorycity;
            string emp_conservatorynumber = MasterDoc.Empresa.Empresa.emp_conservatorynumber;
            // A null capital yields an empty string, which makes ImprimirDadosEmpresaA5 leave out
            // the share capital row. Otherwise, for example, 5000 becomes "5000.00€" or
            // "5000,00€", depending on the current culture's decimal separator.
            string emp_capital = (MasterDoc.Empresa.Empresa.emp_capital == null) ? "" : MasterDoc.Empresa.Empresa.emp_capital.Value.ToString("0.00") + "€";



            using (ESDataModel db = EFLoader.LoadInstance())
            {
                System.Drawing.Image _image = null;
                // Any failure while loading or converting the logo of the document's company leaves _image
                // null, and the company name is then printed in its place.
                try
                {
                    System.Drawing.ImageConverter ic = new System.Drawing.ImageConverter();
                    // The logo bytes are read from the company row fetched again by emp_id and
                    // then turned into a Bitmap with ImageConverter.
                    _image = (System.Drawing.Bitmap)ic.ConvertFrom((db.empresa.Find(MasterDoc.Empresa.Empresa.emp_id).emp_logo));
                }
                catch (Exception ex)
                {

                }

                spotdocumentos tipoDoc = new spotdocumentos();
                // The document type is matched on company, centre and full type code. If no row
                // matches, FirstOrDefault returns null and reading tdo_descricao throws, so such a
                // type row must exist.
                string DescDocumento = (from p in db.spotdocumentos where p.tdo_empid == MasterDoc.Master.cma_empid && p.tdo_deleg == MasterDoc.Master.cma_centro && p.tdo_codtd == MasterDoc.Master.cma_codtd select p).FirstOrDefault().tdo_descricao;

                // Builds the number as centre/type/number, for example "1/FT/25". A non-empty
                // cma_oldnum replaces it entirely.
                string numDocumento = MasterDoc.Master.cma_centro + "/" + MasterDoc.Master.cma_codtd + "/" + MasterDoc.Master.cma_numero;

                if (!string.IsNullOrEmpty(MasterDoc.Master.cma_oldnum))
                {
                    numDocumento = MasterDoc.Master.cma_oldnum;
                }

                string ViaDescricao = MasterDoc.ViaDescription;
                string ViaCopyDescription = MasterDoc.CopyDescription;
                // Copies only the ticks of the emission date, so the result has
                // DateTimeKind.Unspecified. A null cma_dataemi throws at .Value.
                DateTime DataInsercao = new DateTime(MasterDoc.Master.cma_dataemi.Value.Ticks);
                string OperadorInsercao = MasterDoc.OPInsertName;
                // The visitor number gets the cma_visstr suffix appended when there is one.
                string numUtente = MasterDoc.Master.cma_visnum + (string.IsNullOrEmpty(MasterDoc.Master.cma_visstr) ? "" : MasterDoc.Master.cma_visstr);
                string nomUtente = MasterDoc.Master.cma_nome;
                string morEmpresaUtente = MasterDoc.Master.cma_morada;
                string codPostalUtente = MasterDoc.Master.cma_codpostal;
                string localidadePostalUtente = MasterDoc.LocalidadePostalUtente;
                string fiscaluserUtente = "";
                // For Portugal or a blank country, NIF 999999990 is printed as "Consumidor final".
                // Any other NIF is shown as country-dash-NIF, which starts with the dash when the
                // country is blank.
                if (string.IsNullOrWhiteSpace(MasterDoc.Master.cma_pais) || MasterDoc.Master.cma_pais.Equals("PT", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (MasterDoc.Master.cma_nif == "999999990")
                    {
                        fiscaluserUtente = "Consumidor final";
                    }
                    else
                    {
                        fiscaluserUtente = MasterDoc.Master.cma_pais + "-" + MasterDoc.Master.cma_nif;
                    }
                }
                else
                {
                    // For a foreign country the NIF is always shown with its country prefix, with
                    // no final-consumer check.
                    fiscaluserUtente = MasterDoc.Master.cma_pais + "-" + MasterDoc.Master.cma_nif;
                }

                string labelCampoAdicional = MasterDoc.LabelCampoAdicional;
                string valorCampoAdicional = MasterDoc.ValorCampoAdicional;

                #region [ Logo e Nome da Empresa ]
                // The logo is drawn first because the company data table is placed directly below
                // the logo area's fixed height.
                ImprimirLogo_NomeEmpresaA5(graphics,
                                           _image,
                                           nomeEmpresa);
                #endregion

                #region [ Dados da Empresa ]
                // The returned table is used as the top anchor for the customer and document
                // blocks.
                Table tbDadosEmpresa = ImprimirDadosEmpresaA5(graphics,
                                                              nomeFiscalEmpresa,
                                                              morEmpresa,
                                                              codpostalEmpresa,
                                                              localEmpresa,
                                                              telEmpresa,
                                                              faxEmpresa,
                                                              emailEmpresa,
                                                              webEmpresa,
                                                              niiEmpresa,
                                                              emp_conservatorycity,
                                                              emp_conservatorynumber,
                                                              emp_capital, telEmpresaInfo);
                #endregion

                #region [ Dados do cliente/sócio ]
                // Stays null for QRC documents and is passed as null to ImprimirDadosDocumentoA5.
                Table tbDadosUtente = null;
                // Compares the whole type code, unlike the two-letter prefix checks used in the A4
                // footer.
                if (MasterDoc.Master.cma_codtd != "QRC")
                {
                    // The NIF and customer number table is drawn first and handed to the customer
                    // data block so the two can be arranged together.
                    Table tbNIifUtente = ImprimirNIFNUtenteA5(graphics,
                                                              numUtente,
                                                              fiscaluserUtente,
                                                              labelCampoAdicional,
                                                              valorCampoAdicional);
                    tbDadosUtente = ImprimirDadosUtenteA5(graphics,
                                                          numUtente,
                                                          nomUtente,
                                                          morEmpresaUtente,
                                                          codPostalUtente,
                                                          localidadePostalUtente,
                                                          tbDadosEmpresa, tbNIifUtente);
                }
                #endregion

                #region [ Dados do documento ]
                ImprimirDadosDocumentoA5(graphics,
                                         DescDocumento,
                                         numDocumento,
                                         ViaDescricao,
                                         ViaCopyDescription,
                                         DataInsercao,
                                         OperadorInsercao,
                                         tbDadosEmpresa,
                                         tbDadosUtente);
                #endregion
            }
        }
        #endregion

        #region [ ImprimirLogo_NomeEmpresa ]
        /// <summary>
        /// Fills a fixed box at (50, 15), 211.2 points wide and
        /// HeaderPagina.AlturaLogoNomeEmpresaA5 high, with either the logo image or the company
        /// name. That width equals the two columns of the company data table drawn beneath it
        /// (111.2 + 100).
        /// </summary>
        private static void ImprimirLogo_NomeEmpresaA5(PDFGraphics graphics,
                                                       System.Drawing.Image _image,
                                                       string _nomeEmpresa)
        {
            if (_image != null)
            {
                // SizeMode.Zoom scales the logo to fit inside the box.
                graphics.DrawImage(_image, 50, 15, Convert.ToSingle(211.2),
                                   HeaderPagina.AlturaLogoNomeEmpresaA5, PictureAlignment.TopLeft, SizeMode.Zoom);
            }
            else
            {
                // With no logo, a one-cell table with the company name in 12-point wrapped text
                // takes up the same box.
                Table tablelogo = new Table();
                tablelogo.CellPadding = (0.0F);
                tablelogo.Columns.Add(Convert.ToSingle(211.2));
                tablelogo.ContentAlign = ContentAlignment.MiddleLeft;

                Row rm1 = new Row(tablelogo);
                rm1.Height = Convert.ToSingle(HeaderPagina.AlturaLogoNomeEmpresaA5);
                rm1.Font = new PDFFont(HeaderPagina.FontNomeEmpresaA5, true);
                rm1.FontSize = 12F;

                Cell tglogo1 = rm1.Cells.Add(_nomeEmpresa);
                tglogo1.TextAlign = TextAlignment.Left;
                tglogo1.Font = new PDFFont(HeaderPagina.FontNomeEmpresaA5, true);
                tglogo1.FontSize = 12.0F;
                tglogo1.Wrap = true;

                tablelogo.Rows.Add(rm1);
                // The row height is set to the logo height, so the name occupies the same vertical
                // space the logo would and the company data below does not move.
                tablelogo = graphics.DrawTable(50, 15, tablelogo.Height, tablelogo);
            }
        }
        #endregion

        #region [ ImprimirDadosEmpresa ]
        /// <summary>
        /// Builds and draws the company details block under the logo area and returns it. Rows are
        /// created as each value is checked, but they only appear through the Rows.Add calls at the
        /// end, which fix their order.
        /// </summary>
        private static Table ImprimirDadosEmpresaA5(PDFGraphics graphics,
                                               string strNomeEmpresa,
                                               string strMorada,
                                               string strCodPostal,
                                               string strLocalidade,
                                               string strTelefone,
                                               string strFax,
                                               string strEmail,
                                               string strURL,
                                               string strNIF,
                                               string stremp_conservatorycity,
                                               string stremp_conservatorynumber,
                                               string strcapSocial,
                                               string strTelefoneInfo)
        {
            // A 6-point Gill Sans MT font is wrapped as a PDFFont and the System.Drawing font is
            // disposed straight away, so only the PDFFont is used afterwards.
            System.Drawing.Font fontetable = new System.Drawing.Font("Gill Sans MT", 6);
            PDFFont editsTablePdfFont = new PDFFont(fontetable, true);
            fontetable.Dispose();

            Table tableDadosEmp = new Table();
            tableDadosEmp.CellPadding = (0.0F);
            tableDadosEmp.Columns.Add(Convert.ToSingle(111.2));
            tableDadosEmp.Columns.Add(Convert.ToSingle(100));
            tableDadosEmp.ContentAlign = ContentAlignment.MiddleLeft;

            // The title row starts at 9 points and is then resized to fit the wrapped company
            // name.
            Row rm1 = new Row(tableDadosEmp);
            rm1.Height = (9.0F);
            rm1.Font = HeaderPagina.FontTitulosA5;

            Cell tglogoEmp1 = rm1.Cells.Add(strNomeEmpresa, 2, new TableStyle(editsTablePdfFont, 8, new Border(0, PDFColor.Transparent, LineStyle.Solid)));
            tglogoEmp1.TextAlign = TextAlignment.Left;
            tglogoEmp1.Font = HeaderPagina.FontTitulosA5;
            tglogoEmp1.Wrap = true;
            // The cell height is read after its font and wrapping are set. The row is then 4
            // points taller than the wrapped name, so a long name pushes the lower rows down.
            rm1.Height = tglogoEmp1.Height + 4;
            tglogoEmp1.ContentAlign = ContentAlignment.MiddleLeft;

            Row r1 = new Row(tableDadosEmp);
            r1.Height = (5.0F);
            r1.Font = editsTablePdfFont;
            // Rows built with Cells.Add(text, 2, style) hold a single cell. The phone/fax and
            // email/URL rows instead put one cell in each of the two columns.
            Cell tcelulaMOR = r1.Cells.Add(strMorada, 2, new TableStyle(editsTablePdfFont, 6, new Border(0, PDFColor.Transparent, LineStyle.Solid)));
            tcelulaMOR.TextAlign = TextAlignment.Left;
            tcelulaMOR.Font = (editsTablePdfFont);
            tcelulaMOR.Wrap = true;

            Row rcp = new Row(tableDadosEmp);
            rcp.Height = (5.0F);
            rcp.Font = editsTablePdfFont;
            // Postal code and city share one cell, separated by a space, with wrapping turned off.
            Cell tcelulaCOPOS = rcp.Cells.Add(strCodPostal + " " + strLocalidade, 2, new TableStyle(editsTablePdfFont, 6, new Border(0, PDFColor.Transparent, LineStyle.Solid)));
            tcelulaCOPOS.TextAlign = TextAlignment.Left;
            tcelulaCOPOS.Font = (editsTablePdfFont);
            tcelulaCOPOS.Wrap = false;

            Row rct = null;
            // This row is created only when a phone or fax exists. An empty side is left as an
            // empty cell, so the other value keeps its column.
            if (!string.IsNullOrWhiteSpace(strTelefone) || !string.IsNullOrWhiteSpace(strFax))
            {
                rct = new Row(tableDadosEmp);
                rct.Height = (5.0F);
                rct.Font = editsTablePdfFont;
                rct.FontSize = 6;
                Cell tcelulaTelefone = rct.Cells.Add((string.IsNullOrWhiteSpace(strTelefone) ? "" : "Tel. " + strTelefone));
                tcelulaTelefone.TextAlign = TextAlignment.Left;
                tcelulaTelefone.Font = (editsTablePdfFont);
                tcelulaTelefone.Wrap = false;

                Cell tcelulaFax = rct.Cells.Add((string.IsNullOrWhiteSpace(strFax) ? "" : "Fax " + strFax));
                tcelulaFax.TextAlign = TextAlignment.Left;
                tcelulaFax.Font = (editsTablePdfFont);
                tcelulaFax.Wrap = false;
            }

            Row rc = null;
            // The extra phone information row appears only when that text is not blank.
            if (!string.IsNullOrWhiteSpace(strTelefoneInfo))
            {
                rc = new Row(tableDadosEmp);
                rc.Height = (5.0F);
                rc.Font = editsTablePdfFont;
                rc.FontSize = 6;
                Cell tcelulComposicao = rc.Cells.Add(strTelefoneInfo);
                tcelulComposicao.TextAlign = TextAlignment.Left;
                tcelulComposicao.Font = (editsTablePdfFont);
                tcelulComposicao.Wrap = false;
            }

            Row rcel = null;
            // Email and website share a row, one per column. Either one alone is enough to create
            // the row.
            if (!string.IsNullOrWhiteSpace(strEmail) || !string.IsNullOrWhiteSpace(strURL))
            {
                rcel = new Row(tableDadosEmp);
                rcel.Height = (5.0F);
                rcel.Font = editsTablePdfFont;
                rcel.FontSize = 6;
                Cell tcelulaEmail = rcel.Cells.Add(strEmail);
                tcelulaEmail.TextAlign = TextAlignment.Left;
                tcelulaEmail.Font = (editsTablePdfFont);
                tcelulaEmail.Wrap = false;

                Cell tcelulaURL = rcel.Cells.Add(strURL);
                tcelulaURL.TextAlign = TextAlignment.Left;
                tcelulaURL.Font = (editsTablePdfFont);
                tcelulaURL.Wrap = false;
            }

            // The NIF row is always added, even when the tax number parts are empty.
            Row rnif = new Row(tableDadosEmp);
            rnif.Height = (5.0F);
            rnif.Font = editsTablePdfFont;

            Cell tcelulaNIF = rnif.Cells.Add("Nº Contribuinte " + strNIF, 2, new TableStyle(editsTablePdfFont, 6, new Border(0, PDFColor.Transparent, LineStyle.Solid)));

            tcelulaNIF.TextAlign = TextAlignment.Left;
            tcelulaNIF.Font = (editsTablePdfFont);
            tcelulaNIF.Wrap = false;

            Row rcons = null;
            // The registry row is added when either the registry city or the registry number is
            // present. It prints both, so a missing one leaves a gap in the sentence.
            if (!string.IsNullOrWhiteSpace(stremp_conservatorycity) || !string.IsNullOrWhiteSpace(stremp_conservatorynumber))
            {
                rcons = new Row(tableDadosEmp);
                rcons.Height = (5.0F);
                rcons.Font = editsTablePdfFont;

                Cell tcelulaComposicao = rcons.Cells.Add("Cons. Reg. Com de " + stremp_conservatorycity + " Nº " + stremp_conservatorynumber
                  , 2, new TableStyle(editsTablePdfFont, 6, new Border(0, PDFColor.Transparent, LineStyle.Solid)));

                tcelulaComposicao.TextAlign = TextAlignment.Left;
                tcelulaComposicao.Font = (editsTablePdfFont);
                tcelulaComposicao.Wrap = false;
            }
            Row rcapsoc = null;
            // The capital row relies on the caller passing an empty string when no capital is set.
            if (!string.IsNullOrWhiteSpace(strcapSocial))
            {
                rcapsoc = new Row(tableDadosEmp);
                rcapsoc.Height = (5.0F);
                rcapsoc.Font = editsTablePdfFont;

                Cell tcelulaComposicao = rcapsoc.Cells.Add("Capital social " + strcapSocial
                  , 2, new TableStyle(editsTablePdfFont, 6, new Border(0, PDFColor.Transparent, LineStyle.Solid)));

                tcelulaComposicao.TextAlign = TextAlignment.Left;
                tcelulaComposicao.Font = (editsTablePdfFont);
                tcelulaComposicao.Wrap = false;
            }

            // Adding rows only here fixes the printed order as name, address, postal code,
            // phone/fax, phone info, email/web, NIF, registry and capital. The null checks drop
            // any row that was never built.
            tableDadosEmp.Rows.Add(rm1);
            tableDadosEmp.Rows.Add(r1);
            tableDadosEmp.Rows.Add(rcp);
            if (rct != null)
            {
                tableDadosEmp.Rows.Add(rct);
            }
            if (rc != null)
            {
                tableDadosEmp.Rows.Add(rc);
            }
            if (rcel != null)
            {
                tableDadosEmp.Rows.Add(rcel);
            }
            tableDadosEmp.Rows.Add(rnif);
            if (rcons != null)
            {
                tableDadosEmp.Rows.Add(rcons);
            }
            if (rcapsoc != null)
            {
                tableDadosEmp.Rows.Add(rcapsoc);
            }
            // The block starts at x 50, directly under the logo box, whose top is at y 15.
            graphics.DrawTable(50, 15 + Convert.ToSingle(HeaderPagina.AlturaLogoNomeEmpresaA5), tableDadosEmp.Height, tableDadosEmp);

            // Returning the table lets the customer and document blocks use its height to place
            // themselves below it.
            return tableDadosEmp;
        }
        #endregion
    }
}
