/*
 * Changes the payment state of a portal shopping cart, found by its numeric id or through a
 * service payment, and picks one of three paths from request.PaymentMethodId. It first loads the
 * active centres and online payment methods and turns them into per-centre MB, MB WAY and card
 * provider dictionaries, which every later step reads. A PaymentMethodId of -1 resets the cart,
 * drops ticket lines from lapsed carts and returns the cart to state 0. An MB WAY method either
 * texts the payer a link or asks the provider for a reference, cancels the earlier MB reference
 * and saves the new deadline. A card method, or the pending method the cart already asked for, is
 * confirmed with the provider and then invoiced, concluded, documented and integrated inside one
 * database transaction, with every failure reported as a localized WebFaultException.
 */
using ESPORT.BLLv3.Messenger;
using ESPORT.BLLv3.PaymentMethods;
using ESPORT.BLLv3.ShoppingCartManager;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.SIBS;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using Internal = ESPORT.Resources.Internal;
using ResourceUtilities = ESPORT.Resources.Utilities;

namespace ESPORT.BLLv3.Payments
{
    public partial class Payments : BaseManager
    {
        /// <summary>
        /// The id is the cart's id as text; request supplies the method, optional service payment
        /// id, phone number, language, resource path and recurring flag. FirstUser is recorded as
        /// the operator and is the seller of last resort, and Logger may be null. The result
        /// carries Status 0 for a started MB WAY payment and 1 for a concluded one.
        /// </summary>
        public Payment Payment_Update(string id, PaymentInputParameters request, Guid FinalConsumer, Guid FirstUser, ILogger Logger)
        {
            Payment Response = new Payment();
            // A centre whose cen_status is null counts as active, the same as true; only an
            // explicit false excludes it.
            var spos = GetSpocentros().Where(c => c.cen_status == null || c.cen_status == true).ToList();
            // Only online payment methods with mpo_status true can become providers.
            var mpos = db.spomeiospagamento_online.Where(c => c.mpo_status == true).ToList();

            #region Seleccionar os Meios de Pagamento ativos, de cada Centro

            // Each of the three dictionaries starts null and is filled by GetProviders. Entries
            // are looked up with a cart line's cc_cenid, so the key is the centre, and a value can
            // be null, which is why later lookups use ?.
            Dictionary<string, IMBPaymentsReferenceRequest> mbPaymentsDictionary = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> mbWayDictionary = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> visaDictionary = null;

            // Everything after this call uses the dictionaries without a null check, so
            // GetProviders must leave all three assigned.
            PaymentMethods.PaymentMethods.GetProviders(mpos, spos, ref mbPaymentsDictionary, ref mbWayDictionary, ref visaDictionary);

            #endregion

            // A blank or whitespace id is rejected before any cart lookup, even though the
            // provider data above has already been loaded.
            if (string.IsNullOrWhiteSpace(id))
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.TemDeIndicarOIDDoCarrinhoDeCompras, request.Language), HttpStatusCode.ExpectationFailed);

            // The -1 start value is never used to look up a cart, because any failed conversion
            // leaves the method with a fault.
            int ccm_id = -1;

            try
            {
                // Non-numeric text such as "12a", or a value past Int32 such as "3000000000",
                // makes Convert throw, and the catch turns that into ExpectationFailed.
                ccm_id = Convert.ToInt32(id);
            }
            catch { throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, request.Language), HttpStatusCode.ExpectationFailed); }

            // FirstOrDefault gives null when no cart has this id, which allows the fallback below.
            var master = db.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_id == ccm_id);

            // When the id matches no cart but a service payment id is given, the cart becomes the
            // AutoService cart of the first user of that service payment's individual, as returned
            // by GetMaster.
            if (master == null && request.ServicePaymentId != null)
                master = ShoppingCartManager.ShoppingCartManager.GetMaster(db, db.spoPagServEmissoesDetalhes.FirstOrDefault(c => c.psd_id == request.ServicePaymentId).spoindividuos.Users.FirstOrDefault().Id, ShoppingCartTypes.AutoService, true);

            // Only when neither the id nor the service payment leads to a cart does the call fail
            // with NotFound.
            if (master == null)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, request.Language), HttpStatusCode.NotFound);

            // A method id of -1 asks for the cart's payment to be dropped rather than made.
            if (request.PaymentMethodId == -1)
            {
                //Eliminar
                try
                {
                    // ResetCart runs first, with the MB and MB WAY providers, so it acts before
                    // any ticket lines are removed.
                    ResetCart(master, mbPaymentsDictionary, mbWayDictionary, request.Language);
                    if (master.portalcarrinhocompras != null)
                    {
                        // Ticket lines (cc_bilid set) are removed only when the cart is Expired,
                        // or Pending with no deadline or a deadline already passed. A Pending cart
                        // with a deadline of 10:00 checked at 10:05 qualifies; one with a deadline
                        // of 10:30 does not.
                        if (master.portalcarrinhocompras.Any(cp => cp.cc_bilid != null)
                            && (master.ccm_estado == (short)ShoppingCartStatus.Expired || (master.ccm_estado == (short)ShoppingCartStatus.Pending && (master.ccm_validade == null || master.ccm_validade < DateTime.Now))))
                        {
                            try
                            {
                                // An enrollment is deleted only for ticket lines that also carry
                                // cc_insid; ticket lines without one are still removed below.
                                foreach (portalcarrinhocompras c in master.portalcarrinhocompras.Where(cp => cp.cc_bilid != null && cp.cc_insid != null))
                                    ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, c.cc_insid.Value);

                                // Every ticket line goes, with or without an enrollment, and is
                                // saved right away, before the cart state changes further down.
                                db.portalcarrinhocompras.RemoveRange(master.portalcarrinhocompras.Where(c => c.cc_bilid != null));
                                db.SaveChanges();
                            }
                            catch (Exception exl)
                            {
                                // The exception is logged only when a Logger was passed in.
                                if (Logger != null)
                                    Logger.LogException(exl);
                                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OcorreuUmErroAoTentarRemoverOsBilhetesDoCarrinho, request.Language), HttpStatusCode.ExpectationFailed);
                            }

                            // The cart still ends up reset; the message tells the caller its
                            // tickets were taken out.
                            Response.Message = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OCarrinhoSelecionadoContinhaBilhetesEOsMesmosForamRemovidosPorFavorTenteNovamente, request.Language);
                        }
                    }
                    // Whether or not tickets were removed, the cart goes back to state 0 with no
                    // deadline, so it no longer counts as lapsed or concluded.
                    master.ccm_estado = 0;
                    master.ccm_validade = null;
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    // Any exception raised in this branch is logged when a Logger is present and
                    // reaches the caller as ExpectationFailed.
                    if (Logger != null)
                        Logger.LogException(e);
                    throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelConcluirAOperacao, request.Language), HttpStatusCode.ExpectationFailed);
                }

                Response.ShoppingCartId = master.ccm_id;
                Response.Currency = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.Currency, request.Language);
                Response.CurrencySymbol = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.CurrencySymbol, request.Language);
                Response.HasItems = false;
                // HasItems is worked out after ticket removal, so a cart that held only tickets
                // reports false. It replaces the false set on the line above.
                Response.HasItems = master.portalcarrinhocompras != null && master.portalcarrinhocompras.Any();
                return Response;
            }
            else
            {
                ShoppingCartManager.ShoppingCartManager.ReturnList(db, master.ccm_id, request.Language);

                // The cart's payment that Payment_Create asked of this method, still pending: concluded below once its provider reports it paid.
                var asked = master.spoPagServEmissoesDetalhes?.psd_concluido == 0 && master.spoPagServEmissoesDetalhes.psd_mpoid == request.PaymentMethodId;

                // The method must be the pending one the cart asked for, or match the MPO_ID of an
                // MB WAY or card provider. A method found only among the MB providers, and not
                // asked, ends in NotFound.
                if (!asked && !mbWayDictionary.Any(c => c.Value?.MBWayBaseRequest.MPO_ID == request.PaymentMethodId)
                    && !visaDictionary.Any(c => c.Value?.VisaBaseRequest.MPO_ID == request.PaymentMethodId))
                    throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OMeioDePagamentoIndicadoNaoEstaDisponivelParaEsteCarrinho, request.Language), HttpStatusCode.NotFound);

                // The MB WAY path runs only when the method is not the one already asked; an asked
                // MB WAY method falls through to confirmation below.
                if (!asked && mbWayDictionary.Any(c => c.Value?.MBWayBaseRequest.MPO_ID == request.PaymentMethodId))
                {
                    // The service payment comes from the cart when it has one; otherwise it is
                    // loaded from request.ServicePaymentId and attached.
                    var servicePayment = master.spoPagServEmissoesDetalhes;

                    if (servicePayment == null && request.ServicePaymentId != null)
                    {
                        servicePayment = db.spoPagServEmissoesDetalhes.FirstOrDefault(c => c.psd_id == request.ServicePaymentId);

                        // Linking the cart to the service payment through ccm_psdid makes later
                        // calls find it from the cart directly.
                        master.ccm_psdid = servicePayment.psd_id;
                        // The justifications are grouped by enrollment, keeping the latest period
                        // end of each, so every enrollment adds one cart line. An enrollment with
                        // two periods gets a single line built from the later period.
                        foreach (var doc in servicePayment.spoPagServEmissoesJustificacoes
                            .GroupBy(c => new { insId = c.psj_insid })
                            .Select(c => new { insId = c.Key.insId, psj_dtterminoperiodo = c.Max(m => m.psj_dtterminoperiodo) }))
                        {
                            // The entry is found again by enrollment and that latest end; if two
                            // entries share the end, the first one supplies the line.
                            var entry = servicePayment.spoPagServEmissoesJustificacoes
                                .FirstOrDefault(m => m.psj_insid == doc.insId && m.psj_dtterminoperiodo == doc.psj_dtterminoperiodo);

                            // The new line takes its centre from the enrollment's project and uses
                            // the period end both as its end date and as cc_pagarate.
                            master.portalcarrinhocompras.Add(new portalcarrinhocompras
                            {
                                cc_cenid = entry.spoinscricoes.spocenproj.cpr_cenid,
                                cc_dtinicio = entry.psj_dtinicioperiodo,
                                cc_dtinsert = DateTime.Now,
                                cc_dtmodified = DateTime.Now,
                                cc_dttermino = entry.psj_dtterminoperiodo,
                                cc_insid = entry.psj_insid,
                                cc_pagarate = entry.psj_dtterminoperiodo,
                                cc_qt = entry.spoinscricoes.ins_quant
                            });
                        }
                    }

                    // Only a service payment that exists and has psd_concluido 0 can get an MB WAY
                    // request; a concluded one gives NotFound.
                    if (servicePayment == null || servicePayment.psd_concluido != 0)
                        throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OCarrinhoIndicadoNaoTemUmPagamentoPendente, request.Language), HttpStatusCode.NotFound);

                    string phoneNumber = request.PhoneNumber;
                    // The provider is taken from the centre of the first cart line, not from the
                    // requested method id, so that centre must be a key in mbWayDictionary.
                    var mb = mbWayDictionary[master.portalcarrinhocompras.FirstOrDefault().cc_cenid];

                    // A null entry means the cart's centre has no MB WAY provider configured.
                    if (mb == null)
                        throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OMeioDePagamentoIndicadoNaoCorrespondeAoMeioDePagamentoDoCentro, request.Language), HttpStatusCode.ExpectationFailed);

                    var mbWay = mb.MBWayBaseRequest;

                    MBWayReferenceRequestResultObject ro = new MBWayReferenceRequestResultObject();

                    // The previous method id is kept before it is overwritten, so the old MB
                    // reference can be cancelled once the new one exists. The service payment must
                    // already have a method, or .Value throws.
                    int oldMPOID = (servicePayment.psd_mpoid).Value;

                    // From here on, the service payment records the MB WAY provider's method and
                    // method-type ids.
                    servicePayment.psd_mpid = mbWay.MP_ID;
                    servicePayment.psd_mpoid = mbWay.MPO_ID;

                    #region Invoicing
                    // One of these payer records is expected to be set; both feed the SMS choice
                    // and the reference request.
                    var entPerson = servicePayment.spoindividuos;
                    var entCorp = servicePayment.spoentidades;
                    #endregion

                    // With SendSMS set, the payer is texted a link and no reference is requested
                    // now.
                    if (mb.MBWayBaseRequest.SendSMS)
                    {
                        using (MessageHelper msg = new MessageHelper())
                        {
                            var param = new Dictionary<string, string>();
                            // The ##LINK## placeholder is filled with a path holding the encoded
                            // service payment id.
                            param.Add("##LINK##", "/Payments/MBWay/" + Shared.Utils.Utilities.GuidEncoder.Encode(servicePayment.psd_id));

                            // An individual payer is texted first; otherwise an entity payer is
                            // texted. A failed send ends in ExpectationFailed, and with neither
                            // payer no SMS goes out and no error is raised.
                            if ((entPerson != null && !msg.ComposeSendSMSMessage((short)MessagesSpecialCases.PaymentMBWayReference, entPerson.ind_id, FirstUser, request.Language, phoneNumber, param, 0, "08:00", "22:00"))
                                || entCorp != null && !(msg.ComposeSendEntitySMSMessage((short)MessagesSpecialCases.PaymentMBWayReference, entCorp.ent_id, FirstUser, request.Language, phoneNumber, param, 0, "08:00", "22:00")))
                                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OEnvioDeSMSFalhou, request.Language), HttpStatusCode.ExpectationFailed);
                        }
                    }
                    else
                    {
                        // The request copies the provider settings and adds the payer and amount.
                        // A 9-digit phone such as 912345678 gets the 351 prefix, while
                        // 351912345678 is split into 351 and its last nine digits 912345678.
                        // NIF_withCountryPrefix joins the country and tax number, and name and
                        // email come from the individual when present, else from the entity.
                        Shared.Pagamentos.Interfaces.MBWayReferenceRequestObject referenceRequest = new MBWayReferenceRequestObject
                        {
                            RequestUrl = mbWay.RequestUrl,
                            RequestUrl2 = mbWay.RequestUrl2,
                            AccountId = mbWay.AccountId,
                            ApiKey = mbWay.ApiKey,
                            OperationType = mbWay.OperationType,
                            PaymentMethod = mbWay.PaymentMethod,
                            CIN = mbWay.CIN,
                            UserID = mbWay.UserID,
                            Password = mbWay.Password,
                            EntityID = mbWay.EntityID,
                            AuthorizationHeader = mbWay.AuthorizationHeader,
                            Entity = mbWay.Entity,
                            MP_ID = mbWay.MP_ID,
                            Currency = mbWay.Currency,
                            Language = mbWay.Language,
                            OrderID = servicePayment.psd_idtransacao.ToString(),
                            OrderDescription = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.PagamentoDoPortal, request.Language),
                            Name = entPerson?.ind_nome ?? entCorp?.ent_nome,
                            Email = entPerson?.ind_email ?? entCorp?.ent_email,
                            PhoneIndicative = phoneNumber.Length == 9 ? "351" : phoneNumber.Substring(0, 3),
                            Phone = phoneNumber.Length > 9 ? phoneNumber.Substring(phoneNumber.Length - 9) : phoneNumber,
                            NIF_withCountryPrefix = (entPerson?.ind_pais ?? entCorp?.ent_pais) + (entPerson?.ind_ncont ?? entCorp?.ent_ncont),
                            NIF_withoutCountryPrefix = (entPerson?.ind_ncont ?? entCorp?.ent_ncont),
                            Value = servicePayment.psd_valormin.Value,
                        };

                        {
                            // tentativa counts attempts. Since the check is <= 3, at most four
                            // calls are made: at counts 0, 1, 2 and 3.
                            int tentativa = 0;

                            // The loop ends as soon as a non-blank reference comes back. A thrown
                            // exception is swallowed and counts as one attempt.
                            while (tentativa <= 3 && string.IsNullOrWhiteSpace(ro.Reference))
                            {
                                try
                                {
                                    ro = mb.GetMBWayReference(referenceRequest);
                                    tentativa += 1;
                                }
                                catch { tentativa += 1; }
                            }

                            // Only a non-blank reference lets the payment move on; after four
                            // failed attempts the caller gets ExpectationFailed.
                            if (!string.IsNullOrWhiteSpace(ro.Reference))
                            {
                                // An old reference is cancelled only if the previous method was
                                // one of the MB providers; a previous MB WAY or card method
                                // matches nothing here.
                                var oldMBPayment = mbPaymentsDictionary.FirstOrDefault(c => c.Value != null && c.Value.MBBaseRequest.MPO_ID == oldMPOID).Value;
                                if (oldMBPayment != null)
                                {
                                var oldMB = oldMBPayment.MBBaseDelete;

                                // The delete uses psd_sibsid and psd_referencia before they are
                                // overwritten below, so this step has to come before those
                                // assignments.
                                Shared.Pagamentos.Interfaces.MBReferenceDeleteObject deleteRequest = new MBReferenceDeleteObject
                                {
                                    RequestUrl = oldMB.RequestUrl,
                                    AccountId = oldMB.AccountId,
                                    ApiKey = oldMB.ApiKey,
                                    CIN = oldMB.CIN,
                                    UserID = oldMB.UserID,
                                    Password = oldMB.Password,
                                    EntityID = oldMB.EntityID,
                                    AuthorizationHeader = oldMB.AuthorizationHeader,
                                    Entity = oldMB.Entity,
                                    ProviderID = servicePayment.psd_sibsid,
                                    Reference = (servicePayment.psd_referencia).ToString(),
                                    Value = servicePayment.psd_valormin.Value,
                                };

                                try
                                {
                                    // A failed cancellation is ignored, so the new MB WAY
                                    // reference is still stored.
                                    oldMBPayment.DeleteMBReference(deleteRequest);
                                }
                                catch { }
                                }

                                // The deadline is now plus the provider's ValidadeMinutos; with 5,
                                // a request at 10:00 expires at 10:05.
                                servicePayment.psd_datalimite = DateTime.Now.AddMinutes(mbWay.ValidadeMinutos);
                                // The entity and reference come back as text and are stored as
                                // integers, so Convert.ToInt32 needs them to be numeric.
                                servicePayment.psd_entidade = Convert.ToInt32(ro.Entity);
                                servicePayment.psd_referencia = Convert.ToInt32(ro.Reference);
                                servicePayment.psd_sibsid = ro.ProviderOrderID;

                                // The cart gets the same deadline, which the reset branch later
                                // compares with the current time.
                                master.ccm_validade = servicePayment.psd_datalimite;

                                // This single save stores the method switch, any added cart lines,
                                // the cart link and the new reference.
                                db.SaveChanges();
                            }
                            else
                                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelGerarOPedidoNaPlataformaDePagamentos, request.Language), HttpStatusCode.ExpectationFailed);
                        }
                    }

                    // Status 0 marks the MB WAY payment as started but not yet paid; the value is
                    // psd_valormin.
                    Response = new Payment { Value = servicePayment.psd_valormin.Value, Status = 0 };
                }
                else
                {
                    // This path confirms a card payment, or the pending payment the cart asked
                    // for.
                    if(visaDictionary.Any(c => c.Value?.VisaBaseRequest.MPO_ID == request.PaymentMethodId) || asked)
                    {
                        #region Validar o status da transação

                        // visa is null when only the asked condition matched, and that case is
                        // confirmed through PaymentMade instead.
                        var visa = visaDictionary.FirstOrDefault(c => c.Value?.VisaBaseRequest.MPO_ID == request.PaymentMethodId).Value;
                        VisaOperationstatusResultObject visaOperRes = null;

                        if (visa == null)
                        {
                            // PaymentMade checks the cart's service payment against the MB and MB
                            // WAY providers; if it reports false, nothing is invoiced.
                            if (!PaymentMade(master.spoPagServEmissoesDetalhes, mbPaymentsDictionary, mbWayDictionary))
                                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelObterConfirmacaoDoPagamentoPorParteDoProviderParaContinuarAOperacao_AMensagemRetornadaFoi_, request.Language), HttpStatusCode.ExpectationFailed);
                        }
                        else
                        {
                        // The status query asks about the cart's stored ccm_sibsid checkout.
                        var visaOper = new Shared.Pagamentos.Interfaces.VisaOperationstatusObject
                        {
                            AuthorizationHeader = visa.VisaBaseOperationResult.AuthorizationHeader,
                            EntityID = visa.VisaBaseOperationResult.EntityID,
                            RequestUrl = visa.VisaBaseOperationResult.RequestUrl,
                            CheckoutId = master.ccm_sibsid,
                            ApiKey = visa.VisaBaseRequest.ApiKey
                        };

                        // For every provider type except Shared_Pagamentos_SIBS_SPG, the request's
                        // resource path is added to the URL with exactly one slash. ".../status"
                        // with "/abc" becomes ".../status/abc"; a null path adds nothing but the
                        // slash.
                        if (!(visa.GetType() == typeof(Shared_Pagamentos_SIBS_SPG)))
                        {
                            visaOper.RequestUrl += (visaOper.RequestUrl.EndsWith("/") ? "" : "/")
                                                + (request.ResourcePath?.Substring(request.ResourcePath.StartsWith("/") ? 1 : 0));
                        }

                        // Test mode is on only when the PaymentProviderTest setting is present and
                        // equals "1".
                        visaOper.Teste = ConfigurationManager.AppSettings["PaymentProviderTest"] != null
                                      && ConfigurationManager.AppSettings["PaymentProviderTest"] == "1";

                        visaOperRes = visa.GetVisaOperationStatus(visaOper);

                        // The provider's error text follows the localized message in the fault.
                        if (!visaOperRes.Success)
                            throw new WebFaultException<string>($"{ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelObterConfirmacaoDoPagamentoPorParteDoProviderParaContinuarAOperacao_AMensagemRetornadaFoi_, request.Language)} {visaOperRes.ErrorMessage}", HttpStatusCode.ExpectationFailed);
                        }

                        #endregion

                        var paymentWays = ESPORT.BLL.MeiosPagamento.GetAllPWaysSelfService();
                        // The payment way is the VISA type for a card, otherwise the psd_mpid
                        // stored on the service payment.
                        var visaMP = paymentWays.FirstOrDefault(n => n.mp_id == (visa != null ? (int)ESPORT.Enums.PaymentType.VISA : master.spoPagServEmissoesDetalhes.psd_mpid));

                        // The whole cart total, or 0 when it is null, is booked as one payment
                        // dated today.
                        ESPORT.BLL.PaymentData mEntry = new ESPORT.BLL.PaymentData { P_Index = 0, P_ID = visaMP.mp_id, P_Description = visaMP.mp_descricao, P_Value = master.ccm_valortotal.GetValueOrDefault(0), P_Date = DateTime.Today };
                        var payments = new List<ESPORT.BLL.PaymentData> { mEntry };

                        var individualusersDebts = new List<ESPORT.BLL.Spo_selectDividasIndividuo>();
                        var entityusersDebts = new List<ESPORT.BLL.Spo_selectDividasEntidade>();

                        #region Preencher dividas
                        // Debts come from the individual when the cart's user is one, else from
                        // the entity. With neither, both lists stay empty.
                        if (master.Users.spoindividuos != null)
                        {
                            // Debts are fetched per cart line for that enrollment only. Both date
                            // arguments are the latest ins_inicio among the lines, or today when
                            // none is set.
                            foreach (var itd in master.portalcarrinhocompras)
                                individualusersDebts.AddRange(ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(
                                    db,
                                    true,
                                    itd.spoinscricoes.ins_indid.Value,
                                    master.portalcarrinhocompras.Max(c => c.spoinscricoes.ins_inicio) ?? DateTime.Today,
                                    master.portalcarrinhocompras.Max(c => c.spoinscricoes.ins_inicio) ?? DateTime.Today,
                                    inscid: itd.cc_insid));

                            // Each line with a positive cc_valorul marks its enrollment's level-2
                            // debt row as billed with that value, so such a row must exist in the
                            // list.
                            foreach (var item in master.portalcarrinhocompras.Where(c => c.cc_valorul > decimal.Zero))
                            {
                                individualusersDebts.FirstOrDefault(c => c.Data.ins_id == item.cc_insid && c.HierarchyLevel == 2).BillValue = item.cc_valorul.GetValueOrDefault(0);
                                individualusersDebts.FirstOrDefault(c => c.Data.ins_id == item.cc_insid && c.HierarchyLevel == 2).BILL = true;
                            }
                        }
                        else if (master.Users.spoentidades != null)
                        {
                            foreach (var ito in master.portalcarrinhocompras)
                                entityusersDebts.AddRange(ESPORT.BLL.Dividas.GetEntityDebtsWrapped(
                                    db,
                                    true,
                                    ito.spoinscricoes.ins_entid.Value,
                                    master.portalcarrinhocompras.Max(c => c.spoinscricoes.ins_inicio) ?? DateTime.Today,
                                    master.portalcarrinhocompras.Max(c => c.spoinscricoes.ins_inicio) ?? DateTime.Today,
                                    inscid: ito.cc_insid));

                            foreach (var item in master.portalcarrinhocompras.Where(c => c.cc_valorul > decimal.Zero))
                            {
                                // Same marking as for individuals, applied to the entity's debt
                                // rows.
                                entityusersDebts.FirstOrDefault(c => c.Data.ins_id == item.cc_insid && c.HierarchyLevel == 2).BillValue = item.cc_valorul.GetValueOrDefault(0);
                                entityusersDebts.FirstOrDefault(c => c.Data.ins_id == item.cc_insid && c.HierarchyLevel == 2).BILL = true;
                            }
                        }
                        #endregion

                        #region Dados para Documento e Configuração
                        // Document data comes from the first cart line's enrollment; entity data
                        // is loaded only when that enrollment has ins_entid.
                        var indData = db.spo_selectIndividuo(master.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_indid, null).First();
                        var entData = master.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_entid == null ? null : db.spo_selectEntidade(master.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_entid).First();

                        // The configuration is loaded once here and passed to invoice issuing.
                        ESPORT.BLL.Configuration conf = new ESPORT.BLL.Configuration();
                        conf.GetConf(200);

                        ESPORT.BLL.Seller s;

                        // The seller is the individual's IND_INDIDGC, else the entity's
                        // ENT_INDIDGC, else FirstUser. Its name is ind_nomecartao of that
                        // individual, which must exist.
                        if (indData != null && indData.IND_INDIDGC != null)
                            s = new ESPORT.BLL.Seller(indData.IND_INDIDGC.Value, db.spoindividuos.FirstOrDefault(c => c.ind_id == indData.IND_INDIDGC).ind_nomecartao);
                        else if (entData != null && entData.ENT_INDIDGC != null)
                            s = new ESPORT.BLL.Seller(entData.ENT_INDIDGC.Value, db.spoindividuos.FirstOrDefault(c => c.ind_id == entData.ENT_INDIDGC).ind_nomecartao);
                        else
                            s = new ESPORT.BLL.Seller(FirstUser, db.spoindividuos.FirstOrDefault(c => c.ind_id == FirstUser).ind_nomecartao);

                        #endregion

                        #region Emitir Facturas
                        List<spodocumentos_master> masters = new List<spodocumentos_master>();
                        bool needToGenerateReceipt = false;

                        try
                        {
                            // The connection is opened explicitly before the transaction begins,
                            // and an exception here, such as the connection already being open, is
                            // ignored.
                            db.Database.Connection.Open();
                        }
                        catch { }

                        // The subscription, the invoices, the concluded states and the document
                        // lookups all run inside this transaction.
                        using (var transaction = db.Database.BeginTransaction())
                        {
                            // A recurring card payment stores a subscription whose mandate id is
                            // the token from the card status result, with the cart total as its
                            // amount.
                            if (request.RecurringVisa)
                            {
                                db.spoMBWAYSubcriptions.Add(new spoMBWAYSubcriptions
                                {
                                    mbs_amount = payments.Sum(p => p.P_Value),
                                    mbs_cenid = master.portalcarrinhocompras.FirstOrDefault().cc_cenid,
                                    mbs_dtfrom = DateTime.Now,
                                    mbs_dtinsert = DateTime.Now,
                                    mbs_dtmodified = DateTime.Now,
                                    mbs_entid = master.Users.spoentidades?.ent_id,
                                    mbs_indid = master.Users.spoindividuos?.ind_id,
                                    mbs_mandateid = visaOperRes.Token,
                                    mbs_opinsert = FirstUser,
                                    mbs_opmodified = FirstUser,
                                    mbs_paymentmethod = "CARD",
                                    mbs_providertransactionid = master.ccm_sibsid,
                                    mbs_status = 1
                                });
                            }

                            if (master.Users.spoindividuos != null)
                            {
                                // Invoice issuing takes the booked payment and the marked debts,
                                // and returns the issued document headers in masters plus the
                                // receipt flag.
                                ESPORT.BLL.Dividas.doInvoiceIssue(master.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_indid.Value, false, payments, "", "0", individualusersDebts, master.portalcarrinhocompras.FirstOrDefault().cc_cenid, indData, paymentWays, conf,
                                    s, FirstUser, db.Database.Connection.ConnectionString.ToString(), out needToGenerateReceipt, out masters, ref db);
                            }
                            else if (master.Users.spoentidades != null)
                            {
                                string fieldMonthString = null, fieldYearString = null, fieldleventonumber = null, fieldNumber = null, fieldEvento = null;
                                Exception needToGenerateReceiptException = null;

                                // The entity variant works the same way; its extra out values are
                                // not read afterwards.
                                ESPORT.BLL.Dividas.doEntityInvoiceIssue(master.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_entid.Value, false, out fieldMonthString, out fieldYearString, out fieldleventonumber, out fieldNumber, out fieldEvento, out needToGenerateReceiptException, payments, "", "0", entityusersDebts, master.portalcarrinhocompras.FirstOrDefault().cc_cenid, entData, paymentWays, conf,
                                    s, FirstUser, db.Database.Connection.ConnectionString.ToString(), out needToGenerateReceipt, out masters, ref db);
                            }

                            // The cart goes to state 1 with no deadline, and its service payment
                            // is marked concluded. A later call then fails the pending check.
                            master.ccm_validade = null;
                            master.ccm_estado = 1;
                            if (master.spoPagServEmissoesDetalhes != null) master.spoPagServEmissoesDetalhes.psd_concluido = 1;

                            db.SaveChanges();

                            var document = new List<Document>();

                            List<ESPORT.BLL.MasterDocumento> masterDocuments = new List<ESPORT.BLL.MasterDocumento>();

                            #region Get master information
                            // Document details are read through a second context created by
                            // EFLoader.
                            using (var dbl = ESPORT.DataModel.EFLoader.LoadInstance())
                            {
                                masterDocuments = new List<ESPORT.BLL.MasterDocumento>();
                                foreach (var itemmaster in masters)
                                {
                                    var dbmaster = dbl.spodocumentos_master.FirstOrDefault(c =>
                                        c.cma_centro == itemmaster.cma_centro && c.cma_codtd == itemmaster.cma_codtd && c.cma_empid == itemmaster.cma_empid && c.cma_numero == itemmaster.cma_numero);
                                    var empresa = dbl.spo_selectEmpresa(itemmaster.cma_empid).FirstOrDefault();
                                    var delegacao = dbl.spocentros.Where(p => p.cen_id == itemmaster.cma_centro).FirstOrDefault();
                                    var doctipo = dbl.spotdocumentos.Where(t => t.tdo_empid == itemmaster.cma_empid && t.tdo_deleg == itemmaster.cma_centro && t.tdo_codtd == itemmaster.cma_codtd).FirstOrDefault();
                                    // Each issued header is wrapped with its company, centre and
                                    // document type, and labelled with the localized original-copy
                                    // text.
                                    ESPORT.BLL.MasterDocumento md = new ESPORT.BLL.MasterDocumento(dbl, dbmaster, doctipo, empresa, delegacao, 1);

                                    md.CopyDescription = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.Original, request.Language);
                                    masterDocuments.Add(md);
                                }

                                dbl.SaveChanges();

                                try
                                {
                                    // The contract id comes from the first line whose fee has a
                                    // contract model. A failure to build or email documents is
                                    // swallowed, so the payment is still committed.
                                    CreateDocumentAndSendEmail(masterDocuments, s.UserName, master.portalcarrinhocompras.FirstOrDefault().cc_cenid, master.portalcarrinhocompras.FirstOrDefault(c => c.spoinscricoes.spotaxas?.spotaxdocumentos?.spocontratosmodelos != null)?.cc_insid.ToString(), master, FirstUser, request.Language, Logger);
                                }
                                catch { }

                                try
                                {
                                    // The key joins empid, centro, codtd and numero of the first
                                    // document, such as "1-3-FR-42". With no documents the
                                    // exception is swallowed and the result has no document.
                                    document = GetDocument(masterDocuments[0].Master.cma_empid + "-" + masterDocuments[0].Master.cma_centro + "-" + masterDocuments[0].Master.cma_codtd + "-" + masterDocuments[0].Master.cma_numero, request.Language);
                                }
                                catch { }
                            }
                            #endregion

                            // The commit comes before the documents are linked to the cart, so the
                            // linking save below happens after it.
                            transaction.Commit();

                            #region update master information
                            foreach (var itemmaster in masters)
                            {
                                // Each issued document is found again in the main context by its
                                // four-part key and linked to this cart.
                                var dbmaster = db.spodocumentos_master.FirstOrDefault(c =>
                                    c.cma_empid == itemmaster.cma_empid && c.cma_centro == itemmaster.cma_centro && c.cma_codtd == itemmaster.cma_codtd && c.cma_numero == itemmaster.cma_numero);

                                if (dbmaster != null)
                                    dbmaster.cma_ccmid = master.ccm_id;
                            }

                            db.SaveChanges();
                            #endregion

                            #region Invoice integration (the issued documents to the invoicing system of spoconf 710-716)
                            var invoiceIntegrator = ESPORT.BLLv3.Integration.Integration.InvoiceIntegrator;
                            // Integration runs only when an invoice integrator is configured.
                            if (invoiceIntegrator != null)
                                using (var invoiceProcessor = new ESPORT.BLLv3.Integration.InvoiceProcessor())
                                {
                                    string integrationMsg = string.Empty;
                                    // mbSystem is the online payment method whose provider matches
                                    // the integration system; it can be null.
                                    var mbSystem = db.spomeiospagamento_online.FirstOrDefault(p => p.mpo_provider == Shared.Integration.Common.Configuration.InvoiceIntegrationConfig.System);
                                    if (master.Users.spoindividuos != null)
                                        invoiceProcessor.IntegrateInvoices(masters, individualusersDebts, indData, FirstUser, invoiceIntegrator, ref integrationMsg, mbSystem);
                                    else if (master.Users.spoentidades != null)
                                        invoiceProcessor.IntegrateInvoices(masters, entityusersDebts, entData, FirstUser, invoiceIntegrator, ref integrationMsg, mbSystem);
                                }
                            #endregion

                            // Status 1 marks the cart as paid and invoiced; Document is the first
                            // document fetched above, if any.
                            Response = new Payment { Document = document.FirstOrDefault(), Status = 1 };
                        }
                        #endregion
                    }
                }
                // Both the MB WAY and card paths end here, where the cart id and currency fields
                // are added to the Status set above.
                Response.ShoppingCartId = master.ccm_id;
                Response.Currency = Internal.Currency;
                Response.CurrencySymbol = Internal.CurrencySymbol;
                return Response;
            }
        }
    }
}
