/*
 * Clears shopping-cart lines for a cart id, deleting unpaid enrollments tied to those lines, and
 * schedules that clearing for carts with a validity deadline. ClearExpiredCart handles a cart past
 * its validity or an age limit: it may empty the cart and it always deactivates it. ClearCart
 * removes only time-limited package lines from a current cart and resets its validity.
 * CheckExpiredCards selects eligible carts and gives CartScheduler an unstarted task running
 * ClearCart for each, with the delay until its validity ends. Each method opens its own data
 * context and ends with one SaveChanges on it.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using Configuration = ESPORT.Contracts.Configuration;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// True when any line points to a ticket package or package whose time-limit flag is true;
        /// a null navigation counts as false.
        /// </summary>
        private bool CartHasCleanableItems(portalcarrinhocompras_master mast)
        {
            return mast.portalcarrinhocompras.Any(c => c.portalbilpacotes?.bil_tempolimite == true || c.portalpacotes?.pac_tempolimite == true);
        }

        public bool ClearExpiredCart(int ccmId, ILogger logger)
        {
            logger?.LogEntry($"ClearExpiredCart called para carrinho {ccmId}");
            bool ret = false;

            string Remove_cartitems = Config.FirstOrDefault(e => e.Id == 4008)?.Value;
            // Anonymous-cart timeout in minutes from setting 4002, falling back to 20 when it is
            // missing or not an integer.
            int cart_timeout_mins = int.TryParse(Config.FirstOrDefault(e => e.Id == 4002)?.Value, out int parsed_timeout) ? parsed_timeout : 20;
            DateTime now = DateTime.Now;
            using (ESDataModel dt = EFLoader.LoadInstance())
            {
                var cart = dt.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_id == ccmId);
                if (cart != null && cart.ccm_status)
                {
                    // Only current or expired carts qualify. Then one of three rules applies: a
                    // validity date already past; no validity date, a user id, and an insert more
                    // than 24 hours old; or no validity date, a session id, and an insert older
                    // than the configured timeout.
                    if ((cart.ccm_estado == (short)ShoppingCartStatus.Current || cart.ccm_estado == (short)ShoppingCartStatus.Expired) &&
                        ((cart.ccm_validade != null && cart.ccm_validade < DateTime.Now) ||
                        (cart.ccm_validade == null && !string.IsNullOrWhiteSpace(cart.ccm_userid) && cart.ccm_dtinsert < DateTime.Now.AddHours(-24)) ||
                        (cart.ccm_validade == null && !string.IsNullOrWhiteSpace(cart.ccm_sessionid) && cart.ccm_dtinsert < DateTime.Now.AddMinutes(-cart_timeout_mins))))
                    {
                        try
                        {
                            // Lines are removed for session carts, or for any cart when setting
                            // 4008 is "1". Otherwise the cart is only deactivated below.
                            if (!string.IsNullOrWhiteSpace(cart.ccm_sessionid) || Remove_cartitems == "1")
                            {
                                foreach (var ccp in cart.portalcarrinhocompras)
                                {
                                    // An enrollment is deleted only if it is unpaid (null counts
                                    // as 0), no justification has an emission deadline still in
                                    // the future, and the cart has no emission detail of its own.
                                    if (ccp.spoinscricoes != null && (ccp.spoinscricoes.ins_pago ?? 0) == 0 && (!ccp.spoinscricoes.spoPagServEmissoesJustificacoes.Any(e => e.spoPagServEmissoesDetalhes.psd_datalimite > now) && ccp.portalcarrinhocompras_master.spoPagServEmissoesDetalhes == null))
                                    {
                                        BLL.Enrollments.DeleteEnrollmentPortal(dt, ccp.spoinscricoes.ins_id);
                                    }
                                }
                                // All lines go, including those whose enrollment was kept.
                                dt.portalcarrinhocompras.RemoveRange(cart.portalcarrinhocompras);
                            }
                            // Clearing validity and status takes the cart out of the selections in
                            // both ClearCart and CheckExpiredCards.
                            cart.ccm_validade = null;
                            cart.ccm_status = false;
                            dt.SaveChanges();
                            logger?.LogEntry($"ClearExpiredCart carrinho {ccmId} removido com sucesso");
                            ret = true;
                        }
                        catch (Exception ex)
                        {
                            logger?.LogException(ex);
                            throw ex;
                        }
                    }
                }
            }
            return ret;
        }

        public void ClearCart(int ccmId, ILogger logger)
        {
            logger?.LogEntry($"ClearCart called para carrinho {ccmId}");

            int.TryParse(Config.FirstOrDefault(e => e.Id == 4002)?.Value, out _);
            DateTime now = DateTime.Now;
            using (ESDataModel dt = EFLoader.LoadInstance())
            {
                var cart = dt.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_id == ccmId);
                // Unlike ClearExpiredCart, this does not check ccm_status or whether validity has
                // passed. It requires a validity date, the current state, and at least one
                // time-limited line.
                if (cart != null && cart.ccm_validade != null && cart.ccm_estado == (short)ShoppingCartStatus.Current && CartHasCleanableItems(cart))
                {
                    try
                    {
                        foreach (var ccp in cart.portalcarrinhocompras.Where(c => c.portalbilpacotes?.bil_tempolimite == true || c.portalpacotes?.pac_tempolimite == true))
                        {
                            if (ccp.spoinscricoes != null && (ccp.spoinscricoes.ins_pago ?? 0) == 0 && (!ccp.spoinscricoes.spoPagServEmissoesJustificacoes.Any(e => e.spoPagServEmissoesDetalhes.psd_datalimite > now) && ccp.portalcarrinhocompras_master.spoPagServEmissoesDetalhes == null))
                            {
                                BLL.Enrollments.DeleteEnrollmentPortal(dt, ccp.spoinscricoes.ins_id);
                            }
                        }
                        // Only time-limited lines are removed; other lines stay in the cart.
                        dt.portalcarrinhocompras.RemoveRange(cart.portalcarrinhocompras.Where(c => c.portalbilpacotes?.bil_tempolimite == true || c.portalpacotes?.pac_tempolimite == true));
                        // Without a validity date, the cart no longer matches CheckExpiredCards,
                        // so it is not rescheduled.
                        cart.ccm_validade = null;
                        dt.SaveChanges();
                        logger?.LogEntry($"ClearCart carrinho {ccmId} removido com sucesso");
                    }
                    catch (Exception ex)
                    {
                        logger?.LogException(ex);
                        throw ex;
                    }
                }
            }
        }

        public void CheckExpiredCards(int? timer, ILogger logger)
        {
            using (ESDataModel dt = EFLoader.LoadInstance())
            {
                // A null or non-positive timer makes the filter false for every row, so nothing is
                // scheduled. Rows are listed before the tuple projection so that validity can be
                // read with .Value.
                foreach (var ccm in dt.portalcarrinhocompras_master.Include("portalcarrinhocompras").Where(c =>
                          timer != null && timer > 0
                          && c.ccm_status == true
                          && c.ccm_validade.HasValue == true
                          && c.ccm_estado == (short)ShoppingCartStatus.Current
                          && c.portalcarrinhocompras.Any(p => p.spoinscricoes != null
                                && ((p.portalbilpacotes != null && p.portalbilpacotes.bil_tempolimite == true)
                                    || (p.portalpacotes != null && p.portalpacotes.pac_tempolimite == true))))
                          .ToList().Select(c => new Tuple<int, DateTime>(c.ccm_id, c.ccm_validade.Value)).ToList() ?? new List<Tuple<int, DateTime>>())
                {
                    // The task is created unstarted; running it is left to CartScheduler.
                    var task = new System.Threading.Tasks.Task(() => ClearCart(ccm.Item1, logger));
                    // Delay in minutes until validity ends, or 0 if it has already passed. For
                    // example, validity 90 seconds ahead gives 90000 / 60000 = 1.5.
                    double millismins = ccm.Item2 <= DateTime.Now ? 0 : (ccm.Item2 - DateTime.Now).TotalMilliseconds / 60000;
                    CartScheduler.AddItem(ccm.Item1, task, millismins);
                }
            }
        }
    }
}
