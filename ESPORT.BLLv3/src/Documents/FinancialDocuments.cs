/*
 * Splits a set of debt lines into one or more financial documents, prepares each one, and later
 * saves them or loads one by key. Each Prepare overload clones its input and filters the clone:
 * per third party (which is issued under that party's company), as a company pair ("VD" for
 * unassigned lines, "REC" for company lines), or as one document for the rest. The issuing
 * settings, the shared PaymentData list and the Result property are shared state. Result always
 * reflects the last document touched, and any step that reports an error stops further work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Threading.Tasks;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Utils.Utilities;
using static ESPORT.BLLv3.ClientDebts.ClientDebts;
using ESPORT.DataModel;
using ESPORT.Interfaces.FinancialDocument;

namespace ESPORT.BLLv3.Documents
{
    /// <summary>
    /// Holds the documents built by Prepare or loaded by GetFromDatabase/GetPDF, in the order they
    /// were added.
    /// </summary>
    public class FinancialDocuments
    {
        /// <summary>
        /// Null when built with the parameterless constructor, so the GetValueOrDefault calls below
        /// then pass 0.
        /// </summary>
        private Int32? CompanyId { get; set; }
        private String DelegationId { get; set; }
        private String DocumentId { get; set; }
        private String IssueObservations { get; set; }
        private Guid? UserId { get; set; }
        private Boolean ParallelTables { get; set; }

        /// <summary>
        /// Callers read this list, but only the Prepare and Get methods of this class add to it.
        /// </summary>
        public List<FinancialDocument> LstFinantialDocuments { get; private set; }
        /// <summary>
        /// The same list reference is handed to every document this instance prepares, so all of
        /// them share one set of payments.
        /// </summary>
        public List<IFinancialDocumentPayment> PaymentData { get; set; }

        public FinancialDocuments()
        {
            LstFinantialDocuments = new List<FinancialDocument>();
            Result = new FinancialDocumentResult();
        }
        /// <summary>
        /// Stores the issuing settings that every Prepare overload copies into each document it
        /// creates. The one exception is the third-party case, which swaps in the third party's
        /// company.
        /// </summary>
        public FinancialDocuments(Int32 companyId, String delegationId, String documentId, Guid? userId, Boolean parallelTables = false, String observations = null)
        {
            CompanyId = companyId;
            DelegationId = delegationId;
            DocumentId = documentId;
            UserId = userId;
            ParallelTables = parallelTables;
            IssueObservations = observations;
            PaymentData = new List<IFinancialDocumentPayment>();
            LstFinantialDocuments = new List<FinancialDocument>();
            Result = new FinancialDocumentResult();
        }

        /// <summary>
        /// The three blocks are not exclusive. Example: lines A(ptindid=5), B(docempid=3) and
        /// C(neither) give a document for A under user 5's company, then "VD" with C and "REC" with
        /// B. The method then returns, skipping the last block.
        /// </summary>
        public void Prepare(DebtsMaster debts, List<spoiva> lstTaxes = null)
        {
            // Every distinct third party gets its own document, built from a clone that keeps only
            // that party's lines.
            if (debts.Details.Any(p => p.ins_ptindid.HasValue))//documento associa-se ao contribuinte
            {
                foreach (var thirdParty in debts.Details.Where(p => p.ins_ptindid.HasValue).Select(p => p.ins_ptindid).Distinct())
                {
                    // The deep clone keeps the RemoveAll from changing the caller's debts, which
                    // the later blocks still inspect.
                    DebtsMaster lclDebts = ObjectUtilities.DeepClone(debts) as DebtsMaster;//obter um clone

                    lclDebts.Details.RemoveAll(p => p.ins_ptindid != thirdParty); //remover todas as linhas que são de outro contribuinte

                    Int32? companyId = null;
                    using (ESDataModel _entities = EFLoader.LoadInstance())
                    {
                        // The company comes from the third party's user record. If there is none,
                        // that party's lines are silently skipped and no document is added.
                        companyId = _entities.spoindusers.FirstOrDefault(p => p.inu_indid == thirdParty)?.inu_empid;
                    }
                    if (companyId.HasValue)
                    {
                        FinancialDocument document = new FinancialDocument(companyId.Value, DelegationId, DocumentId, UserId, ParallelTables, IssueObservations);
                        document.PaymentData = PaymentData;
                        document.Prepare(lclDebts, lstTaxes);
                        Result = document.Result;
                        // An error leaves the failing document out of the list, and the remaining
                        // parties and blocks are not processed.
                        if (Result.Error)
                            return;

                        LstFinantialDocuments.Add(document);
                    }
                }
            }
            // The company split applies only when non-third-party lines are mixed: some with
            // ins_docempid and some without. If every such line has ins_docempid, control falls
            // through to the last block.
            if (debts.Details.Any(p => p.ins_docempid.HasValue && !p.ins_ptindid.HasValue))//documento associa-se a empresa (EMP)
            {
                if (debts.Details.Any(p => !p.ins_docempid.HasValue && !p.ins_ptindid.HasValue))
                {
                    for (int i = 0; i < 2; i++)//faça duas vezes com 0 e 1
                    {
                        DebtsMaster lclDebts = ObjectUtilities.DeepClone(debts) as DebtsMaster;//obter um clone

                        // With i=0 this removes company and third-party lines, keeping unassigned
                        // lines. With i=1 it removes unassigned and third-party lines, keeping the
                        // company lines.
                        lclDebts.Details.RemoveAll(p => (i == 0 ? p.ins_docempid.HasValue : !p.ins_docempid.HasValue)
                                                         || p.ins_ptindid.HasValue);

                        // i=0 uses DocumentId if it starts with "VD", otherwise "VD". i=1 uses
                        // DocumentId if it starts with "RE", otherwise "REC". For example,
                        // DocumentId "VD1" gives "VD1" and "REC".
                        FinancialDocument document = new FinancialDocument(CompanyId.GetValueOrDefault(), DelegationId, i == 0 ? (DocumentId.StartsWith("VD") ? DocumentId : "VD") : (DocumentId.StartsWith("RE") ? DocumentId : "REC"), UserId, ParallelTables, IssueObservations);
                        document.PaymentData = PaymentData;
                        document.Prepare(lclDebts, lstTaxes);
                        Result = document.Result;
                        if (Result.Error)
                            return;

                        LstFinantialDocuments.Add(document);
                    }
                    // Returning here keeps the last block from issuing a third document for the
                    // same non-third-party lines.
                    return;
                }
            }
            // This block runs only if some line without a third party has a positive DebtValue.
            // Lines with zero or negative values alone produce no document, and Result keeps its
            // previous value.
            if (debts.Details.Any(p => !p.ins_ptindid.HasValue && p.DebtValue > 0))//documento sem contribuinte associado-se
            {
                DebtsMaster lclDebts = ObjectUtilities.DeepClone(debts) as DebtsMaster;//obter um clone

                lclDebts.Details.RemoveAll(p => p.ins_ptindid.HasValue); //remover todas as linhas que há contribuinte preenchido

                FinancialDocument document = new FinancialDocument(CompanyId.GetValueOrDefault(), DelegationId, DocumentId, UserId, ParallelTables, IssueObservations);
                document.PaymentData = PaymentData;
                document.Prepare(lclDebts, lstTaxes);

                // Unlike the blocks above, this document is added before its Result is checked, so
                // it stays in the list even when it failed.
                LstFinantialDocuments.Add(document);

                Result = document.Result;
            }
        }

        /// <summary>
        /// Builds exactly one document from existing detail rows, passing the first row's master
        /// keys (company, centre, type code, number) to the document. First() throws on an empty
        /// list.
        /// </summary>
        public void Prepare(List<spodocumentos_detalhe> details, List<spoiva> lstTaxes = null)
        {
            spodocumentos_master master = details.First().spodocumentos_master;

            FinancialDocument document = new FinancialDocument(CompanyId.GetValueOrDefault(), DelegationId, DocumentId, UserId, ParallelTables, IssueObservations, master.cma_empid, master.cma_centro, master.cma_codtd, master.cma_numero);
            document.PaymentData = PaymentData;
            document.Prepare(details, lstTaxes);

            LstFinantialDocuments.Add(document);
            Result = document.Result;
        }

        /// <summary>
        /// Same three-way split as the DebtsMaster overload, applied to justification lines
        /// (psj_ptindid, psj_insempid, psj_valordivida) of a service-payment issue.
        /// </summary>
        public void Prepare(spoPagServEmissoesDetalhes debts, List<spoiva> lstTaxes)
        {
            if (debts.spoPagServEmissoesJustificacoes.Any(p => p.psj_ptindid.HasValue))//documento associa-se ao contribuinte
            {
                foreach (var thirdParty in debts.spoPagServEmissoesJustificacoes.Where(p => p.psj_ptindid.HasValue).Select(p => p.psj_ptindid).Distinct())
                {
                    spoPagServEmissoesDetalhes lclDebts = ObjectUtilities.DeepClone(debts) as spoPagServEmissoesDetalhes;//obter um clone

                    // ToList snapshots the matches first, because removing from the collection
                    // while enumerating it directly would throw.
                    foreach (var line in lclDebts.spoPagServEmissoesJustificacoes.Where(p => p.psj_ptindid != thirdParty).ToList()) lclDebts.spoPagServEmissoesJustificacoes.Remove(line); //remover todas as linhas que são de outro contribuinte

                    Int32? companyId = null;
                    using (ESDataModel _entities = EFLoader.LoadInstance())
                    {
                        companyId = _entities.spoindusers.FirstOrDefault(p => p.inu_indid == thirdParty)?.inu_empid;
                    }
                    if (companyId.HasValue)
                    {
                        FinancialDocument document = new FinancialDocument(companyId.Value, DelegationId, DocumentId, UserId, ParallelTables, IssueObservations);
                        document.PaymentData = PaymentData;
                        document.Prepare(lclDebts, lstTaxes);
                        Result = document.Result;
                        if (Result.Error)
                            return;

                        LstFinantialDocuments.Add(document);
                    }
                }
            }
            if (debts.spoPagServEmissoesJustificacoes.Any(p => p.psj_insempid.HasValue && !p.psj_ptindid.HasValue))//documento associa-se a empresa (EMP)
            {
                if (debts.spoPagServEmissoesJustificacoes.Any(p => !p.psj_insempid.HasValue && !p.psj_ptindid.HasValue))
                {
                    for (int i = 0; i < 2; i++)//faça duas vezes com 0 e 1
                    {
                        spoPagServEmissoesDetalhes lclDebts = ObjectUtilities.DeepClone(debts) as spoPagServEmissoesDetalhes;//obter um clone

                        // Same filter as the list version: i=0 keeps lines with neither
                        // psj_insempid nor psj_ptindid, and i=1 keeps lines with psj_insempid and
                        // no psj_ptindid.
                        foreach (var line in lclDebts.spoPagServEmissoesJustificacoes.Where(p => (i == 0 ? p.psj_insempid.HasValue : !p.psj_insempid.HasValue)
                                                         || p.psj_ptindid.HasValue).ToList()) lclDebts.spoPagServEmissoesJustificacoes.Remove(line);

                        FinancialDocument document = new FinancialDocument(CompanyId.GetValueOrDefault(), DelegationId, i == 0 ? (DocumentId.StartsWith("VD") ? DocumentId : "VD") : (DocumentId.StartsWith("RE") ? DocumentId : "REC"), UserId, ParallelTables, IssueObservations);
                        document.PaymentData = PaymentData;
                        document.Prepare(lclDebts, lstTaxes);
                        Result = document.Result;
                        if (Result.Error)
                            return;

                        LstFinantialDocuments.Add(document);
                    }
                    return;
                }
            }
            // As in the other overload, the fallback document needs at least one non-third-party
            // line with a positive debt value.
            if (debts.spoPagServEmissoesJustificacoes.Any(p => !p.psj_ptindid.HasValue && p.psj_valordivida > 0))//documento sem contribuinte associado-se
            {
                spoPagServEmissoesDetalhes lclDebts = ObjectUtilities.DeepClone(debts) as spoPagServEmissoesDetalhes;//obter um clone

                foreach (var line in lclDebts.spoPagServEmissoesJustificacoes.Where(p => p.psj_ptindid.HasValue).ToList()) lclDebts.spoPagServEmissoesJustificacoes.Remove(line); //remover todas as linhas que há contribuinte preenchido

                FinancialDocument document = new FinancialDocument(CompanyId.GetValueOrDefault(), DelegationId, DocumentId, UserId, ParallelTables, IssueObservations);
                document.PaymentData = PaymentData;
                document.Prepare(lclDebts, lstTaxes);

                LstFinantialDocuments.Add(document);

                Result = document.Result;
            }
        }

        /// <summary>
        /// Saves the documents in list order with the same connection, transaction and integrators.
        /// Saving stops at the first error, so documents before it have already run their save, and
        /// Result describes the failing one.
        /// </summary>
        public void SaveToDatabase(ESDataModel db = null, DbContextTransaction transaction = null, bool print = true, List<spoiva> lstTaxes = null, IInvoiceIntegrator invoiceIntegrator = null, IDataIntegrator dataIntegrator = null)
        {
            foreach (var objDocument in LstFinantialDocuments)
            {
                objDocument.SaveToDatabase(db, transaction, print, lstTaxes, invoiceIntegrator, dataIntegrator);
                Result = objDocument.Result;
                if (Result.Error)
                    return;
            }
        }

        /// <summary>
        /// Adds the loaded document to the list even when loading fails. Repeated calls accumulate
        /// documents.
        /// </summary>
        public void GetFromDatabase(Int32 companyId, String delegationId, String documentId, Int32 documentNumber)
        {
            var objDocument = new FinancialDocument();
            objDocument.GetFromDatabase(companyId, delegationId, documentId, documentNumber);
            LstFinantialDocuments.Add(objDocument);
            Result = objDocument.Result;
        }

        /// <summary>
        /// Delegates to the document's GetPDF with a null final argument. The document is added
        /// regardless of its Result.
        /// </summary>
        public void GetPDF(Int32 companyId, String delegationId, String documentId, Int32 documentNumber, List<spoiva> lstTaxes = null)
        {
            var objDocument = new FinancialDocument();
            objDocument.GetPDF(companyId, delegationId, documentId, documentNumber, lstTaxes, null);
            LstFinantialDocuments.Add(objDocument);
            Result = objDocument.Result;
        }

        /// <summary>
        /// The PDF work runs synchronously. Only the short delay is awaited, so callers still block
        /// for the generation itself.
        /// </summary>
        public async Task<Boolean> GetPDFAsync(Int32 companyId, String delegationId, String documentId, Int32 documentNumber, List<spoiva> lstTaxes = null)
        {
            var objDocument = new FinancialDocument();
            objDocument.GetPDF(companyId, delegationId, documentId, documentNumber, lstTaxes, null);
            if (objDocument != null)
                LstFinantialDocuments.Add(objDocument);
            Result = objDocument?.Result;

            await Task.Delay(10);
            // True if the list holds any document, including ones added by earlier calls, not just
            // the one loaded here.
            return LstFinantialDocuments.Any();
        }
        /// <summary>
        /// Set from whichever document was processed last; after the constructors it is an empty
        /// result object.
        /// </summary>
        public FinancialDocumentResult Result { get; private set; }
    }
}
