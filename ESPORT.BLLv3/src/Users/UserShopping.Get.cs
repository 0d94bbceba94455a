/*
 * Reads shopping cart entries with their payment, invoices, documents and buyer profile, filtered
 * by optional cart-item and user ids. A single query filters on the master cart's latest state and
 * validity date and projects each row into a contract object. An in-memory pass then sorts each
 * cart's lists, drops cancelled activities, computes totals, removes carts with no lines and keeps
 * only carts that have invoices. Errors go through LogException and are rethrown.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;


#pragma warning disable ASP0023, ASP0021

namespace ESPORT.BLLv3.Users
{
	public partial class UserShopping : BaseManager
	{
		/// <summary>
		/// Obter lista da atividade
		/// </summary>
		/// <param name="input"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public virtual IList<ESPORT.Contracts.UserShopping> Get(UserShoppingInputParameters input,
			ESDataModel context)
		{
			// Taken once so the query's validity comparison uses the same instant for every row.
			System.DateTime now = System.DateTime.Now;
			try
			{
				context.Connect();
				var id = input.id;
				var estado = 1;
				// A null id or u_id turns that filter off. A row qualifies only when the newest
				// state by cce_data equals estado and the master validity is set and not later
				// than now.
				var query = context.Set<portalcarrinhocompras>()
					.Include("portaltaxasiva")
					.Include("portalcartaocredito")
					.Include("portalfatura")
					.Include("portalfatura.portaltransacaorecibo")
					.Include("portalfatura.portaltransacaorecibo.portalfatura")
					.Where(p => (id == null || p.cco_id == id)
						&& (input.u_id == null || p.u_id == input.u_id)
						&& p.portalcarrinhocomprasmaster.portalcarrinhocomprasestados.OrderByDescending(o => o.cce_data)
							.Select(s => s.cce_estado).FirstOrDefault() == estado
						&& p.portalcarrinhocomprasmaster.ccm_validade.HasValue
							&& p.portalcarrinhocomprasmaster.ccm_validade <= now)
					.OrderByDescending(o => o.cco_data);
				// Payment status maps cca_pago: null gives Pending, true gives OK, false gives
				// Canceled.
				var result = query.Select(s => new ESPORT.Contracts.UserShopping
				{
					Id = s.cco_id,
					Date = s.portalcarrinhocomprasmaster.ccm_data,
					OperatorId = s.portalcarrinhocomprasmaster.ccm_userId,
					Invoice = s.portalcarrinhocomprasmaster.portalfatura.Select(p => p.fac_invoice).ToList(),
					Documents = s.portalcarrinhocomprasmaster.portalfatura.Select(c =>
						ESPORTFunctions.ParseDocument(c, context)).ToList(),
					User = new ESPORT.Contracts.User
					{
						Profile = new ESPORT.Contracts.UserProfile
						{
							Image = s.portalcarrinhocomprasmaster.portaluser.portaluserprofile.usp_img,
							ImageApprovedDate =
								s.portalcarrinhocomprasmaster.portaluser.portaluserprofile.usp_img_approved,
							ImageConfirmationDate =
								s.portalcarrinhocomprasmaster.portaluser.portaluserprofile.usp_img_confirmation,
							ImagePendingApproval =
								s.portalcarrinhocomprasmaster.portaluser.portaluserprofile.usp_img_pending_approval,
							NIF = s.portalcarrinhocomprasmaster.portaluser.portaluserprofile.usp_nif,
							CompleteName = s.portalcarrinhocomprasmaster.portaluser.u_nome
						}
					},

					Payment = new ESPORT.Contracts.Payment
					{
						Id = s.portalcartaocredito.cca_id,
						Status = s.portalcartaocredito.cca_pago.HasValue
							? s.portalcartaocredito.cca_pago.Value
								? (int)TransactionStatus.OK
								: (int)TransactionStatus.Canceled
							: (int)TransactionStatus.Pending,
						System = s.portalcartaocredito.cca_sistema,
						Date = s.portalcartaocredito.cca_data,
						ExpiredDate = s.portalcartaocredito.cca_validade,
						Response = s.portalcartaocredito.cca_resposta
					},
					Details = s.cco_detail,
					Cart = new ShoppingCartItem
					{
						Tickets = null,
						Activities = null,
						Debts = null
					}
				}).ToList();
				#region New DataModel
				// Each list is handled with ?. so a null list stays null and counts as zero in the
				// totals.
				result.ForEach(c =>
				{
					c.Cart.Tickets = c.Cart.Tickets?.OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();
					// An activity is dropped when EnrollmentCanceled is true or null and its
					// cancel date is on or before its start date or already in the past.
					c.Cart.Activities = c.Cart.Activities?
						.Except(c.Cart.Activities.Where(a => a.EnrollmentCanceled != false
						                                     && (a.EnrollmentCanceledDate <= a.StartDate ||
						                                         a.EnrollmentCanceledDate < DateTime.Now))
						).OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();
					c.Cart.Debts = c.Cart.Debts?.OrderBy(o => o.Tax.Description).ToList();
					c.Cart.Reservations = c.Cart.Reservations?.OrderBy(g => g.StartDate)
						.ThenBy(h => h.Facility?.Name).ToList();
					c.Cart.Services = c.Cart.Services?.OrderBy(i => i.StartDate).ThenBy(j => j.Tax.Description).ToList();
					// TotalQuantity sums ticket quantities, while TotalItems counts ticket lines.
					// Activities count once per distinct PackageId in both. Example: tickets of 2
					// and 3, activities with packages A, A, B and one debt give TotalQuantity 8
					// and TotalItems 5.
					c.Cart.TotalQuantity = (c.Cart.Tickets?.Sum(s => s.Quantity) ?? 0)
										   + (c.Cart.Activities?.Select(s => s.PackageId).Distinct().Count() ?? 0)
										   + (c.Cart.Debts?.Count() ?? 0)
										   + (c.Cart.Reservations?.Count() ?? 0)
										   + (c.Cart.Services?.Count() ?? 0);
					c.Cart.TotalItems = (c.Cart.Tickets?.Count() ?? 0)
										+ (c.Cart.Activities?.Select(s => s.PackageId).Distinct().Count() ?? 0)
										+ (c.Cart.Debts?.Count() ?? 0)
										+ (c.Cart.Reservations?.Count() ?? 0)
										+ (c.Cart.Services?.Count() ?? 0);
				});
				// A cart is removed when all five of its lists are null or empty.
				result.RemoveAll(ls => (ls.Cart.Activities == null || ls.Cart.Activities.Count() == 0) &&
				                       (ls.Cart.Tickets == null || ls.Cart.Tickets.Count() == 0) &&
				                       (ls.Cart.Debts == null || ls.Cart.Debts.Count() == 0) &&
				                       (ls.Cart.Reservations == null || ls.Cart.Reservations.Count() == 0) &&
				                       (ls.Cart.Services == null || ls.Cart.Services.Count() == 0));
				// Re-sorts by the master cart date, replacing the query's cco_data order.
				result = result.OrderByDescending(c => c.Date).ToList();
				// Keeps only carts whose master has at least one invoice value.
				result = result.Where(p => p.Invoice != null && p.Invoice.Count() > 0)
					.ToList();
				result.SelectMany(c => c.Documents).Select(p => p.PDF).Count();
				#endregion

				return result;
			}
			catch (Exception ex)
			{
				// The value returned by LogException is the exception the caller receives.
				throw LogException(ex);
			}
		}
	}
}
