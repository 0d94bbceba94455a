/*
 * Builds and saves financial documents from client debt data. GetMaster fills the client fields
 * from one of three client source types. GetDetails turns each debt that has a selected
 * justification into a document line, and GetJustifications adds that line's justification
 * entries. InsertDocumentIntoDatabase writes the master record with its detail, justification,
 * payment-method and tax rows, either to the main tables or, when ParallelTables is set, to the DD
 * tables, with one SaveChanges per call. InvoiceIntegration then passes a saved master to an
 * external invoice integrator and turns a failed integration into an exception that carries the
 * Result error message.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESPORT.BLL;
using ESPORT.BLLv3;
using static ESPORT.BLLv3.ClientDebts.ClientDebts;
using ESPORT.BLLv3.Integration;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Interfaces.FinancialDocument;

namespace ESPORT.BLLv3.Documents
{
    public partial class FinancialDocument : IFinanacialDocument
    {
        /// <summary>
        /// Insert the document into the database.
        /// If print needs to be performed first return the data from the database by query.
        /// print purposes.
        /// </summary>
        /// <param name="db">Database Model</param>
        /// <param name="master">document master record</param>
        /// <param name="details">document details</param>
        /// <param name="justifications">documet justifications</param>
        /// <param name="paymentMethods">documet payment methods</param>
        /// <param name="taxes">document taxes</param>
        /// <param name="print">Indicates if the document needs to be printed</param>
        private void InsertDocumentIntoDatabase(ESDataModel db, ref spodocumentos_master master, List<spodocumentos_detalhe> details, List<spodocumentos_justificacao> justifications, List<spodocumentos_mpag> paymentMethods, List<spodocumentos_iva> taxes, bool print)
        {
            // When ParallelTables is false the entities passed in are added directly. When it is
            // true each one is copied into a new DD entity and the originals are not added to the
            // context.
            if (!ParallelTables)
            {
                db.spodocumentos_master.Add(master);

                foreach (var item in details)
                    db.spodocumentos_detalhe.Add(item);

                // Details and justifications are looped over without a null check, so a null list
                // throws; payment methods and taxes may be null and are then skipped.
                foreach (var item in justifications)
                    db.spodocumentos_justificacao.Add(item);

                if (paymentMethods != null)
                    foreach (var item in paymentMethods)
                        db.spodocumentos_mpag.Add(item);

                if (taxes != null)
                    foreach (var item in taxes)
                        db.spodocumentos_iva.Add(item);

                // One SaveChanges commits the master and all child rows together, so if any insert
                // fails none of them is saved by this call.
                db.SaveChanges();

                if (print)
                {
                    // Because master is passed by ref, the caller's instance is replaced by a
                    // freshly loaded one with detail, individual, entity, tax (with its tax code
                    // row) and payment navigations included for printing. The lookup uses
                    // CompanyId, DelegationId, DocumentId and DocumentNumber, so these must match
                    // the saved record or master becomes null.
                    master = db.spodocumentos_master.Include(p => p.spodocumentos_detalhe)
                                       .Include(p => p.spoindividuos)
                                       .Include(p => p.spoentidades)
                                       .Include(p => p.spoindividuos1)
                                       .Include(p => p.spodocumentos_detalhe1)
                                       .Include("spodocumentos_iva.spoiva")
                                       .Include(p => p.spodocumentos_mpag)
                                       .FirstOrDefault(p => p.cma_empid == CompanyId &&
                                                       p.cma_centro == DelegationId &&
                                                       p.cma_codtd == DocumentId && p.cma_numero == DocumentNumber);
                }
            }
            else
            {
                // On this branch there is no reload, so master stays as passed in even when print
                // is true.
                var dd = new spodocumentos_masterDD();
                CopyTo(master, dd);
                db.spodocumentos_masterDD.Add(dd);

                foreach (var item in details)
                {
                    var itemdd = new spodocumentos_detalheDD();
                    CopyTo(item, itemdd);
                    db.spodocumentos_detalheDD.Add(itemdd);
                }

                foreach (var item in justifications)
                {
                    var j = new spodocumentos_justificacaoDD();
                    CopyTo(item, j);
                    db.spodocumentos_justificacaoDD.Add(j);
                }

                if (paymentMethods != null)
                    foreach (var item in paymentMethods)
                    {
                        var pm = new spodocumentos_mpagDD();
                        CopyTo(item, pm);
                        db.spodocumentos_mpagDD.Add(pm);
                    }

                if (taxes != null)
                    foreach (var item in taxes)
                    {
                        var iva = new spodocumentos_ivaDD();
                        CopyTo(item, iva);
                        db.spodocumentos_ivaDD.Add(iva);
                    }

                // As on the main-table branch, all DD rows are committed together by this single
                // save.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Nothing happens when no integrator is given. Otherwise the entity overload of
        /// IntegrateInvoice is used when the master has an entity, and the individual overload when
        /// it does not. Each call also receives the online payment method whose provider equals the
        /// configured invoice integration system, or null if there is none. cma_opinsert.Value
        /// requires the master to carry an insert operator.
        /// </summary>
        private void InvoiceIntegration(ESDataModel db, spodocumentos_master master, Shared.Integration.Interfaces.IInvoiceIntegrator invoiceIntegrator)
        {
            if (invoiceIntegrator != null)
            {
                var resultIntegration = string.Empty;

                InvoiceProcessor invoiceProcessor = new InvoiceProcessor();

                try
                {
                    var invoiceDone = false;
                    if (master.spoentidades == null)
                    {
                        // The null debt list is cast only so the compiler picks the individual or
                        // entity overload.
                        invoiceDone = invoiceProcessor.IntegrateInvoice(master, (List<Spo_selectDividasIndividuo>)null, master.spoindividuos, master.cma_opinsert.Value, invoiceIntegrator, ref resultIntegration, db.spomeiospagamento_online.FirstOrDefault(p => p.mpo_provider == Shared.Integration.Common.Configuration.InvoiceIntegrationConfig.System));
                    }
                    else
                    {
                        invoiceDone = invoiceProcessor.IntegrateInvoice(master, (List<Spo_selectDividasEntidade>)null, master.spoentidades, master.cma_opinsert.Value, invoiceIntegrator, ref resultIntegration, db.spomeiospagamento_online.FirstOrDefault(p => p.mpo_provider == Shared.Integration.Common.Configuration.InvoiceIntegrationConfig.System));
                    }

                    // resultIntegration is filled by ref by the processor and appended to the
                    // localized message. Result.ErrorMessage is set before throwing, so the caller
                    // can still read it after catching.
                    if (!invoiceDone)
                    {
                        this.Result.ErrorMessage = Resources.External.OcorreuUmErroNaIntegracaoDeFaturacao + " " + resultIntegration;
                        throw new Exception(Result.ErrorMessage);
                    }
                }
                catch (Exception ex)
                {
                    // Every exception, including the one thrown above, reaches the caller.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Gets the master data related with the client
        /// </summary>
        /// <param name="clientSource">Client source</param>
        private void GetMaster(object clientSource)
        {
            // A DebtsMaster sets exactly one of IndividualId and EntityId, based on IsIndividual,
            // and nulls the other. The individual and entity branches set only their own id and
            // leave the other id as it was; the entity branch also leaves the card fields as they
            // were. A source of any other type changes nothing.
            if (clientSource is DebtsMaster)
            {
                IndividualId = (clientSource as DebtsMaster).IsIndividual ? (clientSource as DebtsMaster).ClientId : null;
                EntityId = (clientSource as DebtsMaster).IsIndividual ? null : (clientSource as DebtsMaster).ClientId;
                ClientName = (clientSource as DebtsMaster).Name;
                ClientCountry = (clientSource as DebtsMaster).Country;
                ClientVATNumber = (clientSource as DebtsMaster).VATNumber;
                ClientAddress = (clientSource as DebtsMaster).Address;
                ClientZipCode = (clientSource as DebtsMaster).ZipCode;
                ClientCardNumber = (clientSource as DebtsMaster).CardNumber;
                ClientCardLetter = (clientSource as DebtsMaster).CardLetter;
            }
            else if (clientSource is spoindividuos)
            {
                IndividualId = (clientSource as spoindividuos).ind_id;
                ClientName = (clientSource as spoindividuos).ind_nome;
                ClientCountry = (clientSource as spoindividuos).ind_pais;
                ClientVATNumber = (clientSource as spoindividuos).ind_ncont;
                // The two address lines are joined with a space and trimmed, so a missing second
                // line leaves no trailing space: "Rua A" + " " + null becomes "Rua A ", which
                // trims to "Rua A".
                ClientAddress = ((clientSource as spoindividuos).ind_morada1 + " " + (clientSource as spoindividuos).ind_morada2)?.Trim();
                ClientZipCode = (clientSource as spoindividuos).ind_codpostal;
                // Card number and letter come from the first card with car_status true and
                // car_tipo "U"; both stay null when no card matches.
                ClientCardNumber = (clientSource as spoindividuos).spocartoes.FirstOrDefault(p => p.car_status == true && p.car_tipo == "U")?.car_visnum;
                ClientCardLetter = (clientSource as spoindividuos).spocartoes.FirstOrDefault(p => p.car_status == true && p.car_tipo == "U")?.car_visstr;
            }
            else if (clientSource is spoentidades)
            {
                EntityId = (clientSource as spoentidades).ent_id;
                ClientName = (clientSource as spoentidades).ent_nome;
                ClientCountry = (clientSource as spoentidades).ent_pais;
                ClientVATNumber = (clientSource as spoentidades).ent_ncont;
                ClientAddress = ((clientSource as spoentidades).ent_morada1 + " " + (clientSource as spoentidades).ent_morada2)?.Trim();
                ClientZipCode = (clientSource as spoentidades).ent_codpostal;
            }
        }

        /// <summary>
        /// Get detail into the document correctly so than the value of the document is equal to the sum of
        /// the debts
        /// </summary>
        /// <param name="debts"></param>
        private void GetDetails(DebtsMaster debts)
        {
            // Details is replaced on each call, not appended to. Only debts with at least one
            // Selected justification become lines, but GetJustifications then copies every
            // justification of such a debt, selected or not.
            Details = new List<IFinancialDocumentLine>();

            foreach (var debt in debts.Details.Where(p => p.Justifications.Any(j => j.Selected == true)))
            {
                // Creates a detail of the document
                var detail = new FinancialDocumentLine();
                detail.Id = Guid.NewGuid();
                // GetValueOrDefault turns a missing id, quantity, price or tax percentage into 0.
                detail.InscriptionId = debt.ins_id.GetValueOrDefault();
                // The reference is centre, then company id padded to three digits, then document
                // type, then number. For example centre 1, company 5, type FT and number 42 give
                // "1.005-FT-42". It is empty when the debt has no document company.
                detail.Document = debt.ins_docempid.HasValue ? $"{debt.ins_doccentro}.{debt.ins_docempid.Value.ToString("000")}-{debt.ins_doccodtd}-{debt.ins_docnumero}" : "";
                detail.Quantity = debt.Quantity.GetValueOrDefault();
                detail.UnitaryPrice = debt.ins_preco.GetValueOrDefault();
                detail.DiscountCode = debt.DiscountCode;
                detail.DiscountPercentage = debt.DiscountPercentage;
                detail.FamilyDiscountCode = debt.DiscountCodeFamily;
                detail.FamilyDiscountPercentage = debt.DiscountPercentageFamily;
                detail.PromotionDiscountCode = debt.DiscountCodePromocional;
                detail.PromotionDiscountPercentage = debt.DiscountPercentagePromocional;
                detail.QuantityDiscountCode = debt.DiscountCodeQuantity;
                detail.QuantityDiscountPercentage = debt.DiscountPercentageQuantity;
                detail.TaxId = debt.ins_ivacod;
                detail.TaxValue = debt.ins_ivaperc.GetValueOrDefault();
                detail.DebtStart = debt.DebtStart;
                detail.DebtEnd = debt.DebtEnd;
                detail.InscriptionType = debt.ins_tipo;
                detail.DiscountTotal = debt.Discount;
                detail.Total = debt.DebtValue;
                // Justifications are built first, so the detail passed to GetDetailDescription
                // already has its Justifications list filled.
                GetJustifications(detail, debt);
                detail.Description = GetDetailDescription(detail, debt.Description);

                this.Details.Add(detail);
            }
        }

        /// <summary>
        /// Get justifications into the document 
        /// </summary>
        /// <param name="detail">Detail where the justification was correlated</param>
        /// <param name="debt">Debt where the justification is associated</param>
        private void GetJustifications(IFinancialDocumentLine detail, DebtsDetail debt)
        {
            // Each justification gets its own Guid and links back to its line through DetailId.
            // Discount codes and percentages come from the debt, while tax, quantity, price, dates
            // and collection data come from the justification item.
            detail.Justifications = new List<IFinancialDocumentJustification>();

            foreach (var item in debt.Justifications)
            {
                var justification = new FinancialDocumentJustification();
                justification.Id = Guid.NewGuid();
                justification.DetailId = detail.Id;
                // YearMonth is the start's year followed by its two-digit month. A missing
                // DebtStart becomes DateTime.MinValue, which gives "000101".
                justification.YearMonth = item.DebtStart.GetValueOrDefault().ToString("yyyyMM");
                // The deferred month is the current month once today is past the start date, and
                // the start month otherwise. Only dates are compared, so a debt starting today
                // keeps its own month. This line reads DebtStart.Value, so a missing start throws
                // here.
                justification.YearMonthDeferred = (DateTime.Now.Date > item.DebtStart.Value.Date ? DateTime.Now.ToString("yyyyMM") : item.DebtStart.Value.ToString("yyyyMM"));
                justification.TaxCode = item.ins_ivacod;
                justification.TaxPercentage = item.ins_ivaperc;
                justification.DiscountCode = debt.DiscountCode;
                justification.DiscountPercentage = debt.DiscountPercentage;
                justification.FamilyDiscountCode = debt.DiscountCodeFamily;
                justification.FamilyDiscountPercentage = debt.DiscountPercentageFamily;
                justification.PromotionalDiscountCode = debt.DiscountCodePromocional;
                justification.PromotionalDiscountPercentage = debt.DiscountPercentagePromocional;
                justification.QuantityDiscountCode = debt.DiscountCodeQuantity;
                justification.QuantityDiscountPercentage = debt.DiscountPercentageQuantity;
                // The discount is unit discount times quantity, rounded to two decimals with
                // midpoints away from zero, then negated. For example 0.3333 × 3 = 0.9999 becomes
                // 1.00 and then -1.00, and 0.005 × 1 becomes -0.01.
                justification.DiscountValue = Math.Round(item.UnitaryDiscount.GetValueOrDefault() * item.Quantity.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero) * -1;
                // The fine holds the item's full DebtValue only when IsFine is true; false or null
                // give 0.
                justification.FineValue = item.IsFine == true ? item.DebtValue : 0;
                justification.Quantity = item.Quantity;
                justification.UnitariPrice = item.ins_preco;
                justification.StartDate = item.DebtStart;
                justification.EndDate = item.DebtEnd;
                justification.CollectIn = item.CollectIn;
                justification.PosteriorDescription = item.PosteriorDescription;

                detail.Justifications.Add(justification); 
            }

            // in error correction note there is only one justification line and the taxes must be correct by the rounding errors
            JustificationsErrorCorrection(detail);
        }
    }
}
