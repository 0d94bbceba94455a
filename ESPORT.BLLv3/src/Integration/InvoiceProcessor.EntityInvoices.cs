/*
 * Posts a customer's documents to an external invoicing system through an IInvoiceIntegrator, then
 * records the results locally. Only documents of company 1 are taken, and the whole batch is
 * refused if any of them has a type code outside the accepted list. If the customer has no
 * external id yet, it is looked up in the external system (or inserted there) and stored before
 * any document is posted. Each document with a non-zero total is reloaded through the db context,
 * turned into an InvoiceDocument with its lines, and sent to the create call for its type. The
 * returned document is then checked against the local total and stamped with its external ids. For
 * invoices, when an MB payment system is given, a payment reference line and its justification
 * rows are added to the current month's "MAPE" issue. msg accumulates a Portuguese progress log
 * that is returned by ref and prefixed to every exception message.
 */
using ESPORT.BLL;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    //Post documents
    public partial class InvoiceProcessor : BaseManager
    {
        #region Integration

        /// <summary>
        /// Method to integrate (post) documents list
        /// </summary>
        /// <param name="docMasters">List of documents</param>
        /// <param name="entCurrent">Entity of document</param>
        /// <param name="user">operation user</param>
        public bool IntegrateInvoices(List<spodocumentos_master> docMasters, List<Spo_selectDividasEntidade> dividas, spoentidades entCurrent, Guid user, IInvoiceIntegrator invoiceIntegrator, ref string msg, spomeiospagamento_online currentMBSystem = null)
        {
            // Quantity given to every penalty ("Agravamento") line that is added for a detail
            // carrying a penalty value.
            int quant = 1;
            // Stays false when invoiceIntegrator is null, so the method then returns false without
            // doing anything. It becomes true only after every document has been processed and
            // saved.
            bool result = false;

            // The log starts empty on each call; every later step appends to it, whether it
            // succeeds or fails.
            msg = string.Empty;

            // Any exception raised inside, including those thrown on purpose below, ends up in the
            // outer catch and is rethrown there.
            try
            {
                if (invoiceIntegrator != null)
                {
                    //check if there are any document to integrate
                    bool allOk = false;

                    // Documents of any other company are ignored: they are neither posted nor
                    // validated.
                    var mDocs = docMasters.Where(e => e.cma_empid == 1).ToList();
                    // With no company-1 documents the call counts as done. It returns true with
                    // only an explanatory message and posts nothing.
                    if (mDocs.Count > 0)
                    {
                        allOk = true;
                    }
                    else
                    {
                        msg += "Não existem documentos emitidos pela empresa principal (cma_empid == 1). Integração não processada.";
                        return true;
                    }

                    // The codes are matched exactly here, while the posting code below chooses a
                    // branch by prefix (for example "FA" for FAC and "RE" for REC).
                    List<string> validTDocs = new List<string>() { "FAC", "NC", "ND", "VD", "ES", "REC" };

                    // A single document with another code, for example "GT", blocks the whole
                    // batch. Nothing at all is posted.
                    if (mDocs.Any(e => !validTDocs.Contains(e.cma_codtd)))
                    {
                        // With allOk false the customer step and the posting step are both
                        // skipped, which leads to the exception near the end of the method.
                        allOk = false;
                        msg += "Existem documentos diferentes da FAC, NC, ND, ES, REC e VD cancelar submissão de documentos" + Environment.NewLine;
                    }

                    // When the customer already has an external id, allOk stays true and the
                    // method goes straight to posting.
                    if (allOk)
                    {
                        //check if entity exists
                        if (string.IsNullOrWhiteSpace(entCurrent.ent_externalid))
                        {
                            // Posting stays blocked until an external id has been both found or
                            // created and then stored locally.
                            allOk = false;
                            // Helper used both to build the external entity data and to store the
                            // external id on the local entity row.
                            Integration auxIntegration = new Integration();
                            // The customer is looked up in the external system by ent_ncont, which
                            // is also sent as VatNo on each invoice.
                            IDataEntity entGet = invoiceIntegrator.GetEntity(entCurrent.ent_ncont);

                            if (entGet == null)
                            {
                                // Not found: the customer is created in the external system from
                                // the local entity data.
                                msg += "Indivíduo não existe no sistema integrado, avançar com inserção de Indivíduo" + Environment.NewLine;

                                // Maps the local entity to the external system's entity shape.
                                IDataEntity entPost = auxIntegration.GetDataEntity(entCurrent);

                                //insert in integration
                                IOperationResult opEntity = null;

                                try
                                {
                                    // On success, Result carries the new external id as a string.
                                    opEntity = invoiceIntegrator.InsertEntity(entPost);
                                }
                                catch (Exception)
                                {
                                    // The error only goes into the log; posting stays blocked
                                    // because allOk is still false.
                                    msg += "Ocorreu um erro na inserção de Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                }

                                // Only a successful insert leads to storing the new id locally.
                                if (opEntity.IsSuccess)
                                {
                                    msg += "Indivíduo inserido com sucesso, atualizar IND_EXTERNALID" + Environment.NewLine;

                                    //store in esport
                                    bool opEntityStore = false;
                                    try
                                    {
                                        // Persists the new external id on the local entity
                                        // identified by ent_id.
                                        opEntityStore = auxIntegration.SetEntExternalID(entCurrent.ent_id, (string)opEntity.Result);
                                    }
                                    catch (Exception)
                                    {
                                        // A failure to store leaves opEntityStore false, so the
                                        // else branch below logs it again and posting stays
                                        // blocked.
                                        msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }

                                    if (opEntityStore)
                                    {
                                        msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                        // Also set in memory, because each InvoiceDocument below
                                        // takes IdentityExternalID from this object.
                                        entCurrent.ent_externalid = ((string)opEntity.Result);
                                        // Only this path unblocks posting for a newly inserted
                                        // customer.
                                        allOk = true;
                                    }
                                    else
                                    {
                                        // The store call returned false without throwing.
                                        msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // The insert returned a result that is not a success.
                                    msg += "Não foi possível inserir Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                }
                            }
                            else //entity exists
                            {
                                // Found: no insert is needed; the external system's existing
                                // ExternalID is reused.
                                msg += "Individuo existe no sistema integrado, atualizar IND_EXTERNALID de " + entGet.FullName + Environment.NewLine;

                                //store in esport
                                bool opEntityStore = false;
                                try
                                {
                                    // Same local store as on the insert path, but with the id of
                                    // the entity that was found.
                                    opEntityStore = auxIntegration.SetEntExternalID(entCurrent.ent_id, entGet.ExternalID);
                                }
                                catch (Exception)
                                {
                                    // The error is logged and opEntityStore stays false, so
                                    // posting stays blocked.
                                    msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                }

                                if (opEntityStore)
                                {
                                    msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                    // Kept in memory so the invoices below carry it.
                                    entCurrent.ent_externalid = entGet.ExternalID;
                                    // Only this path unblocks posting for a customer that already
                                    // existed externally.
                                    allOk = true;
                                }
                                else
                                {
                                    // The store call returned false without throwing.
                                    msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                }
                            }

                        }
                    }

                    // Reached with allOk true only when all documents have accepted codes and the
                    // customer has an external id.
                    if (allOk)
                    {
                        //check if can generate mb ref 
                        bool canGenRefs = false;
                        // MB references are generated only when a payment system row is passed in.
                        // Without one, invoices are still posted, just without references.
                        if (currentMBSystem != null)
                        {
                            canGenRefs = true;
                        }
                        else
                        {
                            // The missing payment system is only logged; it does not stop the
                            // posting.
                            msg += string.Format("Não existe spomeiospagamento_online para o sistema. O processo não vai gerar referências MB") + Environment.NewLine;
                        }

                        //post invoices
                        try
                        {
                            // Company 1's row supplies the region that is sent with every document
                            // in the batch.
                            var currentEmp = db.empresa.FirstOrDefault(e => e.emp_id == 1);
                            // Default number of days from the issue date to the payment limit
                            // date.
                            int daysPagamento = 3;
                            // An optional configuration row can override the number of days.
                            var mb3DaysConf = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);

                            // With no such row, the default of 3 days stays in place.
                            if (mb3DaysConf != null)
                            {
                                // Only an integer value is used: "10" gives issue date plus 10
                                // days, while a blank or non-numeric value keeps 3.
                                if (int.TryParse(mb3DaysConf.spo_valor, out int days))
                                {
                                    // Applied to mas_datalimpag of every document in the batch.
                                    daysPagamento = days;
                                }
                            }

                            // Documents are processed one at a time, and each is saved before the
                            // next one starts.
                            foreach (var mDoc in mDocs)
                            {
                                // The document is reloaded through db by its four-part key, so the
                                // state changes made below are tracked and saved by this context.
                                var docPost = db.spodocumentos_master.FirstOrDefault(e => e.cma_empid == mDoc.cma_empid
                                  && e.cma_centro == mDoc.cma_centro
                                  && e.cma_codtd == mDoc.cma_codtd
                                  && e.cma_numero == mDoc.cma_numero
                                    );

                                // Documents with a zero or null total are not sent; they only
                                // receive the marker external id set in the else branch.
                                if ((docPost.cma_total ?? 0) != 0)
                                {
                                    // Accounting codes of the document's centre and company, sent
                                    // as aditional1 and aditional2. Each is null when the row is
                                    // missing.
                                    var cntCena = db.spocentros.FirstOrDefault(p => p.cen_id == docPost.cma_centro)?.cen_codcnt;
                                    // Company lookup by the document's own company id, which is
                                    // always 1 here because of the earlier filter.
                                    var cntEmpIva = db.empresa.FirstOrDefault(p => p.emp_id == docPost.cma_empid)?.emp_contacnt;

                                    //insert parce of document
                                    InvoiceDocument invoice = new InvoiceDocument()
                                    {
                                        mas_codtd = docPost.cma_codtd,
                                        mas_dataemi = docPost.cma_dataemi,
                                        mas_datalimpag = docPost.cma_dataemi.GetValueOrDefault().AddDays(daysPagamento),
                                        mas_regiao = currentEmp.emp_region,
                                        mas_total = docPost.cma_total ?? 0,
                                        tdo_cntcentro = docPost.spotdocumentos.tdo_cntcentro,
                                        operador = docPost.cma_opinsert.ToString(),
                                        mas_meiopagamento = docPost.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                                        aditional1 = cntCena,
                                        aditional2 = cntEmpIva,
                                        IdentityExternalID = entCurrent.ent_externalid,
                                        documento = Documentos.GetDocID(docPost.cma_centro, docPost.cma_empid, docPost.cma_codtd, docPost.cma_numero, "-"),
                                        VatNo = entCurrent.ent_ncont,
                                        Details = new List<IDocumentLine>()
                                    };

                                    // Among the accepted codes only FAC starts with "FA", so only
                                    // invoices carry the MB entity.
                                    if (canGenRefs && docPost.cma_codtd.StartsWith("FA"))
                                    {
                                        // Tells the integrator which MB entity to use for the
                                        // invoice's payment reference.
                                        invoice.EntMB = currentMBSystem.mpo_pspid_tpa;
                                    }

                                    //check if is nc and referencia exists
                                    if (docPost.cma_codtd.StartsWith("NC") || docPost.cma_codtd.StartsWith("ND"))
                                    {
                                        // Credit and debit notes must point at the invoice they
                                        // correct. Its external id is read from the first detail
                                        // line, through its linked detail, to that line's
                                        // document.
                                        invoice.mas_referenciaexterno = docPost.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.cma_idexterno;

                                        // A blank id means the referenced invoice was never posted
                                        // externally.
                                        if (string.IsNullOrWhiteSpace(invoice.mas_referenciaexterno))
                                        {
                                            // The document's key values are logged so the failing
                                            // note can be found.
                                            msg += string.Format("O id externo da Fatura referenciada inválido. Document. cma_empid {0} cma_centro {1} cma_codtd {2} cma_numero {3}", docPost.cma_empid, docPost.cma_centro, docPost.cma_codtd, docPost.cma_numero);

                                            // Aborts the whole batch; documents saved in earlier
                                            // iterations stay saved.
                                            throw new Exception(msg);
                                        }
                                    }

                                    // Among the accepted codes only REC starts with "RE". A
                                    // receipt references the document linked to the first detail's
                                    // enrolment.
                                    if (docPost.cma_codtd.StartsWith("RE"))
                                    {
                                        // Receipts find their reference through the enrolment
                                        // (spoinscricoes) rather than through a linked detail.
                                        invoice.mas_referenciaexterno = docPost.spodocumentos_detalhe.FirstOrDefault()?.spoinscricoes?.spodocumentos_master?.cma_idexterno;

                                        // A blank id means the paid document has no external id,
                                        // so the receipt cannot be posted.
                                        if (string.IsNullOrWhiteSpace(invoice.mas_referenciaexterno))
                                        {
                                            // The document's key values are logged so the failing
                                            // receipt can be found.
                                            msg += string.Format("O id externo da Fatura referenciada é inválido. Documento cma_empid {0} cma_centro {1} cma_codtd {2} cma_numero {3}", docPost.cma_empid, docPost.cma_centro, docPost.cma_codtd, docPost.cma_numero);

                                            // Aborts the whole batch, as for notes; earlier
                                            // documents stay saved.
                                            throw new Exception(msg);
                                        }
                                    }

                                    //get titdocid
                                    if (int.TryParse(docPost.spotdocumentos.tdo_cntcodigo, out int intCodTit))
                                    {
                                        // A numeric code is normalised through int, so "007" is
                                        // sent as "7".
                                        invoice.tdo_cntcodigo = intCodTit.ToString();
                                    }
                                    else
                                    {
                                        // A code that is not numeric is sent as stored.
                                        invoice.tdo_cntcodigo = docPost.spotdocumentos.tdo_cntcodigo;
                                    }


                                    //get max ordem
                                    int nordem = docPost.spodocumentos_detalhe.Max(p => p.cde_nordem) + 1;

                                    // Each local detail becomes one external line with the same
                                    // nordem, so the external line ids can be matched back
                                    // afterwards.
                                    foreach (var docDet in docPost.spodocumentos_detalhe)
                                    {
                                        //insert parce of document
                                        InvoiceDocumentLine line = new InvoiceDocumentLine()
                                        {
                                            det_nordem = docDet.cde_nordem,
                                            det_prodid = 0,
                                            det_descricao = docDet.cde_descricao,
                                            det_quant = docDet.cde_quant,
                                            valunit = docDet.cde_punit,
                                            det_perciva = docDet.cde_perciva,
                                            det_iddesc = (docDet.spodescontos != null && !string.IsNullOrWhiteSpace(docDet.spodescontos.des_cntacd)) ? Convert.ToInt32(docDet.spodescontos.des_cntacd) : 1,
                                            det_taxadesc = docDet.cde_desperc ?? 0,
                                            det_total = null,
                                            det_destotal = (docDet.cde_valordesconto ?? 0) + (docDet.cde_valordescquant ?? 0),
                                            det_somaval = 1,
                                            det_ivaexterno = docDet.spoiva?.iva_cntnacd,
                                            isReceipt = docPost.cma_codtd.StartsWith("RE"),
                                            ser_cntcodigo = string.IsNullOrWhiteSpace(docDet.spoinscricoes.spotaxas?.tax_cntcodigo) ? docDet.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo : docDet.spoinscricoes.spotaxas?.tax_cntcodigo
                                        };

                                        // The regular line is added before any penalty line for
                                        // the same detail.
                                        invoice.Details.Add(line);

                                        // A detail with a non-zero penalty value gets an extra
                                        // line for that amount.
                                        if ((docDet.cde_valormulta ?? 0) != 0)
                                        {
                                            //insert parce of document
                                            InvoiceDocumentLine lineMulta = new InvoiceDocumentLine()
                                            {
                                                det_nordem = nordem,
                                                det_prodid = 0,
                                                det_descricao = docDet.cde_descricao + " (Agravamento)",
                                                det_quant = quant,
                                                valunit = docDet.cde_valormulta,
                                                det_perciva = docDet.cde_perciva,
                                                det_iddesc = (docDet.spodescontos != null && !string.IsNullOrWhiteSpace(docDet.spodescontos.des_cntacd)) ? Convert.ToInt32(docDet.spodescontos.des_cntacd) : 1,
                                                det_taxadesc = null,
                                                det_total = null,
                                                det_destotal = null,
                                                det_somaval = 1,
                                                det_ivaexterno = docDet.spoiva?.iva_cntnacd,
                                                isReceipt = docPost.cma_codtd.StartsWith("RE"),
                                                ser_cntcodigo = !string.IsNullOrWhiteSpace(docDet.spoinscricoes.spotaxas?.tax_cntcodmulta) ? docDet.spoinscricoes.spotaxas.tax_cntcodmulta
                                                    : !string.IsNullOrWhiteSpace(docDet.spoinscricoes.spotaxas?.tax_cntcodigo) ? docDet.spoinscricoes.spotaxas.tax_cntcodigo
                                                    : docDet.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo
                                            };

                                            // Penalty lines take numbers above the highest detail
                                            // nordem. For details 1, 2 and 3 with penalties on 1
                                            // and 3, the penalty lines are numbered 4 and 5.
                                            invoice.Details.Add(lineMulta);

                                            // Advances the number so the next penalty line does
                                            // not reuse it.
                                            nordem = nordem + 1;
                                        }
                                    }

                                    //post document
                                    IDocument opDocument = null;
                                    // The create call is chosen by the prefix of the document
                                    // code.
                                    try
                                    {
                                        // ES documents are posted the same way as credit notes.
                                        if (docPost.cma_codtd.StartsWith("NC") || docPost.cma_codtd.StartsWith("ES"))
                                        {
                                            // Credit notes and ES documents are created through
                                            // CreateNC.
                                            opDocument = invoiceIntegrator.CreateNC(invoice);
                                        }
                                        else if (docPost.cma_codtd.StartsWith("ND"))
                                        {
                                            // Debit notes are created through CreateND.
                                            opDocument = invoiceIntegrator.CreateND(invoice);
                                        }
                                        else if (docPost.cma_codtd.StartsWith("VD"))
                                        {
                                            // VD documents are created through CreateIR.
                                            opDocument = invoiceIntegrator.CreateIR(invoice);
                                        }
                                        else if (docPost.cma_codtd.StartsWith("RE"))
                                        {
                                            // Receipts are created through CreateReceipt.
                                            opDocument = invoiceIntegrator.CreateReceipt(invoice);
                                        }
                                        else
                                        {
                                            // The only remaining accepted code is FAC, which is
                                            // created as an invoice.
                                            opDocument = invoiceIntegrator.CreateInvoice(invoice);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // VD failures get their own message; every other type gets
                                        // the generic one.
                                        if (docPost.cma_codtd.StartsWith("VD"))
                                        {
                                            // opDocument is still null when the create call threw
                                            // before assigning it; then there is nothing to cancel.
                                            if (opDocument != null)
                                                invoiceIntegrator.CancelInvoice(opDocument);
                                            // The original exception is kept as the inner
                                            // exception.
                                            throw new Exception(msg + "Erro na criação da guia de pagamento", ex);
                                        }
                                        else
                                        {
                                            // Any create failure aborts the batch, with the log so
                                            // far as the message prefix.
                                            throw new Exception(msg + "Ocorreu um erro na integração de documento", ex);
                                        }
                                    }

                                    // A null result is treated as a failure, as the else branch
                                    // shows.
                                    if (opDocument != null)
                                    {
                                        // The local total is compared by absolute value, so a
                                        // credit note stored as -50.00 matches an external total
                                        // of 50.00.
                                        if (Math.Abs(docPost.cma_total ?? 0) != (opDocument.mas_totalexterno ?? 0))
                                        {
                                            // Both totals are logged with two decimals to show the
                                            // difference.
                                            msg = msg + "Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = " + (docPost.cma_total ?? 0).ToString("F") + " - Valor da Fatura no Integrador = " + (opDocument.mas_totalexterno ?? 0).ToString("F") + Environment.NewLine;

                                            // The external document is cancelled before the batch
                                            // is aborted, so no document with a mismatched amount
                                            // is left in the external system.
                                            invoiceIntegrator.CancelInvoice(opDocument);

                                            // Aborts the batch after the cancellation.
                                            throw new Exception(msg + "Documento integrado com valor diferente");
                                        }
                                    }
                                    else
                                    {
                                        // Aborts when the integrator returned nothing.
                                        throw new Exception(msg + "O documento não foi submetido no sistema integrado (nulo)");
                                    }

                                    //update
                                    docPost.cma_situacao = (short)PageDocState.Integrated;
                                    // From here on the document counts as integrated; its state
                                    // and the time of the change are saved together below.
                                    docPost.cma_situacaodata = DateTime.Now;
                                    // Stores the external system's id for the document.
                                    docPost.cma_idexterno = opDocument.mas_idexterno.ToString();
                                    // The external series is padded to three digits: series 7 and
                                    // number 125 give "007/125".
                                    docPost.cma_docexterno = opDocument.mas_seriedocext.ToString("D3") + "/" + opDocument.mas_numerodocext.ToString();

                                    foreach (var det in docPost.spodocumentos_detalhe)
                                    {
                                        //store det trano
                                        det.cde_idexterno = (opDocument != null) ? opDocument.Details.FirstOrDefault(e => e.det_nordem == det.cde_nordem)?.det_idexterno : null;//get from opDocument
                                    }

                                    //gerar mb
                                    if (canGenRefs && docPost.cma_codtd.StartsWith("FA"))
                                    {
                                        // One open "MAPE" issue is reused per calendar month; both
                                        // the month and the year are compared.
                                        var currentPagamServ = db.spoPagServEmissoes.FirstOrDefault(c => c.pse_status == true && c.pse_tipoficheiro == "MAPE" && c.pse_data.Month == DateTime.Today.Month && c.pse_data.Year == DateTime.Today.Year);

                                        // No open "MAPE" issue exists for this month yet, so one
                                        // is created.
                                        if (currentPagamServ == null)
                                        {

                                            // Stays null when the table is empty.
                                            int? maxEmissao = null;
                                            // An exception from Max, as on an empty set, is
                                            // swallowed, and numbering then starts at 1.
                                            try
                                            {
                                                // Highest issue number across all issues of any
                                                // type.
                                                maxEmissao = db.spoPagServEmissoes.Max(c => c.pse_nemissao);
                                            }
                                            catch { }

                                            // The new issue is created open (status true, not
                                            // concluded) for the current month.
                                            currentPagamServ = new spoPagServEmissoes();
                                            // Marks the issue as the "MAPE" kind that the lookup
                                            // above searches for.
                                            currentPagamServ.pse_tipoficheiro = "MAPE";
                                            // Today's date places the issue in the month the
                                            // lookup compares against.
                                            currentPagamServ.pse_data = DateTime.Today;
                                            currentPagamServ.pse_opinsert = user;
                                            currentPagamServ.pse_dtinsert = DateTime.Now;
                                            // Year and month, for example "202405" style.
                                            currentPagamServ.pse_anomes = DateTime.Today.ToString("yyyyMM");
                                            // Not concluded when created.
                                            currentPagamServ.pse_concluida = false;
                                            // One millisecond before the day after the date
                                            // LastDayOfMonth returns, so the whole of that day is
                                            // included.
                                            currentPagamServ.pse_datadividas = LastDayOfMonth(0, DateTime.Today).AddDays(1).AddMilliseconds(-1);
                                            currentPagamServ.pse_envioumail = false;
                                            // Stored as the enum's name text.
                                            currentPagamServ.pse_formavalidacao = PagServFormaValidacao.Ficheiro.ToString();
                                            // Next issue number: with a highest of 41 the new
                                            // issue is 42.
                                            currentPagamServ.pse_nemissao = (maxEmissao ?? 0) + 1;
                                            // All counters start at zero; the record and value
                                            // counts are raised just below for this invoice.
                                            currentPagamServ.pse_nenvios = 0;
                                            currentPagamServ.pse_nregistos = 0;
                                            currentPagamServ.pse_nregistoserro = 0;
                                            currentPagamServ.pse_nregistosUL = 0;
                                            // The MB entity comes from the integrated document.
                                            currentPagamServ.pse_sibsA033 = opDocument.EntMB;
                                            // Open, so later invoices this month reuse this issue.
                                            currentPagamServ.pse_status = true;
                                            // Validity starts at the first integrated invoice's
                                            // issue date.
                                            currentPagamServ.pse_validadeinicio = opDocument.mas_dataemi;
                                            // Accumulated below from each invoice's external
                                            // total.
                                            currentPagamServ.pse_valor = 0;

                                            // Added to the context; it is saved by the SaveChanges
                                            // at the end of this document's iteration.
                                            db.spoPagServEmissoes.Add(currentPagamServ);
                                        }

                                        // Each invoice adds one record to the issue.
                                        currentPagamServ.pse_nregistos = currentPagamServ.pse_nregistos + 1;
                                        // The issue value is the sum of the external totals of its
                                        // invoices.
                                        currentPagamServ.pse_valor = currentPagamServ.pse_valor + (opDocument.mas_totalexterno ?? 0);
                                        // Overwritten by each invoice, so it holds the limit date
                                        // of the most recent one.
                                        currentPagamServ.pse_validadetermino = opDocument.mas_datalimpag;
                                        // Records who last changed the issue and when.
                                        currentPagamServ.pse_opmodified = user;
                                        currentPagamServ.pse_dtmodified = DateTime.Now;

                                        // Stays null when the issue has no detail lines yet.
                                        int? nlinha = null;
                                        // An exception from Max on an empty collection is
                                        // swallowed, and line numbering then starts at 1.
                                        try
                                        {
                                            // Highest line number among this issue's existing
                                            // detail rows.
                                            nlinha = currentPagamServ.spoPagServEmissoesDetalhes.Max(c => c.psd_nlinha);
                                        }
                                        catch { }

                                        // One detail row per invoice holds its MB reference.
                                        spoPagServEmissoesDetalhes emiDet = new spoPagServEmissoesDetalhes();
                                        emiDet.psd_codmoeda = 978;
                                        // Starts as not concluded.
                                        emiDet.psd_concluido = 0;
                                        emiDet.psd_dataprocessamento = DateTime.Now;
                                        // The reference is valid until the invoice's payment limit
                                        // date.
                                        emiDet.psd_datalimite = opDocument.mas_datalimpag;
                                        // Ties the reference to the customer.
                                        emiDet.psd_entid = entCurrent.ent_id;
                                        // A new key, also used by the justification rows below.
                                        emiDet.psd_id = Guid.NewGuid();
                                        emiDet.psd_indid = null;
                                        // Ties the reference to the payment system passed in.
                                        emiDet.psd_mpoid = currentMBSystem.mpo_id;
                                        // Links the row to the issue by the issue's number.
                                        emiDet.psd_nemissao = currentPagamServ.pse_nemissao;
                                        emiDet.psd_nlinha = (nlinha ?? 0) + 1;
                                        // Active when created.
                                        emiDet.psd_status = true;
                                        emiDet.psd_UL = false;
                                        // Minimum and maximum are both the invoice total, so the
                                        // reference is for exactly that amount.
                                        emiDet.psd_valormax = opDocument.mas_totalexterno ?? 0;
                                        emiDet.psd_valormin = opDocument.mas_totalexterno ?? 0;

                                        // The reference must be present and parse as an Int32,
                                        // because it is stored as an int below.
                                        if (string.IsNullOrWhiteSpace(opDocument.RefMB) || !Int32.TryParse(opDocument.RefMB, out _))
                                        {
                                            // When references are enabled, an invoice without a
                                            // numeric MB reference is cancelled externally and
                                            // aborts the batch.
                                            invoiceIntegrator.CancelInvoice(opDocument);
                                            // The external invoice is cancelled before this abort.
                                            throw new Exception(msg + "A emissão de referência MB foi ativada mas não foi possível obter a referência MB para fatura integrada");
                                        }

                                        // The reference was checked above to be numeric and fit
                                        // an Int32.
                                        emiDet.psd_referencia = Convert.ToInt32(opDocument.RefMB);
                                        // The transaction id is an int taken from the hash code of
                                        // the external id.
                                        emiDet.psd_idtransacao = opDocument.mas_idexterno.GetHashCode();

                                        // Added to the context and saved with the document below.
                                        db.spoPagServEmissoesDetalhes.Add(emiDet);

                                        //add justificacoes
                                        foreach (var item in docPost.spodocumentos_detalhe)
                                        {
                                            // Each detail is matched with the debt row for the
                                            // same enrolment. Debt rows with a null ins_id are
                                            // skipped.
                                            var selinsc = dividas.FirstOrDefault(e => (e.Data.ins_id != null) && (e.Data.ins_id == item.spoinscricoes.ins_id));

                                            // One justification row per document detail explains
                                            // what the MB reference is charging.
                                            spoPagServEmissoesJustificacoes just = new spoPagServEmissoesJustificacoes();
                                            // The amounts to charge, the later description and the
                                            // debt value come from the matched debt row.
                                            just.psj_acobrarem = selinsc.Data.ACOBRAREM;
                                            // The period fields come from the detail's first
                                            // justification row and are null when it has none.
                                            just.psj_anomes = item.spodocumentos_justificacao.FirstOrDefault()?.jus_anomes;
                                            // Tax code, VAT rate, price and document key are
                                            // copied from the detail's enrolment.
                                            just.psj_codti = item.spoinscricoes.ins_ivacod;
                                            just.psj_descricaoposterior = selinsc.Data.DESCRICAOPOSTERIORES;
                                            just.psj_dtinicioperiodo = item.spodocumentos_justificacao.FirstOrDefault()?.jus_dtinicio;
                                            just.psj_dtterminoperiodo = item.spodocumentos_justificacao.FirstOrDefault()?.jus_dttermino;
                                            just.psj_E13 = item.cde_E13;
                                            // A new key for each justification row.
                                            just.psj_id = Guid.NewGuid();
                                            just.psj_insdoccentro = item.spoinscricoes.ins_doccentro;
                                            just.psj_insdoccodtd = item.spoinscricoes.ins_doccodtd;
                                            just.psj_insdocnumero = item.spoinscricoes.ins_docnumero;
                                            just.psj_insempid = item.spoinscricoes.ins_docempid;
                                            just.psj_insid = item.spoinscricoes.ins_id;
                                            // Tied to the issue by number and to the reference row
                                            // by psd_id.
                                            just.psj_nemissao = currentPagamServ.pse_nemissao;
                                            just.psj_perciva = item.spoinscricoes.ins_ivaperc;
                                            // Links the justification to the reference row created
                                            // above.
                                            just.psj_psdid = emiDet.psd_id;
                                            just.psj_ptindid = item.spoinscricoes.ins_ptindid;
                                            // The unit price falls back to 0 when the enrolment
                                            // has no price.
                                            just.psj_punit = item.spoinscricoes.ins_preco ?? 0;
                                            // Quantity, discount and penalty come from the
                                            // document detail itself.
                                            just.psj_quant = item.cde_quant;
                                            // Always stored as null here.
                                            just.psj_rverde = null;
                                            just.psj_valordesconto = item.cde_valordesconto;
                                            just.psj_valordivida = selinsc.Data.VALOREMDIVIDA;
                                            just.psj_valormulta = item.cde_valormulta;

                                            // Saved with the reference row in the SaveChanges
                                            // below.
                                            db.spoPagServEmissoesJustificacoes.Add(just);
                                        }
                                    }
                                }
                                else
                                {
                                    // Zero-total documents are only marked: their state is not
                                    // changed and nothing is sent for them.
                                    docPost.cma_idexterno = "DOCUMENTO_VALOR0";
                                }

                                // Saving per document means documents already integrated stay
                                // stored if a later one aborts the batch.
                                db.SaveChanges();
                            }

                            //save changes
                            db.SaveChanges();

                            // Reached only after every company-1 document has been handled without
                            // an exception.
                            result = true;
                            }
                        catch (Exception ex)
                        {
                            // Any failure in posting is rethrown with the accumulated log; the
                            // outer catch wraps it once more.
                            throw new Exception(msg + "Ocorreu um erro no procedesso de integração de documentos, ver mensagens alteriores", ex);
                        }
                    }
                    else
                    {
                        // Raised when a document code is not accepted or the customer's external
                        // id could not be obtained; the log holds the reason.
                        throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores");
                    }
                }
        }
            catch (Exception exOuter)
            {
                // Every exception, including the ones built above, is re-wrapped with msg and this
                // text; the original exception is kept as inner.
                throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores", exOuter);
            }

        // True after a completed batch; false only when no integrator was given.
        return result;
        }
        #endregion
}

    /// <summary>
    /// cma_situacao of a document: 1 once it stands in the integrated system (as the other pieces set it).
    /// </summary>
    public enum PageDocState : short
    {
        /// <summary>
        /// The value written to cma_situacao when a document is posted.
        /// </summary>
        Integrated = 1
    }
}
