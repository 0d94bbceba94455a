/*
 * Turns a list of master documents into base64-encoded PDFs. The result holds one entry per input
 * document, followed by one entry per printed ticket. Documents that already carry a PDF are
 * passed through unchanged. Every other document gets a new PDF laid out as a ticket, an A5
 * landscape page or an A4 page, chosen by the _talao flag or by its document type configuration.
 * For A5 and A4, the method first sets the shared footer and detail-area heights on FooterPagina
 * and CorpoPagina from the two-letter type code and from whether payment reference data exists,
 * then paginates the detail table, and only then draws headers, footers and the cancellation stamp
 * on each page. Ticket PDFs produced along the way are collected separately and appended once
 * every document is done, so the returned list keeps input order first and tickets last.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Linq;
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using Shared.Printing.EPrint.Interfaces;
using Shared.Printing.EPrint.Print;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using ImageCodecInfo = dbAutoTrack.PDFWriter.Imaging.ImageCodecInfo;
using System.Drawing;
using Encoder = System.Drawing.Imaging.Encoder;
using System.Threading;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// The lists for discounted line ids, ticket ids and ticket PDFs are declared once for the
        /// whole call, so their contents carry over from one document to the next.
        /// </summary>
        public List<string> ImprimeDocumentos(string NomeUtilizador, List<MasterDocumento> Documentos, string AppCertNumber, string MBLogoPath, string ImgAnuladoPath, string EntidadeMB, bool _talao, empresa company, string title = null, string filePath = null)
        {
            List<string> docs = new List<string>();
            int docNo = 1;
            // Holds the cde_id of each detail line that has already received a discount suffix, so
            // a line met again later in this call is not suffixed a second time.
            var Ids = new List<Guid>();
            // Passed to ImprimirTalao for every ticket-layout document. When it holds entries
            // afterwards, ticket PDFs are printed for that document.
            var ticketsID = new List<string>();
            // Base64 ticket PDFs. They are added to the result only after every document has been
            // handled, never in between.
            var imagensImportadas = new List<string>();
            Document doc = null;

            foreach (var MasterDoc in Documentos)
            {
                // A document that already carries a PDF is encoded as is and skips all layout
                // work. If encoding throws, the exception is swallowed and the document adds
                // nothing, so the result can have fewer entries than Documentos.
                if (MasterDoc.ImportedPDF != null)
                {
                    try
                    {
                        docs.Add(FileUtilities.ToBase64(MasterDoc.ImportedPDF));
                    }
                    catch (Exception ex)
                    { }
                    continue;
                }
                // Each generated document gets its own PDF Document, which is closed and encoded
                // at the bottom of the loop once its pages are added.
                doc = new Document();
                // With title null or empty, the PDF title becomes "Documento". Otherwise the
                // caller's title is used for every document in the call.
                doc.Title = string.IsNullOrEmpty(title) ? "Documento" : title;
                doc.Author = NomeUtilizador;
                doc.Creator = "e@Sport";
                doc.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";
                // The data context from EFLoader serves every lookup during layout and the ticket
                // printing. It is disposed before the PDF is closed and encoded.
                using (var dm = EFLoader.LoadInstance())
                {
                    // Only detail lines linked to an inscription are examined. Each line's
                    // inscription is queried separately from dm.
                    foreach (var detalhe in MasterDoc.Master.spodocumentos_detalhe.Where(D => D.cde_insid != null).Distinct())
                    {
                        var Inscricao = dm.spoinscricoes.FirstOrDefault(p => p.ins_id == detalhe.cde_insid);
                        // The suffix applies only when the inscription exists and its ins_tipo is
                        // "B" in either letter case, and only once per cde_id across the call
                        // because of Ids.
                        if (!Ids.Contains(detalhe.cde_id) && Inscricao != null && Inscricao.ins_tipo != null && Inscricao.ins_tipo.ToUpper() == "B")
                        {
                            // A null discount counts as 0, so such lines keep their description. A
                            // discount of 5 turns "Quota" into "Quota (Desc. 5.00)", or "5,00"
                            // under a culture with a decimal comma, since the format uses the
                            // current culture. Ids only receives ids that were actually suffixed.
                            if ((detalhe.cde_valordesconto ?? 0) != 0)
                            {
                                detalhe.cde_descricao += " (Desc. " + detalhe.cde_valordesconto?.ToString("0.00") + ")";
                                Ids.Add(detalhe.cde_id);
                            }
                        }
                    }
                    spotdocumentos tdoc = new spotdocumentos();

                    // The document-type configuration is matched on the master's company, centre
                    // and type code. Its layout_vds.lvd_layout decides below between ticket, A5
                    // and A4.
                    tdoc = dm.spotdocumentos.FirstOrDefault(
                        p => p.tdo_empid == MasterDoc.Master.cma_empid && p.tdo_deleg == MasterDoc.Master.cma_centro &&
                             p.tdo_codtd == MasterDoc.Master.cma_codtd);

                    // Looks up the payment method whose mp_id is 6. In the A4 branch, its
                    // mp_mbulprefixo decides whether ReferenciaUL is filled.
                    var meioPagamento = dm.spomeiospagamento.FirstOrDefault(f => f.mp_id == 6);

                    var isTalao = false;

                    // When _talao is true, the layout is never read because of short-circuiting.
                    // If reading the layout throws, the exception is swallowed and isTalao stays
                    // false.
                    try
                    {
                        if (_talao || tdoc.layout_vds.lvd_layout.ToUpper() == "TICKET")
                        {
                            isTalao = true;
                        }
                    }
                    catch (Exception e)
                    { }


                    if (!isTalao)
                    {
                        #region IMPRIMIR A4
                        // A layout of "A5", in either letter case, gives A5 landscape pages. Every
                        // other non-ticket layout falls through to the A4 branch.
                        if (tdoc.layout_vds.lvd_layout.ToUpper() == "A5")
                        {

                            #region CORPO

                            // Payment reference data is built only when EntidadeMB is non-blank.
                            // Otherwise DadosMB keeps whatever it already held, and the footer
                            // sizing below depends on that.
                            if (!string.IsNullOrWhiteSpace(EntidadeMB))
                            {
                                spoindividuos individuoMB = null;
                                spoentidades entidadMB = null;

                                // The individual takes precedence: the entity is looked up only
                                // when the master has no cma_indid.
                                if (MasterDoc.Master.cma_indid != null)
                                {
                                    // If reading the navigation property throws, the individual is
                                    // queried by cma_indid through dm instead.
                                    try
                                    {
                                        individuoMB = MasterDoc.Master.spoindividuos;
                                    }
                                    catch
                                    {
                                        individuoMB = dm.spoindividuos.FirstOrDefault(p => p.ind_id == MasterDoc.Master.cma_indid);
                                    }
                                }
                                else if (MasterDoc.Master.cma_entid != null)
                                {
                                    // Same fallback as for the individual: if the navigation
                                    // property throws, the entity is queried by cma_entid.
                                    try
                                    {
                                        entidadMB = MasterDoc.Master.spoentidades;
                                    }
                                    catch
                                    {
                                        entidadMB = dm.spoentidades.FirstOrDefault(p => p.ent_id == MasterDoc.Master.cma_entid);
                                    }
                                }

                                if (MasterDoc.Master.cma_indid != null && !string.IsNullOrWhiteSpace(individuoMB.ind_refmb))
                                {
                                    // Pads to exactly nine characters by prefixing nine zeros and
                                    // keeping the last nine. "12345" becomes "000012345", while an
                                    // 11-character reference loses its first two characters.
                                    var str = "000000000" + individuoMB.ind_refmb;
                                    str = str.Substring(str.Length - 9, 9);
                                    // A null ind_refulmb concatenates as empty text, which gives
                                    // "000000000".
                                    var strUL = "000000000" + individuoMB.ind_refulmb;
                                    strUL = strUL.Substring(strUL.Length - 9, 9);

                                    // DadosMB is replaced with a new object rather than merged, so
                                    // no values from an earlier assignment survive.
                                    MasterDoc.DadosMB = new PagamentoMB();
                                    MasterDoc.DadosMB.Entidade = EntidadeMB;
                                    MasterDoc.DadosMB.Referencia = str;
                                    MasterDoc.DadosMB.ReferenciaUL = strUL;



                                }
                                else if (MasterDoc.Master.cma_entid != null && !string.IsNullOrWhiteSpace(entidadMB.ent_refmb))
                                {
                                    // Same nine-character padding as for the individual, taken
                                    // from the entity's two references.
                                    var str = "000000000" + entidadMB.ent_refmb;
                                    str = str.Substring(str.Length - 9, 9);
                                    var strUL = "000000000" + entidadMB.ent_refulmb;
                                    strUL = strUL.Substring(strUL.Length - 9, 9);

                                    MasterDoc.DadosMB = new PagamentoMB();
                                    MasterDoc.DadosMB.Entidade = EntidadeMB;
                                    MasterDoc.DadosMB.Referencia = str;
                                    MasterDoc.DadosMB.ReferenciaUL = strUL;
                                }
                            }
                            // The first two characters of cma_codtd, upper-cased, select the
                            // footer sizing and the later flags. A type code shorter than two
                            // characters makes Substring throw.
                            var codigoDoc = MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper();
                            if (codigoDoc == "FA" || codigoDoc == "NC" || codigoDoc == "ND")//Calculo dos tamanhos dinamicos FA,NC,ND
                            {
                                // Page height used for the A5 sizing. Each footer top and detail
                                // height below is computed from it.
                                var altura = 421;
                                if (isTalao)
                                {
                                    altura = PSPoint;
                                }
                                else if (MasterDoc.DadosMB != null && !string.IsNullOrWhiteSpace(MasterDoc.DadosMB.Entidade))
                                {
                                    // With payment data present, FA gets one extra AlturaLinhaA5
                                    // on top of the with-MB footer height, while NC and ND use
                                    // that height unchanged.
                                    if (codigoDoc != "FA")
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_FAC_NC_NDComMB;
                                    }
                                    else
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_FAC_NC_NDComMB + FooterPagina.AlturaLinhaA5;
                                    }

                                    // The footer top and detail height both derive from the page
                                    // height. If the footer height plus MargemFundoA5 came to 150,
                                    // TopoFooterA5 would be 421 - 150 = 271 and AlturaDetalhesA5
                                    // would be 421 - (125 + 150) = 146.
                                    FooterPagina.TopoFooterA5 = altura - (FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                    CorpoPagina.AlturaDetalhesA5 = altura - (/*TopoPagecorpoDetalhesA5*/125 + FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                }
                                else
                                {
                                    // Without payment data, the SemMB footer height is used
                                    // instead, and FA again adds one line height.
                                    if (codigoDoc != "FA")
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_FAC_NC_NDSemMB;
                                    }
                                    else
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_FAC_NC_NDSemMB + FooterPagina.AlturaLinhaA5;
                                    }

                                    FooterPagina.TopoFooterA5 = altura - (FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                    CorpoPagina.AlturaDetalhesA5 = altura - (/*TopoPagecorpoDetalhesA5*/125 + FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                }
                            }
                            else if (codigoDoc == "VD" || codigoDoc == "ES" || codigoDoc == "QR")
                            {
                                // VD, ES and QR share one sizing. Here VD is the code that
                                // receives the extra line height.
                                var altura = 421;
                                if (isTalao)
                                {
                                    altura = PSPoint;
                                }
                                else if (MasterDoc.DadosMB != null && !string.IsNullOrWhiteSpace(MasterDoc.DadosMB.Entidade))
                                {
                                    if (codigoDoc != "VD")
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_VD_ESComMB;
                                    }
                                    else
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_VD_ESComMB + FooterPagina.AlturaLinhaA5;
                                    }

                                    FooterPagina.TopoFooterA5 = altura - (FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                    CorpoPagina.AlturaDetalhesA5 = altura - (/*TopoPagecorpoDetalhesA5*/125 + FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                }
                                else
                                {
                                    if (codigoDoc != "VD")
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_VD_ESSemMB;
                                    }
                                    else
                                    {
                                        FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_VD_ESSemMB +
                                                                      FooterPagina.AlturaLinhaA5;
                                    }

                                    FooterPagina.TopoFooterA5 = altura - (FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                    CorpoPagina.AlturaDetalhesA5 = altura - (/*TopoPagecorpoDetalhesA5*/125 + FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                }
                            }
                            else if (codigoDoc == "RE" || codigoDoc == "ER")
                            {
                                // RE and ER use a single footer height per case, with no extra
                                // line for either code.
                                var altura = 421;
                                if (isTalao)
                                {
                                    altura = PSPoint;
                                }
                                else if (MasterDoc.DadosMB != null && !string.IsNullOrWhiteSpace(MasterDoc.DadosMB.Entidade))
                                {


                                    FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_RE_ERComMB;

                                    FooterPagina.TopoFooterA5 = altura - (FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                    CorpoPagina.AlturaDetalhesA5 = altura - (/*TopoPagecorpoDetalhesA5*/125 + FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                }
                                else
                                {

                                    FooterPagina.AlturaFooterA5 = FooterPagina.AlturaFooterA5_RE_ERSemMB;

                                    FooterPagina.TopoFooterA5 = altura - (FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                    CorpoPagina.AlturaDetalhesA5 = altura - (/*TopoPagecorpoDetalhesA5*/125 + FooterPagina.AlturaFooterA5 + FooterPagina.MargemFundoA5);
                                }
                            }
                            else
                            {
                                // Any other type code gets fixed A5 positions that do not depend
                                // on payment data.
                                FooterPagina.TopoFooterA5 = 310;
                                FooterPagina.AlturaFooterA5 = 124;
                                CorpoPagina.AlturaDetalhesA5 = 183;
                            }

                            dbAutoTrack.PDFWriter.Page pageA5 = null;
                            PDFGraphics GraphicsA5 = null;
                            var indexPaginasA5 = new List<int>();
                            var PaginasA5 = new List<dbAutoTrack.PDFWriter.Page>();
                            // QR documents are drawn as one page of fixed-position text and an
                            // image, not as a paginated detail table.
                            if (codigoDoc != "QR")
                            {
                                // Builds the table from the detail lines, the VAT exemptions and
                                // the type code.
                                var tableA5 = ContruirDetalhesA5(MasterDoc.LstDetalhes, MasterDoc.IsencoesIVA, codigoDoc);
                                // DrawTable returns what is left of the table after filling the
                                // detail area. The loop adds one page per call until it returns
                                // null, so a table that fits produces exactly one page.
                                while (tableA5 != null)
                                {
                                    if (isTalao == false)
                                    {
                                        pageA5 = new dbAutoTrack.PDFWriter.Page(PageSize.PageA5, PageOrientation.Landscape);
                                    }
                                    else
                                    {
                                        pageA5 = new dbAutoTrack.PDFWriter.Page(215, PSPoint);
                                    }
                                    GraphicsA5 = pageA5.Graphics;
                                    // The detail table starts at x 50, y 123 and may use
                                    // AlturaDetalhesA5 of height. This is why the sizing above
                                    // must be set before this call.
                                    tableA5 = GraphicsA5.DrawTable(50, 123, CorpoPagina.AlturaDetalhesA5, tableA5);

                                    if (tableA5 != null)
                                    {
                                        // On each page that overflows, records the page's row
                                        // index minus one.
                                        indexPaginasA5.Add(tableA5.PageRowIndex - 1);
                                    }
                                    // The page is kept even on the final pass, when tableA5 has
                                    // just become null and the page holds the last rows.
                                    PaginasA5.Add(pageA5);
                                }
                            }
                            else
                            {

                                if (isTalao == false)
                                {
                                    pageA5 = new dbAutoTrack.PDFWriter.Page(PageSize.PageA5, PageOrientation.Landscape);
                                }
                                else
                                {
                                    pageA5 = new dbAutoTrack.PDFWriter.Page(215, PSPoint);
                                }

                                GraphicsA5 = pageA5.Graphics;
                                var largeFont = new Font("Gill Sans MT", 15, FontStyle.Bold);
                                var smallFont = new Font("Gill Sans MT", 10);
                                var largePdfFont = new PDFFont(largeFont, true);
                                var smallPdfFont = new PDFFont(smallFont, true);
                                // LstDetalhes positions are fixed. Items 0 and 1, small and large
                                // bold text, are drawn only when there are at least two items,
                                // item 2 when there are at least three, and item 3 when there are
                                // four or more. With a single item, nothing is drawn.
                                if (MasterDoc.LstDetalhes != null && MasterDoc.LstDetalhes.Count() > 1)
                                {
                                    GraphicsA5.DrawString(50, 137, MasterDoc.LstDetalhes.ElementAt(0)?.Texto, PDFColor.Black, smallPdfFont, 10);
                                    GraphicsA5.DrawString(400, 137, MasterDoc.LstDetalhes.ElementAt(1)?.Texto, PDFColor.Black, largePdfFont, 15);
                                }
                                if (MasterDoc.LstDetalhes != null && MasterDoc.LstDetalhes.Count() > 2)
                                {
                                    GraphicsA5.DrawString(50, 158, MasterDoc.LstDetalhes.ElementAt(2)?.Texto, PDFColor.Black, smallPdfFont, 10);
                                }
                                if (MasterDoc.LstDetalhes != null && MasterDoc.LstDetalhes.Count() > 3)
                                {
                                    // The fourth item's Texto is decoded as a base64 image and
                                    // drawn 530 wide and 28 points shorter than the detail area.
                                    var introImg = ImageUtilities.GetImageFromBase64(MasterDoc.LstDetalhes.ElementAt(3).Texto);
                                    GraphicsA5.DrawImage(introImg, 50, 165, 530, CorpoPagina.AlturaDetalhesA5 - 28);
                                }
                                PaginasA5.Add(pageA5);
                            }
                            // Headers and footers are drawn only after all pages exist, because
                            // each footer needs the total page count.
                            var nrTotaldePaginas = PaginasA5.Count();
                            PDFGraphics GraphicsA5Temp = null;
                            // isStampMB stays true and byPassAnulada stays false for every
                            // document here. isAnulado and isPrintPs start true and are cleared by
                            // type code below.
                            var isAnulado = true;
                            var isStampMB = true;
                            var isPrintPs = true;
                            var existsMB = true;
                            var byPassAnulada = false;

                            // A null tdo_MB counts as false.
                            existsMB = MasterDoc.TDoc.TDocumentos.tdo_MB ?? false;

                            // isAnulado stays true only for VD, ES, FA, NC and ND. RE, for
                            // example, ends with false.
                            if (codigoDoc != "VD" && codigoDoc != "ES" && codigoDoc != "FA" && codigoDoc != "NC" && codigoDoc != "ND")
                            {
                                isAnulado = false;
                            }
                            // isPrintPs stays true only for VD, ES, RE and ER. QR ends with both
                            // flags false.
                            if (codigoDoc != "VD" && codigoDoc != "ES" && codigoDoc != "RE" && codigoDoc != "ER")
                            {
                                isPrintPs = false;
                            }
                            for (int i = 0; i < nrTotaldePaginas; i++)
                            {
                                GraphicsA5Temp = PaginasA5[i].Graphics;

                                AdicionarCabecalhoPaginasA5(GraphicsA5Temp, MasterDoc);

                                // Only the last page gets the full footer, numbered i + 1 of the
                                // total. With 3 pages, pages 1 and 2 get the intermediate footer
                                // and page 3 the final one.
                                if (i == nrTotaldePaginas - 1)
                                {
                                    AdicionarFooterPaginasA5(GraphicsA5Temp, i + 1, nrTotaldePaginas, isAnulado, isStampMB, isPrintPs, MasterDoc, AppCertNumber, existsMB, MBLogoPath);
                                }
                                else
                                {
                                    // Intermediate footers are always passed a VAT sum of 0.
                                    decimal somaIva = 0;
                                    AdicionarFooterPaginasIntermediasA5(GraphicsA5Temp, i + 1, nrTotaldePaginas, somaIva, isAnulado, isStampMB, isPrintPs, MasterDoc, AppCertNumber, existsMB, MBLogoPath);
                                }
                                // Since byPassAnulada is never set, a master with cma_status true
                                // is left unstamped. A status of false or null draws the
                                // cancellation image over the detail area of every page.
                                if (byPassAnulada == false && MasterDoc.Master.cma_status == true)//RE / Sem Anulação
                                {
                                    continue;
                                }
                                else
                                {
                                    // The cancellation image is read from ImgAnuladoPath once per
                                    // page and stretched over the same box the detail table used.
                                    Image cancelImg2 = Image.FromFile(ImgAnuladoPath);
                                    GraphicsA5Temp.DrawImage(cancelImg2, 50, 123, 530, CorpoPagina.AlturaDetalhesA5);
                                }


                            }
                            // Captures the thread culture and UI culture before any page is added
                            // to the document.
                            var cultureF = Thread.CurrentThread.CurrentCulture;
                            var cultureUIF = Thread.CurrentThread.CurrentUICulture;

                            foreach (var paginas in PaginasA5)
                            {
                                doc.Pages.Add(paginas);

                                // After each page is added, both cultures are set back to the
                                // captured values, so the culture in effect before adding pages is
                                // still in effect afterwards.
                                Thread.CurrentThread.CurrentCulture = cultureF;
                                Thread.CurrentThread.CurrentUICulture = cultureUIF;
                            }
                            docNo += 1;
                            #endregion           
                        }
                        else // A4
                        {
                            #region CORPO

                            // Same payment reference lookup as in the A5 branch, except that
                            // ReferenciaUL is filled only when payment method 6 exists with a
                            // non-blank mp_mbulprefixo, and is set to "" otherwise.
                            if (!string.IsNullOrWhiteSpace(EntidadeMB))
                            {
                                spoindividuos individuoMB = null;
                                spoentidades entidadMB = null;

                                if (MasterDoc.Master.cma_indid != null)
                                {
                                    try
                                    {
                                        individuoMB = MasterDoc.Master.spoindividuos;
                                    }
                                    catch
                                    {
                                        individuoMB = dm.spoindividuos.FirstOrDefault(p => p.ind_id == MasterDoc.Master.cma_indid);
                                    }
                                }
                                else if (MasterDoc.Master.cma_entid != null)
                                {
                                    try
                                    {
                                        entidadMB = MasterDoc.Master.spoentidades;
                                    }
                                    catch
                                    {
                                        entidadMB = dm.spoentidades.FirstOrDefault(p => p.ent_id == MasterDoc.Master.cma_entid);
                                    }
                                }

                                if (MasterDoc.Master.cma_indid != null && !string.IsNullOrWhiteSpace(individuoMB.ind_refmb))
                                {
                                    // Nine-character zero padding, as in the A5 branch. Longer
                                    // references keep only their last nine characters.
                                    var str = "000000000" + individuoMB.ind_refmb;
                                    str = str.Substring(str.Length - 9, 9);
                                    var strUL = "000000000" + individuoMB.ind_refulmb;
                                    strUL = strUL.Substring(strUL.Length - 9, 9);

                                    MasterDoc.DadosMB = new PagamentoMB();
                                    MasterDoc.DadosMB.Entidade = EntidadeMB;
                                    MasterDoc.DadosMB.Referencia = str;
                                    // A missing payment method, or a blank prefix, leaves
                                    // ReferenciaUL empty even when a padded value was computed.
                                    if (meioPagamento != null && !string.IsNullOrWhiteSpace(meioPagamento.mp_mbulprefixo))
                                    {
                                        MasterDoc.DadosMB.ReferenciaUL = strUL;
                                    }
                                    else
                                    {
                                        MasterDoc.DadosMB.ReferenciaUL = "";
                                    }


                                }
                                else if (MasterDoc.Master.cma_entid != null && !string.IsNullOrWhiteSpace(entidadMB.ent_refmb))
                                {
                                    var str = "000000000" + entidadMB.ent_refmb;
                                    str = str.Substring(str.Length - 9, 9);
                                    var strUL = "000000000" + entidadMB.ent_refulmb;
                                    strUL = strUL.Substring(strUL.Length - 9, 9);

                                    MasterDoc.DadosMB = new PagamentoMB();
                                    MasterDoc.DadosMB.Entidade = EntidadeMB;
                                    MasterDoc.DadosMB.Referencia = str;
                                    if (meioPagamento != null && !string.IsNullOrWhiteSpace(meioPagamento.mp_mbulprefixo))
                                    {
                                        MasterDoc.DadosMB.ReferenciaUL = strUL;
                                    }
                                    else
                                    {
                                        MasterDoc.DadosMB.ReferenciaUL = "";
                                    }
                                }
                            }
                            // Same two-letter selection as A5. The A4 sums below have no
                            // bottom-margin term.
                            var codigoDoc = MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper();
                            if (codigoDoc == "FA" || codigoDoc == "NC" || codigoDoc == "ND")//Calculo dos tamanhos dinamicos FA,NC,ND
                            {
                                // 842 is the A4 page height in points, matching PageSize.PageA4
                                // below.
                                var altura = 842;
                                if (isTalao == true)
                                {
                                    altura = PSPoint;
                                }
                                else if (MasterDoc.DadosMB != null && !string.IsNullOrWhiteSpace(MasterDoc.DadosMB.Entidade))
                                {
                                    if (codigoDoc != "FA")
                                    {
                                        FooterPagina.AlturaFooterA4 = FooterPagina.AlturaFooterA4_FAC_NC_NDComMB;
                                    }
                                    else
                                    {
                                        // FA uses fixed heights. With payment data the footer is
                                        // 190, so TopoFooterA4 is 842 - 190 = 652 and
                                        // AlturaDetalhesA4 is 842 - (235 + 190) = 417.
                                        FooterPagina.AlturaFooterA4 = 190;
                                    }
                                    FooterPagina.TopoFooterA4 = altura - FooterPagina.AlturaFooterA4;
                                    CorpoPagina.AlturaDetalhesA4 = altura - (/*TopoPagecorpoDetalhesA4*/235 + FooterPagina.AlturaFooterA4);
                                }
                                else
                                {
                                    if (codigoDoc != "FA")
                                    {
                                        FooterPagina.AlturaFooterA4 = FooterPagina.AlturaFooterA4_FAC_NC_NDSemMB;
                                    }
                                    else
                                    {
                                        // Without payment data, FA uses 175: footer top 667 and
                                        // detail height 842 - 410 = 432.
                                        FooterPagina.AlturaFooterA4 = 175;
                                    }
                                    FooterPagina.TopoFooterA4 = altura - FooterPagina.AlturaFooterA4;
                                    CorpoPagina.AlturaDetalhesA4 = altura - (/*TopoPagecorpoDetalhesA4*/235 + FooterPagina.AlturaFooterA4);
                                }
                            }
                            else if (codigoDoc == "VD" || codigoDoc == "ES" || codigoDoc == "QR")
                            {
                                var altura = 842;
                                if (isTalao == true)
                                {
                                    altura = PSPoint;
                                }
                                else if (MasterDoc.DadosMB != null && !string.IsNullOrWhiteSpace(MasterDoc.DadosMB.Entidade))
                                {

                                    if (codigoDoc != "VD")
                                    {
                                        FooterPagina.AlturaFooterA4 = FooterPagina.AlturaFooterA4_VD_ESComMB;
                                    }
                                    else
                                    {
                                        // VD with payment data uses 253: footer top 589 and detail
                                        // height 842 - (235 + 253) = 354.
                                        FooterPagina.AlturaFooterA4 = 253;
                                    }

                                    FooterPagina.TopoFooterA4 = altura - FooterPagina.AlturaFooterA4;
                                    CorpoPagina.AlturaDetalhesA4 = altura - (/*TopoPagecorpoDetalhesA4*/235 + FooterPagina.AlturaFooterA4);
                                }
                                else
                                {
                                    if (codigoDoc != "VD")
                                    {
                                        FooterPagina.AlturaFooterA4 = FooterPagina.AlturaFooterA4_VD_ESSemMB;
                                    }
                                    else
                                    {
                                        // VD without payment data uses 243: footer top 599 and
                                        // detail height 364. ES and QR take the named SemMB
                                        // height.
                                        FooterPagina.AlturaFooterA4 = 243;
                                    }

                                    FooterPagina.TopoFooterA4 = altura - FooterPagina.AlturaFooterA4;
                                    CorpoPagina.AlturaDetalhesA4 = altura - (/*TopoPagecorpoDetalhesA4*/235 + FooterPagina.AlturaFooterA4);
                                }
                            }
                            else if (codigoDoc == "RE" || codigoDoc == "ER")
                            {
                                var altura = 842;
                                if (isTalao == true)
                                {
                                    altura = PSPoint;
                                }
                                else if (MasterDoc.DadosMB != null && !string.IsNullOrWhiteSpace(MasterDoc.DadosMB.Entidade))
                                {
                                    // RE and ER take one named height per case. The detail area is
                                    // what remains below 235 once that footer is subtracted.
                                    FooterPagina.AlturaFooterA4 = FooterPagina.AlturaFooterA4_RE_ERComMB;

                                    FooterPagina.TopoFooterA4 = altura - FooterPagina.AlturaFooterA4;
                                    CorpoPagina.AlturaDetalhesA4 = altura - (/*TopoPagecorpoDetalhesA4*/235 + FooterPagina.AlturaFooterA4);
                                }
                                else
                                {
                                    FooterPagina.AlturaFooterA4 = FooterPagina.AlturaFooterA4_RE_ERSemMB;

                                    FooterPagina.TopoFooterA4 = altura - FooterPagina.AlturaFooterA4;
                                    CorpoPagina.AlturaDetalhesA4 = altura - (/*TopoPagecorpoDetalhesA4*/235 + FooterPagina.AlturaFooterA4);
                                }
                            }
                            else
                            {
                                // Any other type code gets fixed A4 positions that do not depend
                                // on payment data.
                                FooterPagina.TopoFooterA4 = 620;
                                FooterPagina.AlturaFooterA4 = 228;
                                CorpoPagina.AlturaDetalhesA4 = 387;
                            }

                            dbAutoTrack.PDFWriter.Page pageA4 = null;
                            PDFGraphics GraphicsA4 = null;
                            var indexPaginasA4 = new List<int>();
                            var PaginasA4 = new List<dbAutoTrack.PDFWriter.Page>();
                            if (codigoDoc != "QR")
                            {
                                var tableA4 = ContruirDetalhesA4(MasterDoc.LstDetalhes, MasterDoc.IsencoesIVA, codigoDoc);
                                // Same pagination as A5: one new page per DrawTable call until no
                                // rows remain.
                                while (tableA4 != null)
                                {
                                    if (isTalao == false)
                                    {
                                        pageA4 = new dbAutoTrack.PDFWriter.Page(PageSize.PageA4);
                                    }
                                    else
                                    {
                                        pageA4 = new dbAutoTrack.PDFWriter.Page(215, PSPoint);
                                    }
                                    GraphicsA4 = pageA4.Graphics;
                                    // The table starts at x 50, y 235, the same 235 subtracted
                                    // when the detail height was computed above.
                                    tableA4 = GraphicsA4.DrawTable(50, 235, CorpoPagina.AlturaDetalhesA4, tableA4);

                                    if (tableA4 != null)
                                    {
                                        indexPaginasA4.Add(tableA4.PageRowIndex - 1);
                                    }
                                    PaginasA4.Add(pageA4);
                                }
                            }
                            else
                            {

                                if (isTalao == false)
                                {
                                    pageA4 = new dbAutoTrack.PDFWriter.Page(PageSize.PageA4);
                                }
                                else
                                {
                                    pageA4 = new dbAutoTrack.PDFWriter.Page(215, PSPoint);
                                }

                                GraphicsA4 = pageA4.Graphics;
                                var largeFont = new Font("Gill Sans MT", 15, FontStyle.Bold);
                                var smallFont = new Font("Gill Sans MT", 10);
                                var largePdfFont = new PDFFont(largeFont, true);
                                var smallPdfFont = new PDFFont(smallFont, true);
                                // Same item rules as the A5 QR page, placed lower on the taller
                                // page. The image uses 60 points less than the detail area.
                                if (MasterDoc.LstDetalhes != null && MasterDoc.LstDetalhes.Count() > 1)
                                {
                                    GraphicsA4.DrawString(50, 265, MasterDoc.LstDetalhes.ElementAt(0)?.Texto, PDFColor.Black, smallPdfFont, 10);
                                    GraphicsA4.DrawString(400, 265, MasterDoc.LstDetalhes.ElementAt(1)?.Texto, PDFColor.Black, largePdfFont, 15);
                                }
                                if (MasterDoc.LstDetalhes != null && MasterDoc.LstDetalhes.Count() > 2)
                                {
                                    GraphicsA4.DrawString(50, 310, MasterDoc.LstDetalhes.ElementAt(2)?.Texto, PDFColor.Black, smallPdfFont, 10);
                                }
                                if (MasterDoc.LstDetalhes != null && MasterDoc.LstDetalhes.Count() > 3)
                                {
                                    var introImg = ImageUtilities.GetImageFromBase64(MasterDoc.LstDetalhes.ElementAt(3).Texto);
                                    GraphicsA4.DrawImage(introImg, 50, 325, 530, CorpoPagina.AlturaDetalhesA4 - 60);
                                }
                                PaginasA4.Add(pageA4);
                            }
                            // The page count is fixed here before any header or footer is drawn.
                            var nrTotaldePaginas = PaginasA4.Count();
                            PDFGraphics GraphicsA4Temp = null;
                            var isAnulado = true;
                            var isStampMB = true;
                            var isPrintPs = true;
                            var existsMB = true;
                            var byPassAnulada = false;

                            // A null tdo_MB counts as false, as in A5.
                            existsMB = MasterDoc.TDoc.TDocumentos.tdo_MB ?? false;

                            // Same type-code flag rules as A5: VD, ES, FA, NC and ND keep
                            // isAnulado, and VD, ES, RE and ER keep isPrintPs.
                            if (codigoDoc != "VD" && codigoDoc != "ES" && codigoDoc != "FA" && codigoDoc != "NC" && codigoDoc != "ND")
                            {
                                isAnulado = false;
                            }
                            if (codigoDoc != "VD" && codigoDoc != "ES" && codigoDoc != "RE" && codigoDoc != "ER")
                            {
                                isPrintPs = false;
                            }
                            for (int i = 0; i < nrTotaldePaginas; i++)
                            {
                                GraphicsA4Temp = PaginasA4[i].Graphics;

                                AdicionarCabecalhoPaginasA4(GraphicsA4Temp, MasterDoc);

                                // The last page receives the full footer, and earlier pages the
                                // intermediate one with a VAT sum of 0.
                                if (i == nrTotaldePaginas - 1)
                                {
                                    AdicionarFooterPaginasA4(GraphicsA4Temp, i + 1, nrTotaldePaginas, isAnulado, isStampMB, isPrintPs, MasterDoc, AppCertNumber, existsMB, MBLogoPath);
                                }
                                else
                                {
                                    decimal somaIva = 0;
                                    AdicionarFooterPaginasIntermediasA4(GraphicsA4Temp, i + 1, nrTotaldePaginas, somaIva, isAnulado, isStampMB, isPrintPs, MasterDoc, AppCertNumber, existsMB, MBLogoPath);
                                }
                                // Unstamped only when cma_status is true. Otherwise the
                                // cancellation image covers the detail area starting at y 235.
                                if (byPassAnulada == false && MasterDoc.Master.cma_status == true)//RE / Sem Anulação
                                {
                                    continue;
                                }
                                else
                                {
                                    Image cancelImg2 = Image.FromFile(ImgAnuladoPath);
                                    GraphicsA4Temp.DrawImage(cancelImg2, 50, 235, 530, CorpoPagina.AlturaDetalhesA4);
                                }


                            }
                            // Captures the cultures so they can be restored after each page is
                            // added, as in the A5 branch.
                            var cultureF = Thread.CurrentThread.CurrentCulture;
                            var cultureUIF = Thread.CurrentThread.CurrentUICulture;

                            foreach (var paginas in PaginasA4)
                            {
                                doc.Pages.Add(paginas);

                                Thread.CurrentThread.CurrentCulture = cultureF;
                                Thread.CurrentThread.CurrentUICulture = cultureUIF;
                            }
                            docNo += 1;
                            #endregion
                        }
                        #endregion

                    }
                    else
                    {
                        #region Talao
                        // Ticket layout: a single page 217 wide and PSPoint tall, drawn by
                        // ImprimirTalao with the page width. No footer or detail sizing is set for
                        // it.
                        dbAutoTrack.PDFWriter.Page printerPage = null;
                        PDFGraphics talaoGraphic = null;
                        printerPage = new dbAutoTrack.PDFWriter.Page(217, PSPoint);
                        talaoGraphic = printerPage.Graphics;
                        ImprimirTalao(talaoGraphic, printerPage.Width, MasterDoc, AppCertNumber, ImgAnuladoPath, ticketsID);



                        // Tickets are printed only when ticketsID holds any entries at this point.
                        if (ticketsID != null && ticketsID.Count() > 0)
                        {
                            var currentTicket = new Ticket();
                            // Tickets are requested for the master with its detail lines'
                            // cde_insid values joined by commas, e.g. "a,b,c". A null id becomes
                            // an empty entry between two commas.
                            var printableTicket = currentTicket.PrintTickets(dm, MasterDoc.Master, string.Join(",", MasterDoc.Master.spodocumentos_detalhe.ToList().Select(p => p.cde_insid)));
                            foreach (var imprimivelTicket in printableTicket)
                            {
                                byte[] printResult = null;
                                // Each printable ticket is printed as a PDF, with the company logo
                                // when a company is given and no logo otherwise.
                                object objPrintingResult = PrintDocument.Print("e@sport", company != null ? ImageUtilities.GetImageFromByteArray(company.emp_logo) : null, null,
                                    "--FREE_MODEL", DocumentType.PDF, ResultType.Base64, imprimivelTicket, null,
                                    false);
                                // The first element of the returned list is taken as the PDF bytes
                                // and stored base64-encoded, to be appended at the end.
                                printResult = ((List<object>) objPrintingResult).First() as byte[];
                                imagensImportadas.Add(FileUtilities.ToBase64(printResult));
                            }
                        }
                        // Same culture capture and restore around adding the ticket page.
                        var cultureT = Thread.CurrentThread.CurrentCulture;
                        var cultureUIT = Thread.CurrentThread.CurrentUICulture;
                        doc.Pages.Add(printerPage);
                        Thread.CurrentThread.CurrentCulture = cultureT;
                        Thread.CurrentThread.CurrentUICulture = cultureUIT;
                        #endregion
                    }
                }
                // The document is closed before Generate. The generated bytes become this
                // document's base64 entry, in input order.
                doc.Close();
                docs.Add(FileUtilities.ToBase64(doc.Generate()));

            }
            // Ticket PDFs are appended after all documents, in the order they were printed.
            if (imagensImportadas.Count > 0)
            {
                foreach (var _base64String in imagensImportadas)
                {
                    docs.Add(_base64String);
                }
            }
            return docs;
        }
    }
}
