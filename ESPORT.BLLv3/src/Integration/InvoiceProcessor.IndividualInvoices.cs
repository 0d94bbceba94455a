/*
 * Sends one person's locally issued documents to an external invoicing system through
 * IInvoiceIntegrator, writes the external IDs back to the local records and, when an online
 * payment system is given, records MB payment reference emissions for invoices. It first keeps
 * only documents of company 1 and checks their type codes. It then makes sure the person has an
 * external ID, either by looking them up by IND_NCONT or by inserting them, and stores that ID
 * through Integration. After that, each document is reloaded from db, turned into an
 * InvoiceDocument with one line per detail plus one line per surcharge, submitted by type, checked
 * against the returned total and saved. Failures leave as exceptions whose message carries the log
 * gathered in msg.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ESPORT.BLL;
using ESPORT.DataModel;
using Shared.Integration.Interfaces;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.Enums;

namespace ESPORT.BLLv3.Integration
{
    public partial class InvoiceProcessor : BaseManager
    {
        /// <summary>
        /// msg is cleared and then used as a running log: each step appends a message, and every
        /// exception thrown carries the text gathered so far. The docMasters entries serve only as
        /// keys, because the rows that get changed are reloaded from db. dividas is searched by
        /// registration ID for each detail of an MB invoice. The method returns true after all
        /// selected documents are saved, or early when none belong to company 1, and returns false
        /// when no integrator is given.
        /// </summary>
        public bool IntegrateInvoices(List<spodocumentos_master> docMasters, List<Spo_selectDividasIndividuo> dividas, spo_selectIndividuo_Result indCurrent, Guid user, IInvoiceIntegrator invoiceIntegrator, ref string msg, spomeiospagamento_online currentMBSystem = null)
        {
            // Serves as the quantity of every surcharge line and as det_somaval on every line
            // sent, both normal and surcharge.
            const int valorEmissao = 1;
            bool success = false;
            msg = string.Empty;
            try
            {
                // With no integrator nothing is read or sent, and the method returns false with an
                // empty msg.
                if (invoiceIntegrator != null)
                {
                    bool process = false;
                    // Only documents issued by company 1 are integrated. Documents of other
                    // companies in docMasters are skipped and left unchanged.
                    var mastersMyEmpresa = docMasters.Where(e => e.cma_empid == 1).ToList();
                    if (mastersMyEmpresa.Count > 0)
                    {
                        process = true;
                    }
                    else
                    {
                        msg += "Não existem documentos emitidos pela empresa principal (cma_empid == 1). Integração não processada.";
                        // An empty selection counts as success, so the caller gets true even
                        // though nothing was sent.
                        return true;
                    }

                    // Type codes are compared whole here, while the submission below chooses the
                    // integrator call by prefix. ES is accepted here and is later sent as a credit
                    // note.
                    var validTDocs = new List<string>() { "FAC", "NC", "ND", "VD", "ES", "REC" };

                    // One unsupported type blocks the whole batch. process becomes false and the
                    // method ends by throwing before any document is sent or the person is looked
                    // up.
                    if (mastersMyEmpresa.Any(e => !validTDocs.Contains(e.cma_codtd)))
                    {
                        process = false;
                        msg += "Existem documentos diferentes de FAC, NC, ND, ES, REC e VD cancelar submissão de documentos" + Environment.NewLine;
                    }

                    if (process)
                    {
                        // Integration is used only to build the person's data and to store the
                        // external ID. It is disposed before any document is sent.
                        using (Integration integration = new Integration())
                        {
                            // A stored external ID is used as it is. The external system is only
                            // queried when this field is empty or whitespace.
                            if (!string.IsNullOrWhiteSpace(indCurrent.IND_EXTERNALID))
                            {
                                process = true;
                            }
                            else
                            {
                                process = false;
                                // The lookup key is the person's IND_NCONT, the same value later
                                // sent as VatNo on each document.
                                var currentInd = invoiceIntegrator.GetEntity(indCurrent.IND_NCONT);

                                if (currentInd == null)
                                {
                                    msg += "Indivíduo não existe no sistema integrado, avançar com inserção de Indivíduo" + Environment.NewLine;
                                    // Builds the data to insert from the local person record. A
                                    // null IND_ID becomes 0 through GetValueOrDefault.
                                    var entity = integration.GetDataEntity(indCurrent.IND_ID.GetValueOrDefault(), false);
                                    IOperationResult result = null;

                                    try
                                    {
                                        // Insert errors are caught here and logged to msg instead
                                        // of being rethrown.
                                        result = invoiceIntegrator.InsertEntity(entity);
                                    }
                                    catch (Exception)
                                    {
                                        msg += "Ocorreu um erro na inserção de Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }

                                    if (result.IsSuccess)
                                    {
                                        msg += "Indivíduo inserido com sucesso, atualizar IND_EXTERNALID" + Environment.NewLine;
                                        bool locSaveExternalIdSuccess = false;
                                        try
                                        {
                                            // result.Result is cast to string, so the integrator
                                            // must return the new external ID as a string.
                                            locSaveExternalIdSuccess = integration.SetIndExternalID(indCurrent.IND_ID.GetValueOrDefault(), (string)result.Result);
                                        }
                                        catch (Exception)
                                        {
                                            msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                        }

                                        // Documents go on only when the ID was also stored
                                        // locally. If the save returned false or threw, process
                                        // stays false and the batch ends by throwing.
                                        if (locSaveExternalIdSuccess)
                                        {
                                            msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                            // The in-memory record is updated too, because
                                            // IdentityExternalID on every document below is read
                                            // from indCurrent.
                                            indCurrent.IND_EXTERNALID = (string)result.Result;
                                            process = true;
                                        }
                                        else
                                        {
                                            msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                        }
                                    }
                                    else
                                    {
                                        msg += "Não foi possível inserir Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    msg += "Individuo existe no sistema integrado, atualizar IND_EXTERNALID de " + currentInd.FullName + Environment.NewLine;
                                    bool locSaveExternalIdSuccess = false;
                                    try
                                    {
                                        // Copies the ID already held by the external system into
                                        // the local person, so the next call takes the shortcut
                                        // for a stored ID.
                                        locSaveExternalIdSuccess = integration.SetIndExternalID(indCurrent.IND_ID.GetValueOrDefault(), currentInd.ExternalID);
                                    }
                                    catch (Exception)
                                    {
                                        msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }

                                    if (locSaveExternalIdSuccess)
                                    {
                                        msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                        indCurrent.IND_EXTERNALID = currentInd.ExternalID;
                                        process = true;
                                    }
                                    else
                                    {
                                        msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                            }
                        }
                    }

                    // From here, process decides the path: true runs the submission, and false
                    // ends in the exception thrown in the else branch below.
                    msg += $"Processar a integração de documentos: {process}.";
                    // Check if the entity integration has MB payment enabled
                    if (process)
                    {
                        bool hasMB = false;
                        // Without currentMBSystem, documents are still integrated and only the MB
                        // reference steps are skipped.
                        if (currentMBSystem != null)
                        {
                            hasMB = true;
                        }
                        else
                        {
                            msg += $"Não existe spomeiospagamento_online para o sistema. O processo não vai gerar referências MB" + Environment.NewLine;
                        }

                        try
                        {
                            // The region sent for every document is taken from company 1, matching
                            // the company filter above.
                            var currentEmp = db.empresa.FirstOrDefault(e => e.emp_id == 1);

                            // Days from emission to the payment deadline. The default is 3 and is
                            // overridden by spoconf row 4400 when its value parses as an integer.
                            // For example, an emission on the 10th with 3 days gives a deadline on
                            // the 13th.
                            int dayForExpirationNumber = 3;
                            var confDayExp = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);

                            // A missing row or a non-numeric value silently keeps the default of
                            // 3.
                            if (confDayExp != null && int.TryParse(confDayExp.spo_valor, out int confDayExpNum))
                            {
                                dayForExpirationNumber = confDayExpNum;
                            }

                            foreach (var item in mastersMyEmpresa)
                            {
                                // The row is reloaded from db by its four-part key (company,
                                // centre, type, number), so the status and IDs set below are
                                // tracked and saved by this context.
                                spodocumentos_master master = db.spodocumentos_master.FirstOrDefault(e => e.cma_empid == item.cma_empid && e.cma_centro == item.cma_centro && e.cma_codtd == item.cma_codtd && e.cma_numero == item.cma_numero);
                                // Documents with a zero total are not sent. The else branch gives
                                // them the marker DOCUMENTO_VALOR0 as external ID, and they are
                                // still saved.
                                if (master.cma_total.GetValueOrDefault(0) != 0)
                                {
                                    // The centre and company account codes go out as the two extra
                                    // fields and are null when the matching row is missing.
                                    var centroCodigo = db.spocentros.FirstOrDefault(p => p.cen_id == master.cma_centro)?.cen_codcnt;
                                    var empCodigo = db.empresa.FirstOrDefault(p => p.emp_id == master.cma_empid)?.emp_contacnt;

                                    // mas_meiopagamento takes the account of the first payment
                                    // method that has one, or null. mas_total is the signed local
                                    // total. documento is the local document key joined with "-".
                                    var invoiceDoc = new InvoiceDocument
                                    {
                                        mas_codtd = master.cma_codtd,
                                        mas_dataemi = master.cma_dataemi,
                                        mas_datalimpag = master.cma_dataemi.GetValueOrDefault().AddDays(dayForExpirationNumber),
                                        mas_regiao = currentEmp.emp_region,
                                        mas_total = master.cma_total.GetValueOrDefault(0),
                                        tdo_cntcentro = master.spotdocumentos.tdo_cntcentro,
                                        operador = master.cma_opinsert.ToString(),
                                        mas_meiopagamento = master.spodocumentos_mpag.FirstOrDefault(e => e.spomeiospagamento != null && e.spomeiospagamento.mp_conta != null)?.spomeiospagamento.mp_conta,
                                        aditional1 = centroCodigo,
                                        aditional2 = empCodigo,
                                        IdentityExternalID = indCurrent.IND_EXTERNALID,
                                        documento = Documentos.GetDocID(master.cma_centro, master.cma_empid, master.cma_codtd, master.cma_numero, "-"),
                                        VatNo = indCurrent.IND_NCONT,
                                        Details = new List<Shared.Integration.Interfaces.IDocumentLine>()
                                    };

                                    // Only types starting with FA carry the MB entity. The same
                                    // prefix decides later whether a reference emission is
                                    // recorded for the document.
                                    if (hasMB && master.cma_codtd.StartsWith("FA"))
                                    {
                                        invoiceDoc.EntMB = currentMBSystem.mpo_pspid_tpa;
                                    }

                                    // Credit and debit notes must point to the external ID of the
                                    // invoice they amend. That ID is reached through the first
                                    // detail's linked detail and its document, and without it the
                                    // batch stops before this document is sent.
                                    if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ND"))
                                    {
                                        invoiceDoc.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.cma_idexterno;

                                        if (string.IsNullOrWhiteSpace(invoiceDoc.mas_referenciaexterno))
                                        {
                                            msg += $"O id externo da Fatura referenciada inválido. Document. cma_empid {master.cma_empid}" +
                                              $" cma_centro {master.cma_centro} cma_codtd {master.cma_codtd} cma_numero {master.cma_numero}";
                                            throw new Exception(msg);
                                        }
                                    }

                                    // Receipts point to the document linked to the registration of
                                    // the first detail. An empty external ID stops the batch in
                                    // the same way.
                                    if (master.cma_codtd.StartsWith("RE"))
                                    {
                                        invoiceDoc.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spoinscricoes?.spodocumentos_master?.cma_idexterno;

                                        if (string.IsNullOrWhiteSpace(invoiceDoc.mas_referenciaexterno))
                                        {
                                            msg += $"O id externo da Fatura referenciada é inválido. Documento cma_empid {master.cma_empid}" +
                                                $" cma_centro {master.cma_centro} cma_codtd {master.cma_codtd} cma_numero {master.cma_numero}";
                                            throw new Exception(msg);
                                        }
                                    }

                                    // Numeric codes are normalised through int, so a value such as
                                    // "007" is sent as "7". Anything that does not parse is sent
                                    // unchanged.
                                    if (int.TryParse(master.spotdocumentos.tdo_cntcodigo, out int intTdoCntcodigo))
                                    {
                                        invoiceDoc.tdo_cntcodigo = intTdoCntcodigo.ToString();
                                    }
                                    else
                                    {
                                        invoiceDoc.tdo_cntcodigo = master.spotdocumentos.tdo_cntcodigo;
                                    }

                                    // Surcharge lines are numbered after the highest detail
                                    // number. With details 1, 2 and 3, the first surcharge line
                                    // gets 4 and the next gets 5, so they never share a det_nordem
                                    // with a real detail when external line IDs are matched back.
                                    var nordemAgrav = master.spodocumentos_detalhe.Max(p => p.cde_nordem) + 1;

                                    foreach (var det in master.spodocumentos_detalhe)
                                    {
                                        // det_iddesc uses the discount's des_cntacd, which must
                                        // parse as an integer, and falls back to 1. det_destotal
                                        // adds the value discount and the quantity discount, for
                                        // example 2.00 + 0.50 = 2.50. det_total is left null on
                                        // every line.
                                        var docLine = new InvoiceDocumentLine
                                        {
                                            det_nordem = det.cde_nordem,
                                            det_prodid = 0,
                                            det_descricao = det.cde_descricao,
                                            det_quant = det.cde_quant,
                                            valunit = det.cde_punit,
                                            det_iddesc = det.spodescontos != null && !string.IsNullOrWhiteSpace(det.spodescontos.des_cntacd) ? Convert.ToInt32(det.spodescontos.des_cntacd) : 1,
                                            det_taxadesc = det.cde_desperc.GetValueOrDefault(),
                                            det_total = null,
                                            det_destotal = det.cde_valordesconto.GetValueOrDefault() + det.cde_valordescquant.GetValueOrDefault(),
                                            det_perciva = det.cde_perciva,
                                            det_somaval = valorEmissao,
                                            det_ivaexterno = det.spoiva?.iva_cntnacd,
                                            isReceipt = master.cma_codtd.StartsWith("RE"),
                                            ser_cntcodigo = det.spoinscricoes.spotaxas?.tax_cntcodigo
                                        };

                                        // When the fee has no tax code, the project code of its
                                        // cost centre is sent instead.
                                        if (string.IsNullOrWhiteSpace(docLine.ser_cntcodigo))
                                        {
                                            docLine.ser_cntcodigo = det.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo;
                                        }

                                        invoiceDoc.Details.Add(docLine);

                                        // A surcharge is sent as its own line with quantity 1 and
                                        // the surcharge as unit price, rather than being added to
                                        // the detail's price.
                                        if (det.cde_valormulta.GetValueOrDefault() != 0)
                                        {
                                            // SE EXISTIR VALOR DE AGRAVAMENTO
                                            var docLineMulta = new InvoiceDocumentLine
                                            {
                                                det_nordem = nordemAgrav,
                                                det_prodid = 0,
                                                det_descricao = det.cde_descricao + " (Agravamento)",
                                                det_quant = valorEmissao,
                                                valunit = det.cde_valormulta,
                                                det_iddesc = det.spodescontos != null && !string.IsNullOrWhiteSpace(det.spodescontos.des_cntacd) ? Convert.ToInt32(det.spodescontos.des_cntacd) : 1,
                                                det_taxadesc = null,
                                                det_total = null,
                                                det_destotal = null,
                                                det_perciva = det.cde_perciva,
                                                det_somaval = valorEmissao,
                                                det_ivaexterno = det.spoiva?.iva_cntnacd,
                                                isReceipt = master.cma_codtd.StartsWith("RE"),
                                                ser_cntcodigo = det.spoinscricoes.spotaxas?.tax_cntcodmulta
                                            };

                                            // The code fallback for surcharges has three steps:
                                            // the surcharge code, then the fee's normal code, then
                                            // the project code.
                                            if (string.IsNullOrWhiteSpace(docLineMulta.ser_cntcodigo))
                                            {
                                                docLineMulta.ser_cntcodigo = det.spoinscricoes.spotaxas?.tax_cntcodigo;

                                                if (string.IsNullOrWhiteSpace(docLineMulta.ser_cntcodigo))
                                                {
                                                    docLineMulta.ser_cntcodigo = det.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo;
                                                }
                                            }

                                            invoiceDoc.Details.Add(docLineMulta);
                                            // Advances only when a surcharge line was added, so
                                            // surcharge numbers stay consecutive.
                                            nordemAgrav++;
                                        }
                                    }

                                    msg += $"Submeter o documento com IND external ID: {invoiceDoc.IdentityExternalID}.";
                                    IDocument outDoc = null;

                                    try
                                    {
                                        // The order of the prefix tests matters. ES is sent with
                                        // NC as a credit note, and any type not matched, such as
                                        // FAC, becomes a plain invoice.
                                        if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ES"))
                                        {
                                            outDoc = invoiceIntegrator.CreateNC(invoiceDoc);
                                        }
                                        else if (master.cma_codtd.StartsWith("ND"))
                                        {
                                            outDoc = invoiceIntegrator.CreateND(invoiceDoc);
                                        }
                                        else if (master.cma_codtd.StartsWith("VD"))
                                        {
                                            // VD documents are sent through CreateIR, and FAC
                                            // falls to CreateInvoice.
                                            outDoc = invoiceIntegrator.CreateIR(invoiceDoc);
                                        }
                                        else if (master.cma_codtd.StartsWith("RE"))
                                        {
                                            outDoc = invoiceIntegrator.CreateReceipt(invoiceDoc);
                                        }
                                        else
                                        {
                                            outDoc = invoiceIntegrator.CreateInvoice(invoiceDoc);
                                        }
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Caso seja um documento de Venda de Dinheiro
                                        // Ou toda a integração do documento falhe tentar revertê-la
                                        if (master.cma_codtd.StartsWith("VD") || master.cma_codtd.StartsWith("FAC"))
                                        {
                                            // Only VD and FAC failures attempt a cancel. Every
                                            // other type goes straight to the rethrow below.
                                            msg += ex2.Message;

                                            try
                                            {
                                                // No external document came back, so the cancel is
                                                // sent the request document invoiceDoc.
                                                invoiceIntegrator.CancelInvoice(invoiceDoc);
                                                // Lançar a exceção depois da tentativa de eliminar o documento
                                                throw new Exception(msg + "Ocorreu um erro na integração de fatura-recibo, fatura foi anulada com sucesso.", ex2);
                                            }
                                            catch (Exception ex3)
                                            {
                                                throw new Exception(msg + "Erro na criação (anulação de fatura) da guia de pagamento", ex3);
                                            }
                                        }
                                        
                                        // Wraps the integrator's exception with the log so far.
                                        // The local document stays unmarked, and earlier documents
                                        // remain saved.
                                        throw new Exception(msg + "Ocorreu um erro na integração de documento", ex2);
                                    }

                                    if (outDoc != null)
                                    {
                                        // Math.Abs lets a negative local total match the returned
                                        // total, so -25.00 locally and 25.00 externally pass. On a
                                        // mismatch, the external document is cancelled and the
                                        // batch stops before this document is marked.
                                        if (Math.Abs(master.cma_total.GetValueOrDefault(0)) != outDoc.mas_totalexterno.GetValueOrDefault(0))
                                        {
                                            msg += "Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = " + master.cma_total.GetValueOrDefault(0).ToString("F") + " - Valor da Fatura no Integrador = " + outDoc.mas_totalexterno.GetValueOrDefault(0).ToString("F") + Environment.NewLine;
                                            invoiceIntegrator.CancelInvoice(outDoc);
                                            throw new Exception(msg + "Documento integrado com valor diferente");
                                        }
                                    }
                                    else
                                        throw new Exception(msg + "O documento não foi submetido no sistema integrado (nulo)");


                                    msg += $"Atualizar o documento na BD, ID externo do documento: {outDoc.mas_idexterno ?? string.Empty}.";
                                    // Grava os IDs externos dos documentos importados para a base de dados do ESPORT
                                    master.cma_situacao = (short)DocumentSituation.Normal;
                                    master.cma_situacaodata = DateTime.Now;
                                    master.cma_idexterno = outDoc.mas_idexterno;
                                    // The series is padded to three digits, so series 5 and number
                                    // 123 give "005/123".
                                    master.cma_docexterno = outDoc.mas_seriedocext.ToString("D3") + "/" + outDoc.mas_numerodocext.ToString();

                                    foreach (var det in master.spodocumentos_detalhe)
                                    {
                                        // External line IDs are matched by line number, and a
                                        // detail with no matching line gets null. The extra
                                        // surcharge lines have no local detail, so their IDs are
                                        // not stored.
                                        det.cde_idexterno = outDoc?.Details.FirstOrDefault(e => e.det_nordem == det.cde_nordem)?.det_idexterno;
                                    }

                                    // Only FA types with an MB system get a payment reference. The
                                    // emission totals, reference detail and justifications below
                                    // are added to db and saved together with the document.
                                    if (hasMB && master.cma_codtd.StartsWith("FA"))
                                    {
                                        // Adicionar emissão de referências MB
                                        var currentEmission = db.spoPagServEmissoes.FirstOrDefault(c => c.pse_status == true && c.pse_tipoficheiro == "MAPE" &&
                                                     c.pse_data.Month == DateTime.Today.Month && c.pse_data.Year == DateTime.Today.Year);
                                        if (currentEmission == null)
                                        {
                                            // An emission added earlier in this batch is not yet in the database.
                                            currentEmission = db.spoPagServEmissoes.Local.FirstOrDefault(c => c.pse_status == true && c.pse_tipoficheiro == "MAPE" &&
                                                     c.pse_data.Month == DateTime.Today.Month && c.pse_data.Year == DateTime.Today.Year);
                                        }
                                        if (currentEmission == null)
                                        {

                                            // The next emission number is the highest existing one
                                            // plus one. When Max finds nothing or throws, nInt
                                            // stays null and the first number is 1; with a highest
                                            // number of 41, the new emission gets 42.
                                            int? intNEmisao = null;

                                            try
                                            {
                                                intNEmisao = db.spoPagServEmissoes.Max(c => c.pse_nemissao);
                                            }
                                            catch
                                            { }


                                            // pse_valor and pse_nregistos start at zero because
                                            // the lines after this block add the current document
                                            // to them. pse_datadividas is set one millisecond
                                            // before the day after the date LastDayOfMonth
                                            // returns.
                                            currentEmission = new spoPagServEmissoes()
                                            {
                                                pse_tipoficheiro = "MAPE",
                                                pse_data = DateTime.Today,
                                                pse_opinsert = user,
                                                pse_dtinsert = DateTime.Now,
                                                pse_anomes = DateTime.Today.ToString("yyyyMM"),
                                                pse_concluida = false,
                                                pse_datadividas = LastDayOfMonth(0, DateTime.Today).AddDays(1).AddMilliseconds(-1),
                                                pse_envioumail = false,
                                                pse_formavalidacao = ESPORT.Enums.PagServFormaValidacao.Nenhuma.ToString(),
                                                pse_nemissao = intNEmisao.GetValueOrDefault(0) + 1,
                                                pse_nenvios = 0,
                                                pse_nregistos = 0,
                                                pse_nregistoserro = 0,
                                                pse_nregistosUL = 0,
                                                pse_sibsA033 = outDoc.EntMB,
                                                pse_status = true,
                                                pse_validadeinicio = outDoc.mas_dataemi,
                                                pse_valor = 0,
                                            };

                                            // The emission is added only to the context until the
                                            // save. This is why the Local lookup above finds it
                                            // for the next invoice in the same batch.
                                            db.spoPagServEmissoes.Add(currentEmission);
                                        }

                                        // Each integrated invoice adds one record and its external
                                        // total. For example, invoices of 30.00 and 12.50 leave
                                        // pse_nregistos at 2 and pse_valor at 42.50. The end of
                                        // validity follows the latest invoice's deadline.
                                        currentEmission.pse_nregistos++;
                                        currentEmission.pse_valor = currentEmission.pse_valor + (outDoc.mas_totalexterno ?? 0);// soma do val j28
                                        currentEmission.pse_validadetermino = outDoc.mas_datalimpag;
                                        currentEmission.pse_opmodified = user;
                                        currentEmission.pse_dtmodified = DateTime.Now;

                                        int? nLinha = null;
                                        try
                                        {
                                            // Line numbers run per emission and continue from the
                                            // existing details plus one. When none are found or
                                            // Max throws, nLinha stays null and the first line
                                            // gets 1.
                                            nLinha = currentEmission.spoPagServEmissoesDetalhes.Max(c => c.psd_nlinha);
                                        }
                                        catch
                                        { }

                                        // The reference accepts exactly the integrated total,
                                        // since both the minimum and the maximum are set to it.
                                        // psd_referencia and psd_idtransacao are filled in after
                                        // the check below.
                                        var detalhe = new spoPagServEmissoesDetalhes
                                        {
                                            psd_codmoeda = 978,
                                            psd_concluido = 0,
                                            psd_dataprocessamento = DateTime.Now,
                                            psd_datalimite = outDoc.mas_datalimpag,
                                            psd_entid = null,
                                            psd_id = Guid.NewGuid(),
                                            psd_indid = indCurrent.IND_ID,
                                            psd_mpoid = currentMBSystem.mpo_id,
                                            psd_nemissao = currentEmission.pse_nemissao,
                                            psd_nlinha = nLinha.GetValueOrDefault(0) + 1,
                                            psd_status = true,
                                            psd_UL = false,
                                            psd_valormax = outDoc.mas_totalexterno ?? 0,
                                            psd_valormin = outDoc.mas_totalexterno ?? 0
                                        };


                                        // This check comes after the emission totals were already
                                        // changed. Throwing here stops the save, so those changes
                                        // are never written; the external invoice is cancelled.
                                        if (string.IsNullOrWhiteSpace(outDoc.RefMB) || !Int32.TryParse(outDoc.RefMB, out _))
                                        {
                                            invoiceIntegrator.CancelInvoice(outDoc);
                                            throw new Exception(msg + "A emissão de referência MB foi ativada mas não foi possível obter a referência MB para fatura integrada");
                                        }

                                        // The reference was checked above to be numeric and fit
                                        // in an int.
                                        detalhe.psd_referencia = Convert.ToInt32(outDoc.RefMB);
                                        // The transaction ID is the hash code of the external
                                        // document ID, not a counter.
                                        detalhe.psd_idtransacao = outDoc.mas_idexterno.GetHashCode();

                                        db.spoPagServEmissoesDetalhes.Add(detalhe);

                                        // One justification is added per document detail. Each is
                                        // matched to its debt row in dividas by registration ID,
                                        // tied to this reference through psj_psdid, and tied to
                                        // the emission through its number.
                                        foreach (var docDet in master.spodocumentos_detalhe)
                                        {
                                            var dividaItem = dividas.FirstOrDefault(e => (e.Data.ins_id != null)
                                              && e.Data.ins_id == docDet.spoinscricoes.ins_id);

                                            // Period fields come from the detail's first
                                            // justification and are null when it has none. The
                                            // unit price comes from the registration and is 0 when
                                            // missing.
                                            spoPagServEmissoesJustificacoes justificacao = new spoPagServEmissoesJustificacoes()
                                            {
                                                psj_acobrarem = dividaItem.Data.ACOBRAREM,
                                                psj_anomes = docDet.spodocumentos_justificacao.FirstOrDefault()?.jus_anomes,
                                                psj_codti = docDet.spoinscricoes.ins_ivacod,
                                                psj_descricaoposterior = dividaItem.Data.DESCRICAOPOSTERIORES,
                                                psj_dtinicioperiodo = docDet.spodocumentos_justificacao.FirstOrDefault()?.jus_dtinicio,
                                                psj_dtterminoperiodo = docDet.spodocumentos_justificacao.FirstOrDefault()?.jus_dttermino,
                                                psj_E13 = docDet.cde_E13,
                                                psj_id = Guid.NewGuid(),
                                                psj_insdoccentro = docDet.spoinscricoes.ins_doccentro,
                                                psj_insdoccodtd = docDet.spoinscricoes.ins_doccodtd,
                                                psj_insdocnumero = docDet.spoinscricoes.ins_docnumero,
                                                psj_insempid = docDet.spoinscricoes.ins_docempid,
                                                psj_insid = docDet.spoinscricoes.ins_id,
                                                psj_nemissao = currentEmission.pse_nemissao,
                                                psj_perciva = docDet.spoinscricoes.ins_ivaperc,
                                                psj_psdid = detalhe.psd_id,
                                                psj_ptindid = docDet.spoinscricoes.ins_ptindid,
                                                psj_punit = docDet.spoinscricoes.ins_preco.GetValueOrDefault(0),
                                                psj_quant = docDet.cde_quant,
                                                psj_rverde = null,
                                                psj_valordesconto = docDet.cde_valordesconto,
                                                psj_valordivida = dividaItem.Data.VALOREMDIVIDA,
                                                psj_valormulta = docDet.cde_valormulta
                                            };

                                            db.spoPagServEmissoesJustificacoes.Add(justificacao);
                                        }
                                    }
                                }
                                else
                                {
                                    // Marks a zero-total document as handled without sending it,
                                    // so the marker is what ends up in cma_idexterno.
                                    master.cma_idexterno = "DOCUMENTO_VALOR0";
                                }

                                // Saves this document's changes, including any MB emission rows,
                                // before the next document is reloaded.
                                db.SaveChanges();
                            }

                            // A hash of the list object serves only as an internal reference
                            // printed in the two messages below.
                            int? intMasterHash = mastersMyEmpresa?.GetHashCode();

                            try
                            {
                                msg += $"Gravar as alterações na BD, REF interna: {intMasterHash}.";
                            }
                            catch { }

                            // Each document is saved as soon as it is integrated, so a later failure
                            // keeps the earlier ones marked. This save writes anything left.
                            db.SaveChanges();

                            try
                            {
                                msg += $"Gravação concluída com sucesso, REF interna: {intMasterHash}.";
                            }
                            catch { }

                            // Reached only when every selected document was handled without an
                            // exception.
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the loop is wrapped with the log so far. Documents
                            // saved in earlier passes stay saved.
                            throw new Exception(msg + "Ocorreu um erro no procedesso de integração de documentos, ver mensagens alteriores", ex);
                        }
                    }
                    else
                    {
                        // caso não exista infomação no porquê de não se integrar os documentos
                        // usar a mensagem por defeito
                        throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores");
                    }
                }
            }
            catch (Exception exOuter)
            {
                // caso não exista infomação no porquê de não se integrar os documentos
                // usar a mensagem por defeito
                throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores", exOuter);
            }

            // false only when no integrator was given. Every other failure leaves by exception.
            return success;
        }
    }
}
