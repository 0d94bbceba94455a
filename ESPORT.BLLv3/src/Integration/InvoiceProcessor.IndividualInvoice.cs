/*
 * Sends one local document to an external invoicing system through an IInvoiceIntegrator and
 * writes the external identifiers back to the local records. IntegrateInvoice first checks the
 * company and the document type. It then makes sure the individual has an external ID, either by
 * finding the existing entity or by inserting it, and storing that ID through
 * Integration.SetIndExternalID. Next it reloads the document from the inherited db context, builds
 * an InvoiceDocument with one line per detail plus an extra line for each penalty, and calls the
 * integrator create method chosen by the type prefix. After checking the external total against
 * the local total, it stores external IDs and, for FA documents with an online payment system,
 * adds MB emission header, detail and justification rows, all persisted by a single db.SaveChanges
 * while msg collects progress text that every thrown exception carries.
 */
using ESPORT.BLL;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace ESPORT.BLLv3.Integration {
    using Enums = ESPORT.Enums;
    public partial class InvoiceProcessor : BaseManager {

        /// <summary>
        /// Returns false only when invoiceIntegrator is null. It returns true when the company is
        /// not 1 (nothing is done) and after a successful save. Every failure path throws. The ref
        /// msg is rebuilt on each call and holds the trail of steps taken. dividas is only read
        /// when building MB justification rows, and currentMBSystem being null disables MB
        /// reference generation.
        /// </summary>
        public bool IntegrateInvoice(spodocumentos_master docMaster, List<Spo_selectDividasIndividuo> dividas, spo_selectIndividuo_Result indCurrent, Guid user, IInvoiceIntegrator invoiceIntegrator, ref string msg, spomeiospagamento_online currentMBSystem = null)
        {
            // Quantity given to every penalty line, so a penalty line's total equals the penalty
            // amount used as its unit price.
            int quantidadeAgravamento = 1;
            bool ret = false;
            // Cleared first so that messages from an earlier call never leak into this one; every
            // later step appends to it.
            msg = String.Empty;
            try {


                // With no integrator nothing is processed and no message is added, so the method
                // falls through and returns false.
                if (invoiceIntegrator != null) {
                    
                    bool construirDocumento = false;
                    // Only documents of company 1 go further. Any other company returns true at
                    // once with an explanatory msg, so callers see it as success and nothing is
                    // saved.
                    if (docMaster.cma_empid == 1)
                    {
                        construirDocumento = true;

                    } else
                    {
                        msg += $"Não existem documentos emitidos pela empresa principal (cma_empid == 1). Integração não processada.";
                        return true;
                    }


                    // Membership is an exact match on cma_codtd, while the branches below test
                    // prefixes. For example, FAC passes here, then matches the FA prefix for MB
                    // handling and falls to CreateInvoice; REC matches RE and goes to
                    // CreateReceipt; ES goes to CreateNC.
                    List<String> lstDocumentos = new List<string>() { "FAC", "NC", "ND", "VD", "ES", "REC" };
                    if(!lstDocumentos.Contains(docMaster.cma_codtd))
                    {
                        // A type outside the list leaves construirDocumento false, so control ends
                        // at the throw in the outer else with this message included.
                        construirDocumento = false;
                        msg += "Existem documentos diferentes de FAC, NC, ND, ES, REC e VD cancelar submissão de documentos" + Environment.NewLine;
                    }

                    if (construirDocumento)
                    {

                        // Verificar individuo para atualizar o IND_EXTERNALID
                        if (String.IsNullOrWhiteSpace(indCurrent.IND_EXTERNALID))
                        {
                            // Reset to false so that document building is blocked unless one of
                            // the branches below both obtains and stores an external ID; every
                            // failure path only appends to msg.
                            construirDocumento = false;

                            // The Integration instance is disposed at the end of this block. It
                            // supplies the local data entity to insert and performs the
                            // IND_EXTERNALID update.
                            using (Integration instance = new Integration())
                            {
                               

                                // The external system is searched by IND_NCONT, the same value
                                // later sent as the document's VatNo.
                                IDataEntity indIntegrado = invoiceIntegrator.GetEntity(indCurrent.IND_NCONT);
                                if (indIntegrado == null)
                                {
                                    msg += "Indivíduo não existe no sistema integrado, avançar com inserção de Indivíduo" + Environment.NewLine;

                                    IDataEntity indToInsert = null;
                                    // A null IND_ID becomes 0 through GetValueOrDefault, and that
                                    // 0 is what is passed to the lookup.
                                    indToInsert = instance.GetDataEntity(indCurrent.IND_ID.GetValueOrDefault(), false);

                                    IOperationResult insertResult = null;
                                    try
                                    {
                                        // An exception from the insert is only recorded in msg;
                                        // insertResult stays null and the else branch below adds
                                        // the failure message.
                                        insertResult = invoiceIntegrator.InsertEntity(indToInsert);
                                    } catch (Exception err)
                                    {
                                        msg += "Ocorreu um erro na inserção de Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                    if(insertResult != null && insertResult.IsSuccess)
                                    {
                                        msg += "Indivíduo inserido com sucesso, atualizar IND_EXTERNALID" + Environment.NewLine;
                                        bool atualizado = false;
                                        try
                                        {
                                            // The Result of a successful insert is cast to string
                                            // and used as the new external ID. A non-string result
                                            // throws InvalidCastException, which is caught and
                                            // reported.
                                            atualizado = instance.SetIndExternalID(indCurrent.IND_ID.GetValueOrDefault(), (string)insertResult.Result);
                                        } catch(Exception err)
                                        {
                                            msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                        }
                                        if (atualizado)
                                        {
                                            msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                            // The in-memory individual is updated too, because
                                            // IdentityExternalID in the document below is read
                                            // from indCurrent.
                                            indCurrent.IND_EXTERNALID = (string)insertResult.Result;
                                            construirDocumento = true;

                                        } else
                                        {
                                            msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;

                                        }

                                    } else
                                    {
                                        msg += "Não foi possível inserir Indivíduo no sistema integrado, cancelar emissão de documentos" + Environment.NewLine;
                                    }

                                } else
                                {
                                    // When the individual already exists externally, no insert is
                                    // made; its ExternalID is copied into the local record
                                    // instead.
                                    msg += "Individuo existe no sistema integrado, atualizar IND_EXTERNALID de " + indIntegrado.FullName + Environment.NewLine;

                                    bool atualizado = false;
                                    try
                                    {
                                        // Same update path as after an insert, but the value comes
                                        // from the found entity rather than from an insert result.
                                        atualizado = instance.SetIndExternalID(indCurrent.IND_ID.GetValueOrDefault(), indIntegrado.ExternalID);
                                    } catch (Exception err)
                                    {
                                        msg += "Ocorreu um erro ao atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;
                                    }
                                    if (atualizado)
                                    {
                                        msg += "IND_EXTERNALID atualizado com sucesso, avançar com submissão de documentos" + Environment.NewLine;
                                        // The local object must also carry the ID, since it feeds
                                        // IdentityExternalID when the document is built.
                                        indCurrent.IND_EXTERNALID = indIntegrado.ExternalID;
                                        construirDocumento = true;

                                    }
                                    else
                                    {
                                        msg += "Não foi possível atualizar o IND_EXTERNALID de Indivíduo, cancelar emissão de documentos" + Environment.NewLine;

                                    }
                                }
                            }
                        }

                        // True here either because the individual already had an external ID or
                        // because the lookup or insert branch stored one.
                        if (construirDocumento)
                        {



                            // serieMB gates both the EntMB assignment and the creation of MB
                            // emission rows; both also require an FA prefix.
                            bool serieMB = false;
                            if (currentMBSystem != null)
                            {
                                serieMB = true;

                            }
                            else
                            {
                                msg += "Não existe spomeiospagamento_online para o sistema. O processo não vai gerar referências MB" + Environment.NewLine;
                            }

                            try
                            {

                                // Reloads the document by its composite key (company, centre,
                                // type, number) from db. This gives a tracked entity with
                                // navigation properties, so the later field changes are saved by
                                // db.SaveChanges.
                                spodocumentos_master docM = db.spodocumentos_master.FirstOrDefault(e => e.cma_empid == docMaster.cma_empid && e.cma_centro == docMaster.cma_centro && e.cma_codtd == docMaster.cma_codtd && e.cma_numero == docMaster.cma_numero);

                                // A null or zero total skips integration entirely. The document is
                                // only marked with the DOCUMENTO_VALOR0 marker in the else branch,
                                // then saved, and the method returns true.
                                if (docM.cma_total.GetValueOrDefault(0) != 0)
                                {
                                    // Centre and company accounting codes are passed as aditional1
                                    // and aditional2; each becomes null when its row is not found.
                                    string codigoCFuncional = db.spocentros.FirstOrDefault(p => p.cen_id == docM.cma_centro)?.cen_codcnt;
                                    string ivaCodErp = db.empresa.FirstOrDefault(p => p.emp_id == docM.cma_empid)?.emp_contacnt;

                                    // The region always comes from company 1, the same company the
                                    // check at the start of the method requires.
                                    var empSeriesFA = db.empresa.FirstOrDefault(e => e.emp_id == 1);

                                    // The payment deadline is 3 days after emission unless the
                                    // spoconf row with spo_id 4400 holds a parsable integer. For
                                    // example, a value of 10 and an emission on the 5th give a
                                    // deadline on the 15th; a non-numeric value keeps 3.
                                    int SDocLimPAg = 3;
                                    var sysConfSerieFA = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);
                                    if (sysConfSerieFA != null)
                                    {
                                        int valSpo;
                                        if (int.TryParse(sysConfSerieFA.spo_valor, out valSpo))
                                        {
                                            SDocLimPAg = valSpo;
                                        }
                                    }

                                    
                                    // Details starts empty and is filled by the loop below. A null
                                    // cma_dataemi yields DateTime's default value plus the offset
                                    // as the deadline.
                                    InvoiceDocument doc = new InvoiceDocument()
                                    {
                                        mas_codtd = docM.cma_codtd,
                                        mas_dataemi = docM.cma_dataemi,
                                        mas_datalimpag = docM.cma_dataemi.GetValueOrDefault().AddDays(SDocLimPAg),
                                        mas_regiao = empSeriesFA.emp_region, 
                                        mas_total = docM.cma_total.GetValueOrDefault(0),
                                        tdo_cntcentro = docM.spotdocumentos.tdo_cntcentro,
                                        operador = docM.cma_opinsert.ToString(),
                                        mas_meiopagamento = docM.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                                        aditional1 = codigoCFuncional,
                                        aditional2 = ivaCodErp,
                                        IdentityExternalID = indCurrent.IND_EXTERNALID,
                                        documento = Documentos.GetDocID(docM.cma_centro, docM.cma_empid, docM.cma_codtd, docM.cma_numero, "-"),
                                        VatNo = indCurrent.IND_NCONT,
                                        Details = new List<IDocumentLine>()

                                    };

                                    // docToIntegrate is the same object as doc, not a copy, so
                                    // fields set through it are sent in the create call that
                                    // receives doc.
                                    InvoiceDocument docToIntegrate = doc;
                                    // Faturação eletronica
                                    if (serieMB && docM.cma_codtd.StartsWith("FA"))
                                    {

                                        // The MB entity is only sent for FA documents and only
                                        // when an online payment system was given.
                                        docToIntegrate.EntMB = currentMBSystem.mpo_pspid_tpa;
                                    }

                                    /* NC - Nota de Crédito, ND - Nota Débito */
                                    if (docM.cma_codtd.StartsWith("NC") || docM.cma_codtd.StartsWith("ND"))
                                    {
                                        /*FA ref da nota de credito preencher bd:  */
                                        docToIntegrate.mas_referenciaexterno = docM.spodocumentos_detalhe.FirstOrDefault()?.spodocumentos_detalhe2?.spodocumentos_master?.cma_idexterno;
                                        // Credit and debit notes must point to the external ID of
                                        // the original invoice, reached through the first detail
                                        // line's spodocumentos_detalhe2 link. If that ID is
                                        // missing, an exception is thrown that carries msg plus
                                        // the document key.
                                        if (string.IsNullOrWhiteSpace(docToIntegrate.mas_referenciaexterno))
                                        {
                                            msg += $@"O id externo da Fatura referenciada inválido. Document. cma_empid {docM.cma_empid} cma_centro {docM.cma_centro} cma_codtd {docM.cma_codtd} cma_numero {docM.cma_numero}";
                                            // This throw is caught by the catch after SaveChanges
                                            // and then wrapped again by the outermost catch, each
                                            // time with msg text prepended.
                                            throw new Exception(msg);
                                        }
                                       
                                    }
                                    // Receipts take the referenced invoice from the document
                                    // linked to the first detail line's inscription, rather than
                                    // through spodocumentos_detalhe2.
                                    if (docM.cma_codtd.StartsWith("RE"))
                                    {
                                        docToIntegrate.mas_referenciaexterno = docM.spodocumentos_detalhe.FirstOrDefault()?.spoinscricoes?.spodocumentos_master?.cma_idexterno;
                                        if (string.IsNullOrWhiteSpace(docToIntegrate.mas_referenciaexterno))
                                        {
                                            msg += $@"O id externo da Fatura referenciada é inválido. Documento cma_empid {docM.cma_empid} cma_centro {docM.cma_centro} cma_codtd {docM.cma_codtd} cma_numero {docM.cma_numero}";
                                            throw new Exception(msg);
                                        }
                                    }



                                    // Numeric codes are normalised through an int round trip, so
                                    // 007 is sent as 7. Non-numeric codes are passed unchanged.
                                    if (Int32.TryParse(docM.spotdocumentos.tdo_cntcodigo, out int codigoErp))
                                    {
                                        docToIntegrate.tdo_cntcodigo = codigoErp.ToString();
                                    }
                                    else
                                    {
                                        docToIntegrate.tdo_cntcodigo = docM.spotdocumentos.tdo_cntcodigo;
                                    }
                                    int nOrd = docM.spodocumentos_detalhe.Max(p => p.cde_nordem) + 1; // a ordem para a multa começa nos corresponde ao numero de linhas + 1
                                    foreach (spodocumentos_detalhe item in docM.spodocumentos_detalhe)
                                    {
                                        // The discount code is sent as an int when present and 1
                                        // otherwise, and a non-numeric des_cntacd makes
                                        // Convert.ToInt32 throw. det_destotal adds both discount
                                        // amounts with nulls counted as 0, and det_total is left
                                        // null.
                                        InvoiceDocumentLine docLine = new InvoiceDocumentLine()
                                        {
                                            det_nordem = item.cde_nordem,
                                            det_prodid = 0,
                                            det_descricao = item.cde_descricao,
                                            det_quant = item.cde_quant,
                                            valunit = item.cde_punit,
                                            det_iddesc = item.spodescontos != null && !string.IsNullOrWhiteSpace(item.spodescontos.des_cntacd) ? Convert.ToInt32(item.spodescontos.des_cntacd) : 1,
                                            det_perciva = item.cde_perciva,
                                            det_taxadesc = item.cde_desperc ?? 0,
                                            det_total = null,
                                            det_destotal = (item.cde_valordesconto ?? 0) + (item.cde_valordescquant ?? 0),
                                            det_somaval = 1, 
                                            det_ivaexterno = item.spoiva?.iva_cntnacd,
                                            isReceipt = docM.cma_codtd.StartsWith("RE"),
                                            ser_cntcodigo = item.spoinscricoes.spotaxas?.tax_cntcodigo
                                        };

                                        // The fallback uses the project code from the tax's centre
                                        // and project link.
                                        if (String.IsNullOrWhiteSpace(docLine.ser_cntcodigo))
                                        {
                                            // Vai sempre ao proj da tax, não deveria existir este cenario
                                            docLine.ser_cntcodigo = item.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo;
                                        }
                                       
                                        // Each original line is added before its own penalty line,
                                        // so Details interleaves a line with its penalty, then the
                                        // next line.
                                        doc.Details.Add(docLine);
                                        // Each line with a non-zero penalty gets an extra line of
                                        // quantity quantidadeAgravamento (1) whose unit price is the penalty
                                        // amount.
                                        if (item.cde_valormulta.GetValueOrDefault() != 0)
                                        {
                                            // Processar as multas a parte
                                            InvoiceDocumentLine docLineMulta = new InvoiceDocumentLine()
                                            {
                                                det_nordem = nOrd,
                                                det_prodid = 0,
                                                det_descricao = item.cde_descricao + " (Agravamento)",
                                                det_quant = quantidadeAgravamento,
                                                valunit = item.cde_valormulta,
                                                det_iddesc = item.spodescontos != null && !string.IsNullOrWhiteSpace(item.spodescontos.des_cntacd) ? Convert.ToInt32(item.spodescontos.des_cntacd) : 1,
                                                det_perciva = item.cde_perciva,
                                                det_taxadesc = null,
                                                det_total = null,
                                                det_destotal = null,
                                                det_somaval = 1,
                                                det_ivaexterno = item.spoiva?.iva_cntnacd,
                                                isReceipt = docM.cma_codtd.StartsWith("RE"),
                                                ser_cntcodigo = item.spoinscricoes.spotaxas?.tax_cntcodmulta
                                            };

                                            // Fallback order for the penalty code: the tax's
                                            // penalty code, then its normal code, then the project
                                            // code.
                                            if (String.IsNullOrWhiteSpace(docLineMulta.ser_cntcodigo))
                                            {
                                                docLineMulta.ser_cntcodigo = item.spoinscricoes.spotaxas?.tax_cntcodigo;

                                                if (String.IsNullOrWhiteSpace(docLineMulta.ser_cntcodigo))
                                                {
                                                    docLineMulta.ser_cntcodigo = item.spoinscricoes.spotaxas?.spocenproj.spoprojectos.pro_cntcodigo;

                                                }
                                            }
                                            doc.Details.Add(docLineMulta);

                                            // Advanced only when a penalty line is added, so
                                            // penalty order numbers stay consecutive whichever
                                            // lines have penalties.
                                            nOrd++;
                                        }
                                    }


                                    // Stays null if the create call throws, because the assignment
                                    // never completes.
                                    IDocument result = null;
                                    try
                                    {


                                        // NC and ES both use CreateNC. A positive external total
                                        // is negated so credit documents are held as negative
                                        // amounts; the total check below compares absolute values,
                                        // so the sign does not affect it.
                                        if (docM.cma_codtd.StartsWith("NC") || docM.cma_codtd.StartsWith("ES"))
                                        {
                                            result = invoiceIntegrator.CreateNC(doc);

                                            if (result != null && result.mas_totalexterno != null && result.mas_totalexterno > 0)
                                            {
                                                result.mas_totalexterno = result.mas_totalexterno * (-1);

                                            }
                                        }
                                        else if (docM.cma_codtd.StartsWith("ND"))
                                        {
                                            // Debit notes use their own create call and keep the
                                            // external total's sign as returned.
                                            result = invoiceIntegrator.CreateND(doc);
                                        }
                                        else if (docM.cma_codtd.StartsWith("VD"))
                                        {
                                            // VD documents are created through CreateIR, and
                                            // failures on this path use a different error text in
                                            // the catch.
                                            result = invoiceIntegrator.CreateIR(doc);
                                        }
                                        else if (docM.cma_codtd.StartsWith("RE"))
                                        { 
                                            // Receipts are sent with isReceipt true on every line,
                                            // set from the same RE prefix.
                                            result = invoiceIntegrator.CreateReceipt(doc);
                                        }
                                        else
                                        {
                                            // Any other allowed type reaching this point, such as
                                            // FAC, is created as an ordinary invoice.
                                            result = invoiceIntegrator.CreateInvoice(doc);
                                        }

                                    } catch(Exception err)
                                    {
                                        // A failed VD cancels the created document, if any, before
                                        // throwing. Every type rethrows with the original
                                        // exception as inner.
                                        if (docM.cma_codtd.StartsWith("VD"))
                                        {
                                            if (result != null)
                                                invoiceIntegrator.CancelInvoice( result);
                                            throw new Exception(msg +"Erro na criação da guia de pagamento", err);
                                        } else
                                        {
                                            throw new Exception(msg + "Ocorreu um erro na integração de documento", err);
                                        }

                                    }
                                    // A null result means nothing was created externally, so the
                                    // method throws without any cancel call.
                                    if (result != null)
                                    {
                                        // The absolute local total must equal the absolute external
                                        // total exactly. On any difference, the external document is
                                        // cancelled so no unmatched document remains there.
                                        if (Math.Abs(docM.cma_total.GetValueOrDefault(0)) != Math.Abs(result.mas_totalexterno.GetValueOrDefault(0)))
                                        {
                                            invoiceIntegrator.CancelInvoice(result);
                                            // For example, local 50.00 against external 49.99
                                            // cancels and throws, while local 20.00 against
                                            // external -20.00 passes.
                                            throw new Exception(msg + "Documento integrado com valor diferente");

                                        }
                                    } else
                                    {
                                        throw new Exception(msg + "O documento não foi submetido no sistema integrado (nulo)");
                                    }

                                    /*Guardar a referencia externa  */
                                    docM.cma_situacao = (short)DocumentSituation.Normal;
                                    // The situation timestamp uses local time, and is set only
                                    // after the external document matches.
                                    docM.cma_situacaodata = DateTime.Now;
                                    // The external ID and document number are set on the tracked
                                    // entity and are only persisted by the SaveChanges below.
                                    docM.cma_idexterno = result.mas_idexterno.ToString();
                                    // The series is padded to three digits, so series 7 with
                                    // number 120 becomes 007/120.
                                    docM.cma_docexterno = result.mas_seriedocext.ToString("D3") + "/" + result.mas_numerodocext.ToString();

                                    foreach (var item in docM.spodocumentos_detalhe)
                                    {
                                        // Each local line gets the external ID of the returned
                                        // line with the same order number, or null when none
                                        // matches. Penalty lines use order numbers above every
                                        // original line, so their external IDs are never mapped to
                                        // a local line.
                                        item.cde_idexterno = result != null ? result.Details.FirstOrDefault(e => e.det_nordem == item.cde_nordem)?.det_idexterno : null;
                                    }

                                    // MB emission rows are written only for FA documents when an
                                    // online payment system was passed in.
                                    if(serieMB && docM.cma_codtd.StartsWith("FA"))
                                    {
                                        // An active MAPE emission is reused when its date's month
                                        // and year equal the current month and year.
                                        var nEmissao = db.spoPagServEmissoes.FirstOrDefault(c => c.pse_status == true && c.pse_tipoficheiro == "MAPE" && c.pse_data.Month == DateTime.Today.Month && c.pse_data.Year == DateTime.Today.Year);
                                        // When no active MAPE emission exists for this month, a
                                        // new one is created with the next emission number.
                                        if(nEmissao == null)
                                        {
                                            int? maxEmissao = null;
                                            try
                                            {
                                                // An empty table or any query failure is swallowed,
                                                // leaving maxEmissao null, so the first emission
                                                // number becomes 1.
                                                maxEmissao = (from dbc in db.spoPagServEmissoes select dbc.pse_nemissao).Max();
                                            }
                                            catch { }
                                            nEmissao = new spoPagServEmissoes();
                                            nEmissao.pse_tipoficheiro = "MAPE";
                                            nEmissao.pse_data = DateTime.Today;
                                            nEmissao.pse_opinsert = user;
                                            nEmissao.pse_dtinsert = DateTime.Now;
                                            // Year and month are written as yyyyMM: four-digit
                                            // year followed by two-digit month.
                                            nEmissao.pse_anomes = DateTime.Today.ToString("yyyyMM");
                                            nEmissao.pse_concluida = false;
                                            // This is one millisecond before the day after
                                            // LastDayOfMonth's result, which is the last instant
                                            // of that day when the result is a midnight.
                                            nEmissao.pse_datadividas = LastDayOfMonth(0, DateTime.Today).AddDays(1).AddMilliseconds(-1);
                                            nEmissao.pse_envioumail = false;
                                            nEmissao.pse_formavalidacao = Enums.PagServFormaValidacao.A.ToString();
                                            // The new number is one above the largest existing
                                            // emission number across all emissions, not only MAPE
                                            // ones.
                                            nEmissao.pse_nemissao = ((maxEmissao ?? 0) + 1);
                                            nEmissao.pse_nenvios = 0;
                                            nEmissao.pse_nregistos = 0;
                                            nEmissao.pse_nregistoserro = 0;
                                            nEmissao.pse_nregistosUL = 0;
                                            // The MB entity is taken from the integrator's result
                                            // rather than from currentMBSystem.
                                            nEmissao.pse_sibsA033 = result.EntMB;
                                            nEmissao.pse_status = true;
                                            // The validity start is the external document's
                                            // emission date, and it is set only when the emission
                                            // is created.
                                            nEmissao.pse_validadeinicio = result.mas_dataemi;
                                            nEmissao.pse_valor = 0;
                                            db.spoPagServEmissoes.Add(nEmissao);
                                        }

                                        // These counters run for both new and reused emissions.
                                        // For example, an emission with 2 records totalling 30
                                        // that receives a 20 invoice ends with 3 records totalling
                                        // 50.
                                        nEmissao.pse_nregistos++;
                                        nEmissao.pse_valor += result.mas_totalexterno.GetValueOrDefault();
                                        // Each new document moves the validity end to its own
                                        // payment deadline, so the latest integrated document sets
                                        // it.
                                        nEmissao.pse_validadetermino = result.mas_datalimpag;
                                        nEmissao.pse_opmodified = user;
                                        nEmissao.pse_dtmodified = DateTime.Now;

                                        int? maxLine = null;
                                        try
                                        {
                                            maxLine = nEmissao.spoPagServEmissoesDetalhes.Max(c => c.psd_nlinha);
                                        }
                                        catch { }

                                        var nEmissaoD = new spoPagServEmissoesDetalhes();
                                        nEmissaoD.psd_codmoeda = 978; // Euros
                                        nEmissaoD.psd_concluido = 0;
                                        nEmissaoD.psd_dataprocessamento = DateTime.Now;
                                        // The detail's limit date is the external document's
                                        // payment deadline.
                                        nEmissaoD.psd_datalimite = result.mas_datalimpag;
                                        nEmissaoD.psd_entid = null;
                                        nEmissaoD.psd_id = Guid.NewGuid();
                                        nEmissaoD.psd_indid = indCurrent.IND_ID;
                                        // currentMBSystem is non-null here, because serieMB is
                                        // only true when it was provided.
                                        nEmissaoD.psd_mpoid = currentMBSystem.mpo_id;
                                        // The detail shares the emission number of its header,
                                        // whether that header is new or reused.
                                        nEmissaoD.psd_nemissao = nEmissao.pse_nemissao;
                                        // The line number is one above the highest line already in
                                        // this emission.
                                        nEmissaoD.psd_nlinha = (maxLine ?? 0)+1;
                                        nEmissaoD.psd_status = true;
                                        nEmissaoD.psd_UL = false;
                                        // Both the minimum and the maximum are set to the same
                                        // external total.
                                        nEmissaoD.psd_valormax = result.mas_totalexterno.GetValueOrDefault();
                                        nEmissaoD.psd_valormin = result.mas_totalexterno.GetValueOrDefault();
                                        // A missing MB reference aborts before SaveChanges, so the
                                        // emission rows added above are not persisted. The
                                        // external invoice is cancelled.
                                        if (String.IsNullOrWhiteSpace(result.RefMB) || !Int32.TryParse(result.RefMB, out _))
                                        {
                                            invoiceIntegrator.CancelInvoice(result);
                                            throw new Exception(msg + "A emissão de referência MB foi ativada mas não foi possível obter a referência MB para fatura integrada");

                                        }
                                        // The reference was checked above to be numeric and fit
                                        // in an int.
                                        nEmissaoD.psd_referencia = Convert.ToInt32(result.RefMB);
                                        // The transaction ID is the hash code of mas_idexterno,
                                        // not the external ID value itself.
                                        nEmissaoD.psd_idtransacao = result.mas_idexterno.GetHashCode();
                                        
                                        db.spoPagServEmissoesDetalhes.Add(nEmissaoD);

                                        // One justification row is added per local detail line,
                                        // each linked to the MB detail through psd_id and to the
                                        // emission number.
                                        foreach (var item in docM.spodocumentos_detalhe)
                                        {
                                            // A debt matches when its inscription ID equals the
                                            // line's. A null ins_id never matches, and a null
                                            // dividas leaves op null.
                                            var op = dividas?.FirstOrDefault(e => (e.Data.ins_id == null ? false : e.Data.ins_id == (item.spoinscricoes.ins_id)));

                                            var nEmissaoJ = new spoPagServEmissoesJustificacoes();
                                            // The debt's value is preferred; otherwise the start
                                            // date of the line's first justification is used.
                                            nEmissaoJ.psj_acobrarem = op?.Data.ACOBRAREM ?? item.spodocumentos_justificacao.FirstOrDefault()?.jus_dtinicio;

                                            nEmissaoJ.psj_anomes = item.spodocumentos_justificacao.FirstOrDefault()?.jus_anomes;
                                            nEmissaoJ.psj_codti = item.spoinscricoes.ins_ivacod;

                                            nEmissaoJ.psj_descricaoposterior = op?.Data.DESCRICAOPOSTERIORES;
                                            nEmissaoJ.psj_dtinicioperiodo = item.spodocumentos_justificacao.FirstOrDefault()?.jus_dtinicio;
                                            nEmissaoJ.psj_dtterminoperiodo = item.spodocumentos_justificacao.FirstOrDefault()?.jus_dttermino;
                                            nEmissaoJ.psj_E13 = item.cde_E13;
                                            nEmissaoJ.psj_id = Guid.NewGuid();
                                            nEmissaoJ.psj_insdoccentro = item.spoinscricoes.ins_doccentro;
                                            nEmissaoJ.psj_insdoccodtd = item.spoinscricoes.ins_doccodtd;
                                            nEmissaoJ.psj_insdocnumero = item.spoinscricoes.ins_docnumero;
                                            nEmissaoJ.psj_insempid = item.spoinscricoes.ins_docempid;
                                            nEmissaoJ.psj_insid = item.spoinscricoes.ins_id;
                                            nEmissaoJ.psj_nemissao = nEmissao.pse_nemissao;
                                            nEmissaoJ.psj_perciva = item.spoinscricoes.ins_ivaperc;
                                            nEmissaoJ.psj_psdid = nEmissaoD.psd_id;
                                            nEmissaoJ.psj_ptindid = item.spoinscricoes.ins_ptindid;
                                            // A null inscription price is stored as 0.
                                            nEmissaoJ.psj_punit = item.spoinscricoes.ins_preco ?? 0;
                                            nEmissaoJ.psj_quant = item.cde_quant;
                                            nEmissaoJ.psj_rverde = null;
                                            nEmissaoJ.psj_valordesconto = item.cde_valordesconto;
                                            // When no debt matches, the debt value is recomputed
                                            // as quantity times unit price plus the discount
                                            // value; a null discount counts as zero.
                                            nEmissaoJ.psj_valordivida = op?.Data.VALOREMDIVIDA ?? item.cde_quant * item.cde_punit + (item.cde_valordesconto ?? 0);
                                            // Example: quantity 2, unit price 10.00 and discount
                                            // 3.00 give 23.00; with a null discount the result is
                                            // 20.00.
                                            nEmissaoJ.psj_valormulta = item.cde_valormulta;
                                            db.spoPagServEmissoesJustificacoes.Add(nEmissaoJ);
                                        }
                                    }
                                }
                                else
                                {
                                    // The zero-total marker is saved in place of a real external
                                    // ID, and no integrator call is made.
                                    docM.cma_idexterno = "DOCUMENTO_VALOR0";
                                }
                                // This single save persists the document fields, the line external
                                // IDs and any MB emission, detail and justification rows together.
                                db.SaveChanges();
                                ret = true;
                            }
                            catch (Exception err)
                            {
                                // msg is replaced by the exception's message plus its inner
                                // message. Most thrown messages already begin with the earlier msg
                                // text, and the outer catch prefixes msg once more.
                                msg = err.Message + Environment.NewLine + err.InnerException?.Message;
                                throw new Exception(msg, err);
                            }
                        } else
                        {
                            // Reached when no external ID could be found or stored for the
                            // individual; msg holds the reasons.
                            throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores");

                        }

                    } else
                    {
                        // Reached when the document type is not in the allowed list.
                        throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores");

                    }
                }
            }
            catch (Exception err)
            {
                // Every exception, including those thrown above, is replaced by this generic
                // message prefixed with msg. The original exception is kept as inner.
                throw new Exception(msg + "Não existem condições para proceder com integração de documentos, ver mensagens alteriores", err);

            }
            // Reaching this line means either a successful save, which gives true, or a null
            // integrator, which gives false.
            return ret;

        }

    }
}
