/*
 * Sends one local billing document to an external invoicing system through an IInvoiceIntegrator.
 * It then writes the returned external ids back and, for invoices when an MB payment system is
 * supplied, records an MB reference emission with one justification row per document line.
 * IntegrateInvoice first makes sure the customer entity has an external id, either by looking it
 * up remotely or by creating it. It then reloads the document through db, builds an
 * InvoiceDocument with one line per detail plus an extra line for each fine, and calls the create
 * method that matches the document type. The returned total is compared with the local one, and
 * the remote document is cancelled on a mismatch or a missing MB reference. Edits made through db
 * stay pending until the single SaveChanges call, and each error is rethrown with the accumulated
 * msg text in front of it.
 */
using ESPORT.Attributes;
using ESPORT.BLL;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    public partial class InvoiceProcessor : BaseManager
    {
        /// <summary>
        /// Returns false without doing anything when invoiceIntegrator is null, and true without
        /// integrating when the document is not from company 1. Otherwise it returns true only
        /// after SaveChanges succeeds, and throws in every failure path. msg is cleared on entry
        /// and collects a running log of each step, which is later put in front of every exception
        /// message. dividas may be null. currentMBSystem being null turns off MB reference
        /// generation.
        /// </summary>
        public bool IntegrateInvoice(spodocumentos_master docMaster, List<Spo_selectDividasEntidade> dividas, spoentidades entCurrent, Guid user, IInvoiceIntegrator invoiceIntegrator, ref string msg, spomeiospagamento_online currentMBSystem = null)
        {
            // Quantity used for every fine line, so the line total equals the fine amount passed
            // as unit price.
            int quantidadeAgravamento = 1;

            // Stays false unless the save at the end of the main path is reached.
            bool validResult = false;
            msg = string.Empty;

            try
            {
                //if there's a integrator
                if (invoiceIntegrator != null)
                {

                    bool insertIntoIntegration = false;
                    // Only documents issued by company 1 are integrated. Any other company ends
                    // the call here, returning true with an explanatory msg.
                    if (docMaster.cma_empid == 1)
                    {
                        insertIntoIntegration = true;
                    }
                    else
                    {
                        msg += "Não existem documentos emitidos pela empresa principal (cma_empid == 1). Integração não processada.";

                        // Returning true means callers treat a document from another company as
                        // handled, not as a failure.
                        return true;
                    }

                    //Verifica se os tipos são válidos
                    List<string> documentTypes = new List<string>
                    {
                        "FAC",
                        "NC",
                        "ND",
                        "VD",
                        "ES",
                        "REC"
                    };
                    // An unsupported type only clears insertIntoIntegration. The call then falls
                    // through to the final else branch, which throws with this text in msg.
                    if (!documentTypes.Contains(docMaster.cma_codtd))
                    {
                        insertIntoIntegration = false;
                        msg += string.Format("Existem documentos diferentes de FAC, NC, ND, ES, REC e VD cancelar submissão de documentos{0}", Environment.NewLine);
                    }


                    //Verificar externalID for the intity

                    if (insertIntoIntegration)
                    {
                        // An entity with no external id has to be resolved before a document can
                        // reference it. insertIntoIntegration is cleared first and is set back to
                        // true only when an external id has been stored locally.
                        if (string.IsNullOrWhiteSpace(entCurrent.ent_externalid))
                        {
                            insertIntoIntegration = false;
                            // The Integration helper builds the remote entity data and saves the
                            // external id on the local entity. It is disposed when this block
                            // ends.
                            using (Integration integration = new Integration())
                            {
                                // The remote lookup uses the entity's ent_ncont, the same value
                                // later sent as VatNo on the document.
                                IDataEntity resultSearch = invoiceIntegrator.GetEntity(entCurrent.ent_ncont);
                                if (resultSearch == null)
                                {
                                    msg += "Individuo existe no sistema integrado, atualizar IND_EXTERNALID" + Environment.NewLine;
                                    // Not found remotely, so a remote entity is built from the
                                    // local one and inserted.
                                    IDataEntity entityIntegration = integration.GetDataEntity(entCurrent);

                                    IOperationResult entityInsertResult = null;
                                    try
                                    {
                                        // On success the integrator's Result carries the new
                                        // external id, which is cast to string further down.
                                        entityInsertResult = invoiceIntegrator.InsertEntity(entityIntegration);

                                    }
                                    catch (Exception)
                                    {
                                        msg += "Ocorreu um erro na inserção de Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }



                                    if (entityInsertResult.IsSuccess)
                                    {
                                        msg += "Entidade inserido com sucesso, atualizar ENT_EXTERNALID" + Environment.NewLine;
                                        bool updateResult = false;
                                        try
                                        {
                                            // Stores the new external id on the local entity row,
                                            // using its ent_id. A false result or an exception
                                            // both leave insertIntoIntegration false.
                                            updateResult = integration.SetEntExternalID(entCurrent.ent_id, (string)entityInsertResult.Result);


                                        }
                                        catch (Exception)
                                        {
                                            msg += "Ocorreu um erro ao atualizar o ENT_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                        }

                                        if (updateResult)
                                        {
                                            msg += "ENT_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                            // Also updates the in-memory entity, because
                                            // IdentityExternalID on the InvoiceDocument is read
                                            // from entCurrent.
                                            entCurrent.ent_externalid = (string)entityInsertResult.Result;
                                            insertIntoIntegration = true;
                                        }
                                        else
                                        {
                                            msg += "Não foi possível atualizar o ENT_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                        }
                                    }
                                    else
                                    {
                                        msg += "Não foi possível inserir Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // Found remotely, so its existing ExternalID is reused instead
                                    // of creating a duplicate entity.
                                    msg += "Individuo existe no sistema integrado, atualizar IND_EXTERNALID de " + resultSearch.FullName + Environment.NewLine;
                                    bool updateResult = false;
                                    try
                                    {
                                        updateResult = integration.SetEntExternalID(entCurrent.ent_id, resultSearch.ExternalID);


                                    }
                                    catch (Exception)
                                    {
                                        msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }

                                    if (updateResult)
                                    {
                                        msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                        // Keeps entCurrent in step with the stored value for the
                                        // document built below.
                                        entCurrent.ent_externalid = resultSearch.ExternalID;
                                        insertIntoIntegration = true;
                                    }
                                    else
                                    {
                                        msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                            }
                        }
                    }

                    //validate a valid document with valid entity
                    if (insertIntoIntegration)
                    {
                        // MB references are produced only when a payment system record is passed
                        // in. Without one, integration goes ahead without them.
                        bool refMB = false;
                        if (currentMBSystem != null)
                        {
                            refMB = true;
                        }
                        else
                        {
                            msg += string.Format("Não existe spomeiospagamento_online para o sistema. O processo não vai gerar referências MB") + Environment.NewLine;
                        }

                        //continue with inserting documents in integration system
                        try
                        {
                            // Company 1 is read to supply the region sent with the document.
                            var emp = db.empresa.FirstOrDefault(e => e.emp_id == 1);

                            // Payment deadline offset in days. It defaults to 3 and is overridden
                            // by spoconf entry 4400 when that entry's value parses as an integer.
                            // A non-numeric value keeps the default.
                            int validityDays = 3;
                            var spoconfEntry = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);
                            if (spoconfEntry != null)
                            {
                                if (int.TryParse(spoconfEntry.spo_valor, out int tempValidityDays))
                                {
                                    validityDays = tempValidityDays;
                                }
                            }

                            // Reloads the document through db by its four-part key. Every later
                            // edit and the final SaveChanges apply to this tracked copy, not to
                            // the docMaster argument.
                            var master = db.spodocumentos_master.FirstOrDefault(e => e.cma_empid == docMaster.cma_empid && e.cma_centro == docMaster.cma_centro && e.cma_codtd == docMaster.cma_codtd && e.cma_numero == docMaster.cma_numero);
                            // A zero or null total skips the remote call entirely. The else branch
                            // only stamps the marker DOCUMENTO_VALOR0 as the external id, and the
                            // change is still saved, so the method returns true.
                            if ((master.cma_total ?? 0) != 0)
                            {
                                // Extra fields sent to the integrator: the centre's accounting
                                // code and the company's account. Either one is null when its row
                                // is missing.
                                string aditionalField1 = db.spocentros.FirstOrDefault(p => p.cen_id == master.cma_centro)?.cen_codcnt;
                                string aditionalField2 = db.empresa.FirstOrDefault(p => p.emp_id == master.cma_empid)?.emp_contacnt;

                                var invoiceDocument = new InvoiceDocument()
                                {
                                    mas_codtd = master.cma_codtd,
                                    mas_dataemi = master.cma_dataemi,
                                    mas_datalimpag = master.cma_dataemi.GetValueOrDefault().AddDays(validityDays),
                                    mas_regiao = emp.emp_region,
                                    mas_total = master.cma_total ?? 0,
                                    tdo_cntcentro = master.spotdocumentos.tdo_cntcentro,
                                    operador = master.cma_opinsert.ToString(),
                                    mas_meiopagamento = master.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                                    aditional1 = aditionalField1,
                                    aditional2 = aditionalField2,
                                    IdentityExternalID = entCurrent.ent_externalid,
                                    documento = Documentos.GetDocID(master.cma_centro, master.cma_empid, master.cma_codtd, master.cma_numero, "-"),
                                    VatNo = entCurrent.ent_ncont,
                                    Details = new List<IDocumentLine>()
                                };

                                //integration mb reference
                                if (refMB && master.cma_codtd.StartsWith("FA"))
                                {

                                    invoiceDocument.EntMB = currentMBSystem.mpo_pspid_tpa;
                                }

                                //test for possible integration of creditNote
                                if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ND"))
                                {
                                    // A credit or debit note has to point at the external id of
                                    // the document that its first line refers to through
                                    // spodocumentos_detalhe2. If that is missing, it throws before
                                    // anything is sent.
                                    invoiceDocument.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.cma_idexterno;
                                    if (string.IsNullOrWhiteSpace(invoiceDocument.mas_referenciaexterno))
                                    {
                                        msg += string.Format("O id externo da Fatura referenciada inválido. Document. cma_empid {0} cma_centro {1} cma_codtd {2} cma_numero {3}", master.cma_empid
                                            , master.cma_centro
                                            , master.cma_codtd
                                            , master.cma_numero);
                                        throw new Exception(msg);
                                    }
                                }

                                //test for possible integration of receipt
                                if (master.cma_codtd.StartsWith("RE"))
                                {
                                    // A receipt takes its reference from the document linked to
                                    // the first line's registration. Without one, integration
                                    // stops here.
                                    invoiceDocument.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spoinscricoes?.spodocumentos_master?.cma_idexterno;
                                    if (string.IsNullOrWhiteSpace(invoiceDocument.mas_referenciaexterno))
                                    {
                                        msg += string.Format("O id externo da Fatura referenciada é inválido. Documento cma_empid {0} cma_centro {1} cma_codtd {2} cma_numero {3}", master.cma_empid
                                            , master.cma_centro
                                            , master.cma_codtd
                                            , master.cma_numero);
                                        throw new Exception(msg);
                                    }
                                }

                                //define document series *tdo_cntcodigo = (string)Serie

                                if (int.TryParse(master.spotdocumentos.tdo_cntcodigo, out var tdo_cntcodigo))
                                {
                                    invoiceDocument.tdo_cntcodigo = tdo_cntcodigo.ToString();
                                }
                                else
                                {
                                    invoiceDocument.tdo_cntcodigo = master.spotdocumentos.tdo_cntcodigo;
                                }


                                int nordemN = master.spodocumentos_detalhe.Max(p => p.cde_nordem) + 1;

                                foreach (var det in master.spodocumentos_detalhe)
                                {

                                    // Regular line. The discount id comes from the discount's
                                    // des_cntacd when present and defaults to 1 otherwise.
                                    var lineDoc = new InvoiceDocumentLine()
                                    {
                                        det_nordem = det.cde_nordem,
                                        det_prodid = 0,
                                        det_descricao = det.cde_descricao,
                                        det_quant = det.cde_quant,
                                        valunit = det.cde_punit,
                                        det_perciva = det.cde_perciva,
                                        det_iddesc = det.spodescontos != null && !string.IsNullOrWhiteSpace(det.spodescontos.des_cntacd)
                                ? Convert.ToInt32(det.spodescontos.des_cntacd)
                                : 1,
                                        det_taxadesc = det.cde_desperc ?? 0,
                                        det_total = null,
                                        det_destotal = (det.cde_valordesconto ?? 0) + (det.cde_valordescquant ?? 0),
                                        det_somaval = 1,
                                        det_ivaexterno = det.spoiva?.iva_cntnacd,
                                        isReceipt = master.cma_codtd.StartsWith("RE"),
                                        ser_cntcodigo = !string.IsNullOrWhiteSpace(det.spoinscricoes.spotaxas?.tax_cntcodigo) ? det.spoinscricoes.spotaxas?.tax_cntcodigo : det.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo
                                    };
                                    // Each fine line is added right after the line it belongs to,
                                    // while keeping its own higher order number.
                                    invoiceDocument.Details.Add(lineDoc);

                                    //add extra line in document with fine(agravamento)

                                    if ((det.cde_valormulta ?? 0) != 0)
                                    {
                                        // Fine line. It has no discount fields and uses the
                                        // detail's fine amount as unit price with quantity 1.
                                        var lineFineDoc = new InvoiceDocumentLine()
                                        {
                                            det_nordem = nordemN,
                                            det_prodid = 0,
                                            det_descricao = det.cde_descricao + " (Agravamento)",
                                            det_quant = quantidadeAgravamento,
                                            valunit = det.cde_valormulta,
                                            det_perciva = det.cde_perciva,
                                            det_iddesc = det.spodescontos != null && !string.IsNullOrWhiteSpace(det.spodescontos.des_cntacd)
                                ? Convert.ToInt32(det.spodescontos.des_cntacd)
                                : 1,
                                            det_taxadesc = null,
                                            det_total = null,
                                            det_destotal = null,
                                            det_somaval = 1,
                                            det_ivaexterno = det.spoiva?.iva_cntnacd,
                                            isReceipt = master.cma_codtd.StartsWith("RE"),
                                            ser_cntcodigo = !string.IsNullOrWhiteSpace(det.spoinscricoes.spotaxas?.tax_cntcodmulta) ? det.spoinscricoes.spotaxas.tax_cntcodmulta : (!string.IsNullOrWhiteSpace(det.spoinscricoes.spotaxas?.tax_cntcodigo) ? det.spoinscricoes.spotaxas.tax_cntcodigo : det.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo)
                                        };
                                        invoiceDocument.Details.Add(lineFineDoc);
                                        // Advanced only when a fine line is actually emitted, so
                                        // fine numbers stay consecutive.
                                        nordemN++;
                                    }
                                }


                                //now integrate document
                                IDocument invoiceIntegrated = null;
                                try
                                {

                                    // Chooses the remote operation by type prefix. NC and ES
                                    // become credit notes, ND a debit note, VD an IR document, RE
                                    // (REC) a receipt, and anything else (FAC) an invoice.
                                    if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ES"))
                                    {
                                        invoiceIntegrated = invoiceIntegrator.CreateNC(invoiceDocument);
                                    }
                                    else
                                    if (master.cma_codtd.StartsWith("ND"))
                                    {

                                        invoiceIntegrated = invoiceIntegrator.CreateND(invoiceDocument);
                                    }
                                    else
                                    if (master.cma_codtd.StartsWith("VD"))
                                    {
                                        invoiceIntegrated = invoiceIntegrator.CreateIR(invoiceDocument);
                                    }
                                    else
                                    if (master.cma_codtd.StartsWith("RE"))
                                    {
                                        invoiceIntegrated = invoiceIntegrator.CreateReceipt(invoiceDocument);
                                    }
                                    else
                                    {

                                        invoiceIntegrated = invoiceIntegrator.CreateInvoice(invoiceDocument);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // VD failures get their own message. The remote call's
                                    // exception is kept as the inner exception in both branches.
                                    if (master.cma_codtd.StartsWith("VD"))
                                    {
                                        // invoiceIntegrated is still null here whenever the Create
                                        // call itself threw, so there is nothing to cancel then.
                                        if (invoiceIntegrated != null)
                                        {
                                            invoiceIntegrator.CancelInvoice(invoiceIntegrated);
                                        }

                                        // This throw and the one below are caught by the
                                        // surrounding try and wrapped again with msg.
                                        throw new Exception(msg
                                            + "Erro na criação da guia de pagamento", ex);
                                    }
                                    else
                                    {
                                        throw new Exception(msg
                                           + "Ocorreu um erro na integração de documento", ex);
                                    }
                                }


                                //update values and documents information
                                //test if the internal values are the same


                                if (invoiceIntegrated != null)
                                {
                                    // The absolute value is compared, so a negative local total
                                    // (credit note) still matches a positive external total. A
                                    // null external total never equals a decimal, so it is treated
                                    // as a mismatch. The external document is cancelled before
                                    // the exception is thrown.
                                    if (Math.Abs(master.cma_total ?? 0) != invoiceIntegrated.mas_totalexterno)
                                    {
                                        // The message shows the signed local total next to the
                                        // external total.
                                        msg += @"Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = "
                                            + (master.cma_total ?? 0).ToString("F") + " - Valor da Fatura no Integrador = " + (invoiceIntegrated.mas_totalexterno ?? 0).ToString("F") + Environment.NewLine;
                                        // Cancels the remote document before throwing, so the
                                        // remote side does not keep a document whose local edits
                                        // will not be saved.
                                        invoiceIntegrator.CancelInvoice(invoiceIntegrated);
                                        throw new Exception(msg + "Documento integrado com valor diferente");
                                    }
                                }
                                else
                                {
                                    // A null result from the integrator is treated as failure.
                                    throw new Exception(msg + "O documento não foi submetido no sistema integrado (nulo)");
                                }

                                // Only reached after a matching total. The local document is
                                // marked normal and stamped with the current time.
                                master.cma_situacao = (short)DocumentSituation.Normal;
                                master.cma_situacaodata = DateTime.Now;
                                // Stores the remote id and a readable remote number made of the
                                // series padded to three digits, a slash and the number. For
                                // example, series 7 and number 125 give "007/125".
                                master.cma_idexterno = invoiceIntegrated.mas_idexterno.ToString();
                                master.cma_docexterno = invoiceIntegrated.mas_seriedocext.ToString("D3") + "/" + invoiceIntegrated.mas_numerodocext.ToString();

                                // Each local line gets the remote line id with the same order
                                // number. Fine lines have order numbers above every local line, so
                                // their remote ids are never stored on a local line.
                                foreach (var det in master.spodocumentos_detalhe)
                                {
                                    det.cde_idexterno = invoiceIntegrated == null
                                        ? null
                                        : invoiceIntegrated.Details.FirstOrDefault(e => e.det_nordem == det.cde_nordem)?.det_idexterno;
                                }

                                // MB emission bookkeeping, done under the same condition that set
                                // EntMB above.
                                if (refMB && master.cma_codtd.StartsWith("FA"))
                                {
                                    // Reuses the active MAPE emission whose date has today's
                                    // month and year.
                                    var currentGeringSequence = db.spoPagServEmissoes.FirstOrDefault(c => c.pse_status == true && c.pse_tipoficheiro == "MAPE"
                            && c.pse_data.Month == DateTime.Today.Month && c.pse_data.Year == DateTime.Today.Year);

                                    // No active emission exists for this month, so a new one is
                                    // opened and numbered one past the highest existing emission
                                    // number.
                                    if (currentGeringSequence == null)
                                    {
                                        int? lastGeringSequence = null;
                                        try
                                        {
                                            // If Max throws, the catch leaves the value null, so
                                            // the first emission gets number 1.
                                            lastGeringSequence = db.spoPagServEmissoes.Max(c => c.pse_nemissao);
                                        }
                                        catch
                                        {

                                        }

                                        currentGeringSequence = new ESPORT.DataModel.spoPagServEmissoes
                                        {
                                            pse_tipoficheiro = "MAPE",
                                            pse_data = DateTime.Today,
                                            pse_opinsert = user,
                                            pse_dtinsert = DateTime.Now,
                                            pse_anomes = DateTime.Today.ToString("yyyyMM"),
                                            pse_concluida = false,
                                            pse_datadividas = LastDayOfMonth(0, DateTime.Today).AddDays(1).AddMilliseconds(-1),
                                            pse_envioumail = false,
                                            pse_formavalidacao = PagServFormaValidacao.DataLimitePagamento.ToString(),
                                            pse_nemissao = (lastGeringSequence ?? 0) + 1,
                                            pse_nenvios = 0,
                                            pse_nregistos = 0,
                                            pse_nregistoserro = 0,
                                            pse_nregistosUL = 0,
                                            pse_sibsA033 = invoiceIntegrated.EntMB,
                                            pse_status = true,
                                            pse_validadeinicio = invoiceIntegrated.mas_dataemi,
                                            pse_valor = 0
                                        };


                                        // Added to db only. It is written by the SaveChanges at
                                        // the end together with everything else.
                                        db.spoPagServEmissoes.Add(currentGeringSequence);
                                    }

                                    // Running totals of the emission. One more record, the
                                    // external total added to its value, and the end of its
                                    // validity moved to this document's due date.
                                    currentGeringSequence.pse_nregistos++;
                                    currentGeringSequence.pse_valor += invoiceIntegrated.mas_totalexterno ?? 0;
                                    currentGeringSequence.pse_validadetermino = invoiceIntegrated.mas_datalimpag;
                                    currentGeringSequence.pse_opmodified = user;
                                    currentGeringSequence.pse_dtmodified = DateTime.Now;

                                    int? lastLine = null;
                                    try
                                    {
                                        // A newly created emission has no detail lines yet. If Max
                                        // throws, lastLine stays null and numbering starts at 1.
                                        lastLine = currentGeringSequence.spoPagServEmissoesDetalhes.Max(c => c.psd_nlinha);
                                    }
                                    catch
                                    {

                                    }


                                    // One detail row per integrated invoice. It is tied to the
                                    // entity, the payment system and the emission number.
                                    var newDet = new ESPORT.DataModel.spoPagServEmissoesDetalhes
                                    {
                                        psd_codmoeda = 978,
                                        psd_concluido = 0,
                                        psd_dataprocessamento = DateTime.Now,
                                        psd_datalimite = invoiceIntegrated.mas_datalimpag,
                                        psd_entid = entCurrent.ent_id,
                                        psd_id = Guid.NewGuid(),
                                        psd_indid = null,
                                        psd_mpoid = currentMBSystem.mpo_id,
                                        psd_nemissao = currentGeringSequence.pse_nemissao,
                                        psd_nlinha = (lastLine ?? 0) + 1,
                                        psd_status = true,
                                        psd_UL = false,
                                        psd_valormax = invoiceIntegrated.mas_totalexterno ?? 0,
                                        psd_valormin = invoiceIntegrated.mas_totalexterno ?? 0
                                    };
                                    // The remote invoice has to come back with a numeric MB
                                    // reference. Otherwise it is cancelled remotely and nothing
                                    // local is saved, because SaveChanges is never reached.
                                    if (string.IsNullOrWhiteSpace(invoiceIntegrated.RefMB) || !Int32.TryParse(invoiceIntegrated.RefMB, out _))
                                    {
                                        invoiceIntegrator.CancelInvoice(invoiceIntegrated);
                                        throw new Exception(msg + "A emissão de referência MB foi ativada mas não foi possível obter a referência MB para fatura integrada");
                                    }

                                    // A non-numeric reference or one above Int32.MaxValue was
                                    // refused above, cancelling the external invoice.
                                    newDet.psd_referencia = Convert.ToInt32(invoiceIntegrated.RefMB);
                                    // The transaction id is taken from the hash code of the
                                    // external id.
                                    newDet.psd_idtransacao = invoiceIntegrated.mas_idexterno.GetHashCode();
                                    // The justification rows below point to this detail through
                                    // psd_id.
                                    db.spoPagServEmissoesDetalhes.Add(newDet);

                                    //insert justification
                                    foreach (var item in master.spodocumentos_detalhe)
                                    {
                                        // Matches the caller's debt rows by registration id. A
                                        // null dividas or no match leaves currentDiv null, and the
                                        // stored justification and line values are then used.
                                        var currentDiv = dividas?.FirstOrDefault(e => e.Data.ins_id == item.spoinscricoes.ins_id);
                                        var just = new ESPORT.DataModel.spoPagServEmissoesJustificacoes();

                                        // The to-charge date comes from the matched debt when
                                        // there is one. Otherwise it falls back to the start date
                                        // of the line's first justification.
                                        just.psj_acobrarem = currentDiv?.Data.ACOBRAREM ?? item.spodocumentos_justificacao.FirstOrDefault()?.jus_dtinicio;
                                        // The justification fields are read from the first
                                        // justification row of the line only, and are null when
                                        // there is none.
                                        just.psj_anomes = item.spodocumentos_justificacao.FirstOrDefault()?.jus_anomes;
                                        just.psj_codti = item.spoinscricoes.ins_ivacod;
                                        just.psj_descricaoposterior = currentDiv?.Data.DESCRICAOPOSTERIORES;
                                        just.psj_dtinicioperiodo = item.spodocumentos_justificacao.FirstOrDefault()?.jus_dtinicio;
                                        just.psj_dtterminoperiodo = item.spodocumentos_justificacao.FirstOrDefault()?.jus_dttermino;
                                        just.psj_E13 = item.cde_E13;
                                        just.psj_id = Guid.NewGuid();
                                        just.psj_insdoccentro = item.spoinscricoes.ins_doccentro;
                                        just.psj_insdoccodtd = item.spoinscricoes.ins_doccodtd;
                                        just.psj_insdocnumero = item.spoinscricoes.ins_docnumero;
                                        just.psj_insempid = item.spoinscricoes.ins_docempid;
                                        just.psj_insid = item.spoinscricoes.ins_id;
                                        // Each justification is linked both to the emission number
                                        // and to the detail row created above.
                                        just.psj_nemissao = currentGeringSequence.pse_nemissao;
                                        just.psj_perciva = item.spoinscricoes.ins_ivaperc;
                                        just.psj_psdid = newDet.psd_id;
                                        just.psj_ptindid = item.spoinscricoes.ins_ptindid;
                                        // Unit price comes from the registration's price, and a
                                        // null price counts as 0.
                                        just.psj_punit = item.spoinscricoes.ins_preco ?? 0;
                                        just.psj_quant = item.cde_quant;
                                        just.psj_rverde = null;
                                        just.psj_valordesconto = item.cde_valordesconto;
                                        // Fallback debt is quantity times unit price plus the
                                        // stored discount. For example, 2 × 10 + (-3) gives 17 if
                                        // discounts are stored negative. A null discount counts as
                                        // zero.
                                        just.psj_valordivida = currentDiv?.Data.VALOREMDIVIDA ?? ((item.cde_quant * item.cde_punit) + (item.cde_valordesconto ?? 0));
                                        // The fine is copied as stored on the line, with no
                                        // defaulting of null.
                                        just.psj_valormulta = item.cde_valormulta;

                                        db.spoPagServEmissoesJustificacoes.Add(just);
                                    }
                                }
                            }
                            else
                            {
                                // Marker for zero-value documents, which are never sent to the
                                // integrator.
                                master.cma_idexterno = "DOCUMENTO_VALOR0";
                            }

                            // One SaveChanges writes the document and line updates and any
                            // emission, detail and justification rows together.
                            db.SaveChanges();
                            // validResult becomes true only once this save has returned.
                            validResult = true;
                        }
                        catch (Exception ex)
                        {
                            // Wraps any failure in this block with the accumulated msg, including
                            // the explicit throws above.
                            throw new Exception(msg + "Ocorreu um erro no procedesso de integração de documentos, ver mensagens alteriores", ex);
                        }

                    }
                    else
                    {
                        // Reached when the type check failed or the entity could not be given an
                        // external id. msg already explains which case applies.
                        throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores");
                    }
                }
            }
            catch (Exception exOuter)
            {
                // This catch also wraps exceptions thrown inside, so callers always get this
                // generic text with msg prepended. The inner exception is kept.
                throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores", exOuter);
            }

            // False here means the integrator was null. Every other failure path throws instead of
            // returning.
            return validResult;
        }
    }
}
