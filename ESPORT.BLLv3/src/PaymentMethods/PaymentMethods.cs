/*
 * Works out which online payment methods a checkout may offer, using per-center payment providers
 * kept in three static dictionaries (MB reference, MB Way, Visa) keyed by center id. GetProviders
 * builds those dictionaries once per process through the initialization routine and afterwards
 * hands back the cached instances, so whichever of Init or GetPaymentMethods runs first decides
 * their content. GetPaymentMethods either lists every configured method through GetAllMethods or
 * loads the shopping cart, gathers the centers of its items and returns at most one method per
 * kind. UpdateLastReference separately stores the last reference issued for the SIBS CheckDigit
 * provider.
 */
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Extensions;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using PaymentType = ESPORT.Enums.PaymentType;
using ESPORT.Resources;
using ESPORT.BLLv3.ShoppingCartManager;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.PaymentMethods
{
    /// <summary>
    /// Database access comes through the inherited db context and GetSpocentros from BaseManager.
    /// </summary>
    public class PaymentMethods : BaseManager
    {
        /// <summary>
        /// Process-wide cache shared by every instance; keys are compared with cart center ids,
        /// values may be null and are skipped wherever the dictionary is read.
        /// </summary>
        private static Dictionary<string, IMBPaymentsReferenceRequest> MBProvider { get; set; }
        private static Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProvider { get; set; }
        private static Dictionary<string, IVisaPaymentsReferenceRequest> VisaProvider { get; set; }

        /// <summary>
        /// Flow: cached providers, then either the full list, or the cart's centers filtered
        /// against the providers. Each failure is reported as a WebFaultException with status
        /// ExpectationFailed and a message in the requested language.
        /// </summary>
        public List<PaymentMethod> GetPaymentMethods(string id, PaymentMethodsInputParameters request)
        {


            // Centers whose status is null count as active here, unlike in Init, which passes
            // every center; this only matters when this call is the one that fills the cache.
            List<spocentros> LstCens = GetSpocentros().Where(c => c.cen_status == true || c.cen_status == null).ToList();
            List<spomeiospagamento_online> LstMeiosPagamento = db.spomeiospagamento_online.Where(c => c.mpo_status == true).ToList();

            Dictionary<string, IMBPaymentsReferenceRequest> MBProvider2 = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProvider2 = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> VisaProvider2 = null;

            // After this call the three local dictionaries are non-null and are the same instances
            // as the static properties read further down.
            GetProviders(LstMeiosPagamento, LstCens, ref MBProvider2, ref MBWayProvider2, ref VisaProvider2);

            // With GetAll the cart is never loaded, so ShoppingCartId and Type are not needed.
            if (request.GetAll)
            {

                return GetAllMethods(MBProvider2, MBWayProvider2, VisaProvider2);
            }

            // A missing cart and a cart with no line rows are both rejected with the same message.
            var carrinhoCompras = ESPORT.BLLv3.ShoppingCartManager.ShoppingCartManager.GetMaster(db, request.ShoppingCartId, request.Type, false);
            if (carrinhoCompras == null || carrinhoCompras.portalcarrinhocompras.Count() == 0)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoExistemItensNoCarrinhoDeCompras, request.Language), HttpStatusCode.ExpectationFailed);
            }

            List<PaymentMethod> items = new List<PaymentMethod>();
            var shoppingCart = ESPORT.BLLv3.ShoppingCartManager.ShoppingCartManager.ReturnList(db, carrinhoCompras.ccm_id, request.Language, null);
            // A cart that costs nothing needs no payment: a single entry with Id 0 and type
            // ValorNulo is returned, and no provider check runs, even if no center has a provider.
            if (shoppingCart.TotalValue == 0)
            {
                items.Add(new PaymentMethod() { Description = Utilities.GetResourceWithCulture(typeof(Internal), Internal.Concluir, request.Language), Id = 0, PaymentType = (int)PaymentType.ValorNulo });
                return items;
            }
            // Every item kind contributes its center ids; the final Distinct leaves one entry per
            // center, e.g. a ticket and a service from the same center yield a single id.
            List<string> cenIDs = new List<string>();
            cenIDs.AddRange((shoppingCart.Tickets.Select(c => c.Center.Id)).Distinct().ToList());
            cenIDs.AddRange((shoppingCart.Activities.Select(c => c.Center.Id)).Distinct().ToList());
            cenIDs.AddRange((shoppingCart.Debts.Select(c => c.Center.Id)).Distinct().ToList());
            cenIDs.AddRange((shoppingCart.Reservations.Select(c => c.Center.Id)).Distinct().ToList());
            cenIDs.AddRange((shoppingCart.Services.Select(c => c.Center.Id)).Distinct().ToList());
            cenIDs.AddRange((shoppingCart.Vouchers.Select(c => c.Center.Id)).Distinct().ToList());
            cenIDs = cenIDs.Distinct().ToList();


            // Only providers of centers present in the cart are kept; each list may hold the same
            // provider object several times when several centers share it.
            List<IMBPaymentsReferenceRequest> mbItems = MBProvider.Where(c => c.Value != null && cenIDs.Any(i => i == c.Key)).Select(c => c.Value).ToList();
            List<IMBWayPaymentsReferenceRequest> mbWayItems = MBWayProvider.Where(c => c.Value != null && cenIDs.Any(i => i == c.Key)).Select(c => c.Value).ToList();
            List<IVisaPaymentsReferenceRequest> visaProvider = VisaProvider.Where(c => c.Value != null && cenIDs.Any(i => i == c.Key)).Select(c => c.Value).ToList();


            // The nested checks throw only when all three kinds are empty, i.e. no center in the
            // cart has any active provider. The null tests never succeed because ToList always
            // returns a list.
            if (mbItems == null || mbItems.Select(c => c.MBBaseRequest.MPO_ID).Distinct().Count() == 0)
            {
                if (mbWayItems == null || mbWayItems.Select(c => c.MBWayBaseRequest.MPO_ID).Distinct().Count() == 0)
                {
                    if (visaProvider == null || visaProvider.Select(c => c.VisaBaseRequest.MPO_ID).Distinct().Count() == 0)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoExistemMeiosDePagamentoValidosParaOCentro, request.Language), HttpStatusCode.ExpectationFailed);
                    }
                }

            }

            // A kind is rejected when its matching centers point at more than one method id.
            // Example: centers A and B both using MB method 3 pass; A using 3 and B using 5 throw,
            // even if MB Way would have matched.
            if (mbItems != null && mbItems.Select(c => c.MBBaseRequest.MPO_ID).Distinct().Count() > 1 || (mbWayItems != null && mbWayItems.Select(c => c.MBWayBaseRequest.MPO_ID).Distinct().Count() > 1 || (visaProvider != null && visaProvider.Select(c => c.VisaBaseRequest.MPO_ID).Distinct().Count() > 1)))
            {

                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OCarrinhoDeComprasTemItensDeCentrosComMeiosDePagamentoDiferentes_ApenasEPossivelEfectuarOPagamentoDeItemsDoMesmoCentroOuDeCentrosQueTenhamOMesmoMeioDePagamento, request.Language), HttpStatusCode.ExpectationFailed);


            }

            // After the check above every provider in a non-empty list carries the same MPO_ID, so
            // the first one stands for all. Provider is the implementing type's namespace without
            // the "Shared.Pagamentos." prefix, e.g. "Shared.Pagamentos.X" becomes "X".
            if (mbItems != null && mbItems.Count > 0)
            {
                // IsRecurring falls back to false when the method row is not found or its flag is
                // null.
                items.Add(new PaymentMethod()
                {
                    Id = mbItems.FirstOrDefault().MBBaseRequest.MPO_ID,
                    Description = mbItems.FirstOrDefault().MBBaseRequest.MPO_Descricao,
                    Provider = mbItems.FirstOrDefault().GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                    PaymentType = (int)PaymentType.Referencia,
                    PaymentTypeDescription = ((PaymentType)(int)PaymentType.Referencia).GetEnumDescription(),
                    MBAllowsHours = mbItems.FirstOrDefault().MBBaseRequest.AllowsHours,
                    IsRecurring = db.spomeiospagamento_online.Find(mbItems.FirstOrDefault().MBBaseRequest.MPO_ID)?.mpo_recorrente ?? false
                });
            }

            // Same pattern as the MB block; MB Way also reports how many minutes the customer has
            // to accept.
            if (mbWayItems != null && mbWayItems.Count > 0)
            {
                items.Add(new PaymentMethod()
                {
                    Id = mbWayItems.FirstOrDefault().MBWayBaseRequest.MPO_ID,
                    Description = mbWayItems.FirstOrDefault().MBWayBaseRequest.MPO_Descricao,
                    Provider = mbWayItems.FirstOrDefault().GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                    PaymentType = (int)PaymentType.MBWay,
                    PaymentTypeDescription = ((PaymentType)(int)PaymentType.MBWay).GetEnumDescription(),
                    MBWayMinutesToAccept = mbWayItems.FirstOrDefault().MBWayBaseRequest.ValidadeMinutos,
                    IsRecurring = db.spomeiospagamento_online.Find(mbWayItems.FirstOrDefault().MBWayBaseRequest.MPO_ID)?.mpo_recorrente ?? false
                });
            }

            // The Visa entry carries neither hours nor acceptance minutes.
            if (visaProvider != null && visaProvider.Count > 0)
            {
                items.Add(new PaymentMethod()
                {
                    Id = visaProvider.FirstOrDefault().VisaBaseRequest.MPO_ID,
                    Description = visaProvider.FirstOrDefault().VisaBaseRequest.MPO_Descricao,
                    Provider = visaProvider.FirstOrDefault().GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                    PaymentType = (int)PaymentType.VisaPayment,
                    PaymentTypeDescription = ((PaymentType)(int)PaymentType.VisaPayment).GetEnumDescription(),
                    IsRecurring = db.spomeiospagamento_online.Find(visaProvider.FirstOrDefault().VisaBaseRequest.MPO_ID)?.mpo_recorrente ?? false
                });
            }

            // The list holds one to three entries, at most one per kind, in the order MB, MB Way,
            // Visa.
            return items;
        }

        /// <summary>
        /// Parameters shadow the static properties of the same names, so this method works only on
        /// the dictionaries it is given.
        /// </summary>
        public List<PaymentMethod> GetAllMethods(Dictionary<string, IMBPaymentsReferenceRequest> MBProvider, Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProvider, Dictionary<string, IVisaPaymentsReferenceRequest> VisaProvider)
        {
            List<PaymentMethod> items = new List<PaymentMethod>();


            // Providers are reduced to distinct method ids, so centers sharing a method yield a
            // single entry; e.g. three centers on MB method 3 and one on method 5 give ids 3 and
            // 5.
            List<int> mbRefOfProviders = MBProvider != null ? MBProvider.Where(c => c.Value != null).Select(c => c.Value.MBBaseRequest.MPO_ID).Distinct().ToList() : null;
            List<int> mbWayRefOfProviders = MBWayProvider != null ? MBWayProvider.Where(c => c.Value != null).Select(c => c.Value.MBWayBaseRequest.MPO_ID).Distinct().ToList() : null;
            List<int> visaRefOfProviders = VisaProvider != null ? VisaProvider.Where(c => c.Value != null).Select(c => c.Value.VisaBaseRequest.MPO_ID).Distinct().ToList() : null;
            

            // The loops below enumerate these lists directly; GetProviders always supplies
            // non-null dictionaries.
            foreach (var id in mbRefOfProviders)
            {
                // Any provider carrying the id is as good as another, so the first match supplies
                // the description and type.
                var provider = MBProvider.FirstOrDefault(c => c.Value != null && c.Value.MBBaseRequest.MPO_ID == id);
                var mb = provider.Value;
                items.Add(new PaymentMethod()
                {
                    Id = mb.MBBaseRequest.MPO_ID,
                    Description = mb.MBBaseRequest.MPO_Descricao,
                    Provider = mb.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                    PaymentType = (int)PaymentType.Referencia,
                    PaymentTypeDescription = External.ReferenciaMultibanco,
                    MBAllowsHours = mb.MBBaseRequest.AllowsHours,
                    IsRecurring = db.spomeiospagamento_online.Find(mb.MBBaseRequest.MPO_ID)?.mpo_recorrente ?? false
                });
            }

            // Produces one MB Way entry per distinct method id, built the same way as the MB loop.
            foreach (var id in mbWayRefOfProviders)
            {
                var provider = MBWayProvider.FirstOrDefault(c => c.Value != null && c.Value.MBWayBaseRequest.MPO_ID == id);
                var mb = provider.Value;
                items.Add(new PaymentMethod()
                {
                    Id = mb.MBWayBaseRequest.MPO_ID,
                    Description = mb.MBWayBaseRequest.MPO_Descricao,
                    Provider = mb.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                    PaymentType = (int)PaymentType.MBWay,
                    PaymentTypeDescription = External.ReferenciaMultibanco,
                    MBWayMinutesToAccept = mb.MBWayBaseRequest.ValidadeMinutos,
                    IsRecurring = db.spomeiospagamento_online.Find(mb.MBWayBaseRequest.MPO_ID)?.mpo_recorrente ?? false
                });
            }

            // Produces one Visa entry per distinct method id, built the same way as the MB loop.
            foreach (var id in visaRefOfProviders)
            {
                var provider = VisaProvider.FirstOrDefault(c => c.Value != null && c.Value.VisaBaseRequest.MPO_ID == id);
                var mb = provider.Value;
                items.Add(new PaymentMethod()
                {
                    Id = mb.VisaBaseRequest.MPO_ID,
                    Description = mb.VisaBaseRequest.MPO_Descricao,
                    Provider = mb.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                    PaymentType = (int)PaymentType.VisaPayment,
                    PaymentTypeDescription = External.ReferenciaMultibanco,
                    IsRecurring = db.spomeiospagamento_online.Find(mb.VisaBaseRequest.MPO_ID)?.mpo_recorrente ?? false
                });
            }
            return items;

        }

        /// <summary>
        /// The ref parameters receive the cached dictionaries; the lists are only used when the
        /// cache is still empty.
        /// </summary>
        public static void GetProviders(List<spomeiospagamento_online> LstMeiosPagamento, List<spocentros> lstCens, ref Dictionary<string, IMBPaymentsReferenceRequest> MBProvider2, ref Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProvider2, ref Dictionary<string, IVisaPaymentsReferenceRequest> VisaProvider2)
        {
            // The cache counts as empty only when all three statics are null, so after the first
            // fill the list arguments are ignored.
            MBProvider2 = MBProvider;
            MBWayProvider2 = MBWayProvider;
            VisaProvider2 = VisaProvider;
            if (MBProvider2 == null && MBWayProvider2 == null && VisaProvider2 == null)
            {
                // The initialization routine may leave any dictionary null; each null is replaced
                // with an empty one so later Where calls on the statics do not throw.
                ESPORT.BLLv3.PaymentsMethods.Initialization.InitPaymentInterface(LstMeiosPagamento, lstCens, ref MBProvider2, ref MBWayProvider2, ref VisaProvider2);
                // The chained assignment stores the same instance in the static property and in
                // the caller's variable.
                MBProvider = MBProvider2 = MBProvider2 != null ? MBProvider2 : new Dictionary<string, IMBPaymentsReferenceRequest>();
                MBWayProvider = MBWayProvider2 = MBWayProvider2 != null ? MBWayProvider2 : new Dictionary<string, IMBWayPaymentsReferenceRequest>();
                VisaProvider = VisaProvider2 = VisaProvider2 != null ? VisaProvider2 : new Dictionary<string, IVisaPaymentsReferenceRequest>();
            }
        }

        /// <summary>
        /// Returns false only when the update was attempted and threw; an unsuccessful operation or
        /// any other provider returns true without touching the database.
        /// </summary>
        public static bool UpdateLastReference(ESDataModel db, bool success, string provider, string lastReference)
        {

            if (success == true)
            {
                // Exact, case-sensitive comparison with the provider name.
                if (provider == "SIBS CheckDigit")
                {
                    try
                    {
                        // The first seven characters become the stored number, e.g. "12345678901"
                        // gives 1234567. A missing row, a string shorter than seven characters or
                        // non-digit text throws and is caught below.
                        db.spomeiospagamento_online.FirstOrDefault(c => c.mpo_provider == "SIBS CheckDigit").mpo_ultreferencia = Convert.ToInt32(lastReference.Substring(0, 7));
                        db.SaveChanges();
                    }
                    catch
                    {
                        // Any failure, including one from SaveChanges, is reported only through
                        // the return value.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Warms the static cache; it has no effect once the dictionaries are filled.
        /// </summary>
        public void Init()
        {
            // No status filter here, so a cache filled by Init covers inactive centers too.
            List<spocentros> LstCens = GetSpocentros();
            // The rows are read without change tracking because they are only used to build the
            // providers.
            List<spomeiospagamento_online> LstMeiosPagamento = db.spomeiospagamento_online.AsNoTracking().Where(c => c.mpo_status == true).ToList();


            Dictionary<string, IMBPaymentsReferenceRequest> MBProvider2 = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProvider2 = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> VisaProvider2 = null;

            // The returned local dictionaries are not used; the result lives in the static
            // properties.
            GetProviders(LstMeiosPagamento, LstCens, ref MBProvider2, ref MBWayProvider2, ref VisaProvider2);
        }
    }
}
