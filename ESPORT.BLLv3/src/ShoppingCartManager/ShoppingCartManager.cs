/*
 * Implements the read, create, update and delete operations on a shopping cart, plus a sweep that
 * clears expired carts. Each operation loads the cart master with GetMaster and applies item
 * changes through the per-type Add, Update or Delete helpers. It then rebuilds the response with
 * ReturnList and writes its TotalValue back as ccm_valortotal before saving. Create sets an expiry
 * time and schedules a clearing task on CartScheduler, while Delete drops the expiry once no
 * cleanable items remain. CheckForExpiredCarts selects carts whose expiry has passed or that look
 * abandoned, and clears them one by one.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.BLLv3.Tasks;
using ESPORT.Resources;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// Static, so every manager instance shares one cached list; it is only assigned from the
        /// Config getter.
        /// </summary>
        public static IEnumerable<Configuration> _configurations { get; private set; }

        /// <summary>
        /// Protects only the check-and-set of the running flag in CheckForExpiredCarts, not the
        /// sweep itself.
        /// </summary>
        private static readonly object expiredCartsLocker = new object();

        public IEnumerable<Configuration> Config
        {
            get
            {
                // Reloads when nothing is cached yet or the cache is older than ConfigurationTTL
                // minutes; e.g. with a TTL of 10, a list stamped at 09:00 is refreshed on the
                // first read after 09:10.
                if (_configurations == null || _configurationTimestamp.AddMinutes(ConfigurationTTL) < DateTime.Now)
                {
                    using (ESPORT.BLLv3.Configurations.Configurations _configurations = new Configurations.Configurations())
                    {
                        // The local using variable shadows the static property, so the class name
                        // is needed to assign the cached list.
                        ShoppingCartManager._configurations = _configurations.ListConfigurations(null);

                        _configurationTimestamp = DateTime.Now;
                    }
                }
                return _configurations;
            }
        }

        public ShoppingCart ShoppingCart_Read(string id, ShoppingCartInputParameters request)
        {
            var itcarrinho = GetMaster(db, id, request.Type);

            // A missing cart is not an error on read: an empty cart with localized currency and
            // empty item lists is returned, and nothing is saved.
            if (itcarrinho == null)
            {
                return new ShoppingCart
                {
                    Currency = Utilities.GetResourceWithCulture(typeof(Internal), Internal.Currency, request.Language),
                    CurrencySymbol = Utilities.GetResourceWithCulture(typeof(Internal), Internal.CurrencySymbol, request.Language),
                    Tickets = new List<ShoppingCartTicketItem>(),
                    Activities = new List<ShoppingCartActivityItem>(),
                    Reservations = new List<ShoppingCartReservationItem>(),
                    Services = new List<ShoppingCartServiceItem>(),
                    Vouchers = new List<ShoppingCartVoucherItem>()
                };
            }

            var resp = ReturnList(db, itcarrinho.ccm_id, request.Language);

            // The total computed from the current rows is written back, so the stored
            // ccm_valortotal follows every read.
            itcarrinho.ccm_valortotal = resp.TotalValue;
            db.SaveChanges();

            return resp;
        }

        #region ShoppingCart_Create
        public ShoppingCart ShoppingCart_Create(string id, ShoppingCartInputParameters request, Guid userID, Guid FirstUser, List<spoepocas> LstEpo, Configuration conf4002, ILogger logger)
        {
            // CreateIfNull makes sure a master row exists before any item is attached to it.
            portalcarrinhocompras_master itcarrinho = GetMaster(db, id, request.Type, CreateIfNull: true);

            // Configuration 4008 counts only when its value is "1"; it lets a shorter expiry
            // replace an already scheduled clear below.
            var epocas3004ou3005 = Config.FirstOrDefault(e => e.Id == 4008)?.Value;

            List<int>
                inscricaoReservaIDs = null;
            // A debt payment request only adds debts and returns at once; any tickets, activities
            // or other items in the same request are ignored and no expiry is scheduled.
            if (request.PayDebts == true)
            {
                PayDebts(itcarrinho, request);
                var payResp = ReturnList(db, itcarrinho.ccm_id, request.Language);
                itcarrinho.ccm_valortotal = payResp.TotalValue;
                db.SaveChanges();
                return payResp;
            }

            if (request.Type == ShoppingCartTypes.Family)
            {
                string uid = userID.ToString();

                // Family carts record items for another person: with no FamilyPersonId, the IndId
                // of the logged-in user row, which throws if that row or its IndId is missing;
                // with Guid.Empty, FirstUser; otherwise FamilyPersonId itself.
                userID = request.FamilyPersonId == null
                    ? db.Users.FirstOrDefault(c => c.Id == uid).IndId.Value
                    : (request.FamilyPersonId == null || request.FamilyPersonId == Guid.Empty
                        ? FirstUser
                        : request.FamilyPersonId.Value);
            }

            // All validation runs before any item is added, so a check that throws stops the
            // request before items are written.
            if ((request.activity != null && request.activity.Any()) || (request.ticket != null && request.ticket.Any()))
                ValidatePackages(request, LstEpo, itcarrinho);

            if (request.Reservations != null && request.Reservations.Any())
                ValidateReservation(userID, request);

            if (request.Services != null && request.Services.Any())
                ValidateService(userID,request);

            if (request.ticket != null)
            {
                foreach (var ticket in request.ticket)
                {
                    AddTicket(itcarrinho, ticket, userID, FirstUser, LstEpo);
                }
            }

            if (request.activity != null)
            {
                foreach (var activity in request.activity)
                {
                    AddActivity(itcarrinho,
                        activity,
                        userID,
                        FirstUser,
                        LstEpo,
                        activity.Schedules);
                }
            }

            if (request.Reservations != null)
            {
                foreach (var reservation in request.Reservations)
                {
                    // Each reservation and each service call overwrites this list, so ReturnList
                    // receives only the list from the last call made.
                    inscricaoReservaIDs = AddReservation(itcarrinho,
                        reservation,
                        request,
                        userID,
                        FirstUser,
                        LstEpo,
                        logger);
                }
            }

            if (request.Services != null)
            {
                foreach (var service in request.Services)
                {
                    inscricaoReservaIDs = AddService(itcarrinho,
                        service,
                        request,
                        userID,
                        FirstUser,
                        LstEpo,
                        logger);
                }
            }

            if (request.Vouchers != null)
            {
                foreach (var voucher in request.Vouchers)
                {
                    AddVoucher(itcarrinho,
                        voucher,
                        request,
                        userID,
                        FirstUser,
                        LstEpo,
                        logger);
                }
            }

            int expiryInMinutes = 20;

            int defaultMinutes;

            // Configuration 4002 gives the cart lifetime in minutes; a missing or non-numeric
            // value such as "abc" falls back to 20, while "30" gives 30.
            expiryInMinutes = Int32.TryParse(conf4002?.Value, out defaultMinutes) ? defaultMinutes : 20;

            // Because && binds tighter than ||, expiry is set when the cart has no expiry yet and
            // holds cleanable items, or whenever it has a session id, which restarts the timer on
            // every create for session carts.
            if (itcarrinho.ccm_validade == null && CartHasCleanableItems(itcarrinho)
                                                || !string.IsNullOrWhiteSpace(itcarrinho.ccm_sessionid))
            {
                // With 4008 set to "1", a pending clear due later than the new lifetime is removed
                // so the shorter one applies; e.g. one due in 60 minutes against a 20-minute
                // lifetime is dropped.
                if (epocas3004ou3005 == "1" && CartScheduler.Items.TryGetValue(itcarrinho.ccm_id, out ScheduledItem item))
                {
                    if (item.Start.AddMinutes(item.Delay) > DateTime.Now.AddMinutes(expiryInMinutes))
                    {
                        CartScheduler.RemoveItem(itcarrinho.ccm_id);
                    }
                }

                // The task is built but not started here; CartScheduler receives it with the delay
                // in minutes.
                Task clearTask = new Task(() => ClearCart(itcarrinho.ccm_id, logger));

                CartScheduler.AddItem(itcarrinho.ccm_id, clearTask, expiryInMinutes);

                // The stored expiry matches the scheduled delay and is what CheckForExpiredCarts
                // compares against the current time.
                itcarrinho.ccm_validade = DateTime.Now.AddMinutes(expiryInMinutes);

                db.SaveChanges();
            }

            var response = ReturnList(db, itcarrinho.ccm_id, request.Language, inscricaoReservaIDs);

            itcarrinho.ccm_valortotal = response.TotalValue;
            db.SaveChanges();

            return response;
        }
        #endregion

        #region ShoppingCart_Update
        public ShoppingCart ShoppingCart_Update(string id, ShoppingCartInputParameters request, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {
            // Unlike create, update needs an existing cart and fails with ExpectationFailed
            // otherwise.
            portalcarrinhocompras_master itcarrinho = GetMaster(db, id, request.Type, CreateIfNull: false);

            if (itcarrinho == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoExistemItensNoCarrinhoDeCompras, request.Language), HttpStatusCode.ExpectationFailed);

            // For institutional carts a new session id is a request on its own: only the session
            // is moved, nothing else in the request is applied, and the reply carries just Updated
            // = true.
            if (request.Type == ShoppingCartTypes.Institutional && !string.IsNullOrWhiteSpace(request.NewSessionId))
            {
                itcarrinho.ccm_sessionid = request.NewSessionId;

                db.SaveChanges();

                return new ShoppingCart { Updated = true };
            }

            if (request.Type == ShoppingCartTypes.Family)
            {
                string uid = userID.ToString();

                userID = request.FamilyPersonId == null
                    ? db.Users.FirstOrDefault(c => c.Id == uid).IndId.Value
                    : (request.FamilyPersonId == null || request.FamilyPersonId == Guid.Empty
                        ? FirstUser
                        : request.FamilyPersonId.Value);
            }

            // Only debts, tickets and activities are processed on update, in that order.
            if (request.debts != null && request.debts.Count() > 0)
                UpdateDebts(itcarrinho, request, FirstUser);

            if (request.ticket != null && request.ticket.Any())
            {
                foreach (var item in request.ticket)
                {
                    UpdateTicket(itcarrinho, item, userID, FirstUser, LstEpo);
                }
            }

            if (request.activity != null && request.activity.Any())
            {
                foreach (var item in request.activity)
                {
                    UpdateActivity(itcarrinho, item, userID, FirstUser, LstEpo, item.Schedules);
                }
            }

            var resp = ReturnList(db, itcarrinho.ccm_id, request.Language);

            itcarrinho.ccm_valortotal = resp.TotalValue;
            db.SaveChanges();

            return resp;
        }
        #endregion

        #region ShoppingCart_Delete
        public ShoppingCart ShoppingCart_Delete(string id, ShoppingCartInputParameters request, Guid userID, Guid FirstUser, List<spoepocas> LstEpo, Configuration conf4002, ILogger logger)
        {
            // The sweep flag turns this call into a cleanup run: no cart is handled by id and null
            // is returned instead of the removed ids.
            if (request.CheckForExpiredCarts)
            {
                CheckForExpiredCarts(logger);
                return null;
            }

            portalcarrinhocompras_master itcarrinho = GetMaster(db, id, request.Type, CreateIfNull: false);

            if (itcarrinho == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoExistemItensNoCarrinhoDeCompras, request.Language), HttpStatusCode.ExpectationFailed);

            if (request.Type == ShoppingCartTypes.Family)
            {
                string uid = userID.ToString();

                // Unlike create and update, FamilyPersonId is not consulted: family deletes act
                // for the logged-in user's IndId, throwing if the user row or its IndId is
                // missing.
                userID = db.Users.FirstOrDefault(c => c.Id == uid).IndId.Value;
            }

            // Items are removed type by type in a fixed order: tickets, activities, reservations,
            // services, vouchers, then debts.
            if (request.ticket != null)
            {
                foreach (var ticket in request.ticket)
                {
                    DeleteTicket(itcarrinho, ticket, userID, FirstUser, LstEpo);
                }
            }

            if (request.activity != null)
            {
                foreach (var activity in request.activity)
                {
                    DeleteActivity(itcarrinho, activity, userID, FirstUser, LstEpo);
                }
            }

            if (request.Reservations != null)
            {
                foreach (var reservation in request.Reservations)
                {
                    DeleteReservation(itcarrinho, reservation, userID, FirstUser, LstEpo);
                }
            }

            if (request.Services != null)
            {
                foreach (var service in request.Services)
                {
                    DeleteService(itcarrinho, service, userID, FirstUser, LstEpo);
                }
            }

            if (request.Vouchers != null)
            {
                foreach (var voucher in request.Vouchers)
                {
                    DeleteVoucher(itcarrinho, voucher, userID, FirstUser);
                }
            }

            if (request.debts != null)
            {
                foreach (var debt in request.debts)
                {
                    DeleteDebts(itcarrinho, debt, userID, FirstUser, LstEpo);
                }
            }

            // A fresh context reads the cart as stored after the deletions, rather than the
            // entities that db already tracks.
            using (ESDataModel newDb = EFLoader.LoadInstance())
            {
                itcarrinho = GetMaster(newDb, id, request.Type, CreateIfNull: false);
                
                // Once no cleanable items remain the expiry is cleared, so the sweep no longer
                // selects this cart by its expiry time.
                if(itcarrinho.ccm_validade != null && !CartHasCleanableItems(itcarrinho))
                    itcarrinho.ccm_validade = null;
                
                newDb.SaveChanges();

                var resp = ReturnList(newDb, itcarrinho.ccm_id, request.Language);

                itcarrinho.ccm_valortotal = resp.TotalValue;
                newDb.SaveChanges();

                return resp;
            }
        }
        #endregion

        public IEnumerable<string> CheckForExpiredCarts(ILogger logger)
        {
            lock (expiredCartsLocker)
            {
                // The flag is tested and set under the lock so only one sweep runs at a time; a
                // second caller gets an empty list at once instead of waiting.
                if (_isCheckingForExpiredCarts)
                    return new List<string>();

                _isCheckingForExpiredCarts = true;
            }

            try
            {
                string epocas3004ou3005 = Config.FirstOrDefault(e => e.Id == 4008)?.Value;

                int expiryInMinutes = 20;

                int defaultMinutes;

                // The same 4002 lifetime used on create decides when a session cart without an
                // expiry counts as abandoned.
                expiryInMinutes = Int32.TryParse(Config.FirstOrDefault(e => e.Id == 4002)?.Value, out defaultMinutes) ? defaultMinutes : 20;

                DateTime now = DateTime.Now;

                DateTime nowMinus24Hours = now.AddHours(-24);

                // E.g. with a 20-minute lifetime at 10:00, session carts inserted before 09:40
                // qualify, and logged-in carts only when inserted before 10:00 the day before.
                DateTime limite = DateTime.Now.AddMinutes(-expiryInMinutes);

                // Only active carts in the Confirmed or Current state are considered, and the two
                // abandoned-cart rules apply only when configuration 4008 is "1".
                int[] carIDs = db.portalcarrinhocompras_master
                    .Where(e => e.ccm_status && (e.ccm_estado == (int)ShoppingCartStatus.Confirmed || e.ccm_estado == (int)ShoppingCartStatus.Current)

                                && ((e.ccm_validade != null && e.ccm_validade < now) // Carrinhos com Tempo Expirado
                                    || (epocas3004ou3005 == "1" && e.ccm_validade == null && e.ccm_sessionid != null && e.ccm_dtinsert < limite) // Carrinhos Abandonados (Não Logados)
                                    || (epocas3004ou3005 == "1" && e.ccm_validade == null && e.ccm_userid != null && e.ccm_dtinsert < nowMinus24Hours))) // Carrinhos Abandonados (Logados)
                    .Select(e => e.ccm_id).ToArray();

                List<string> removals = new List<string>();

                BaseManager.Logger.LogEntry($"CheckForExpiredCarts {carIDs?.Count() ?? 0} carrinhos para remover");

                if (carIDs.Any())
                {
                    foreach (int carID in carIDs)
                    {
                        // Only carts that ClearExpiredCart reports as cleared are listed; the
                        // others stay in place and can be selected again on a later sweep.
                        if (ClearExpiredCart(carID, logger))
                        {
                            removals.Add(carID.ToString());
                        }
                    }
                }

                BaseManager.Logger.LogEntry($"CheckForExpiredCarts {removals.Count()} carrinhos removidos");

                BaseManager.Logger.LogEntry($"CheckForExpiredCarts carrinhos removidos: {String.Join(",", removals)}");

                return removals;
            }
            finally
            {
                // Reset in finally and outside the lock, so an exception during the sweep does not
                // block later sweeps.
                _isCheckingForExpiredCarts = false;
            }
        }
    }
}
