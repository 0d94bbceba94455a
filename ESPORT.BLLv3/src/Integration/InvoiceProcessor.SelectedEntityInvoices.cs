/*
 * Sends a customer's issued documents to an external invoicing system through an
 * IInvoiceIntegrator and records the outcome in the local database. IntegrateInvoices keeps only
 * the documents of company 1 and rejects the whole batch if any of them has a type outside the
 * accepted set. It then makes sure the customer has an external id, either by finding the customer
 * in the external system or by inserting it there, and stores that id through Integration. Next it
 * reads each document again from the db context, builds it as an InvoiceDocument with its lines,
 * sends it with the create call that matches its type and checks the returned total. It then
 * writes the external ids back and, for FA invoices when a payment system is given, adds an ATM
 * payment reference with its justification rows. Progress and failures are collected in msg, every
 * failure is thrown as an exception that carries that text, and documents saved before a failure
 * stay saved.
 */
using ESPORT.BLL;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using Shared.Integration;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    public partial class InvoiceProcessor : BaseManager
    {
        /// <summary>
        /// Returns true when every company-1 document was integrated and saved, and also when there
        /// is no company-1 document at all. It returns false only when invoiceIntegrator is null.
        /// Every other outcome is an exception whose text begins with the collected msg, which is
        /// cleared on entry. dividas is read only when building ATM justification rows, and user
        /// only stamps the emission record.
        /// </summary>
        public bool IntegrateInvoices(List<spodocumentos_master> docMasters, List<Spo_selectDividasEntidade> dividas, spo_selectEntidade_Result entCurrent, Guid user, IInvoiceIntegrator invoiceIntegrator, ref string msg, spomeiospagamento_online currentMBSystem = null)
        {
            // Fixed quantity given to every surcharge line built below, so that line's amount
            // equals the surcharge value placed in valunit.
            int quantidadeAgravamento = 1;
            // Stays false until the loop over documents and the final save have finished.
            var result = false;
            msg = string.Empty;
            try
            {
                // With no integrator nothing is checked or sent, docMasters is not read, msg stays
                // empty and the method falls through to return false.
                if (invoiceIntegrator is not null)
                {
                    var pass = false;
                    //  1. Check if count of docMasters is greater than zero
                    var activeDocs = docMasters.Where(e => e.cma_empid == 1).ToList();
                    // Only documents with cma_empid 1 are integrated, and the others in docMasters
                    // are ignored. When none remain, the call counts as done: it returns true with
                    // an explanatory msg and touches neither the external system nor the database.
                    if (activeDocs.Count > 0)
                    {
                        pass = true;
                    }
                    else
                    {
                        msg += "Não existem documentos emitidos pela empresa principal (cma_empid == 1). Integração não processada.";
                        return true;
                    }

                    //  2. Check if any document has a type different from FAC, NC, ND, VD, ES and REC
                    var validTDocs = new List<string> { "FAC", "NC", "ND", "VD", "ES", "REC" };
                    // A single document of another type blocks the whole batch, not just that
                    // document. For example, a list holding a FAC and a document of type "XX" sets
                    // pass to false, the customer step is skipped and the method ends in the
                    // exception thrown further down.
                    if (activeDocs.Any(e => !validTDocs.Contains(e.cma_codtd)))
                    {
                        pass = false;
                        msg += "Existem documentos diferentes da FAC, NC, ND, ES, REC e VD cancelar submissão de documentos" + Environment.NewLine;
                    }

                    // The customer step runs only when the type check passed. Each branch inside
                    // sets pass to true only once the customer has a usable external id.
                    if (pass)
                    {
                        //  3. check IND_EXTERNALID  of entCurrent, if empty
                        if (!string.IsNullOrWhiteSpace(entCurrent.ENT_EXTERNALID))
                        {
                            pass = true;
                        }
                        else
                        {
                            pass = false;
                            // Integration supplies the local entity data and stores the external
                            // id on the customer record. Both calls use ENT_ID, with 0 when it is
                            // null.
                            var intBL = new Integration();
                            // The external system is searched by ENT_NCONT, and a null result
                            // means the customer is unknown there and must be inserted first.
                            IDataEntity docEntity = invoiceIntegrator.GetEntity(entCurrent.ENT_NCONT);
                            if (docEntity is null)
                            {
                                msg += "Indivíduo não existe no sistema integrado, avançar com inserção de Indivíduo" + Environment.NewLine;

                                var entToInsert = intBL.GetDataEntity(entCurrent.ENT_ID.GetValueOrDefault(), true);
                                IOperationResult insertResult = null;
                                try
                                {
                                    // An exception here is caught and recorded, leaving
                                    // insertResult null. The following check then also appends its
                                    // own failure message, so both lines end up in msg.
                                    insertResult = invoiceIntegrator.InsertEntity(entToInsert);
                                }
                                catch (Exception e)
                                {
                                    msg += "Ocorreu um erro na inserção de Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                }

                                if (insertResult != null && insertResult.IsSuccess)
                                {
                                    msg += "Indivíduo inserido com sucesso, atualizar IND_EXTERNALID" + Environment.NewLine;

                                    bool setResult = false;
                                    try
                                    {
                                        // insertResult.Result is cast to string. A value of
                                        // another type throws here and is handled by the catch
                                        // like any storing failure, which leaves setResult false.
                                        setResult = intBL.SetEntExternalID(entCurrent.ENT_ID.GetValueOrDefault(), (string)insertResult.Result);
                                    }
                                    catch (Exception e)
                                    {
                                        msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }

                                    if (setResult)
                                    {
                                        msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                        intBL.SetEntExternalID(entCurrent.ENT_ID.GetValueOrDefault(), (string)insertResult.Result);
                                        // The id is also copied onto entCurrent because the
                                        // document headers built below read IdentityExternalID
                                        // from it and not from the database.
                                        entCurrent.ENT_EXTERNALID = (string)insertResult.Result;
                                        pass = true;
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
                                // The customer already exists externally, so its ExternalID is
                                // stored locally instead of a new insertion. docEntity.FullName is
                                // used only in the message.
                                msg += "Individuo existe no sistema integrado, atualizar IND_EXTERNALID de " + docEntity.FullName + Environment.NewLine;

                                bool setResult = false;
                                try
                                {
                                    setResult = intBL.SetEntExternalID(entCurrent.ENT_ID.GetValueOrDefault(), docEntity.ExternalID);
                                }
                                catch (Exception e)
                                {
                                    msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                }

                                if (setResult)
                                {
                                    msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                    intBL.SetEntExternalID(entCurrent.ENT_ID.GetValueOrDefault(), docEntity.ExternalID);
                                    // As in the insert branch, entCurrent must carry the id for
                                    // the headers built later.
                                    entCurrent.ENT_EXTERNALID = docEntity.ExternalID;
                                    pass = true;
                                }
                                else
                                {
                                    msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                }

                            }
                        }
                    }

                    if (pass)
                    {
                        // check if MB ONOFF operation isset
                        bool mbOnlineExists = false;
                        // Without a payment system the documents are still integrated. Only EntMB
                        // on the headers and the ATM reference records are skipped.
                        if (currentMBSystem is not null)
                        {
                            mbOnlineExists = true;
                        }
                        else
                        {
                            msg += $"Não existe spomeiospagamento_online para o sistema. O processo não vai gerar referências MB" + Environment.NewLine;
                        }

                        // Any exception inside this block, including the ones thrown on purpose
                        // for a single document, is wrapped once here and again by the outer
                        // catch.
                        try
                        {
                            // The company with emp_id 1 gives the region for every header, so if
                            // that row is missing, building a header throws.
                            var empresa = db.empresa.FirstOrDefault(e => e.emp_id == 1);
                            // Default payment term in days, added to each emission date. The
                            // configuration row with spo_id 4400 overrides it when its spo_valor
                            // parses as an integer: "10" gives 10 days, while a missing row or a
                            // text such as "abc" keeps 3.
                            var numerodiasvencimento = 3;
                            var item4400 = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);
                            if (item4400 != null)
                            {
                                if (int.TryParse(item4400.spo_valor, out int numdias))
                                {
                                    numerodiasvencimento = numdias;
                                }
                            }


                            foreach (var doc in activeDocs)
                            {
                                // Each document is read again from db by its four key fields, so
                                // the changes below are made on an entity the context tracks and
                                // saves. If no row matches, master is null and the access on the
                                // next line throws.
                                var master = db.spodocumentos_master.FirstOrDefault(e => e.cma_empid == doc.cma_empid && e.cma_centro == doc.cma_centro && e.cma_codtd == doc.cma_codtd && e.cma_numero == doc.cma_numero);
                                // Documents whose total is zero or null are never sent. They only
                                // receive the marker id in the else branch below and are saved
                                // like the others.
                                if (master.cma_total.GetValueOrDefault() != 0)
                                {
                                    // Both extra codes come from separate lookups and are null
                                    // when the centre or company row is missing. They are passed
                                    // on as aditional1 and aditional2.
                                    var centro = db.spocentros.FirstOrDefault(p => p.cen_id == master.cma_centro)?.cen_codcnt;
                                    var empresaContaCnt = db.empresa.FirstOrDefault(p => p.emp_id == master.cma_empid)?.emp_contacnt;
                                    // The due date is the emission date plus the payment term, so
                                    // a document emitted on day 10 with a 3-day term is due on day
                                    // 13. A null emission date becomes DateTime.MinValue plus the
                                    // term. The payment method account comes from the first
                                    // payment row only, or is null when there is none, and
                                    // det_total on the lines is left null.
                                    var invoiceDocument = new InvoiceDocument
                                    {
                                        mas_codtd = master.cma_codtd,
                                        mas_dataemi = master.cma_dataemi,
                                        mas_datalimpag = master.cma_dataemi.GetValueOrDefault().AddDays(numerodiasvencimento),
                                        mas_regiao = empresa.emp_region,
                                        mas_total = master.cma_total.GetValueOrDefault(),
                                        tdo_cntcentro = master.spotdocumentos.tdo_cntcentro,
                                        operador = master.cma_opinsert.ToString(),
                                        mas_meiopagamento = master.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                                        aditional1 = centro,
                                        aditional2 = empresaContaCnt,
                                        IdentityExternalID = entCurrent.ENT_EXTERNALID,
                                        documento = Documentos.GetDocID(master.cma_centro, master.cma_empid, master.cma_codtd, master.cma_numero, "-"),
                                        VatNo = entCurrent.ENT_NCONT,
                                        Details = new List<IDocumentLine>(),
                                    };

                                    // The ATM entity code is set only on types starting with "FA",
                                    // which among the accepted types means FAC, and only when a
                                    // payment system was passed.
                                    if (mbOnlineExists && master.cma_codtd.StartsWith("FA"))
                                    {
                                        invoiceDocument.EntMB = currentMBSystem.mpo_pspid_tpa;
                                    }

                                    // Credit and debit notes must point to the external id of the
                                    // invoice they correct, which is found through the first
                                    // detail line's linked detail and that detail's master. When
                                    // that id is blank, the document's key is added to msg and the
                                    // batch stops before this document is sent.
                                    if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ND"))
                                    {
                                        invoiceDocument.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.cma_idexterno;
                                        if (string.IsNullOrWhiteSpace(invoiceDocument.mas_referenciaexterno))
                                        {
                                            msg += $"O id externo da Fatura referenciada inválido. Document. cma_empid {master.cma_empid} cma_centro {master.cma_centro} cma_codtd {master.cma_codtd} cma_numero {master.cma_numero}";
                                            throw new Exception(msg);
                                        }
                                    }
                                    // Receipts take their reference from the document of the
                                    // enrolment on their first detail line. A blank reference
                                    // stops the batch in the same way.
                                    if (master.cma_codtd.StartsWith("RE"))
                                    {
                                        invoiceDocument.mas_referenciaexterno = master.spodocumentos_detalhe.FirstOrDefault()?.spoinscricoes?.spodocumentos_master?.cma_idexterno;
                                        if (string.IsNullOrWhiteSpace(invoiceDocument.mas_referenciaexterno))
                                        {
                                            msg += $"O id externo da Fatura referenciada é inválido. Documento cma_empid {master.cma_empid} cma_centro {master.cma_centro} cma_codtd {master.cma_codtd} cma_numero {master.cma_numero}";
                                            throw new Exception(msg);
                                        }
                                    }

                                    // A numeric code is rewritten through int, which drops leading
                                    // zeros, so "007" becomes "7". Any other code is passed as it
                                    // is.
                                    if (Int32.TryParse(master.spotdocumentos.tdo_cntcodigo, out Int32 c))
                                    {
                                        invoiceDocument.tdo_cntcodigo = c.ToString();
                                    }
                                    else
                                    {
                                        invoiceDocument.tdo_cntcodigo = master.spotdocumentos.tdo_cntcodigo;
                                    }

                                    var nextLine = master.spodocumentos_detalhe.Max(p => p.cde_nordem) + 1;
                                    foreach (var item in master.spodocumentos_detalhe)
                                    {
                                        // Each detail line maps to one external line with product
                                        // 0. The discount id is the discount's des_cntacd
                                        // converted to int, or 1 when there is no discount, and a
                                        // non-numeric value throws. The discount total adds the
                                        // percentage discount value and the quantity discount
                                        // value. The service code is the fee's code or, failing
                                        // that, the project code of the fee's centre project. Each
                                        // detail must have an enrolment, because spoinscricoes is
                                        // read without a null check.
                                        var invoiceDocLine = new InvoiceDocumentLine
                                        {
                                            det_nordem = item.cde_nordem,
                                            det_prodid = 0,
                                            det_descricao = item.cde_descricao,
                                            det_quant = item.cde_quant,
                                            valunit = item.cde_punit,
                                            det_perciva = item.cde_perciva,
                                            det_iddesc = (item.spodescontos != null && !string.IsNullOrWhiteSpace(item.spodescontos.des_cntacd)) ? Convert.ToInt32(item.spodescontos.des_cntacd) : 1,
                                            det_taxadesc = item.cde_desperc.GetValueOrDefault(),
                                            det_total = null,
                                            det_destotal = item.cde_valordesconto.GetValueOrDefault() + item.cde_valordescquant.GetValueOrDefault(),
                                            det_somaval = 1,
                                            det_ivaexterno = item.spoiva?.iva_cntnacd,
                                            isReceipt = master.cma_codtd.StartsWith("RE"),
                                            ser_cntcodigo = !string.IsNullOrWhiteSpace(item.spoinscricoes.spotaxas?.tax_cntcodigo) ? item.spoinscricoes.spotaxas?.tax_cntcodigo : item.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo,
                                        };
                                        invoiceDocument.Details.Add(invoiceDocLine);
                                        if (item.cde_valormulta.GetValueOrDefault() != 0)
                                        {
                                            var descLnAgravamento = new InvoiceDocumentLine
                                            {
                                                det_nordem = nextLine,//MAX(cde_nordem) da query nros anteriores
                                                det_prodid = 0,
                                                det_descricao = item.cde_descricao + " (Agravamento)",
                                                det_quant = quantidadeAgravamento,
                                                valunit = item.cde_valormulta,
                                                det_perciva = item.cde_perciva,
                                                det_iddesc = (item.spodescontos != null && !string.IsNullOrWhiteSpace(item.spodescontos.des_cntacd)) ? Convert.ToInt32(item.spodescontos.des_cntacd) : 1,
                                                det_taxadesc = null,
                                                det_total = null,
                                                det_destotal = null,
                                                det_somaval = 1,
                                                det_ivaexterno = item.spoiva?.iva_cntnacd,
                                                isReceipt = master.cma_codtd.StartsWith("RE"),
                                                ser_cntcodigo = !string.IsNullOrWhiteSpace(item.spoinscricoes.spotaxas?.tax_cntcodmulta) ? item.spoinscricoes.spotaxas.tax_cntcodmulta :
                                                            !string.IsNullOrWhiteSpace(item.spoinscricoes.spotaxas?.tax_cntcodigo) ? item.spoinscricoes.spotaxas.tax_cntcodigo : item.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo,
                                            };
                                            invoiceDocument.Details.Add(descLnAgravamento);
                                            nextLine += 1;
                                        }
                                    }

                                    IDocument invoice = null;
                                    try
                                    {
                                        // The create call is chosen by type prefix. NC and ES go
                                        // to CreateNC, ND to CreateND, VD to CreateIR and RE to
                                        // CreateReceipt, while the rest, which among the accepted
                                        // types means FAC, go to CreateInvoice.
                                        if (master.cma_codtd.StartsWith("NC") || master.cma_codtd.StartsWith("ES"))
                                        {
                                            invoice = invoiceIntegrator.CreateNC(invoiceDocument);
                                        }
                                        else if (master.cma_codtd.StartsWith("ND"))
                                        {
                                            invoice = invoiceIntegrator.CreateND(invoiceDocument);
                                        }
                                        else if (master.cma_codtd.StartsWith("VD"))
                                        {
                                            invoice = invoiceIntegrator.CreateIR(invoiceDocument);
                                        }
                                        else if (master.cma_codtd.StartsWith("RE"))
                                        {
                                            invoice = invoiceIntegrator.CreateReceipt(invoiceDocument);
                                        }
                                        else
                                        {
                                            invoice = invoiceIntegrator.CreateInvoice(invoiceDocument);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // A failure on a VD document asks the integrator to cancel
                                        // before throwing. The document reference may still be
                                        // null at this point because the create call did not
                                        // return; then there is nothing to cancel.
                                        if (master.cma_codtd.StartsWith("VD"))
                                        {
                                            if (invoice != null)
                                                invoiceIntegrator.CancelInvoice(invoice);
                                            throw new Exception(msg + "Erro na criação da guia de pagamento", e);
                                        }
                                        else
                                        {
                                            // The integrator's exception is kept as the inner
                                            // exception, and the batch stops, so no later document
                                            // is sent.
                                            throw new Exception(msg + "Ocorreu um erro na integração de documento", e);
                                        }
                                    }


                                    if (invoice is not null)
                                    {
                                        // The absolute value of the local total is compared, so a
                                        // credit note stored as -20 matches an external total of
                                        // 20. Any difference cancels the external document and
                                        // stops the batch before this document's local fields are
                                        // set.
                                        if (Math.Abs(master.cma_total.GetValueOrDefault(0)) != invoice.mas_totalexterno.GetValueOrDefault(0))
                                        {
                                            msg += $"Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = {master.cma_total.GetValueOrDefault(0).ToString("F")} - Valor da Fatura no Integrador = {invoice.mas_totalexterno.GetValueOrDefault(0).ToString("F")}" + Environment.NewLine;
                                            invoiceIntegrator.CancelInvoice(invoice);
                                            throw new Exception(msg + "Documento integrado com valor diferente");
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception(msg + "O documento não foi submetido no sistema integrado (nulo)");
                                    }
                                    // These fields are only set after the external document exists
                                    // and its total matched. They are written by the SaveChanges
                                    // at the end of this document.
                                    master.cma_situacao = (short)DocumentSituation.Normal;
                                    master.cma_situacaodata = DateTime.Now;
                                    // The series is padded to three digits, so series 1 and number
                                    // 45 give "001/45".
                                    master.cma_idexterno = invoice.mas_idexterno.ToString();
                                    master.cma_docexterno = invoice.mas_seriedocext.ToString("D3") + "/" + invoice.mas_numerodocext.ToString();
                                    foreach (var det in master.spodocumentos_detalhe)
                                    {
                                        // Each local line takes the external line id with the same
                                        // line number, or null when none matches. Surcharge lines
                                        // are numbered past the local lines, so their external ids
                                        // are not stored on any local row.
                                        det.cde_idexterno = invoice.Details.FirstOrDefault(e => e.det_nordem == det.cde_nordem)?.det_idexterno;
                                    }

                                    //2012-05-16 - INICIO
                                    //Sempre que é criado um documento é também criada uma referência para pagamento no MB
                                    //Esta referência tem de ficar nos registos da conciliação para quando vierem as listagens do MB os pagamentos serem associados a
                                    //todas as linhas da conciliação
                                    //'Comando para inserir as faturas nas tabelas de pagamentos de serviços - Gera a referÊncia do Multibanco
                                    if (mbOnlineExists && master.cma_codtd.StartsWith("FA"))
                                    {
                                        // A single open "MAPE" emission is reused for every
                                        // invoice whose emission date falls in the current month
                                        // and year.
                                        var spoPagServEmissaoMB = db.spoPagServEmissoes.FirstOrDefault(c => c.pse_status == true && c.pse_tipoficheiro == "MAPE" && c.pse_data.Month == DateTime.Today.Month && c.pse_data.Year == DateTime.Today.Year);
                                        int numeroEmissao;
                                        // Set only when a new emission must be created, which then
                                        // receives the highest number in use plus one.
                                        if (spoPagServEmissaoMB == null)
                                        {
                                            numeroEmissao = 0;
                                            try
                                            {
                                                // The maximum runs over all emissions of any file
                                                // type, so the numbering is shared. If the query
                                                // throws, numeroEmissao stays 0 and the new emission
                                                // gets number 1.
                                                numeroEmissao = db.spoPagServEmissoes.Max(c => c.pse_nemissao);
                                            }
                                            catch { }

                                            spoPagServEmissaoMB = new spoPagServEmissoes();
                                            spoPagServEmissaoMB.pse_tipoficheiro = "MAPE";
                                            spoPagServEmissaoMB.pse_data = DateTime.Today;
                                            spoPagServEmissaoMB.pse_opinsert = user;
                                            spoPagServEmissaoMB.pse_dtinsert = DateTime.Now;
                                            spoPagServEmissaoMB.pse_anomes = DateTime.Today.ToString("yyyyMM");
                                            spoPagServEmissaoMB.pse_concluida = false;
                                            // One millisecond is taken off the start of the day
                                            // after the date from LastDayOfMonth, which gives the
                                            // last instant of that date when it has no time part.
                                            spoPagServEmissaoMB.pse_datadividas = LastDayOfMonth(0, DateTime.Today).AddDays(1).AddMilliseconds(-1);
                                            spoPagServEmissaoMB.pse_envioumail = false;
                                            spoPagServEmissaoMB.pse_formavalidacao = PagServFormaValidacao.Documentos_Recibos.ToString();
                                            spoPagServEmissaoMB.pse_nemissao = numeroEmissao + 1;
                                            spoPagServEmissaoMB.pse_nenvios = 0;
                                            spoPagServEmissaoMB.pse_nregistos = 0;
                                            spoPagServEmissaoMB.pse_nregistoserro = 0;
                                            spoPagServEmissaoMB.pse_nregistosUL = 0;
                                            spoPagServEmissaoMB.pse_sibsA033 = invoice.EntMB;
                                            spoPagServEmissaoMB.pse_status = true;
                                            spoPagServEmissaoMB.pse_validadeinicio = invoice.mas_dataemi;
                                            // The counters start at zero because this same invoice
                                            // is added to them right below, just as for any
                                            // invoice that reuses the emission.
                                            spoPagServEmissaoMB.pse_valor = 0;

                                            db.spoPagServEmissoes.Add(spoPagServEmissaoMB);
                                        }

                                        // Each invoice adds one record and its external total.
                                        // With two invoices of 30 and 20 in a fresh emission,
                                        // pse_nregistos ends at 2 and pse_valor at 50.
                                        // pse_validadetermino is overwritten each time, so it
                                        // holds the due date of the last invoice added.
                                        spoPagServEmissaoMB.pse_nregistos = spoPagServEmissaoMB.pse_nregistos + 1;
                                        spoPagServEmissaoMB.pse_valor = spoPagServEmissaoMB.pse_valor + invoice.mas_totalexterno.GetValueOrDefault();
                                        spoPagServEmissaoMB.pse_validadetermino = invoice.mas_datalimpag;
                                        spoPagServEmissaoMB.pse_opmodified = user;
                                        spoPagServEmissaoMB.pse_dtmodified = DateTime.Now;

                                        int linha = 0;
                                        try
                                        {
                                            // Lines are numbered after the highest existing line
                                            // on this emission. With no lines the value is 0 and
                                            // the first line is 1, and a failing query also leaves
                                            // 0.
                                            linha = spoPagServEmissaoMB.spoPagServEmissoesDetalhes.Max(c => c.psd_nlinha).GetValueOrDefault();

                                        }
                                        catch { }

                                        var spoPagServEmissaoMbDetalhe = new spoPagServEmissoesDetalhes();
                                        spoPagServEmissaoMbDetalhe.psd_codmoeda = 978;
                                        spoPagServEmissaoMbDetalhe.psd_concluido = 0;
                                        spoPagServEmissaoMbDetalhe.psd_dataprocessamento = DateTime.Now;
                                        spoPagServEmissaoMbDetalhe.psd_datalimite = invoice.mas_datalimpag;
                                        spoPagServEmissaoMbDetalhe.psd_entid = entCurrent.ENT_ID;
                                        spoPagServEmissaoMbDetalhe.psd_id = Guid.NewGuid();
                                        spoPagServEmissaoMbDetalhe.psd_indid = null;
                                        spoPagServEmissaoMbDetalhe.psd_mpoid = currentMBSystem.mpo_id;
                                        spoPagServEmissaoMbDetalhe.psd_nemissao = spoPagServEmissaoMB.pse_nemissao;
                                        spoPagServEmissaoMbDetalhe.psd_nlinha = linha + 1;
                                        spoPagServEmissaoMbDetalhe.psd_status = true;
                                        spoPagServEmissaoMbDetalhe.psd_UL = false;
                                        // Minimum and maximum are both the external total, so the
                                        // reference accepts exactly that amount.
                                        spoPagServEmissaoMbDetalhe.psd_valormax = invoice.mas_totalexterno.GetValueOrDefault();
                                        spoPagServEmissaoMbDetalhe.psd_valormin = invoice.mas_totalexterno.GetValueOrDefault();

                                        // When ATM references are enabled, an integrated invoice
                                        // without a numeric ATM reference is cancelled and stops
                                        // the batch; nothing of it is saved.
                                        if (string.IsNullOrWhiteSpace(invoice.RefMB) || !Int32.TryParse(invoice.RefMB, out _))
                                        {
                                            invoiceIntegrator.CancelInvoice(invoice);
                                            throw new Exception(msg + "A emissão de referência MB foi ativada mas não foi possível obter a referência MB para fatura integrada");
                                        }
                                        // The ATM reference was checked above to be numeric and
                                        // fit in an Int32.
                                        spoPagServEmissaoMbDetalhe.psd_referencia = Convert.ToInt32(invoice.RefMB);
                                        // The transaction id is the Int32 hash code of the
                                        // external document id, not the id itself.
                                        spoPagServEmissaoMbDetalhe.psd_idtransacao = invoice.mas_idexterno.GetHashCode();

                                        db.spoPagServEmissoesDetalhes.Add(spoPagServEmissaoMbDetalhe);


                                        // One justification row is written for each local detail
                                        // line, linked to the reference by psj_psdid and to the
                                        // emission by its number. The matching entry in dividas is
                                        // found by enrolment id. A detail line without a matching
                                        // entry gives a null divEnt, the next access throws and
                                        // the batch stops.
                                        foreach (var item in master.spodocumentos_detalhe)
                                        {
                                            var divEnt = dividas.FirstOrDefault(e => (e.Data.ins_id == item.spoinscricoes.ins_id));
                                            var spoPagServEmissaoMbJustificacao = new spoPagServEmissoesJustificacoes();
                                            spoPagServEmissaoMbJustificacao.psj_acobrarem = divEnt.Data.ACOBRAREM;
                                            // The period data comes from the first justification
                                            // row of the detail line and is null when that line
                                            // has none.
                                            spoPagServEmissaoMbJustificacao.psj_anomes = item.spodocumentos_justificacao.FirstOrDefault()?.jus_anomes;
                                            spoPagServEmissaoMbJustificacao.psj_codti = item.spoinscricoes.ins_ivacod;
                                            spoPagServEmissaoMbJustificacao.psj_descricaoposterior = divEnt.Data.DESCRICAOPOSTERIORES;
                                            spoPagServEmissaoMbJustificacao.psj_dtinicioperiodo = item.spodocumentos_justificacao?.FirstOrDefault()?.jus_dtinicio;
                                            spoPagServEmissaoMbJustificacao.psj_dtterminoperiodo = item.spodocumentos_justificacao?.FirstOrDefault()?.jus_dttermino;
                                            spoPagServEmissaoMbJustificacao.psj_E13 = item.cde_E13;
                                            spoPagServEmissaoMbJustificacao.psj_id = Guid.NewGuid();
                                            spoPagServEmissaoMbJustificacao.psj_insdoccentro = item.spoinscricoes.ins_doccentro;
                                            spoPagServEmissaoMbJustificacao.psj_insdoccodtd = item.spoinscricoes.ins_doccodtd;
                                            spoPagServEmissaoMbJustificacao.psj_insdocnumero = item.spoinscricoes.ins_docnumero;
                                            spoPagServEmissaoMbJustificacao.psj_insempid = item.spoinscricoes.ins_docempid;
                                            spoPagServEmissaoMbJustificacao.psj_insid = item.spoinscricoes.ins_id;
                                            spoPagServEmissaoMbJustificacao.psj_nemissao = spoPagServEmissaoMB.pse_nemissao;
                                            spoPagServEmissaoMbJustificacao.psj_perciva = item.spoinscricoes.ins_ivaperc;
                                            spoPagServEmissaoMbJustificacao.psj_psdid = spoPagServEmissaoMbDetalhe.psd_id;
                                            spoPagServEmissaoMbJustificacao.psj_ptindid = item.spoinscricoes.ins_ptindid;
                                            spoPagServEmissaoMbJustificacao.psj_punit = item.spoinscricoes.ins_preco.GetValueOrDefault();
                                            spoPagServEmissaoMbJustificacao.psj_quant = item.cde_quant;
                                            spoPagServEmissaoMbJustificacao.psj_rverde = null;
                                            spoPagServEmissaoMbJustificacao.psj_valordesconto = item.cde_valordesconto;
                                            spoPagServEmissaoMbJustificacao.psj_valordivida = divEnt.Data.VALOREMDIVIDA;
                                            spoPagServEmissaoMbJustificacao.psj_valormulta = item.cde_valormulta;


                                            db.spoPagServEmissoesJustificacoes.Add(spoPagServEmissaoMbJustificacao);
                                        }
                                    }
                                    //2012-05-16 - FIM
                                }
                                else
                                {
                                    // This marker stands in place of an external id for zero-total
                                    // documents, which are never sent.
                                    master.cma_idexterno = "DOCUMENTO_VALOR0";
                                }

                                // Saving here covers the document's new fields and, for FA
                                // invoices, the emission, reference and justification rows added
                                // for it.
                                db.SaveChanges();
                            }


                            // Each document is saved as soon as it is integrated, so a later
                            // failure keeps the earlier ones marked. This save writes anything left.
                            db.SaveChanges();

                            // Reached only when every active document has been handled and saved.
                            result = true;
                        }
                        catch (Exception e)
                        {
                            throw new Exception(msg + "Ocorreu um erro no procedesso de integração de documentos, ver mensagens alteriores", e);
                        }
                    }
                    else
                    {
                        // Reached when the type check or the customer step failed, and the reasons
                        // are already in msg.
                        throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores");
                    }
                }
            }
            catch (Exception e)
            {

                // Every failure is rethrown with the messages collected so far, so the caller
                // reads the reason from the exception text; the original is kept as inner.
                throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores", e);
            }

            // When an integrator is present, every path either returns true earlier, sets result
            // to true or throws. So false comes back only for a null integrator.
            return result;
        }
    }
}
