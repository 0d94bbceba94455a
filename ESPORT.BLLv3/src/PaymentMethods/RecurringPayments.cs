/*
 * Reads, creates and cancels recurring mobile-wallet payment mandates for a member, keeping a
 * local subscription row in step with a payment provider. Each public method checks the id and the
 * member, looks up the member's active subscription row, and builds provider dictionaries from
 * active centres and active online payment methods. It then picks the mobile-wallet provider for
 * the requested centre, or for the member's registration centre, and copies that provider's base
 * settings into a mandate request. GetMandate merges the provider's mandate with the local row, or
 * falls back to the member's direct-debit details. CreateMandate and CancelMandate call the
 * provider first and only then write the row through the shared db context. Errors reach the
 * caller as WebFaultException with messages localised to request.Language.
 */
using ESPORT.BLLv3.Financial;
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web;
using eCom.DataContracts;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.BLLv3.PaymentMethods
{
    /// <summary>
    /// db, GetSpoindividuos and GetSpocentros are not declared in this class, so every method
    /// depends on members inherited from BaseManager, including the database context they share.
    /// </summary>
    public class RecurringPayments : BaseManager
    {
        /// <summary>
        /// The result comes from one of two sources. If there is an active local row and a provider
        /// for the centre, the provider is queried. Otherwise, when GetPaymentMethod is set and the
        /// member has both an IBAN and a debit reference, bank details are returned. In any other
        /// case that gets past the checks, the method returns null.
        /// </summary>
        public RecurringPaymentsResult GetMandate(Guid? id, RecurringPaymentsInputParameters request, ILogger Logger)
        {
            // A missing id is rejected with status 417 before any database access. Exceptions
            // thrown before the try block below are not logged by this method.
            if (!id.HasValue) throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, request.Language), HttpStatusCode.ExpectationFailed);

            spoindividuos spoIndividuo = GetSpoindividuos(id);

            if (spoIndividuo == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, request.Language), HttpStatusCode.NotFound);

            // The TransactionId filter applies only when one is supplied. Expiry is not checked
            // here, so an expired row that is still marked active is found and later reported as
            // Expired. No ordering is applied, so when several rows match, this query does not fix
            // which one is returned.
            var mb = db.spoMBWAYSubcriptions.FirstOrDefault(mbw => mbw.mbs_status == (short)MandateStatus.Active && mbw.mbs_indid == id &&
                (string.IsNullOrEmpty(request.TransactionId) || mbw.mbs_providertransactionid == request.TransactionId));
            // A missing subscription is tolerated only when the caller asks for the payment
            // method, so the direct-debit branch can still answer with Id 0.
            if (mb == default(spoMBWAYSubcriptions) && !request.GetPaymentMethod)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ASubscricaoIndicadaNaoFoiEncontrada, request.Language), HttpStatusCode.NotFound);

            RecurringPaymentsResult result = null;

            // A centre with a null status counts as active, the same as true.
            var lstCentros = GetSpocentros().Where(c => c.cen_status == null || c.cen_status == true).ToList();

            var lstMeiosDePagamento_Online = db.spomeiospagamento_online.Where(c => c.mpo_status == true).ToList();

            Dictionary<string, IMBPaymentsReferenceRequest> dctReferences = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> dctMBWayReferences = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> dctVisaReferences = null;

            // GetProviders fills the three dictionaries through ref. Only the mobile-wallet
            // dictionary is used in this class.
            PaymentMethods.GetProviders(lstMeiosDePagamento_Online, lstCentros, ref dctReferences, ref dctMBWayReferences, ref dctVisaReferences);

            try
            {
                // Dictionary indexer: a centre with no provider entry throws KeyNotFoundException
                // rather than yielding null, so the null check below only covers entries stored as
                // null. That exception is logged and rethrown by the generic catch.
                var rf = dctMBWayReferences[request.CenId ?? spoIndividuo.ind_cenidinsc];

                if (rf == null && !request.GetPaymentMethod)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OMeioDePagamentoIndicadoNaoCorrespondeAoMeioDePagamentoDoCentro, request.Language), HttpStatusCode.ExpectationFailed);

                // The provider is called only when both the local row and the provider exist. If
                // either is missing, control falls through to the bank-details branch.
                if (mb != default(spoMBWAYSubcriptions) && rf != null)
                {
                    var baseReference = rf.MBWayBaseRequest;

                    // The inquiry reuses the provider's connection settings and identifies the
                    // mandate by the transaction id stored on the local row.
                    MBWayMandateRequestObject newMBWayMandate = new MBWayMandateRequestObject
                    {
                        RequestUrl = baseReference.RequestUrl,
                        AuthorizationHeader = baseReference.AuthorizationHeader,
                        ApiKey = baseReference.ApiKey,
                        AccountId = baseReference.AccountId,
                        PaymentMethod = baseReference.PaymentMethod,
                        TransactionId = mb.mbs_providertransactionid
                    };

                    var mandate = rf.InquiryMBWayMandate(newMBWayMandate);

                    // A null, failed or empty provider answer is reported as a missing
                    // subscription with status 404, the same as when no local row exists.
                    if (mandate == null || !mandate.Success || mandate.Mandates == null || !mandate.Mandates.Any())
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ASubscricaoIndicadaNaoFoiEncontrada, request.Language), HttpStatusCode.NotFound);

                    // Only the first mandate the provider returns is read. Active needs both the
                    // provider status Active and a local expiry not yet passed. PhoneNumber takes
                    // the text after the first '#' in the alias, so the alias "351#900000000" that
                    // CreateMandate stores gives "900000000", and an alias with no '#' gives "".
                    // MandateStatus changes the provider's Active to Expired when mbs_dtexpires is
                    // earlier than now, and otherwise passes the provider's status through.
                    result = new RecurringPaymentsResult
                    {
                        Id = mb.mbs_id,
                        Active = mandate.Mandates.FirstOrDefault().MandateStatus == MandateStatus.Active && mb.mbs_dtexpires >= DateTime.Now,
                        PhoneNumber = string.IsNullOrEmpty(mandate.Mandates.FirstOrDefault().AliasMBWAY) || !mandate.Mandates.FirstOrDefault().AliasMBWAY.Contains("#") ? "" : mandate.Mandates.FirstOrDefault().AliasMBWAY.Split('#')[1],
                        CenId = mb.mbs_cenid,
                        Alias = mandate.Mandates.FirstOrDefault().AliasMBWAY,
                        Name = mandate.Mandates.FirstOrDefault().CustomerName,
                        From = mb.mbs_dtfrom,
                        ExpireDate = mb.mbs_dtexpires,
                        MandateType = (short)mandate.Mandates.FirstOrDefault().MandateType,
                        MandateId = mb.mbs_mandateid,
                        ProviderOrderID = mb.mbs_providertransactionid,
                        MandateStatus = mandate.Mandates.FirstOrDefault().MandateStatus == MandateStatus.Active ? mb.mbs_dtexpires < DateTime.Now ? (short)MandateStatus.Expired : (short)MandateStatus.Active : (short)mandate.Mandates.FirstOrDefault().MandateStatus
                    };
                }
                else if (!string.IsNullOrEmpty(spoIndividuo.ind_nib) && !string.IsNullOrEmpty(spoIndividuo.ind_refsdd) && request.GetPaymentMethod)
                {
                    // This branch is reached when there is no local row or no provider.
                    // HasRecurringMBWay reads the mpo_recorrente flag of the provider's
                    // payment-method record, and is false when there is no provider or no such
                    // record.
                    result = new RecurringPaymentsResult
                    {
                        Id = mb == default(spoMBWAYSubcriptions) ? 0 : mb.mbs_id,
                        Active = true,
                        IBAN = spoIndividuo.ind_nib,
                        CenId = spoIndividuo.ind_cenidinsc,
                        MandateStatus = (short)MandateStatus.Active,
                        HasRecurringMBWay = rf != null ? (db.spomeiospagamento_online.Find(rf.MBWayBaseRequest.MPO_ID)?.mpo_recorrente ?? false) : false
                    };

                    // A failure to fetch the debit reference is logged and swallowed, so the bank
                    // details are still returned, with SDDReference left unset.
                    try
                    {
                        // The debit reference is requested for today's date, as a JSON date, with
                        // files, payment periods and tax images left out.
                        result.SDDReference = new FinancialManager().GetSDDReference(id.ToString(), new FinancialInputParameters
                        {
                            Action = Actions.Read,
                            DebtDate = ESPORT.COM.DateUtils.ToJsonDate(DateTime.Today),
                            IncludeFiles = false,
                            IncludePaymentPeriods = false,
                            IncludeTaxImages = false,
                            DeviceId = request.DeviceId,
                            AppType = request.AppType,
                            Language = request.Language
                        });
                    }
                    catch (Exception ex)
                    {

                        // Unlike the outer handlers in CreateMandate and CancelMandate, logging
                        // here is skipped when Logger is null.
                        if (Logger != null) Logger.LogException(ex);
                    }
                }
            }
            catch (WebFaultException<string> ex)
            {
                // Both handlers log and then rethrow with a bare throw, which keeps the original
                // exception and its stack trace for the caller.
                if (Logger != null) Logger.LogException(ex);

                throw;
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.LogException(ex);

                throw;
            }
            // The result can be null when GetPaymentMethod is set but neither a provider mandate
            // nor complete bank details are available.
            return result;
        }

      
        /// <summary>
        /// The method validates the member and the phone number, then reuses a current, unexpired
        /// active row if there is one. Otherwise it creates the mandate at the provider, stores a
        /// new local row and clears the member's direct-debit reference. Both paths build the
        /// result from the local row, so the provider is contacted only when a new row is created.
        /// </summary>
        public RecurringPaymentsResult CreateMandate(Guid? id, RecurringPaymentsInputParameters request, Guid operID, ILogger Logger)
        {
            if (!id.HasValue) throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, request.Language), HttpStatusCode.ExpectationFailed);

            // Unlike GetMandate, the member is read directly with Find instead of
            // GetSpoindividuos.
            spoindividuos spoIndividuo = db.spoindividuos.Find(id);

            if (spoIndividuo == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, request.Language), HttpStatusCode.NotFound);

            // The phone number is checked before any provider lookup, so an invalid number fails
            // with status 417 even when the centre has no provider.
            if (!StringUtilities.IsMBWayMobileNumber(request.PhoneNumber))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ONumeroDeTelemovelIndicadoNaoEValido, request.Language), HttpStatusCode.ExpectationFailed);

            // Unlike GetMandate, an already expired active row is ignored here, so a new mandate
            // is created in its place. If a current one exists, no provider call is made and that
            // row is returned.
            spoMBWAYSubcriptions mb = db.spoMBWAYSubcriptions.FirstOrDefault(m => m.mbs_status == (short)MandateStatus.Active && m.mbs_indid == id && m.mbs_dtexpires >= DateTime.Now);
            RecurringPaymentsResult result = null;

            // The provider setup repeats GetMandate's: active centres, active online payment
            // methods and the same GetProviders call.
            var lstCentros = GetSpocentros().Where(c => c.cen_status == null || c.cen_status == true).ToList();
            var lstMeiosDePagamento_Online = db.spomeiospagamento_online.Where(c => c.mpo_status == true).ToList();

            Dictionary<string, IMBPaymentsReferenceRequest> dctReferences = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> dctMBWayReferences = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> dctVisaReferences = null;

            PaymentMethods.GetProviders(lstMeiosDePagamento_Online, lstCentros, ref dctReferences, ref dctMBWayReferences, ref dctVisaReferences);

            // Opening the connection ahead of the work is best effort. Any error, including an
            // already open connection, is ignored, and the later calls surface real connection
            // problems.
            try
            {
                db.Database.Connection.Open();
            }
            catch
            { }

            try
            {
                // Everything up to SaveChanges runs only when no current mandate exists. An
                // existing row skips straight to building the result.
                if (mb == default(spoMBWAYSubcriptions))
                {
                    // The centre key falls back to the member's registration centre when the
                    // request gives none. That same key is stored as mbs_cenid below.
                    var rf = dctMBWayReferences[request.CenId ?? spoIndividuo.ind_cenidinsc];

                    if (rf == null)
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OMeioDePagamentoIndicadoNaoCorrespondeAoMeioDePagamentoDoCentro, request.Language), HttpStatusCode.ExpectationFailed);

                    // Only an explicit false blocks creation. A missing payment-method record
                    // gives null and lets creation go ahead.
                    if (db.spomeiospagamento_online.Find(rf.MBWayBaseRequest.MPO_ID)?.mpo_recorrente == false)
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.EsteCentroNaoTemDisponivelPagamentosRecorrentesPorMBWay, request.Language), HttpStatusCode.ExpectationFailed);

                    var baseReference = rf.MBWayBaseRequest;

                    // OrderID is a new GUID in "N" format, 32 hex digits with no hyphens, so each
                    // creation sends a fresh order id. The cardholder name is preferred over the
                    // member's name when it is present.
                    MBWayMandateRequestObject newMBWayMandate = new MBWayMandateRequestObject
                    {
                        RequestUrl = baseReference.RequestUrl,
                        AuthorizationHeader = baseReference.AuthorizationHeader,
                        ApiKey = baseReference.ApiKey,
                        AccountId = baseReference.AccountId,
                        PaymentMethod = baseReference.PaymentMethod,
                        EntityID = baseReference.EntityID,
                        OrderID = Guid.NewGuid().ToString("N"),
                        OrderDescription = "Pedido de subscrição",
                        MandateType = MandateType.MaximumPayments,
                        PhoneIndicative = "351",
                        Phone = request.PhoneNumber,
                        Name = spoIndividuo.ind_nomecartao ?? spoIndividuo.ind_nome
                    };

                    // A null or unsuccessful response stops the creation before anything is stored;
                    // the exception is logged and rethrown.
                    var mandate = rf.CreateMBWayMandate(newMBWayMandate);

                    if (mandate == null || !mandate.Success)
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language), HttpStatusCode.ExpectationFailed);

                    // The row is valid from today until the same calendar day two years later. The
                    // "351#" alias prefix is what GetMandate splits on to recover the phone
                    // number. Insert and modification fields both start with the current time and
                    // operID.
                    mb = new spoMBWAYSubcriptions
                    {
                        mbs_status = (short)MandateStatus.Active,
                        mbs_cenid = request.CenId ?? spoIndividuo.ind_cenidinsc,
                        mbs_alias = "351#" + request.PhoneNumber,
                        mbs_dtfrom = DateTime.Today,
                        mbs_dtexpires = DateTime.Today.AddYears(2),
                        mbs_terminalid = "",
                        mbs_mandatetype = MandateType.MaximumPayments.GetDescription(),
                        mbs_mandateid = mandate.MandateId,
                        mbs_paymentmethod = "MBWAY",
                        mbs_providertransactionid = mandate.ProviderOrderID,
                        mbs_transactiondescription = baseReference.OrderDescription,
                        mbs_dtinsert = DateTime.Now,
                        mbs_opinsert = operID,
                        mbs_dtmodified = DateTime.Now,
                        mbs_opmodified = operID
                    };

                    // mbs_indid is not set on the new row. It is linked to the member by adding it
                    // to the member's subscription collection before saving.
                    spoIndividuo.spoMBWAYSubcriptions.Add(mb);
                    // Clearing the direct-debit reference means GetMandate no longer takes the
                    // bank-details branch for this member once the mobile-wallet mandate is saved.
                    spoIndividuo.ind_refsdd = null;

                    // mbs_id is filled in by SaveChanges, so the result must be built after this
                    // call.
                    db.SaveChanges();
                }

                // For a reused row, the fields come from the stored subscription without
                // contacting the provider. MandateType is always reported as MaximumPayments,
                // whatever the row holds, and a null mbs_status gives 0.
                result = new RecurringPaymentsResult
                {
                    Id = mb.mbs_id,
                    Active = mb.mbs_status == (short)MandateStatus.Active && mb.mbs_dtexpires >= DateTime.Now,
                    CenId = mb.mbs_cenid,
                    Alias = mb.mbs_alias,
                    Description = mb.mbs_transactiondescription,
                    From = mb.mbs_dtfrom,
                    ExpireDate = mb.mbs_dtexpires,
                    MandateType = (short)MandateType.MaximumPayments,
                    MandateId = mb.mbs_mandateid,
                    ProviderOrderID = mb.mbs_providertransactionid,
                    MandateStatus = mb.mbs_status.GetValueOrDefault()
                };
            }
            catch (WebFaultException<string> ex)
            {
                // Logger is called without a null check here and in CancelMandate, unlike
                // GetMandate; a null Logger would replace the original exception with a
                // NullReferenceException.
                Logger.LogException(ex);

                // The exception is rethrown unchanged after logging, so the caller sees the
                // original fault and status code.
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                throw;
            }

            // When no exception is thrown, result is never null here, because both the reuse path
            // and the creation path reach the assignment above.
            return result;
        }

        /// <summary>
        /// The method needs an active local row, which is matched by TransactionId when one is
        /// given. It asks the provider to cancel that mandate, then marks the row Deactivated and
        /// returns a snapshot of it.
        /// </summary>
        public RecurringPaymentsResult CancelMandate(Guid? id, RecurringPaymentsInputParameters request, Guid operID, ILogger Logger)
        {
            if (!id.HasValue) throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, request.Language), HttpStatusCode.ExpectationFailed);

            spoindividuos spoIndividuo = db.spoindividuos.Find(id);

            if (spoIndividuo == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, request.Language), HttpStatusCode.NotFound);

            var mb = db.spoMBWAYSubcriptions.FirstOrDefault(mbw => mbw.mbs_status == (short)MandateStatus.Active && mbw.mbs_indid == id &&
                (string.IsNullOrEmpty(request.TransactionId) || mbw.mbs_providertransactionid == request.TransactionId));
            // Cancelling needs an active local row; with no TransactionId the first active row for
            // the member is cancelled. Expiry is not checked, so expired but still active rows can
            // be cancelled.
            if (mb == default(spoMBWAYSubcriptions))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ASubscricaoIndicadaNaoFoiEncontrada, request.Language), HttpStatusCode.NotFound);

            RecurringPaymentsResult result = null;

            // The provider setup is the same as in the other two methods.
            var lstCentros = GetSpocentros().Where(c => c.cen_status == null || c.cen_status == true).ToList();

            var lstMeiosDePagamento_Online = db.spomeiospagamento_online.Where(c => c.mpo_status == true).ToList();

            Dictionary<string, IMBPaymentsReferenceRequest> dctReferences = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> dctMBWayReferences = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> dctVisaReferences = null;

            PaymentMethods.GetProviders(lstMeiosDePagamento_Online, lstCentros, ref dctReferences, ref dctMBWayReferences, ref dctVisaReferences);

            // The connection is opened on a best-effort basis, the same as in CreateMandate, and
            // any error is ignored.
            try
            {
                db.Database.Connection.Open();
            }
            catch
            { }

            try
            {
                // The centre used for the provider is the request's or the member's registration
                // centre, not the row's mbs_cenid, so a row created under another centre is
                // cancelled through the currently resolved provider.
                var rf = dctMBWayReferences[request.CenId ?? spoIndividuo.ind_cenidinsc];

                if (rf == null)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OMeioDePagamentoIndicadoNaoCorrespondeAoMeioDePagamentoDoCentro, request.Language), HttpStatusCode.ExpectationFailed);

                var baseReference = rf.MBWayBaseRequest;

                // OrderID comes from the provider's base settings, not from the stored row. The
                // mandate itself is identified by the row's provider transaction id.
                MBWayMandateRequestObject newMBWayMandate = new MBWayMandateRequestObject
                {
                    RequestUrl = baseReference.RequestUrl,
                    AuthorizationHeader = baseReference.AuthorizationHeader,
                    ApiKey = baseReference.ApiKey,
                    AccountId = baseReference.AccountId,
                    PaymentMethod = baseReference.PaymentMethod,
                    EntityID = baseReference.EntityID,
                    OrderID = baseReference.OrderID,
                    TransactionId = mb.mbs_providertransactionid
                };

                // The row is deactivated locally only when the provider reports a successful
                // cancellation; otherwise the local update is stopped.
                var cancelResult = rf.CancelMBWayMandate(newMBWayMandate);

                if (cancelResult == null || !cancelResult.Success)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language), HttpStatusCode.ExpectationFailed);

                // Status, modification time and operator are changed together and saved in a
                // single SaveChanges.
                mb.mbs_status = (short)MandateStatus.Deactivated;
                mb.mbs_dtmodified = DateTime.Now;
                mb.mbs_opmodified = operID;

                db.SaveChanges();

                // The result reports Active false and Deactivated directly instead of recomputing
                // them from the row, which now holds the same status.
                result = new RecurringPaymentsResult
                {
                    Id = mb.mbs_id,
                    Active = false,
                    CenId = mb.mbs_cenid,
                    Alias = mb.mbs_alias,
                    Description = mb.mbs_transactiondescription,
                    From = mb.mbs_dtfrom,
                    ExpireDate = mb.mbs_dtexpires,
                    MandateType = (short)MandateType.MaximumPayments,
                    MandateId = mb.mbs_mandateid,
                    ProviderOrderID = mb.mbs_providertransactionid,
                    MandateStatus = (short)MandateStatus.Deactivated
                };
            }
            catch (WebFaultException<string> ex)
            {
                // Logging happens before the rethrow, so a provider refusal is recorded and the
                // local row stays active because SaveChanges was never reached.
                Logger.LogException(ex);

                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                throw;
            }

            // A non-null result is returned only after the local row has been saved as
            // deactivated.
            return result;
        }
    }
}
