/*
 * Builds the A4 item-detail table and draws the page footer for generated PDF documents.
 * ContruirDetalhesA4 sets up an 18-column table, adds a header row, then adds rows for items,
 * observations and group headings, followed by VAT exemption notes. Each row is added once to
 * measure it, then removed and re-added with its height rounded up to a whole multiple of the base
 * line height. AdicionarFooterPaginasA4 gathers totals, payment methods and signature text from
 * the document and a database context, then draws footer tables from the bottom up. Each footer
 * table drawn is handed to the later calls, and the document type prefix and the flags decide
 * which blocks appear.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {

        #region Desenho de Detalhes formato A4

        /// <summary>
        /// Adds the single header row: six captions, each given a span of 3 so together they cover
        /// the 18 columns from CriarColunasDetalheA4; captions containing NewLine break onto two
        /// lines inside the 25-point row.
        /// </summary>
        private void CriarHeaderDetalhesA4(Table Tabela, TableStyle Estilo)
        {
            Row rwPai = new dbAutoTrack.PDFWriter.Graphics.Row(Tabela, Estilo);
            rwPai.Height = 25;

            rwPai.Cells.Add("Descrição do serviço", 3, Estilo);
            rwPai.Cells.Add("Qt.", 3, Estilo);
            rwPai.Cells.Add("%" + System.Environment.NewLine + "IVA", 3, Estilo);
            rwPai.Cells.Add("P.Unit.", 3, Estilo);
            rwPai.Cells.Add("Agravamento(+)" + System.Environment.NewLine + "Desconto(-)", 3, Estilo);
            rwPai.Cells.Add("Total" + System.Environment.NewLine + "(IVA Incluido)", 3, Estilo);

            Tabela.Rows.Add(rwPai);
        }

        /// <summary>
        /// Defines 18 column widths in six groups of three: a 4-point left spacer, the content
        /// width, then a 4-point right spacer. Content widths 211+27+34+71+70+69 = 482, plus twelve
        /// spacers of 4, give 530, the same width as the footer tables drawn from x = 50. Rows must
        /// add their cells in this group order or text lands in a spacer.
        /// </summary>
        private void CriarColunasDetalheA4(Table Tabela)
        {
            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(211));
            Tabela.Columns.Add(Convert.ToSingle(4));//linha divisória

            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(27));
            Tabela.Columns.Add(Convert.ToSingle(4));//linha divisória

            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(34));
            Tabela.Columns.Add(Convert.ToSingle(4));//linha divisória

            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(71));
            Tabela.Columns.Add(Convert.ToSingle(4));//linha divisória

            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(70));
            Tabela.Columns.Add(Convert.ToSingle(4));//linha divisória

            Tabela.Columns.Add(Convert.ToSingle(4));
            Tabela.Columns.Add(Convert.ToSingle(69));
            Tabela.Columns.Add(Convert.ToSingle(4));
        }

        /// <summary>
        /// Adds an empty row whose middle cell spans 16 columns, used as vertical filler before the
        /// VAT exemption notes; it is sized by the same measure, remove and re-add steps as
        /// CriarLinhaDetalheA4.
        /// </summary>
        private void CriarLinhaDetalheEmBrancoA4(Table Tabela, TableStyle Estilo)
        {
            TableStyle estiloLeft = new dbAutoTrack.PDFWriter.Graphics.TableStyle(Estilo.Font, 10, PDFColor.Black, TextAlignment.Left);
            TableStyle estiloRight = new dbAutoTrack.PDFWriter.Graphics.TableStyle(Estilo.Font, 10, PDFColor.Black, TextAlignment.Right);

            Row rw = new Row(Tabela, Estilo);
            rw.Height = CorpoPagina.AlturaLinhasDetalheA4;
            rw.ContentAlign = System.Drawing.ContentAlignment.BottomLeft;
            rw.KeepTogether = true;

            // Table height before the trial insert; the difference after adding the row is how
            // tall the row actually renders.
            float valorAnterior = Tabela.Height;

            rw.Cells.Add("");
            rw.Cells.Add("", 16, estiloLeft).ContentAlign = System.Drawing.ContentAlignment.BottomLeft;
            rw.Cells.Add("");

            Tabela.Rows.Add(rw);
            // The row is taken out again so it can be re-added at its final height. RepeatLine is
            // how many base lines the content needs: with a base height of 14 and a measured 30,
            // Ceiling(30/14) = 3 and the row becomes 42 tall, so rows always fill whole multiples
            // of the line height.
            float Valor = (Tabela.Height - valorAnterior);
            Tabela.Rows.Remove(rw);
            int RepeatLine = Convert.ToInt32(Math.Ceiling((Valor) / CorpoPagina.AlturaLinhasDetalheA4));
            rw.Height = (CorpoPagina.AlturaLinhasDetalheA4 * Convert.ToSingle(RepeatLine));

            Tabela.Rows.Add(rw);

            // _index is advanced once for every row these methods add to the detail table.
            _index++;
        }

        /// <summary>
        /// Adds a one-text row: an empty spacer cell, the text spanning 16 columns, and another
        /// empty spacer cell, so 1+16+1 covers all 18 columns. It is used for item observations,
        /// group headings (with the bold style) and VAT exemption lines; long text wraps and the
        /// row grows in whole line steps.
        /// </summary>
        private void CriarLinhaDetalheA4(Table Tabela, TableStyle Estilo, string ArtigoIsencaoIVA)
        {
            TableStyle estiloLeft = new dbAutoTrack.PDFWriter.Graphics.TableStyle(Estilo.Font, 10, PDFColor.Black, TextAlignment.Left);
            TableStyle estiloRight = new dbAutoTrack.PDFWriter.Graphics.TableStyle(Estilo.Font, 10, PDFColor.Black, TextAlignment.Right);

            Row rw = new Row(Tabela, Estilo);
            rw.Height = CorpoPagina.AlturaLinhasDetalheA4;
            rw.ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.KeepTogether = true;

            float valorAnterior = Tabela.Height;

            rw.Cells.Add("");
            rw.Cells.Add(ArtigoIsencaoIVA, 16, estiloLeft).ContentAlign = rw.ContentAlign;
            rw.Cells.Add("");

            Tabela.Rows.Add(rw);
            float Valor = (Tabela.Height - valorAnterior);
            Tabela.Rows.Remove(rw);
            int RepeatLine = Convert.ToInt32(Math.Ceiling((Valor) / CorpoPagina.AlturaLinhasDetalheA4));
            rw.Height = (CorpoPagina.AlturaLinhasDetalheA4 * Convert.ToSingle(RepeatLine));

            Tabela.Rows.Add(rw);

            _index++;
        }

        /// <summary>
        /// Adds a full item row of 18 cells, one content cell between two empty spacer cells per
        /// column group. Null amounts print as 0.00, money values get a euro sign, and
        /// ToString("0.00") uses the current culture's decimal separator.
        /// </summary>
        private void CriarLinhaDetalheA4(Table Tabela, TableStyle Estilo, string DescricaoServico, decimal? Quantidade, string P_IVA, decimal? PUnit, decimal? Agravamento, decimal? Desconto, decimal? Total)
        {
            TableStyle estiloLeft = new dbAutoTrack.PDFWriter.Graphics.TableStyle(Estilo.Font, 10, PDFColor.Black, TextAlignment.Left);
            TableStyle estiloRight = new dbAutoTrack.PDFWriter.Graphics.TableStyle(Estilo.Font, 10, PDFColor.Black, TextAlignment.Right);

            Row rw = new Row(Tabela, Estilo);
            rw.Height = CorpoPagina.AlturaLinhasDetalheA4;
            rw.ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.KeepTogether = true;

            // Measuring before taking the baseline makes the later height difference reflect only
            // this row.
            Tabela.MeasureHeight(); //Força o cálculo da altura

            float valorAnterior = Tabela.Height;

            rw.Cells.Add("");
            // Only the description is left-aligned; every numeric cell uses the right-aligned
            // style.
            rw.Cells.Add(DescricaoServico, estiloLeft).ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.Cells.Add("");

            rw.Cells.Add("");
            rw.Cells.Add(Quantidade.GetValueOrDefault(0).ToString("0.00"), estiloRight).ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.Cells.Add("");

            rw.Cells.Add("");
            rw.Cells.Add(P_IVA, estiloRight).ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.Cells.Add("");

            rw.Cells.Add("");
            rw.Cells.Add(PUnit.GetValueOrDefault(0).ToString("0.00") + "€", estiloRight).ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.Cells.Add("");

            rw.Cells.Add("");
            // Surcharge and discount share one cell: each value appears only if non-zero, and a
            // line break goes between them only when both appear. Example: Agravamento 5 and
            // Desconto -2 give "5.00€", a break, then "-2.00€"; Agravamento 0 and Desconto -2 give
            // just "-2.00€".
            string conteudoAgrDesc = Agravamento.GetValueOrDefault(0) == 0 ? "" : Agravamento.GetValueOrDefault(0).ToString("0.00") + "€";
            conteudoAgrDesc += (conteudoAgrDesc != "" && Desconto.GetValueOrDefault(0) != 0) ? System.Environment.NewLine : "";
            conteudoAgrDesc += Desconto.GetValueOrDefault(0) == 0 ? "" : Desconto.GetValueOrDefault(0).ToString("0.00") + "€";
            // IndexOf returns -1 when there is no break, which gives 0; the break is only ever
            // appended after non-empty text, so a value above 1 means the cell has two lines. In
            // the example above it is 6.
            int posicaoUltimoCarregueIndex = conteudoAgrDesc.IndexOf(System.Environment.NewLine) + 1;
            rw.Cells.Add(conteudoAgrDesc, estiloRight).ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            rw.Cells.Add("");

            rw.Cells.Add("");
            // With a two-line surcharge/discount cell the total is pushed down one line so it sits
            // level with the discount line.
            if (posicaoUltimoCarregueIndex > 1) //significa que tem quebra de linha
            {
                rw.Cells.Add(System.Environment.NewLine + Total.GetValueOrDefault(0).ToString("0.00") + "€", estiloRight).ContentAlign = rw.ContentAlign;
            }
            else
            {
                rw.Cells.Add(Total.GetValueOrDefault(0).ToString("0.00") + "€", estiloRight).ContentAlign = rw.ContentAlign;
            }

            rw.Cells.Add("");

            Tabela.Rows.Add(rw);
            // Remeasuring after the add makes Tabela.Height include the new row before the
            // baseline is subtracted.
            Tabela.MeasureHeight(); //Força o cálculo da altura

            float Valor = (Tabela.Height - valorAnterior);
            Tabela.Rows.Remove(rw);
            int RepeatLine = Convert.ToInt32(Math.Ceiling((Valor) / CorpoPagina.AlturaLinhasDetalheA4));
            rw.Height = (CorpoPagina.AlturaLinhasDetalheA4 * Convert.ToSingle(RepeatLine));

            Tabela.Rows.Add(rw);

            _index++;
        }

        /// <summary>
        /// Builds the complete detail table for LstDetalhes. An entry with blank Texto becomes an
        /// item row, optionally followed by its cde_obs observation; an entry with Texto becomes a
        /// bold heading row. When IsencoesIVA has entries, five blank rows and then one line per
        /// exemption follow the items.
        /// </summary>
        private Table ContruirDetalhesA4(List<DetalheMaster> LstDetalhes, List<IsencaoIVA> IsencoesIVA, string cod = null)
        {
            // The GDI fonts serve only to build the PDFFont objects and are not used afterwards,
            // so they are disposed straight after.
            System.Drawing.Font arialBold8 = new System.Drawing.Font("Gill Sans MT", 10, System.Drawing.FontStyle.Bold);
            System.Drawing.Font arial8 = new System.Drawing.Font("Gill Sans MT", 10);
            PDFFont fontCabecalho = new PDFFont(arialBold8, true);
            PDFFont arialPDF = new PDFFont(arial8, true);

            arialBold8.Dispose();
            arial8.Dispose();

            Border borderTransparente = new dbAutoTrack.PDFWriter.Border(0f, CorpoPagina.CorBorderDetalhes);
            TableStyle estiloHeader = new dbAutoTrack.PDFWriter.Graphics.TableStyle(fontCabecalho,
                                                                                          10, PDFColor.Black, TextAlignment.Center, System.Drawing.ContentAlignment.MiddleCenter, true,
                                                                                          PDFColor.Transparent, false, CorpoPagina.CorFundoCabecalhos,
                                                                                          borderTransparente, false, true);

            // estiloTeste is the regular 10-point body style; estiloTesteHeader is its bold
            // counterpart, used for heading rows.
            TableStyle estiloTeste = new dbAutoTrack.PDFWriter.Graphics.TableStyle(arialPDF, 10, PDFColor.Black);
            TableStyle estiloTesteHeader = new dbAutoTrack.PDFWriter.Graphics.TableStyle(fontCabecalho, 10, PDFColor.Black);

            Table tb = new Table(estiloTeste);

            // Columns are added first; the header and every later row lay their cells over these
            // 18 columns.
            CriarColunasDetalheA4(tb);
            CriarHeaderDetalhesA4(tb, estiloHeader);

            foreach (DetalheMaster s in LstDetalhes)
            {
                if (String.IsNullOrWhiteSpace(s.Texto))
                {
                    // VAT column: a zero rate gets the exemption code in parentheses, so rate 0
                    // with cde_codti X prints "0 (X)", while rate 23 prints just "23". The
                    // discount shown is cde_valordesconto plus cde_valordescquant. The total is
                    // quantity × unit price plus both discounts and the surcharge, rounded to two
                    // places away from zero, so 3 × 1.005 = 3.015 becomes 3.02. Discounts are
                    // added, so they lower the total only when stored as negatives.
                    CriarLinhaDetalheA4(tb, estiloTeste, s.Detalhe.cde_descricao, s.Detalhe.cde_quant.GetValueOrDefault(0),
                                          s.Detalhe.cde_perciva.GetValueOrDefault(0) == 0 ? s.Detalhe.cde_perciva.GetValueOrDefault(0).ToString("0") + " (" + s.Detalhe.cde_codti.ToString() + ")" : s.Detalhe.cde_perciva.GetValueOrDefault(0).ToString("0"),
                                          s.Detalhe.cde_punit.GetValueOrDefault(0),
                                          s.Detalhe.cde_valormulta.GetValueOrDefault(0),
                                          s.Detalhe.cde_valordesconto.GetValueOrDefault(0) + s.Detalhe.cde_valordescquant.GetValueOrDefault(0),//desconto
                                          Math.Round((s.Detalhe.cde_quant.GetValueOrDefault(0) * s.Detalhe.cde_punit.GetValueOrDefault(0)) + s.Detalhe.cde_valordesconto.GetValueOrDefault(0) +
                                                   s.Detalhe.cde_valordescquant.GetValueOrDefault(0) + s.Detalhe.cde_valormulta.GetValueOrDefault(0), 2, MidpointRounding.AwayFromZero));

                    if (!String.IsNullOrWhiteSpace(s.Detalhe.cde_obs))
                    {
                        // The 2.5 points taken from the item row are given back to the observation
                        // row, so the pair keeps its height but the extra gap moves below the
                        // observation.
                        float alturaObsAdicional = 2.5f;
                        tb.Rows[tb.Rows.Count - 1].Height -= alturaObsAdicional;
                        CriarLinhaDetalheA4(tb, estiloTeste, s.Detalhe.cde_obs);
                        tb.Rows[tb.Rows.Count - 1].Height += alturaObsAdicional;
                    }
                }
                else //é uma observção
                {
                    if (LstDetalhes.IndexOf(s) > 0) //se for a 1ª linha não altera a altura da linha de fim de grupo
                    {
                        float alturaLinhaAdicional = 2.5f;
                        // Extra height on the preceding row puts space between the previous group
                        // and the new heading.
                        tb.Rows[tb.Rows.Count - 1].Height += alturaLinhaAdicional;
                    }

                    CriarLinhaDetalheA4(tb, estiloTesteHeader, s.Texto);
                }
            }

            // A null or empty exemption list adds nothing after the items.
            if (IsencoesIVA != null && IsencoesIVA.Count > 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    CriarLinhaDetalheEmBrancoA4(tb, estiloTeste);
                }

                foreach (IsencaoIVA iiva in IsencoesIVA)
                {
                    // Each line reads "(code) description", matching the code shown in parentheses
                    // in the VAT column of zero-rate items.
                    string detalheIvaStr = "(" + iiva.IVACod.ToString() + ") " + iiva.IVADescricao;
                    CriarLinhaDetalheA4(tb, estiloTeste, detalheIvaStr);
                }
            }

            return tb;
        }

        #endregion Desenho de Detalhes formato A4

        #region Desenho de Footer formato A4

        /// <summary>
        /// Draws the footer of one A4 page. pageno and pagecount feed the page numbering, and
        /// TabelaIVA, AssinaturaCarimbo and ImprimeDadosMB switch blocks on. The first two
        /// characters of cma_codtd, upper-cased, decide which totals and payment blocks appear, so
        /// cma_codtd must be at least two characters long. The database context supplies VAT rates
        /// and payment method names and is disposed when the using block ends.
        /// </summary>
        private void AdicionarFooterPaginasA4(PDFGraphics graphics, int pageno, int pagecount, bool TabelaIVA, bool AssinaturaCarimbo, bool MeiosPagamento,
                                       MasterDocumento MasterDoc, string AppCertNumber, bool ImprimeDadosMB, string MBLogoPath)
        {
            using (ESPORT.DataModel.ESDataModel db = ESPORT.DataModel.EFLoader.LoadInstance())
            {
                // Observation text, with the cancellation reason appended on a new line when one
                // is present.
                string ObsCompleta = MasterDoc.Master.cma_obs;
                if (MasterDoc.Master.cma_motivo != null && !String.IsNullOrWhiteSpace(MasterDoc.Master.cma_motivo.ToString()))
                {
                    ObsCompleta += Environment.NewLine + "Motivo da anulação: " + MasterDoc.Master.cma_motivo;
                }

                // QRC documents get an empty signature text. Any other type takes the characters
                // at positions 0, 10, 20 and 30 of cma_cripta, so that value must be at least 31
                // characters long, followed by the certificate number.
                string strAssinatura = MasterDoc.Master.cma_codtd == "QRC" ? "" : MasterDoc.Master.cma_cripta[0].ToString() +
                                                                 MasterDoc.Master.cma_cripta[10].ToString() +
                                                                 MasterDoc.Master.cma_cripta[20].ToString() +
                                                                 MasterDoc.Master.cma_cripta[30].ToString()
                                                                 + " - Processado por programa certificado nº " + AppCertNumber + " - e@Sport";

                // Base and VAT amounts per rate, passed unchanged to the VAT table.
                decimal IncIVA0 = MasterDoc.IncIVA0;
                decimal ValIVA0 = MasterDoc.ValIVA0;
                decimal IncIVA6 = MasterDoc.IncIVA6;
                decimal ValIVA6 = MasterDoc.ValIVA6;
                decimal IncIVA13 = MasterDoc.IncIVA13;
                decimal ValIVA13 = MasterDoc.ValIVA13;
                decimal IncIVA23 = MasterDoc.IncIVA23;
                decimal ValIVA23 = MasterDoc.ValIVA23;

                // Loaded once per footer and handed to whichever VAT table variant is drawn.
                var lstIvas = db.spoiva.ToList();

                // Gross total before the document discount: each line's quantity × unit price
                // rounded to two places away from zero, plus its surcharge. Line-level discounts
                // are not part of this sum.
                var IncTotal = MasterDoc.Master.spodocumentos_detalhe.Sum(D => Math.Round(D.cde_quant.GetValueOrDefault(0) * D.cde_punit.GetValueOrDefault(0), 2, MidpointRounding.AwayFromZero) + D.cde_valormulta.GetValueOrDefault(0));
                var ValorDesconto = MasterDoc.Master.cma_desconto.GetValueOrDefault();
                // For ES, ER and NC a negative document discount is folded into the gross total
                // and shown as 0; for every other prefix a positive one is. Example: an FA with
                // lines summing to 100 and cma_desconto 3 shows a gross of 103 and a discount of
                // 0, while cma_desconto -3 stays as a separate discount of -3.
                if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ES" || MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ER" || MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "NC")
                {
                    if (ValorDesconto < 0)
                    {
                        //se for nota de crédito, os negativos são descontos
                        IncTotal += ValorDesconto;
                        ValorDesconto = 0;
                    }
                }
                else
                {
                    if (ValorDesconto > 0)
                    {
                        IncTotal += ValorDesconto;
                        ValorDesconto = 0;
                    }
                }

                // Total VAT is the sum of the five VAT buckets, with nulls counted as 0.
                var ValorIva = MasterDoc.Master.cma_ivaisento.GetValueOrDefault(0) + MasterDoc.Master.cma_ivareduzido.GetValueOrDefault(0)
                             + MasterDoc.Master.cma_ivaintermedio.GetValueOrDefault(0) + MasterDoc.Master.cma_ivanormal.GetValueOrDefault(0)
                             + MasterDoc.Master.cma_ivaoutros.GetValueOrDefault(0);

                var TotalDocumento = MasterDoc.Master.cma_total.GetValueOrDefault(0);

                string DescricaoMPagemento = "";

                // Builds "A, B, " from each payment row's method description, then the trailing
                // comma and space are cut off. When the document has no payment rows,
                // MasterDoc.DescricaoMPagamento is used instead.
                foreach (var Meio in MasterDoc.Master.spodocumentos_mpag)
                {
                    var objMeiosPagam = db.spomeiospagamento.FirstOrDefault(p => p.mp_id == Meio.mpag_mpid);
                    DescricaoMPagemento += objMeiosPagam.mp_descricao + ", ";
                }

                if (!string.IsNullOrWhiteSpace(DescricaoMPagemento))
                    DescricaoMPagemento = DescricaoMPagemento.Substring(0, DescricaoMPagemento.Length - 2);

                if (string.IsNullOrWhiteSpace(DescricaoMPagemento))
                    DescricaoMPagemento = MasterDoc.DescricaoMPagamento;

                string valorExtenso = MasterDoc.ValorExtenso;

                // Order matters: the page-numbering row is drawn first at the very bottom, and
                // each later block receives the tables drawn before it. When a block is not drawn,
                // an empty Table is passed in its place.
                Table TbAssinaturaPaginacao = ImprimirAssinaturaPaginacaoA4(graphics, pageno, pagecount, strAssinatura);
                // Stays empty unless AssinaturaCarimbo is set.
                Table tbAssinaturaCarimbo = new Table();

                if (AssinaturaCarimbo)
                {
                    tbAssinaturaCarimbo = ImprimirAssinaturaCarimboA4(graphics, TbAssinaturaPaginacao);
                }

                Table tbObservacoes = ImprimirObservacoesA4(graphics, ObsCompleta, TbAssinaturaPaginacao, tbAssinaturaCarimbo);

                Table tbMeios = new Table();

                // Payment methods and the amount in words appear only for VD, ES, RE and ER; for
                // other prefixes tbMeios stays empty.
                if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "VD" ||
                    MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ES" ||
                    MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "RE" ||
                    MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ER"
                    )
                {
                    tbMeios = ImprimirMeiosPagamentoA4(graphics, DescricaoMPagemento, TbAssinaturaPaginacao, tbObservacoes);
                    ImprimirValorExtensoA4(graphics, valorExtenso, TbAssinaturaPaginacao, tbObservacoes, tbMeios);
                }

                // Two layout branches: with MB data (flag set and DadosMB present) the ComMB
                // variants are used and also receive tbDadosMB; otherwise the SemMB variants are
                // used.
                if (ImprimeDadosMB && MasterDoc.DadosMB != null)
                {
                    Table tbDadosMB = new Table();
                    tbDadosMB = ImprimirDadosMBA4(graphics, MasterDoc, MBLogoPath, TbAssinaturaPaginacao, tbObservacoes, tbMeios);

                    Table tbIvaDados = new Table();
                    if (TabelaIVA)
                    {
                        // Region defaults to "PT" unless the document's first VAT row carries a
                        // non-blank region code.
                        var regiao = "PT";
                        var ivaMaster = MasterDoc.Master.spodocumentos_iva.FirstOrDefault();
                        if (ivaMaster != null)
                        {
                            if (!string.IsNullOrWhiteSpace(ivaMaster.diva_codregiao))
                            {
                                regiao = ivaMaster.diva_codregiao;
                            }
                        }

                        tbIvaDados = ImprimirTabelaIVAcomMBA4(graphics, regiao, IncIVA0, ValIVA0, IncIVA6, ValIVA6, IncIVA13, ValIVA13, IncIVA23, ValIVA23, TbAssinaturaPaginacao, tbObservacoes, tbMeios, tbDadosMB, lstIvas);
                    }

                    // VD, ES, FA, NC and ND get totals with VAT; any other prefix gets the totals
                    // without VAT, which in this branch receives tbDadosMB instead of the VAT
                    // table.
                    if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "VD" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ES" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "FA" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "NC" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ND")
                    {
                        ImprimirTotaiscomIVAComMBA4(graphics, IncTotal, ValorDesconto, ValorIva, TotalDocumento, TbAssinaturaPaginacao, tbObservacoes, tbMeios, tbIvaDados);
                    }
                    else
                    {
                        ImprimirTotaisSemIVAComMBA4(graphics, IncTotal, ValorDesconto, ValorIva, TotalDocumento, TbAssinaturaPaginacao, tbObservacoes, tbMeios, tbDadosMB);
                    }
                }
                else
                {
                    Table tbIvaDados = new Table();
                    if (TabelaIVA)
                    {
                        var regiao = "PT";
                        var ivaMaster = MasterDoc.Master.spodocumentos_iva.FirstOrDefault();
                        if (ivaMaster != null)
                        {
                            if (!string.IsNullOrWhiteSpace(ivaMaster.diva_codregiao))
                            {
                                regiao = ivaMaster.diva_codregiao;
                            }
                        }

                        tbIvaDados = ImprimirTabelaIVASemMBA4(graphics, regiao, IncIVA0, ValIVA0, IncIVA6, ValIVA6, IncIVA13, ValIVA13, IncIVA23, ValIVA23, TbAssinaturaPaginacao, tbObservacoes, tbMeios, lstIvas);
                    }

                    if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "VD" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ES" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "FA" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "NC" ||
                        MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "ND")
                    {
                        ImprimirTotaiscomIVASemMBA4(graphics, IncTotal, ValorDesconto, ValorIva, TotalDocumento, TbAssinaturaPaginacao, tbObservacoes, tbMeios, tbIvaDados);
                    }
                    else
                    {
                        // In this branch a QRC document gets no totals block at all.
                        if (MasterDoc.Master.cma_codtd != "QRC")
                        {
                            ImprimirTotaisSemIVASemMBA4(graphics, IncTotal, ValorDesconto, ValorIva, TotalDocumento, TbAssinaturaPaginacao, tbObservacoes, tbMeios);
                        }
                    }
                }

                // VD and FA pages also carry the goods and services availability statement.
                if (MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "VD" || MasterDoc.Master.cma_codtd.Substring(0, 2).ToUpper() == "FA")
                {
                    //MENSAGEM BENS
                    ImprimirMensagemBensA4(graphics);
                }
            }
        }

        /// <summary>
        /// Draws one 530-wide row of 6-point text at x = 50 and y = FooterPagina.TopoFooterA4, the
        /// top of the footer area.
        /// </summary>
        private static Table ImprimirMensagemBensA4(PDFGraphics graphics)
        {
            System.Drawing.Font fontCabecalho = new System.Drawing.Font("Gill Sans MT", 6F, System.Drawing.FontStyle.Regular);
            PDFFont fontCabecalhoPDF = new PDFFont(fontCabecalho, true);

            fontCabecalho.Dispose();

            Table tbMensagemBens = new Table();
            tbMensagemBens.CellPadding = 0;
            tbMensagemBens.Columns.Add(Convert.ToSingle(530));

            Row rwObs = new Row(tbMensagemBens);
            rwObs.Height = FooterPagina.AlturaLinhaA4;
            rwObs.KeepTogether = true;

            Cell ceMensagem;
            ceMensagem = rwObs.Cells.Add("Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma");
            ceMensagem.TextAlign = TextAlignment.Left;
            ceMensagem.Font = fontCabecalhoPDF;

            tbMensagemBens.Rows.Add(rwObs);

            graphics.DrawTable(50, FooterPagina.TopoFooterA4, tbMensagemBens.Height, tbMensagemBens);

            return tbMensagemBens;
        }

        /// <summary>
        /// Draws the bottom footer row: the signature text left-aligned in a 440-wide column and
        /// "Página n de m" right-aligned in a 90-wide column, 530 in all. Its y is the footer
        /// bottom (TopoFooterA4 + AlturaFooterA4) minus its own height, so the row ends on the
        /// footer's bottom edge; the returned table lets later blocks stack above it.
        /// </summary>
        private static Table ImprimirAssinaturaPaginacaoA4(PDFGraphics graphics, int pageno, int pagecount, string strAssinatura)
        {
            string strPaginacao = "Página " + pageno.ToString() + " de " + pagecount.ToString();

            System.Drawing.Font arialCorpo = new System.Drawing.Font("Gill Sans MT", 8F, System.Drawing.FontStyle.Regular);
            PDFFont corpoPDFStyle = new PDFFont(arialCorpo, true);
            arialCorpo.Dispose();

            Table tbAssinaturaPaginacao = new Table();
            tbAssinaturaPaginacao.CellPadding = 0;
            tbAssinaturaPaginacao.Columns.Add(Convert.ToSingle(440));
            tbAssinaturaPaginacao.Columns.Add(Convert.ToSingle(90));

            Row rwAssinaturaPaginacao = new Row(tbAssinaturaPaginacao);
            rwAssinaturaPaginacao.Height = FooterPagina.AlturaLinhaPaginacaoA4;
            rwAssinaturaPaginacao.KeepTogether = true;

            Cell cellAssinatura = rwAssinaturaPaginacao.Cells.Add(strAssinatura);
            cellAssinatura.TextAlign = TextAlignment.Left;
            cellAssinatura.Font = corpoPDFStyle;

            Cell cellPaginacao = rwAssinaturaPaginacao.Cells.Add(strPaginacao);
            cellPaginacao.TextAlign = TextAlignment.Right;
            cellPaginacao.Font = corpoPDFStyle;

            tbAssinaturaPaginacao.Rows.Add(rwAssinaturaPaginacao);

            graphics.DrawTable(50, FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - tbAssinaturaPaginacao.Height, tbAssinaturaPaginacao.Height, tbAssinaturaPaginacao);

            return tbAssinaturaPaginacao;
        }

        /// <summary>
        /// Draws a 105-wide bordered box with a "Pela entidade" heading row on the header
        /// background colour and an empty row of height AlturaAssinaturaCarimboA4 for signature or
        /// stamp. At x = 475 its right edge is 580, matching the right edge of the 530-wide footer
        /// rows drawn from x = 50.
        /// </summary>
        private static Table ImprimirAssinaturaCarimboA4(PDFGraphics graphics, Table tbAssinaturaPaginacao)
        {
            System.Drawing.Font fontCabecalho = new System.Drawing.Font("Gill Sans MT", 10F, System.Drawing.FontStyle.Bold);
            PDFFont fontCabecalhoPDF = new PDFFont(fontCabecalho, true);

            fontCabecalho.Dispose();

            Table tbAssinaturaCarimbo = new Table();
            tbAssinaturaCarimbo.CellPadding = 0;
            tbAssinaturaCarimbo.Columns.Add(Convert.ToSingle(105));
            tbAssinaturaCarimbo.Border = FooterPagina.Bordocabecalhos;

            Row rwAssinaturaCarimbo = new Row(tbAssinaturaCarimbo);
            rwAssinaturaCarimbo.Height = FooterPagina.AlturaLinhaA4;
            rwAssinaturaCarimbo.Font = fontCabecalhoPDF;
            rwAssinaturaCarimbo.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Cell cellCabecalho = rwAssinaturaCarimbo.Cells.Add("Pela entidade");
            cellCabecalho.TextAlign = TextAlignment.Center;
            cellCabecalho.Font = fontCabecalhoPDF;
            cellCabecalho.FontSize = 10f;
            cellCabecalho.BackColor = FooterPagina.CorFundoCabecalhos;

            Row rwCarimboAssinatura = new Row(tbAssinaturaCarimbo);
            rwCarimboAssinatura.Height = FooterPagina.AlturaAssinaturaCarimboA4;
            rwCarimboAssinatura.Font = fontCabecalhoPDF;

            Cell ceCarimbo = rwCarimboAssinatura.Cells.Add("");
            cellCabecalho.TextAlign = TextAlignment.Center;
            cellCabecalho.Font = fontCabecalhoPDF;

            tbAssinaturaCarimbo.Rows.Add(rwAssinaturaCarimbo);
            tbAssinaturaCarimbo.Rows.Add(rwCarimboAssinatura);

            // The box is raised by the page-numbering row's height, a 5-point gap and its own
            // height, so its bottom sits 5 points above that row.
            graphics.DrawTable(475f, FooterPagina.TopoFooterA4 + FooterPagina.AlturaFooterA4 - (tbAssinaturaPaginacao.Height + 5f + tbAssinaturaCarimbo.Height), tbAssinaturaCarimbo.Height, tbAssinaturaCarimbo);

            return tbAssinaturaCarimbo;
        }

        #endregion
    }
}
