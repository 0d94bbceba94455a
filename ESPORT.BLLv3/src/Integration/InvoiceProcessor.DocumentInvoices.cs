/*
 * Sends a batch of document masters to an external invoicing system through an IInvoiceIntegrator,
 * one document at a time. For each document it finds the individual or entity it belongs to and
 * makes sure that party carries an external id, either by looking it up remotely or by inserting
 * it and storing the returned id. It then builds an InvoiceDocument with its lines, including an
 * extra line for any surcharge, and picks the create call from the document type prefix. It checks
 * the returned document and marks the local master as integrated, writing a log row and saving per
 * document. The msg string collects messages across the whole call. Any failure logs an error row,
 * saves and rethrows, so the batch stops at the first failing document while earlier ones stay
 * saved.
 */
using ESPORT.BLL;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Integration;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    public partial class InvoiceProcessor : BaseManager
    {
        /// <summary>
        /// Optional individual or entity passed by the caller are used for every document instead
        /// of each document's own party. masterCntID is stamped on each integrated master and on
        /// every success or error row. Returns false only when invoiceIntegrator is null, and true
        /// for an empty list. Otherwise it either throws or returns true once every document has
        /// been saved.
        /// </summary>
        public bool IntegrateInvoices(List<spodocumentos_master> docMasters, IInvoiceIntegrator invoiceIntegrator, int? masterCntID, ref string msg, spoindividuos individual = null,
            spoentidades entity = null)
        {
            //deve ser sempre 1
            int quantidadeAgravamento = 1;
            // Set to true only after a document is saved. Because every per-document failure
            // throws, reaching the end with true means the whole list was integrated.
            bool result = false;
            if (invoiceIntegrator != null)
            {
                // Gates the integration loop and is only read before the loop starts.
                bool documentsvalid = false;
                // Clears whatever text the caller passed in, so msg holds only this call's
                // messages, and only when an integrator is present.
                msg = string.Empty;

                // Takes a snapshot of the input to iterate over. A null docMasters throws here.
                List<spodocumentos_master> list = docMasters.ToList();
                if (list.Count > 0)
                {
                    documentsvalid = true;
                }
                else
                {
                    // An empty batch counts as success without touching the database or the
                    // integrator.
                    return true;
                }
                // This is an exact-code check, while dispatch below uses prefixes. For example,
                // "REC" passes here and is then sent as a receipt by its "RE" prefix, whereas a
                // code such as "NC2" is rejected here.
                List<string> validTDocs = new List<string>() { "FAC", "NC", "ND", "VD", "ES", "REC" };
                if (list.Any(e => !validTDocs.Contains(e.cma_codtd)))
                {
                    // A single document of another type rejects the whole batch. This leads to the
                    // exception in the else branch at the end, and no document is sent.
                    documentsvalid = false;
                    msg = msg + "Existem documentos diferentes da FAC, NC, ND, ES, REC e VD cancelar submissão de documentos" + Environment.NewLine;
                }
                if (documentsvalid)
                {
                    //Integrar os vários documentos
                    spoindividuos paramIndividual = individual;
                    // The caller's values are kept here so each document starts again from them
                    // rather than from the previous document's party.
                    spoentidades paramEntity = entity;
                    foreach (spodocumentos_master document in list)
                    {
                        try
                        {
                            // The individual and entity start again from the values passed in for
                            // each document and are only filled in while they are null.
                            individual = paramIndividual;
                            entity = paramEntity;
                            if (individual == null)
                            {
                                // Falls back to the document's own loaded individual.
                                individual = document.spoindividuos != null ? document.spoindividuos : null;
                            }
                            if (entity == null)
                            {
                                entity = document.spoentidades != null ? document.spoentidades : null;
                            }
                            // The database is queried only when neither party is known yet. A
                            // value in cma_indid selects the individual table; otherwise the
                            // entity is looked up by cma_entid.
                            if (individual == null && entity == null)
                            {
                                if (document.cma_indid.HasValue)
                                {
                                    individual = db.spoindividuos.FirstOrDefault(p => p.ind_id == document.cma_indid);
                                }
                                else
                                {
                                    entity = db.spoentidades.FirstOrDefault(p => p.ent_id == document.cma_entid);
                                }
                            }

                            // The individual takes precedence over the entity. A non-blank
                            // external id means the party is already known remotely and no remote
                            // call is made.
                            if (!string.IsNullOrWhiteSpace(individual != null ? individual.ind_externalid : entity.ent_externalid))
                            {
                                documentsvalid = true;
                            }
                            else
                            {
                                Integration integration = new Integration();
                                // Searches the external system by the party's ncont, the same
                                // value later sent as VatNo.
                                IDataEntity ent = invoiceIntegrator.GetEntity(individual != null ? individual.ind_ncont : entity.ent_ncont);
                                if (ent == null)
                                {
                                    // Not found remotely: the party is converted to an IDataEntity
                                    // by Integration and inserted.
                                    IDataEntity ident = null;
                                    if (individual != null)
                                    {
                                        ident = integration.GetDataEntity(individual);
                                    }
                                    else
                                    {
                                        ident = integration.GetDataEntity(entity);
                                    }
                                    IOperationResult r = null;
                                    try
                                    {
                                        // An exception from the insert only appends a message
                                        // here, and processing continues to the result check.
                                        r = invoiceIntegrator.InsertEntity(ident);
                                    }
                                    catch (Exception)
                                    {
                                        msg = msg + "Ocorreu um erro na inserção de Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                    // On success, r.Result is cast to string and used as the
                                    // party's new external id.
                                    if (r.IsSuccess)
                                    {
                                        bool exres = false;
                                        try
                                        {
                                            if (individual != null)
                                            {
                                                // The id is persisted through Integration first. The
                                                // in-memory object is updated only when that call
                                                // returns true, so IdentityExternalID below carries
                                                // the new id.
                                                exres = integration.SetIndExternalID(individual.ind_id, (string)r.Result);
                                            }
                                            else
                                            {
                                                exres = integration.SetEntExternalID(entity.ent_id, (string)r.Result);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            msg = msg + "Ocorreu um erro ao atualizar o IND_EXTERNALID do individuo" + Environment.NewLine;
                                        }
                                        // When storing the id fails, only a message is added and
                                        // the document is still built, carrying the party's
                                        // previous external id.
                                        if (exres)
                                        {
                                            if (individual != null)
                                            {
                                                individual.ind_externalid = (string)r.Result;
                                            }
                                            else
                                            {
                                                entity.ent_externalid = (string)r.Result;
                                            }
                                            documentsvalid = true;
                                        }
                                        else
                                        {
                                            msg = msg + "Não foi possível atualizar o IND_EXTERNALID de individuo, cancelar emissão de documentos" + Environment.NewLine;
                                        }
                                    }
                                    else
                                    {
                                        msg = msg + "Não foi possível inserir o individuo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // Found remotely: its ExternalID is reused and stored locally
                                    // in the same way as after an insert.
                                    bool exres = false;
                                    try
                                    {
                                        if (individual != null)
                                        {
                                            // Same persist-then-update order as the insert branch.
                                            exres = integration.SetIndExternalID(individual.ind_id, ent.ExternalID);
                                        }
                                        else
                                        {
                                            exres = integration.SetEntExternalID(entity.ent_id, ent.ExternalID);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        msg = msg + "Ocorreu um erro ao atualizar o IND_EXTERNALID de individuo, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                    if (exres)
                                    {
                                        if (individual != null)
                                        {
                                            individual.ind_externalid = ent.ExternalID;
                                        }
                                        else 
                                        {
                                            entity.ent_externalid = ent.ExternalID;
                                        }

                                        documentsvalid = true;
                                    }
                                    else
                                    {
                                        msg = msg + "Não foi possível atualizar o IND_EXTERNALID de individuo, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                }
                            }
                            try
                            {
                                // The region always comes from the company row with emp_id 1,
                                // whatever the document's own cma_empid.
                                empresa company = db.empresa.FirstOrDefault(e => e.emp_id == 1);
                                // The due-date offset defaults to 3 days. The spoconf row with id
                                // 4400 overrides it when its value parses as an integer. For
                                // example, "30" makes mas_datalimpag equal to the issue date plus
                                // 30 days, while "abc" keeps 3.
                                int diasvencfatura = 3;
                                spoconf paramDias = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);
                                if (paramDias != null)
                                {
                                    int _ = 0;
                                    if (int.TryParse(paramDias.spo_valor, out _))
                                    {
                                        diasvencfatura = _;
                                    }
                                }
                                // The master is reloaded through db by its four-part key (company,
                                // centre, type code, number). The updates further down therefore
                                // land on the instance that db.SaveChanges persists.
                                spodocumentos_master master =
                                    db.spodocumentos_master.FirstOrDefault(
                                        e =>
                                        e.cma_empid == document.cma_empid && e.cma_centro == document.cma_centro && e.cma_codtd == document.cma_codtd &&
                                        e.cma_numero == document.cma_numero);
                                // The accounting codes of the centre and the company are sent as
                                // aditional1 and aditional2. They are null when the row is
                                // missing.
                                string centroCntCode = db.spocentros.FirstOrDefault(p => p.cen_id == master.cma_centro)?.cen_codcnt;
                                string empCntCode = db.empresa.FirstOrDefault(p => p.emp_id == master.cma_empid)?.emp_contacnt;

                                // A missing issue date becomes DateTime.MinValue before the
                                // due-date days are added, and a missing total becomes 0. The
                                // payment method is the account of the first payment row. The
                                // document id is built by Documentos.GetDocID from the four key
                                // parts with "-".
                                InvoiceDocument invoiceDocument = new InvoiceDocument()
                                {
                                    mas_codtd = master.cma_codtd,
                                    mas_dataemi = master.cma_dataemi,
                                    mas_datalimpag = master.cma_dataemi.GetValueOrDefault().AddDays(diasvencfatura),
                                    mas_regiao = company.emp_region,
                                    mas_total = master.cma_total.GetValueOrDefault(0),
                                    tdo_cntcentro = master.spotdocumentos.tdo_cntcentro,
                                    operador = master.cma_opinsert.ToString(),
                                    mas_meiopagamento = master.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                                    aditional1 = centroCntCode,
                                    aditional2 = empCntCode,
                                    IdentityExternalID = individual != null ? individual.ind_externalid : entity.ent_externalid,
                                    documento = Documentos.GetDocID(master.cma_centro, master.cma_empid, master.cma_codtd, master.cma_numero, "-"),
                                    VatNo = individual != null ? individual.ind_ncont : entity.ent_ncont,
                                    Details = new List<IDocumentLine>()
                                };
                                //Preenchimento dodocumento de referência para as NC
                                if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ND") || master.cma_codtd.StartsWith("ES"))
                                {
                                    // For NC, ND and ES, the referenced document is reached
                                    // through the first detail line's spodocumentos_detalhe2 link.
                                    // Its cma_docexterno is the "series/number" text written when
                                    // that document was itself integrated, for example "001/45".
                                    invoiceDocument.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.cma_docexterno;
                                    // A referenced document without an external number fails this
                                    // document. The exception passes through both handlers below,
                                    // which log it and stop the batch.
                                    if (string.IsNullOrWhiteSpace(invoiceDocument.mas_referenciaexterno))
                                    {
                                        msg = msg + $"O id externo do documento referenciado é inválido. Documento: cma_empid {master.cma_empid} cma_centro {master.cma_centro} cma_codtd {master.cma_codtd} cma_numero {master.cma_numero}";
                                        throw new Exception(msg);
                                    }
                                    // Also sends the external type code of the referenced
                                    // document.
                                    invoiceDocument.mas_tipodocext = master.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.spotdocumentos?.tdo_cntcodigo;

                                }
                                int tdocCode = 0;
                                // Numeric codes are normalised through int, so "007" is sent as
                                // "7". A non-numeric code such as "A1" is sent unchanged.
                                if (int.TryParse(master.spotdocumentos.tdo_cntcodigo, out tdocCode))
                                {
                                    invoiceDocument.tdo_cntcodigo = tdocCode.ToString();
                                }
                                else
                                {
                                    invoiceDocument.tdo_cntcodigo = master.spotdocumentos.tdo_cntcodigo;
                                }
                                int editingdesc = master.spodocumentos_detalhe.Max(p => p.cde_nordem) + 1;
                                foreach (spodocumentos_detalhe det in master.spodocumentos_detalhe)
                                {
                                    // Each local line maps to one external line. The discount id
                                    // is des_cntacd parsed as an int, or 1 when absent, and
                                    // det_destotal adds the value discount to the quantity
                                    // discount. The service code is the fee's code, or else the
                                    // project code.
                                    invoiceDocument.Details.Add(new InvoiceDocumentLine()
                                    {
                                        det_nordem = det.cde_nordem,
                                        det_prodid = 0,
                                        det_descricao = det.cde_descricao,
                                        det_quant = det.cde_quant,
                                        valunit = det.cde_punit,
                                        det_perciva = det.cde_perciva,
                                        det_iddesc = det.spodescontos != null && !string.IsNullOrWhiteSpace(det.spodescontos.des_cntacd) ? Convert.ToInt32(det.spodescontos.des_cntacd) : 1,
                                        det_taxadesc = det.cde_desperc.GetValueOrDefault(),
                                        det_total = null,
                                        det_destotal = det.cde_valordesconto.GetValueOrDefault() + det.cde_valordescquant.GetValueOrDefault(),
                                        det_somaval = 1,
                                        det_ivaexterno = det.spoiva?.iva_cntnacd,
                                        isReceipt = master.cma_codtd.StartsWith("RE"),
                                        ser_cntcodigo = !string.IsNullOrWhiteSpace(det.spoinscricoes.spotaxas?.tax_cntcodigo)
                                            ? det.spoinscricoes.spotaxas.tax_cntcodigo
                                            : det.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo,
                                    }
                                    );
                                    // A non-zero cde_valormulta adds a separate line of quantity 1
                                    // priced at the surcharge amount, without discount totals. Its
                                    // service code prefers the fee's surcharge code, then the fee
                                    // code, then the project code.
                                    if (det.cde_valormulta.GetValueOrDefault() != 0)
                                    {
                                        invoiceDocument.Details.Add(new InvoiceDocumentLine()
                                        {
                                            det_nordem = editingdesc,
                                            det_prodid = 0,
                                            det_descricao = $"{det.cde_descricao} (Agravamento)",
                                            det_quant = quantidadeAgravamento,
                                            valunit = det.cde_valormulta,
                                            det_perciva = det.cde_perciva,
                                            det_iddesc = det.spodescontos != null && !string.IsNullOrWhiteSpace(det.spodescontos.des_cntacd) ? Convert.ToInt32(det.spodescontos.des_cntacd) : 1,
                                            det_taxadesc = null,
                                            det_total = null,
                                            det_destotal = null,
                                            det_somaval = 1,
                                            det_ivaexterno = det.spoiva?.iva_cntnacd,
                                            isReceipt = master.cma_codtd.StartsWith("RE"),
                                            ser_cntcodigo = !string.IsNullOrWhiteSpace(det.spoinscricoes.spotaxas?.tax_cntcodmulta)
                                                ? det.spoinscricoes.spotaxas.tax_cntcodmulta
                                                : !string.IsNullOrWhiteSpace(det.spoinscricoes.spotaxas?.tax_cntcodigo)
                                                    ? det.spoinscricoes.spotaxas.tax_cntcodigo
                                                    : det.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo
                                        }
                                        );
                                        // Keeps the order numbers of the surcharge lines distinct
                                        // from each other and from the original lines.
                                        editingdesc++;
                                    }
                                }

                                // Declared outside the try so the catch block can refer to it.
                                IDocument iDocument = null;
                                try
                                {
                                    //verificar o "código" de documento externo vs o tipo de documento no Esport
                                    if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ES"))
                                    {
                                        iDocument = invoiceIntegrator.CreateNC(invoiceDocument);
                                    }
                                    else if (master.cma_codtd.StartsWith("ND"))
                                    {
                                        iDocument = invoiceIntegrator.CreateND(invoiceDocument);
                                    }
                                    else if (master.cma_codtd.StartsWith("VD"))
                                    {
                                        iDocument = invoiceIntegrator.CreateIR(invoiceDocument);
                                    }
                                    else if (master.cma_codtd.StartsWith("RE"))
                                    {
                                        iDocument = invoiceIntegrator.CreateReceipt(invoiceDocument);
                                    }
                                    else
                                    {
                                        iDocument = invoiceIntegrator.CreateInvoice(invoiceDocument);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // For VD, the external document, if one was created, is
                                    // cancelled before the error is rethrown.
                                    if (master.cma_codtd.StartsWith("VD"))
                                    {
                                        if (iDocument != null)
                                            invoiceIntegrator.CancelInvoice(iDocument);
                                        // VD failures carry their own message. All failures keep
                                        // the original exception as the inner exception.
                                        throw new Exception(msg + "Erro na criação da guia de pagamento", e);
                                    }
                                    throw new Exception(msg + "Ocorreu um erro na integração de documento", e);
                                }
                                if (iDocument != null)
                                {
                                    // A non-blank message from the integrator means the external
                                    // document is cancelled and this document fails.
                                    if (!string.IsNullOrWhiteSpace(iDocument.message))
                                    {
                                        msg = msg + "Erro externo " + iDocument.message + Environment.NewLine;
                                        invoiceIntegrator.CancelInvoice(iDocument);
                                        throw new Exception(msg);
                                    }
                                    // The local total is compared by absolute value, so a local
                                    // -50.00 matches an external 50.00. An external 49.99 would
                                    // cancel the external document and fail.
                                    if (Math.Abs(master.cma_total.GetValueOrDefault(0)) != iDocument.mas_totalexterno.GetValueOrDefault(0))
                                    {
                                        // msg is rebuilt with itself as prefix, so earlier
                                        // messages are kept.
                                        msg = $"{msg}Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = {master.cma_total.GetValueOrDefault(0):F} - Valor da Fatura no Integrador = {iDocument.mas_totalexterno.GetValueOrDefault(0):F}{Environment.NewLine}";
                                        invoiceIntegrator.CancelInvoice(iDocument);
                                        throw new Exception(msg + "Documento integrado com valor diferente");
                                    }
                                }
                                else
                                {
                                    // A null result fails the document without any cancel call.
                                    throw new Exception(msg + "O documento não foi submetido no sistema integrado (nulo)");
                                }
                                // Marks the master as integrated, clears cma_idexterno and links
                                // it to masterCntID.
                                master.cma_situacao = (short)DocumentSituation.Normal;
                                master.cma_situacaodata = DateTime.Now;
                                master.cma_idexterno = null;
                                // The series is padded to three digits. Series 2 and number 118
                                // give "002/118", which is the form later read back as the
                                // reference of NC, ND and ES documents.
                                master.cma_docexterno = $@"{iDocument.mas_seriedocext.ToString("D3")}/{iDocument.mas_numerodocext.ToString()}";
                                master.cma_cntprocessado = true;
                                master.cma_cntmpprocessado = true;
                                master.cma_cntmid = masterCntID;
                                try
                                {
                                    // External line ids are matched by line order number.
                                    // Surcharge lines have order numbers beyond the local lines,
                                    // so their ids have no local row to go to. Any exception in
                                    // this step is swallowed so the document still completes.
                                    foreach (spodocumentos_detalhe det in master.spodocumentos_detalhe)
                                    {
                                        det.cde_idexterno = iDocument?.Details.FirstOrDefault((IDocumentLine e) => e.det_nordem == det.cde_nordem)?.det_idexterno;
                                    }
                                }
                                catch
                                {
                                }
                                // The success row records the key of the document as passed in,
                                // the external number and the total.
                                db.spointcnt_detalhe.Add(new spointcnt_detalhe()
                                {
                                    cnte_id = Guid.NewGuid(),
                                    cnte_cmaempid = document.cma_empid,
                                    cnte_cmadeleg = document.cma_centro,
                                    cnte_cmacodtd = document.cma_codtd,
                                    cnte_cmanumero = document.cma_numero,
                                    cnte_cntmid = masterCntID,
                                    cnte_cmadataemi = document.cma_dataemi,
                                    cnte_descricao = $"Integração doc externo {master.cma_docexterno}",
                                    cnte_total = document.cma_total
                                });
                                // One SaveChanges per document commits the master update and the
                                // log row together before the next document starts. A later
                                // failure therefore leaves earlier documents integrated.
                                db.SaveChanges();
                                result = true;
                            }
                            catch (Exception ex)
                            {
                                // Wraps any failure in building, sending or saving, keeping it as
                                // the inner exception for the handler below.
                                throw new Exception(msg + "Ocorreu um erro no procedesso de integração de documentos, ver mensagens anteriores", ex);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Records the outer message directly followed by the inner exception's
                            // message, under the failing document's key.
                            db.spointcnt_erros.Add(new spointcnt_erros()
                            {
                                cntr_id = Guid.NewGuid(),
                                cntr_descricao = ex.Message + ex.InnerException?.Message,
                                cntr_cmaempid = document.cma_empid,
                                cntr_cmadeleg = document.cma_centro,
                                cntr_cmacodtd = document.cma_codtd,
                                cntr_cmanumero = document.cma_numero,
                                cntr_cntmid = masterCntID
                            });
                            // Saved at once so the error row survives the rethrow. This call also
                            // flushes any changes still pending in db from the failing document.
                            db.SaveChanges();
                            // Rethrowing ends the loop, so the documents after the failing one are
                            // not attempted.
                            throw new Exception(msg + "Não existem condições para proceder com a integração de documentos, ver mensagens anteriores", ex);
                        }
                    }
                }
                else
                {
                    // A batch rejected by the type check throws rather than returning false.
                    throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens anteriores");
                }
            }
            // Reached with false only when no integrator was given.
            return result;
        }
    }

    /// <summary>
    /// cma_situacao of a document: 1, a normal document, once integrated (as the other pieces set it).
    /// </summary>
    public enum DocumentSituation : short
    {
        Normal = 1
    }
}
