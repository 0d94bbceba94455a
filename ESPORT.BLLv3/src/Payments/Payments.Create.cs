/*
 * Creates the online payment for a shopping cart. It loads the active centres and online payment
 * methods and lets GetProviders fill one provider dictionary per kind, keyed by centre, then picks
 * the provider of the cart's centre whose method matches the request. A pending, unconcluded
 * payment is reset first. Then a new transaction number and detail row are built, the chosen
 * provider is called, and its reference or checkout data is copied into the detail and the answer.
 * The detail, linked to the cart, and the cart's new state are stored in one SaveChanges, which is
 * reached only after a provider call succeeds.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Configuration;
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
        /// Asks the centre's provider for the cart's payment (MB reference, MB WAY or card
        /// checkout) and keeps it as the cart's payment detail (spoPagServEmissoesDetalhes), which
        /// Payment_Update and the notifications then conclude. tamanho is the number of digits of
        /// the order id; spoconf4400 the days an MB reference may be paid in.
        /// </summary>
        public Payment Payment_Create(string id, PaymentInputParameters request, Guid FinalConsumer, Guid FirstUser, ILogger Logger, int tamanho, int spoconf4400)
        {
            // A centre whose cen_status is null counts as active, as does one set to true; both
            // lists feed GetProviders, which fills the three dictionaries below by ref.
            var spos = GetSpocentros().Where(c => c.cen_status == null || c.cen_status == true).ToList();
            var mpos = db.spomeiospagamento_online.Where(c => c.mpo_status == true).ToList();

            Dictionary<string, IMBPaymentsReferenceRequest> mbPaymentsDictionary = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> mbWayDictionary = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> visaDictionary = null;

            PaymentMethods.PaymentMethods.GetProviders(mpos, spos, ref mbPaymentsDictionary, ref mbWayDictionary, ref visaDictionary);

            // The id must be the numeric cart id: a blank id gives one message, a non-number
            // another, and an unknown number gives NotFound with the second message.
            if (string.IsNullOrWhiteSpace(id))
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.TemDeIndicarOIDDoCarrinhoDeCompras, request.Language), HttpStatusCode.ExpectationFailed);

            if (!int.TryParse(id, out int ccm_id))
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, request.Language), HttpStatusCode.ExpectationFailed);

            var master = db.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_id == ccm_id);

            if (master == null)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, request.Language), HttpStatusCode.NotFound);

            // A cart with no lines cannot be paid, so an empty or missing item collection stops
            // here, before any provider is called.
            if (master.portalcarrinhocompras == null || !master.portalcarrinhocompras.Any())
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoExistemItensNoCarrinhoDeCompras, request.Language), HttpStatusCode.ExpectationFailed);

            var cart = ShoppingCartManager.ShoppingCartManager.ReturnList(db, master.ccm_id, request.Language);
            // The whole cart is charged through the centre of its first line, so the provider
            // lookups below use that centre only.
            var cenId = master.portalcarrinhocompras.First().cc_cenid;
            // The total comes from the recalculated cart when ReturnList gives one, else from the
            // stored ccm_valortotal, else 0.
            var value = cart?.TotalValue ?? master.ccm_valortotal.GetValueOrDefault(0);

            // A kind qualifies only when its dictionary has a provider for the cart's centre and
            // that provider's MPO_ID equals request.PaymentMethodId; if more than one kind
            // matched, the branches below take MB reference first, then MB WAY, then card.
            var mb = mbPaymentsDictionary.TryGetValue(cenId, out var mbc) && mbc?.MBBaseRequest.MPO_ID == request.PaymentMethodId ? mbc : null;
            var mbWay = mbWayDictionary.TryGetValue(cenId, out var mwc) && mwc?.MBWayBaseRequest.MPO_ID == request.PaymentMethodId ? mwc : null;
            var visa = visaDictionary.TryGetValue(cenId, out var vc) && vc?.VisaBaseRequest.MPO_ID == request.PaymentMethodId ? vc : null;

            if (mb == null && mbWay == null && visa == null)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OMeioDePagamentoIndicadoNaoEstaDisponivelParaEsteCarrinho, request.Language), HttpStatusCode.NotFound);

            // A pending payment is cancelled at the provider before a new one is asked for.
            if (master.spoPagServEmissoesDetalhes != null && master.spoPagServEmissoesDetalhes.psd_concluido == 0)
                ResetCart(master, mbPaymentsDictionary, mbWayDictionary, request.Language);

            // The cart's user may be a person or an entity; each name, e-mail, country and tax
            // number sent to the provider takes the person's value first and the entity's when
            // that is null, while a given request.Email wins over both.
            var entPerson = master.Users?.spoindividuos;
            var entCorp = master.Users?.spoentidades;

            // The transaction number is one above the highest stored psd_idtransacao, starting at
            // 1 when none is stored; it also becomes the order id the provider sees.
            var transaction = (db.spoPagServEmissoesDetalhes.Max(c => c.psd_idtransacao) ?? 0) + 1;
            // PadLeft only widens short numbers: with tamanho 8, transaction 42 becomes 00000042,
            // a number with more digits than tamanho is left as is, and tamanho 0 or less sends it
            // unpadded.
            var orderId = tamanho > 0 ? transaction.ToString().PadLeft(tamanho, '0') : transaction.ToString();

            // psd_concluido 0 marks the detail as not yet concluded, the state that makes a later
            // call for this cart reset it; valormin and valormax both hold the exact total.
            var detail = new spoPagServEmissoesDetalhes
            {
                psd_id = Guid.NewGuid(),
                psd_nemissao = 0,
                psd_indid = entPerson?.ind_id,
                psd_entid = entCorp?.ent_id,
                psd_status = true,
                psd_dataprocessamento = DateTime.Now,
                psd_valormin = value,
                psd_valormax = value,
                psd_idtransacao = transaction,
                psd_concluido = 0,
                psd_centro = cenId
            };

            var response = new Payment { Value = value, Status = 0 };

            if (mb != null)
            {
                // The MB reference request copies the provider's configured endpoints and
                // credentials and adds this order's data; the reference stays payable for
                // spoconf4400 days from now.
                var b = mb.MBBaseRequest;
                var ro = mb.GetMBReference(new MBReferenceRequestObject
                {
                    RequestUrl = b.RequestUrl, RequestUrl2 = b.RequestUrl2, AccountId = b.AccountId, ApiKey = b.ApiKey, OperationType = b.OperationType,
                    PaymentMethod = b.PaymentMethod, CIN = b.CIN, UserID = b.UserID, Password = b.Password, EntityID = b.EntityID,
                    AuthorizationHeader = b.AuthorizationHeader, LastUsedReference = b.LastUsedReference, Entity = b.Entity, Currency = b.Currency,
                    Language = b.Language, MP_ID = b.MP_ID, MPO_ID = b.MPO_ID, MPO_Descricao = b.MPO_Descricao, CanDelete = b.CanDelete,
                    AllowsHours = b.AllowsHours, DelayHours = b.DelayHours,
                    NOfDaysForReferencePayment = spoconf4400,
                    OrderID = orderId,
                    OrderDescription = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.PagamentoDoPortal, request.Language),
                    StartDate = DateTime.Now,
                    EndDate = DateTime.Now.AddDays(spoconf4400),
                    Name = entPerson?.ind_nome ?? entCorp?.ent_nome,
                    Email = request.Email ?? entPerson?.ind_email ?? entCorp?.ent_email,
                    NIF_withCountryPrefix = (entPerson?.ind_pais ?? entCorp?.ent_pais) + (entPerson?.ind_ncont ?? entCorp?.ent_ncont),
                    NIF_withoutCountryPrefix = entPerson?.ind_ncont ?? entCorp?.ent_ncont,
                    Value = value
                });

                // A missing answer or a blank reference aborts with ExpectationFailed before this
                // call's detail is stored.
                if (ro == null || string.IsNullOrWhiteSpace(ro.Reference))
                    throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelGerarOPedidoNaPlataformaDePagamentos, request.Language), HttpStatusCode.ExpectationFailed);

                detail.psd_mpid = b.MP_ID;
                detail.psd_mpoid = b.MPO_ID;
                detail.psd_datalimite = DateTime.Now.AddDays(spoconf4400);
                // Entity and reference are stored as integers, so Convert.ToInt32 throws if the
                // provider returns non-numeric text.
                detail.psd_entidade = Convert.ToInt32(ro.Entity);
                detail.psd_referencia = Convert.ToInt32(ro.Reference);
                detail.psd_sibsid = ro.ProviderOrderID;

                response.Entity = ro.Entity;
                response.Reference = ro.Reference;
                response.Provider = b.MPO_Descricao;
            }
            else if (mbWay != null)
            {
                var w = mbWay.MBWayBaseRequest;
                // A null phone is treated as empty, which sends indicative 351 and an empty
                // number.
                string phoneNumber = request.PhoneNumber ?? "";
                // The phone is split by length: 351912345678 (12 digits) gives indicative 351 (the
                // first three digits) and number 912345678 (the last nine), while nine digits or
                // fewer are sent whole with indicative 351.
                var ro = mbWay.GetMBWayReference(new MBWayReferenceRequestObject
                {
                    RequestUrl = w.RequestUrl, RequestUrl2 = w.RequestUrl2, AccountId = w.AccountId, ApiKey = w.ApiKey, OperationType = w.OperationType,
                    PaymentMethod = w.PaymentMethod, CIN = w.CIN, UserID = w.UserID, Password = w.Password, EntityID = w.EntityID,
                    AuthorizationHeader = w.AuthorizationHeader, Entity = w.Entity, MP_ID = w.MP_ID, Currency = w.Currency, Language = w.Language,
                    OrderID = orderId,
                    OrderDescription = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.PagamentoDoPortal, request.Language),
                    Name = entPerson?.ind_nome ?? entCorp?.ent_nome,
                    Email = request.Email ?? entPerson?.ind_email ?? entCorp?.ent_email,
                    PhoneIndicative = phoneNumber.Length <= 9 ? "351" : phoneNumber.Substring(0, 3),
                    Phone = phoneNumber.Length > 9 ? phoneNumber.Substring(phoneNumber.Length - 9) : phoneNumber,
                    NIF_withCountryPrefix = (entPerson?.ind_pais ?? entCorp?.ent_pais) + (entPerson?.ind_ncont ?? entCorp?.ent_ncont),
                    NIF_withoutCountryPrefix = entPerson?.ind_ncont ?? entCorp?.ent_ncont,
                    Value = value
                });

                if (ro == null || string.IsNullOrWhiteSpace(ro.Reference))
                    throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelGerarOPedidoNaPlataformaDePagamentos, request.Language), HttpStatusCode.ExpectationFailed);

                detail.psd_mpid = w.MP_ID;
                detail.psd_mpoid = w.MPO_ID;
                detail.psd_MBWayPhone = phoneNumber;
                // An MB WAY request expires after the provider's ValidadeMinutos minutes, not
                // after the day count used for MB references.
                detail.psd_datalimite = DateTime.Now.AddMinutes(w.ValidadeMinutos);
                detail.psd_entidade = Convert.ToInt32(ro.Entity);
                detail.psd_referencia = Convert.ToInt32(ro.Reference);
                detail.psd_sibsid = ro.ProviderOrderID;

                // MB WAY answers fill only the reference; entity and provider name stay unset in
                // the response.
                response.Reference = ro.Reference;
            }
            else
            {
                // visa is non-null here because the earlier check rejected the case where all
                // three were null.
                var v = visa.VisaBaseRequest;
                // The card checkout is requested for one day, with Teste true only when the
                // PaymentProviderTest app setting is exactly "1".
                var ro = visa.GetVisaRequest(new VisaRequestObject
                {
                    RequestUrl = v.RequestUrl, CheckoutUrl = v.CheckoutUrl, EntityID = v.EntityID, Currency = v.Currency, PaymentType = v.PaymentType,
                    AuthorizationHeader = v.AuthorizationHeader, Entity = v.Entity, ApiKey = v.ApiKey, OperationType = v.OperationType,
                    MP_ID = v.MP_ID, MPO_ID = v.MPO_ID, MPO_Descricao = v.MPO_Descricao,
                    OrderID = orderId,
                    OrderDescription = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.PagamentoDoPortal, request.Language),
                    Amount = value,
                    StartDate = DateTime.Now,
                    EndDate = DateTime.Now.AddDays(1),
                    Teste = ConfigurationManager.AppSettings["PaymentProviderTest"] == "1",
                    RecurringVisa = request.RecurringVisa,
                    CustomerName = entPerson?.ind_nome ?? entCorp?.ent_nome,
                    CustomerEmail = request.Email ?? entPerson?.ind_email ?? entCorp?.ent_email,
                    NIF_withCountryPrefix = (entPerson?.ind_pais ?? entCorp?.ent_pais) + (entPerson?.ind_ncont ?? entCorp?.ent_ncont)
                });

                // When an answer exists, the provider's own error text is appended to the
                // localised message; a null answer adds nothing after it.
                if (ro == null || !ro.Success)
                    throw new WebFaultException<string>($"{ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelGerarOPedidoNaPlataformaDePagamentos, request.Language)} {ro?.ErrorMessage}", HttpStatusCode.ExpectationFailed);

                detail.psd_mpid = v.MP_ID;
                detail.psd_mpoid = v.MPO_ID;
                // The checkout id is kept both on the detail and on the cart (ccm_sibsid, with its
                // insert time); no other branch writes to the cart before the common steps.
                detail.psd_sibsid = ro.CheckoutId;
                master.ccm_sibsid = ro.CheckoutId;
                master.ccm_sibsdtinsert = DateTime.Now;

                response.CheckoutId = ro.CheckoutId;
                response.FormContext = ro.FormContext;
                response.CheckoutUrl = ro.ProviderUrl;
                response.CheckoutScriptUrl = v.CheckoutUrl;
            }

            // The new detail is added and made the cart's current payment; ccm_estado 2 is the
            // state this method gives a cart whose payment has been requested.
            db.spoPagServEmissoesDetalhes.Add(detail);

            master.spoPagServEmissoesDetalhes = detail;
            master.ccm_estado = 2;
            // The card branch sets no psd_datalimite, so for card payments the cart validity and
            // the answer's ExpirationDate take that field's unset value.
            master.ccm_validade = detail.psd_datalimite;
            master.ccm_valortotal = value;
            master.ccm_consumidorfinal = request.FinalConsumer;
            master.ccm_email = request.Email;
            master.ccm_dtcheckout = DateTime.Now;

            // One SaveChanges stores the detail and every cart change together, so a failed save
            // leaves neither behind.
            db.SaveChanges();

            response.ExpirationDate = detail.psd_datalimite;
            response.ShoppingCartId = master.ccm_id;
            response.HasItems = true;
            // Currency name and symbol come from the localised resources for request.Language, not
            // from the provider.
            response.Currency = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.Currency, request.Language);
            response.CurrencySymbol = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.CurrencySymbol, request.Language);

            return response;
        }
    }
}
