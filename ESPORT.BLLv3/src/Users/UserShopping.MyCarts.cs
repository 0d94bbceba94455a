/*
 * Builds the cart history shown for one person. It checks the person id and resolves their user
 * id, then loads that user's active cart masters with their lines and payment issuance details,
 * optionally limited to one day and one status. Each cart is mapped to a contract whose sections
 * are filtered, sorted and counted. Empty carts are dropped and only the two newest are kept, and
 * each kept cart with invoices gets one merged PDF. Payment providers are loaded only when some
 * cart has issuance details, and only the MB WAY map reaches GetUserShopping.
 */
using ESPORT.BLLv3.Documents;
using ESPORT.BLLv3.PaymentMethods;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using _Enums = ESPORT.Enums;

namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        public async Task<IEnumerable<ESPORT.Contracts.UserShopping>> GetMyCarts(Guid? id, UserShoppingInputParameters input)
        {
            // A missing id fails with status 417 before any database access; every fault message
            // is localized with input.Language.
            if (id == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            // FindAsync looks the individual up by primary key, and an unknown id gives 404.
            spoindividuos ind = await this.db.spoindividuos.FindAsync(id);
            if(ind == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);

            // The resolved id is written back into input, so the cart queries and GetUserShopping
            // below both filter by it.
            if (string.IsNullOrWhiteSpace(input.UserId))
                input.UserId = this.db.Users.AsNoTracking().Where(p => p.IndId == id).FirstOrDefault()?.Id;

            // The individual exists but no user is linked to it, which is reported with the same
            // 404 message.
            if (string.IsNullOrWhiteSpace(input.UserId))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);

            // These maps stay null unless GetProviders fills them through its ref parameters.
            Dictionary<string, Shared.Pagamentos.Interfaces.IMBWayPaymentsReferenceRequest> MBWayProviders = null;
            Dictionary<string, Shared.Pagamentos.Interfaces.IMBPaymentsReferenceRequest> MBProviders = null;
            Dictionary<string, Shared.Pagamentos.Interfaces.IVisaPaymentsReferenceRequest> VisaProviders = null;

            DateTime? date = null;
            DateTime? nextDay = null;

            if (input.Date != null)
            {
                DateTime dt;
                // Quotes are stripped first, then the sortable "s" pattern is tried, then a
                // general parse, and today is the fallback. The day window runs from date up to
                // the next midnight, so an input with 10:00 as its time covers only 10:00 to the
                // end of that day.
                date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out dt) ? dt :
                    DateTime.TryParse(input.Date.Replace("\"", ""), out dt) ? dt : DateTime.Today;

                nextDay = date.Value.AddDays(1).Date;
            }

            // With one second added, a cart is treated as still valid only if its validity ends
            // more than a second from now.
            DateTime now = DateTime.Now.AddSeconds(1);

            int estado = 0;
            // Without a status filter, an expired cart is kept only if none of its lines has an
            // enrollment that was cancelled before date. Zero-total carts are kept only in state
            // 0, and the results are sorted newest first by insert time.
            var allcarts = this.db.portalcarrinhocompras_master.AsNoTracking().Include("spoPagServEmissoesDetalhes").Include("portalcarrinhocompras")
                .Where(p => p.portalcarrinhocompras.Any()
                    && (input.Status != null || !p.ccm_validade.HasValue || p.ccm_validade > now
                        || p.portalcarrinhocompras.All(cc => cc.spoinscricoes == null || cc.spoinscricoes.ins_jacancelou != true || cc.spoinscricoes.ins_cancelarem >= date))
                    && p.ccm_userid == input.UserId && p.ccm_status == true
                    && (p.ccm_valortotal != 0 || (p.ccm_valortotal == 0 && p.ccm_estado == estado))
                    && (date == null || (p.ccm_dtinsert >= date && p.ccm_dtinsert < nextDay))
                    && (input.Status == null || p.ccm_estado == (short?)input.Status))
                .OrderByDescending(p => p.ccm_dtinsert)
                .ToList();

            // Provider lookup needs the active online payment methods and the facilities, and it
            // is skipped when no cart has issuance details.
            if (allcarts.Any(p => p.spoPagServEmissoesDetalhes != null))
            {
                var facilities = this.GetSpocentros();
                PaymentMethods.PaymentMethods.GetProviders(this.db.spomeiospagamento_online.AsNoTracking().Where(c => c.mpo_status == true).ToList(), facilities, ref MBProviders, ref MBWayProviders, ref VisaProviders);
            }
            
            if (input.Status != null)
            {
                switch (input.Status)
                {
                    case ShoppingCartStatus.Inactive:
                        // Inactive drops carts whose validity has already passed.
                        allcarts.RemoveAll(p => p.ccm_validade < now);
                        break;
                    case ShoppingCartStatus.Cancelled:
                        // Cancelled also appends this user's expired carts that are still Pending
                        // and match the same day window.
                        allcarts.AddRange(db.portalcarrinhocompras_master.AsNoTracking().Include("spoPagServEmissoesDetalhes").Include("portalcarrinhocompras")
                            .Where(p => p.portalcarrinhocompras.Any() && p.ccm_userid == input.UserId && (p.ccm_status == true)
                                && (p.ccm_valortotal != 0 || (p.ccm_valortotal == 0 && p.ccm_estado == estado))
                                && (date == null || (p.ccm_dtinsert >= date && p.ccm_dtinsert < nextDay))
                                && p.ccm_validade.HasValue && p.ccm_validade <= now && p.ccm_estado == (short)ShoppingCartStatus.Pending));

                        allcarts.OrderByDescending(c => c.ccm_dtinsert);
                        break;
                }
            }

            // Each master is converted with the MB WAY providers, which may still be null.
            var result = allcarts.Select(c => GetUserShopping(c, input, MBWayProviders)).ToList();
            result.ForEach(c =>
            {
                c.Cart.Tickets = c.Cart.Tickets.OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();
                // An activity is hidden when its enrollment was cancelled on or before its start,
                // or at any moment before now.
                c.Cart.Activities = c.Cart.Activities.Except(c.Cart.Activities.Where(a => a.EnrollmentCanceled && (a.EnrollmentCanceledDate <= a.StartDate || a.EnrollmentCanceledDate < DateTime.Now))).OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();
                c.Cart.Debts = c.Cart.Debts.OrderBy(o => o.Tax.Description).ToList();
                c.Cart.Reservations = c.Cart.Reservations.OrderBy(g => g.StartDate).ThenBy(h => h.Facility?.Name).ToList();
                c.Cart.Services = c.Cart.Services.OrderBy(i => i.StartDate).ThenBy(j => j.Tax.Description).ToList();

                // Ticket quantities are summed, but activities count once per distinct package.
                // For example, ticket lines of 3 and 2 plus four activities in one package give
                // TotalQuantity 6, while TotalItems, which counts ticket lines, gives 3.
                c.Cart.TotalQuantity =
                    (c.Cart.Tickets.Sum(s => s.Quantity) ?? 0) +
                    c.Cart.Activities.Select(s => s.PackageId).Distinct().Count() +
                    c.Cart.Debts.Count() +
                    c.Cart.Reservations.Count() +
                    c.Cart.Services.Count();

                c.Cart.TotalItems = c.Cart.Tickets.Count() +
                    c.Cart.Activities.Select(s => s.PackageId).Distinct().Count() +
                    c.Cart.Debts.Count() +
                    c.Cart.Reservations.Count() +
                    c.Cart.Services.Count();
            });

            // A cart is removed only when all five sections are null or empty, and the rest are
            // ordered by Date with the newest two kept.
            var dcp = result.Except(result.Where(ls =>
                (ls.Cart.Activities == null || ls.Cart.Activities.Count() == 0) &&
                (ls.Cart.Tickets == null || ls.Cart.Tickets.Count() == 0) &&
                (ls.Cart.Debts == null || ls.Cart.Debts.Count() == 0) &&
                (ls.Cart.Reservations == null || ls.Cart.Reservations.Count() == 0) &&
                (ls.Cart.Services == null || ls.Cart.Services.Count() == 0))).OrderByDescending(c => c.Date)?.Take(2).ToList();

            foreach (var result_invoice in dcp?.Where(p => p.Invoice != null && p.Invoice.Count() > 0))
            {
                Documents.Documents doc = new Documents.Documents();
                List<string> lInvoiceB64 = new List<string>();

                // Every invoice id may return several documents, and all of their PDFs are
                // collected in order.
                foreach (string invoice in result_invoice.Invoice)
                    lInvoiceB64.AddRange((doc.GetDocuments(invoice, new DocumentInputParameters()
                    {
                        AppType = input.AppType,
                        DeviceId = input.DeviceId,
                        Language = input.Language
                    }).Select(p => p.PDF)).ToList());

                // The merged PDF is appended after any documents the mapping already added.
                result_invoice.Documents.Add(new Document()
                {
                    PDF = Shared.Printing.ClassLibrary1.PDFItextSharp.MergePDF(lInvoiceB64)
                });
            }

            return dcp;
        }
    }
}
