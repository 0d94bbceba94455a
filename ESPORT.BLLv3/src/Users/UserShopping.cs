/*
 * Returns up to two of a person's newest shopping carts, shaped for the client. The method checks
 * the person id, settles which user account to read, parses an optional day filter and queries
 * cart masters with their lines, then adjusts the list for the requested status. Online payment
 * providers are loaded only when some cart is still open, and are handed to a per-cart overload
 * that builds each result. The results are trimmed, sorted, totalled and stripped of empty carts.
 */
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
namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        /// <summary>
        /// Failures raise WebFaultException with text localized to input.Language: 417 when id is
        /// missing and 404 when the person or a matching user is not found. input.UserId is changed
        /// in place.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.UserShopping> GetUserShopping(Guid? id, UserShoppingInputParameters input)
        {
            if (!id.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }
            else if (GetSpoindividuos(id) is null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);
            }
            else
            {
                // A blank UserId falls back to the first user linked to this person. A given
                // UserId is kept only if it is linked to this person; otherwise it is cleared, so
                // the check below answers 404.
                if (string.IsNullOrWhiteSpace(input.UserId))
                {
                    input.UserId = db.Users.AsNoTracking().FirstOrDefault(p => p.IndId == id)?.Id;
                }
                else
                {
                    var requestedUserId = input.UserId;
                    if (!db.Users.AsNoTracking().Any(p => p.Id == requestedUserId && p.IndId == id))
                    {
                        input.UserId = null;
                    }
                }
                if (string.IsNullOrWhiteSpace(input.UserId))
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);
                }
                Dictionary<string, Shared.Pagamentos.Interfaces.IMBPaymentsReferenceRequest> d = null;
                Dictionary<string, Shared.Pagamentos.Interfaces.IMBWayPaymentsReferenceRequest> MBWayProviders = null;
                Dictionary<string, Shared.Pagamentos.Interfaces.IVisaPaymentsReferenceRequest> st = null;
                // A cart with a zero total is listed only in state 0. Carts with a nonzero total
                // pass in any state.
                int estado = 0;
                DateTime? date;
                DateTime? nextDay;
                date = null;
                nextDay = null;
                if(input.Date != null)
                {
                    // Quotes are stripped, then the text is tried as a sortable "s" timestamp,
                    // then with a general parse, and otherwise falls back to today. Only nextDay
                    // is cut to midnight, so an input of 10:30 on some day gives a window from
                    // 10:30 to the next midnight.
                    date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime parsedDate)
                        ? parsedDate : DateTime.TryParse(input.Date.Replace("\"", ""), out parsedDate) ? parsedDate : DateTime.Today;
                    nextDay = date.Value.AddDays(1).Date;
                }

                var now = DateTime.Now.AddSeconds(1);
                // Without a requested Status, a cart must also be unexpired, or have every line
                // without enrollment, not canceled, or canceled at or after date.
                List<portalcarrinhocompras_master> carts = (from p in db.portalcarrinhocompras_master.AsNoTracking().Include("spoPagServEmissoesDetalhes").Include("portalcarrinhocompras")
                         where p.portalcarrinhocompras.Any() && (input.Status != null || !p.ccm_validade.HasValue || p.ccm_validade > now || p.portalcarrinhocompras.All(cc => cc.spoinscricoes == null || cc.spoinscricoes.ins_jacancelou != true || cc.spoinscricoes.ins_cancelarem >= date))
                        && p.ccm_userid == input.UserId && (p.ccm_status == true)
                        && (p.ccm_valortotal != 0 || p.ccm_valortotal == 0 && p.ccm_estado == estado)
                        && (date == null || p.ccm_dtinsert >= date && p.ccm_dtinsert < nextDay)
                        && (input.Status == null || p.ccm_estado == (short?)input.Status)
                        orderby p.ccm_dtinsert descending
                         select p).ToList();

                // Providers are looked up only when some cart has every line in state 0 or 1.
                // Otherwise the dictionaries stay null.
                if (carts.Any(p => p.portalcarrinhocompras.All(cpp => cpp.cc_estado == 1 || cpp.cc_estado == 0)))
                {
                    var spocentro = GetSpocentros();
                    PaymentMethods.PaymentMethods.GetProviders(db.spomeiospagamento_online.AsNoTracking().Where(c => c.mpo_status == true).ToList(), spocentro,
                    ref d,
                    ref MBWayProviders,
                    ref st);
                }

                switch(input.Status)
                {
                    case ShoppingCartStatus.EstadoCancelados:
                        // Drops every cart that holds a line in state Estado2 or EstadoPendente.
                        carts.RemoveAll(p => p.portalcarrinhocompras.Any(cpp => cpp.cc_estado.Value == (int)ShoppingCartState.Estado2 || cpp.cc_estado.Value == (int)ShoppingCartState.EstadoPendente));
                        break;

                    case ShoppingCartStatus.EstadoTodas:
                        // Adds the user's expired Pending carts under the same user, total and
                        // date rules.
                        carts.AddRange(from p in db.portalcarrinhocompras_master.AsNoTracking().Include("spoPagServEmissoesDetalhes").Include("portalcarrinhocompras")
                                       where p.portalcarrinhocompras.Any()
                                       && p.ccm_userid == input.UserId && (p.ccm_status == true) && (p.ccm_valortotal != 0 || p.ccm_valortotal == 0 && p.ccm_estado == estado)
                                       && (date == null || p.ccm_dtinsert >= date && p.ccm_dtinsert < nextDay) && p.ccm_validade.HasValue && p.ccm_validade <= now
                                       && p.ccm_estado == (short)ShoppingCartStatus.Pending
                                       select p);
                        carts.OrderByDescending(c => c.ccm_dtinsert);
                        break;

                    default:
                        break;
                }
                var items = carts.Select(c => GetUserShopping(c, input, MBWayProviders)).ToList();
                items.ForEach(c =>
                {
                    //Fix de ordenação
                    c.Cart.Tickets = c.Cart.Tickets.OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();
                    // Drops an activity whose enrollment was canceled on or before its start, or
                    // at any time before now.
                    c.Cart.Activities = c.Cart.Activities
                        .Except(c.Cart.Activities.Where(a => a.EnrollmentCanceled && (a.EnrollmentCanceledDate <= a.StartDate || a.EnrollmentCanceledDate < DateTime.Now)))
                        .OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();
                    c.Cart.Debts = c.Cart.Debts.OrderBy(o => o.Tax.Description).ToList();
                    c.Cart.Reservations = c.Cart.Reservations.OrderBy(g => g.StartDate).ThenBy(h => h.Facility?.Name).ToList();
                    c.Cart.Services = c.Cart.Services.OrderBy(i => i.StartDate).ThenBy(j => j.Tax.Description).ToList();

                    // Tickets count by quantity and activities by distinct package. For example,
                    // ticket lines of 3 and 1, five activities in 2 packages and one debt give
                    // TotalQuantity 4+2+1=7 and TotalItems 2+2+1=5.
                    c.Cart.TotalQuantity = c.Cart.Tickets.Sum(s => s.Quantity).GetValueOrDefault() + c.Cart.Activities.Select(s => s.PackageId).Distinct().Count() + c.Cart.Debts.Count + c.Cart.Reservations.Count + c.Cart.Services.Count;
                    c.Cart.TotalItems = c.Cart.Tickets.Count + c.Cart.Activities.Select(s => s.PackageId).Distinct().Count() + c.Cart.Debts.Count + c.Cart.Reservations.Count + c.Cart.Services.Count;
                });
                // Carts whose five lists are all null or empty are left out. The rest are ordered
                // newest first, and at most two are returned.
                return items.Except(items.Where(ls =>
                        (ls.Cart.Activities == null || ls.Cart.Activities.Count() == 0) &&
                        (ls.Cart.Tickets == null || ls.Cart.Tickets.Count() == 0) &&
                        (ls.Cart.Debts == null || ls.Cart.Debts.Count() == 0) &&
                        (ls.Cart.Reservations == null || ls.Cart.Reservations.Count() == 0) &&
                    (ls.Cart.Services == null || ls.Cart.Services.Count() == 0))).OrderByDescending(c => c.Date)?.Take(2).ToList();
            }
        }
    }
}
