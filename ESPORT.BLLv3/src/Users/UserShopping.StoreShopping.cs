/*
 * Builds, updates and checks out a user's shopping cart, using the Entity Framework context db
 * from BaseManager. GetShoppings reads the user's pending enrollments and unpaid cart rows whose
 * pay-from time has passed, and shapes them into a ShoppingCart of reservations, debts and
 * tickets. StoreShoppingCart adds one item, either through the spo_cancelareservaecriadiv
 * procedure or by updating a row in place, and then returns a fresh GetShoppings result. The
 * single-item checkouts first re-read the row through ValidateShoppingDebt or
 * ValidateShoppingTicket, rewrite it with a 30-minute expiry and save it before calling
 * ProcessPaymentDebt. StoreMassiveShoppingCart matches a whole submitted cart to stored data,
 * saves it under one portalcarrinhocompras_master and pays each row in turn.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

using ESPORT.Resources;
using ESPORT.DataModel;
using ESPORT.Contracts;
using System.Web.Script.Serialization;
using ESPORT.BLL;

using Shared.Pagamentos.HiPay;
using Shared.Pagamentos.SIBS;
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Interfaces;
using Shared.Pagamentos.EasyPay;
using Shared.Pagamentos.MEO;

namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        /// <summary>
        /// Validate data
        /// </summary>
        /// <param name="input">Input parameters</param>
        /// <returns>Response object</returns>
        public static string ValidateData(UserShoppingInputParameters input)
        {
            // Messages are concatenated into one string, and callers treat an empty result as
            // valid input. Only a missing InstallationCode adds text, so every other input passes
            // this check.
            String message = "";
            if (!input.InstallationCode.HasValue)
                message += "Campo Id do centro inválido!";

            return message;
        }

        /// <summary>
        /// Builds a URL-style slug. The text is first passed through SanitizeToLowerCase, then a
        /// fixed set of accented letters is mapped to plain letters, spaces become hyphens, and
        /// parentheses and double quotes are dropped.
        /// </summary>
        public static string Slugify(string txt)
        {
            // The steps run in order, so spaces have become hyphens before the final "--" to "-"
            // pass. Example: "pátio (norte)" becomes "patio (norte)", then "patio-(norte)", and
            // once the parentheses are removed, "patio-norte".
            return txt
                .SanitizeToLowerCase()
                .Replace("å", "a")
                .Replace("ë", "e")
                .Replace("ç", "c")
                .Replace("à", "a")
                .Replace("è", "e")
                .Replace("é", "e")
                .Replace("ã", "a")
                .Replace("á", "a")
                .Replace("ñ", "n")
                .Replace("í", "i")
                .Replace(" ", "-")
                .Replace("(", "")
                .Replace(")", "")
                .Replace("\"", "")
                .Replace("--", "-");
        }

        /// <summary>
        /// Builds a new ShoppingCart for the current user from three reads: mandatory proposed
        /// schedules become Reservations, unpaid "CT" cart rows become Debts, and unpaid "BL" cart
        /// rows become Tickets. A row is taken only when its tax_apagarem or cc_apagar moment is at
        /// or before now, so an item with a future moment stays hidden until that time passes.
        /// Services gets no items in this method.
        /// </summary>
        public ShoppingCart GetShoppings(UserShoppingInputParameters input)
        {
            ShoppingCart shoppingCart = new ShoppingCart();
            var id = input.CurrentUser.Id;
            // One timestamp is used for every filter and every BillDate below, so all items are
            // compared against the same instant.
            var now = DateTime.Now;
            // Sets the lower bound of the ticket loop below. It is null when no Reservation was
            // sent, and then the loop starts at now and runs once.
            var date = input.Reservation?.BillDate;

            // Validation runs before any query, so a request without InstallationCode fails with a
            // BusinessException that carries the message and touches no data.
            string message = ValidateData(input);
            if (message != "")
            {
                throw new BusinessException(message);
            }

            // Takes this user's enrollments with status "PS" whose tax has a tax_apagarem that is
            // set and already reached. Rows with a null tax_apagarem are excluded by the first
            // condition.
            var proposedSchedules = db.spoinscricoes.Where(item => item.ins_pessid == id && item.ins_estado == "PS" && item.spotaxas.tax_apagarem != null && item.spotaxas.tax_apagarem <= now).ToList();
            // Only taxes flagged tax_obrigmarcacoes become reservations. Each is billed now and
            // marked blocked with a pending subscription. Quantity and Value come from the
            // enrollment, not the tax. The .Value reads on the tax's dates and ages throw
            // InvalidOperationException if any of them is null.
            proposedSchedules.Where(item => item.spotaxas.tax_obrigmarcacoes).ToList().ForEach(item => {
                shoppingCart.Reservations.Add(new ShoppingCartReservationItem(){
                    BillDate = now,
                    HasPendingSubscription = true,
                    IsBlocked = true,
                    Tax = new Tax() {
                        Id = item.spotaxas.tax_id,
                        Description = item.spotaxas.tax_descricao,
                        Price = item.spotaxas.tax_preco,
                        Periodicity = Utilities.GetResourceWithCulture(typeof(External),item.spotaxas.tax_unidmed, input.Language),
                        MeasureUnitOfUse = item.spotaxas.tax_unidut,
                        StartDate = item.spotaxas.tax_inicio.Value,
                        EndDate = item.spotaxas.tax_termino.Value,
                        MinimumAge = item.spotaxas.tax_idademin.Value,
                        MaximumAge = item.spotaxas.tax_idademax.Value,
                        PaymentPeriods = Taxes.GetPaymentPeriods(item.spotaxas, item, input.Language),
                    },
                    Quantity = item.ins_quant,
                    Value = item.ins_preco,
                    DebtDescription = item.ins_debtdesc
                });
            });
            // Selects unpaid debt rows (cc_isdivida true, cc_paga false) that are linked to an
            // enrollment, whose cc_apagar has passed and whose tax type is "CT". The same filter
            // with "BL" selects the tickets further down.
            var debts = db.portalcarrinhocompras.Where(item => item.cc_pessid == id && item.cc_isdivida == true && item.cc_apagar != null && item.cc_apagar <= now && item.spotaxas.tax_tipo == "CT" && !item.cc_paga && item.cc_insid != null).ToList();
            // BillDate is the row's cc_pagarate. The cancel date is exposed only when
            // ins_jacancelou is true, so a cancel date stored on a non-cancelled enrollment is
            // hidden. Value becomes 0 when cc_valor is null. Center takes its id from the row's
            // own spocentros and its description from the enrollment's spocenproj. In the project
            // name "\r\n" is replaced first, so a CRLF pair yields one "<br />" rather than two.
            debts.ForEach(item => {
                shoppingCart.Debts.Add(new ShoppingCartDebtItem() {
                    BillDate = item.cc_pagarate,
                    EnrollmentId = item.cc_insid.Value,
                    EnrollmentCanceled = (item.spoinscricoes.ins_jacancelou == true),
                    EnrollmentCanceledDate = (item.spoinscricoes.ins_jacancelou == true) ? item.spoinscricoes.ins_cancelarem : null,
                    Tax = new Tax() {
                        Description = item.spoinscricoes.spotaxas.tax_descricao,
                        Id = item.spoinscricoes.spotaxas.tax_id,
                        Price = item.spoinscricoes.spotaxas.tax_preco,
                        Periodicity = Utilities.GetResourceWithCulture(typeof(External),item.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                        MeasureUnitOfUse = item.spoinscricoes.spotaxas.tax_unidut,
                        StartDate = item.spoinscricoes.spotaxas.tax_inicio.Value,
                        EndDate = item.spoinscricoes.spotaxas.tax_termino.Value,
                        MinimumAge = item.spoinscricoes.spotaxas.tax_idademin.Value,
                        MaximumAge = item.spoinscricoes.spotaxas.tax_idademax.Value,
                        Center = new ESPORT.Contracts.Center() {
                            Description = item.spoinscricoes.spocenproj.spocentros.cen_descricao,
                            Id =item.spocentros.cen_id
                        },
                        Project = new ESPORT.Contracts.Project() {
                            Id = item.spoinscricoes.spocenproj.spoprojectos.pro_id,
                            Name = item.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = item.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                            Objectives = item.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(item.spoinscricoes.spotaxas, item.spoinscricoes, input.Language),
                    },
                    Quantity = item.cc_qt,
                    Value = item.cc_valor ?? 0m,
                    DebtDescription = item.cc_debtdesc
                });
            });


            // ToList runs the SQL first, so the projection that follows runs in memory. That
            // allows pattern matching, string Replace and a further db.portalbilpacotes lookup for
            // each row. Family is filled only when the package has bil_familiabilid and that
            // family package exists; it then carries its own translations, images and first
            // terms-and-conditions file, and otherwise it is null. Quantity comes from the
            // enrollment's ins_quant, not cc_qt. Missing tax ages default to 0 and 100.
            var tickets = db.portalcarrinhocompras.Where(item => item.cc_pessid == id && item.cc_isdivida == true && item.cc_apagar != null && item.cc_apagar <= now && item.spotaxas.tax_tipo == "BL" && !item.cc_paga && item.cc_insid != null).ToList()
                .Select(a => new ShoppingCartTicketItem() {
                PackageId = a.portalbilpacotes.bil_id,
                Title = a.portalbilpacotes.bil_titulo,
                Subtitle = a.portalbilpacotes.bil_subtitulo,
                Text = a.portalbilpacotes.bil_texto,
                Footer = a.portalbilpacotes.bil_rodape,
                Popup = a.portalbilpacotes.bil_popup,
                Family = a.portalbilpacotes.bil_familiabilid.HasValue ? db.portalbilpacotes.FirstOrDefault(c => c.bil_id == a.portalbilpacotes.bil_familiabilid) is portalbilpacotes f ? new Ticket() {
                    Id = f.bil_id,
                    Title = f.bil_titulo,
                    Subtitle = f.bil_subtitulo,
                    Text = f.bil_texto,
                    Footer = f.bil_rodape,
                    Order = f.bil_ordem ?? 1,
                    CardSizePortal = f.bil_tamanhoportal ?? 1,
                    CardSizeSA = f.bil_tamanhosa ?? 1,
                    Popup = f.bil_popup,
                    Filter = f.bil_filtro,
                    StartDate = f.bil_inicio,
                    EndDate = f.bil_termino,
                    Favorite = f.bil_favorito,
                    Translations = f.portalbilpacotes_traducoes.Select(c => new TicketTranslation() {
                        LanguageCode = c.tbil_paisid,
                        Title =  c.tbil_titulo,
                        Subtitle = c.tbil_subtitulo,
                        Text = c.tbil_texto,
                        Footer = c.tbil_rodape
                    }).ToList(),
                    Images = f.portalbilpacotes_images.Select(c => new TicketImage() {
                        Id = c.Id,
                        Name = c.FileName,
                        Description = c.ImageDescription,
                        Title = c.ImageTitle,
                        MimeType = c.MimeType
                    }).ToList(),
                    TermsConditions = f.portalbilpacotes_files.Where( c => c.FileType == PackageFileSet.TYPE_TERMS_CONDITIONS).FirstOrDefault() is portalbilpacotes_files ft ? new TicketFile() {
                        Title = ft.FileTitle,
                        Filename = ft.FileName,
                        MimeType = ft.MimeType
                    } : null
                } : null : null,
                StartDate = a.portalbilpacotes.bil_inicio,
                Quantity = a.spoinscricoes.ins_quant,
                EnrollmentId = a.cc_insid.Value,
                Value = a.cc_valor ?? 0m,
                DebtDescription = a.cc_debtdesc,
                Center = new ESPORT.Contracts.Center() {
                    Id = a.spoinscricoes.spocenproj?.cpr_cenid,
                    Description = a.spoinscricoes.spocenproj?.spocentros.cen_descricao
                },
                Tax = new Tax() {
                    Id = a.spoinscricoes.spotaxas.tax_id,
                    Description = a.spoinscricoes.spotaxas.tax_descricao,
                    Price = a.spoinscricoes.spotaxas.tax_preco,
                    Quantity  = a.spoinscricoes.spotaxas.tax_quant,
                    Periodicity = Utilities.GetResourceWithCulture(typeof(External),a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                    MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                    Type = a.spoinscricoes.spotaxas.tax_tipo,
                    StartDate = a.spoinscricoes.spotaxas.tax_inicio.Value,
                    EndDate = a.spoinscricoes.spotaxas.tax_termino.Value,
                    MinimumAge = a.spoinscricoes.spotaxas.tax_idademin ?? 0,
                    MaximumAge = a.spoinscricoes.spotaxas.tax_idademax ?? 100,
                    Center = new ESPORT.Contracts.Center() {
                        Description = a.spoinscricoes.spotaxas.spocenproj.spocentros.cen_descricao,
                        Id = a.spoinscricoes.spotaxas.spocenproj.cpr_cenid
                    },
                    Project = new ESPORT.Contracts.Project() {
                        Id = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_id,
                        Name = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        ImageId = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_logo,
                        Objectives = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_objectivos
                    }
                },
                Translations = a.portalbilpacotes.portalbilpacotes_traducoes.Select(c => new TicketTranslation() {
                    LanguageCode = c.tbil_paisid,
                    Title = c.tbil_titulo,
                    Subtitle = c.tbil_subtitulo,
                    Text = c.tbil_texto,
                    Footer = c.tbil_rodape
                }).ToList(),
                Images = a.portalbilpacotes.portalbilpacotes_images.Select(c => new TicketImage() {
                    Id = c.Id,
                    Name = c.FileName,
                    Description = c.ImageDescription,
                    Title = c.ImageTitle,
                    MimeType = c.MimeType
                }).ToList(),
                TermsConditions = a.portalbilpacotes.portalbilpacotes_files.Where(c => c.FileType == PackageFileSet.TYPE_TERMS_CONDITIONS).FirstOrDefault() is portalbilpacotes_files t ? new TicketFile() {
                    Title = t.FileTitle,
                    Filename = t.FileName,
                    MimeType = t.MimeType
                } : null
            }).ToList();
            // Tickets is rebuilt from empty, so the duplicate check below compares only against
            // tickets collected in this call.
            shoppingCart.Tickets = new List<ShoppingCartTicketItem>();
            // Walks one day at a time from the reservation BillDate, or now, up to now. Example: a
            // BillDate at midnight two days ago with now at 10:00 gives passes at the two past
            // midnights and at today's midnight, which is three passes. If date is later than now,
            // the body never runs: Tickets stays empty and the totals are not assigned here.
            for(var i = date ?? now; i <= now; i = i.AddDays(1)) {
                // Because && binds tighter than ||, a ticket is added when it has no family and no
                // collected family-less ticket shares its Title, or when it has a family and no
                // collected ticket's family shares that family's Title. ToList evaluates the
                // candidates before AddRange, so tickets with the same title within one pass are
                // all added together, and later passes add only titles that are still absent.
                var newTickets = tickets.Where( ticket => shoppingCart.Tickets.Where(_ticket => _ticket.Family == null && _ticket.Title == ticket.Title).FirstOrDefault() is null && ticket.Family is null || ticket.Family is Ticket tk && shoppingCart.Tickets.Where(_ticket => _ticket.Family is Ticket t && t.Title == tk.Title).FirstOrDefault() is null).ToList();
                shoppingCart.Tickets.AddRange(newTickets);
                // The totals are recomputed on every pass, so after the loop they equal the counts
                // of the final lists.
                shoppingCart.TotalTickets = shoppingCart.Tickets.Count;
                shoppingCart.TotalDebts = shoppingCart.Debts.Count;
                shoppingCart.TotalReservations = shoppingCart.Reservations.Count;
                shoppingCart.TotalServices = shoppingCart.Services.Count;
            }
            
            return shoppingCart;
        }

        /// <summary>
        /// Turns a client-submitted cart into new portalcarrinhocompras rows under one master, then
        /// starts a payment for each row. Debts must match stored rows field by field, ticket
        /// values must equal the enrollment price, and reservation and service amounts come from
        /// the database, not the request. Every check throws a BusinessException with an empty
        /// message before SaveChanges is called here. A failure inside the payment loop happens
        /// after the save, so the master and its rows stay stored. Only Debts is filled in the
        /// returned cart.
        /// </summary>
        public ShoppingCart StoreMassiveShoppingCart(UserShoppingInputParameters input)
        {
            ShoppingCart shoppingCart = new ShoppingCart();
            var id = input.CurrentUser.Id;
            var now = DateTime.Now;
            var date = input.Reservation?.BillDate;

            string message = ValidateData(input);
            if (message != "")
            {
                throw new BusinessException(message);
            }

            // The master groups every row created below. Its validity ends 30 minutes after now,
            // which matches each row's cc_apagar.
            var master = new portalcarrinhocompras_master() {
                portalcarrinhocompras = new List<portalcarrinhocompras>(),
                ccm_pessid = id,
                ccm_validade = now.AddMinutes(30)
            };

            // A null or DateTime.MinValue BillDate is replaced by now, so the request debts carry
            // a real date into the cart rows as cc_pagarate.
            input.Debts.ForEach(m => m.BillDate = m.BillDate == null ? now : m.BillDate == DateTime.MinValue ? now : m.BillDate);
            // Request values are rounded to two decimals before they are compared with the rounded
            // stored cc_valor below. decimal.Round rounds halves to even, so 10.005 becomes 10.00
            // and 10.015 becomes 10.02.
            input.Debts.ForEach(m => m.Value = decimal.Round(m.Value, 2));

            // Candidate stored debts are unpaid, due, linked to an enrollment, and have an
            // enrollment id that appears in the request. Unlike GetShoppings, there is no tax type
            // filter here.
            var debts = db.portalcarrinhocompras.Where(item => item.cc_pessid == id && item.cc_isdivida == true && item.cc_apagar != null && item.cc_apagar <= now && !item.cc_paga && item.cc_insid != null && input.Debts.Select(m => m.EnrollmentId).Contains(item.spoinscricoes.ins_id)).ToList();

            // Validates if shoppings have been manipulated.
            // The value must be checked
            if (input.Debts.Count == 0)
                throw new BusinessException("");

            // Holds the requested enrollment ids for reservations and services. Both lists may be
            // widened below.
            var reservationsEnrollments = input.Reservations.Select(m => m.EnrollmentId).ToList();
            var servicesEnrollments = input.Services.Select(m => m.EnrollmentId).ToList();

            // When at least one reservation is requested, every other pending, due enrollment of
            // the user is appended. A mandatory one the client left out is then loaded and fails
            // the lookup in the loop below. An empty request list stays empty, so no reservations
            // are loaded.
            if (reservationsEnrollments.Count > 0) {
                reservationsEnrollments.AddRange(db.spoinscricoes.Where(item => item.ins_pessid == id && item.ins_estado == "PS" && item.spotaxas.tax_apagarem != null && item.spotaxas.tax_apagarem <= now && !reservationsEnrollments.Contains(item.ins_id)).Select( m => m.ins_id).ToList());
            }

            // Services are widened the same way, but the service step further down keeps only ids
            // named in input.Services. The extra ids therefore only enlarge the query.
            if (servicesEnrollments.Count > 0) {
                servicesEnrollments.AddRange(db.spoinscricoes.Where(item => item.ins_pessid == id && item.ins_estado == "PS" && item.spotaxas.tax_apagarem != null && item.spotaxas.tax_apagarem <= now && !servicesEnrollments.Contains(item.ins_id)).Select( m => m.ins_id).ToList());
            }

            // Reloads the full enrollment rows for the widened id lists. The pending-status and
            // due-date filters are repeated so that an id sent by the client cannot pull in an
            // enrollment that is not pending.
            var reservations = db.spoinscricoes.Where(item => item.ins_pessid == id && item.ins_estado == "PS" && item.spotaxas.tax_apagarem != null && item.spotaxas.tax_apagarem <= now && reservationsEnrollments.Contains(item.ins_id)).ToList();
            var services = db.spoinscricoes.Where(item => item.ins_pessid == id && item.ins_estado == "PS" && item.spotaxas.tax_apagarem != null && item.spotaxas.tax_apagarem <= now && servicesEnrollments.Contains(item.ins_id)).ToList();

            // Mandatory reservations are handled first. Each must appear in the request, or the
            // whole call fails before anything is saved.
            foreach(var reservation in reservations) {

                var mandatory = reservation.spotaxas.tax_obrigmarcacoes ;

                if (!mandatory) {
                    continue;
                }

                // Adds mandatory reservations
                var shoppingReservation = input.Reservations.Where( m => m.EnrollmentId == reservation.ins_id).FirstOrDefault();
                // Reached when a mandatory reservation pulled in by the widening above has no
                // matching request line.
                if (shoppingReservation is null)
                    throw new BusinessException("");

                // The amount is the stored ins_preco rounded to two places; quantity and BillDate
                // come from the request line. Each row starts as an unpaid debt with a 30-minute
                // cc_apagar, like every other row built in this method.
                master.portalcarrinhocompras.Add(new portalcarrinhocompras() {
                    cc_insid = reservation.ins_id,
                    cc_valor = decimal.Round(reservation.ins_preco, 2) ,
                    cc_apagar = now.AddMinutes(30),
                    cc_pessid = id,
                    cc_paga = false,
                    cc_isdivida = true,
                    cc_qt = shoppingReservation.Quantity,
                    cc_pagarate = shoppingReservation.BillDate ?? now,
                    cc_cenid = reservation.spocentros.cen_id,
                    cc_debtdesc = reservation.ins_debtdesc ?? ""
                });
            }

            // Keeps the stored debts already matched, so the same stored row cannot be claimed by
            // two request lines.
            var debtDataFound = new List<portalcarrinhocompras>();

            // Valorize ids into debt

            input.Debts.ForEach(m => {
                // Validate if debt is already on the system
                var debt = debts.FirstOrDefault(
                    c => c.cc_insid == m.EnrollmentId &&
                    c.cc_cenid == m.CenterId &&
                    c.cc_debtdesc == m.DebtDescription &&
                    Math.Round(c.cc_valor ?? 0m, 2) == decimal.Round(m.Value, 2) &&
                    c.spoinscricoes.spotaxas.tax_id == m.TaxId
                );
                // A request debt is accepted only when a stored candidate matches enrollment,
                // center, description, rounded value and tax id. The call fails if none matches or
                // if the match was already taken. Example: two identical request lines both
                // resolve to the same stored row, so the second one throws.
                if (debt is null || debtDataFound.Any(d => d.cc_id == debt.cc_id))
                    throw new BusinessException("");
                
                // The stored row's cc_valor, cc_qt and description are copied into the new cart
                // row. The request supplies only the pay date.
                debtDataFound.Add(debt);

                // Add into cart
                master.portalcarrinhocompras.Add(new portalcarrinhocompras() {
                    cc_insid = debt.cc_insid,
                    cc_valor = decimal.Round( debt.cc_valor ?? 0, 2),
                    cc_apagar = now.AddMinutes(30),
                    cc_pessid = id,
                    cc_paga = false,
                    cc_isdivida = true,
                    cc_qt = debt.cc_qt,
                    cc_pagarate = m.BillDate ?? now,
                    cc_cenid = debt.cc_cenid,
                    cc_debtdesc = debt.cc_debtdesc ?? ""
                });
            });

            // Non mandatory reservations
            reservations.Where(item => item.spotaxas.tax_obrigmarcacoes == false).Where(item => input.Reservations.Select(c => c.EnrollmentId).Contains(item.ins_id)).ToList().ForEach(item => {
                // Only non-mandatory reservations named in the request reach this point. Unlike
                // the mandatory branch, the quantity here comes from the stored ins_quant, not
                // from the request line.
                var shoppingReservation = input.Reservations.Where( m => m.EnrollmentId == item.ins_id).FirstOrDefault();
                if (shoppingReservation is null)
                    throw new BusinessException("");

                // The price is again taken from the stored enrollment and rounded, so a
                // client-side change to the reservation value has no effect on the amount written.
                master.portalcarrinhocompras.Add(new portalcarrinhocompras() {
                    cc_insid = item.ins_id,
                    cc_valor = decimal.Round(item.ins_preco, 2),
                    cc_apagar = now.AddMinutes(30),
                    cc_pessid = id,
                    cc_paga = false,
                    cc_isdivida = true,
                    cc_qt = item.ins_quant,
                    cc_pagarate = shoppingReservation.BillDate ?? now,
                    cc_cenid = item.spocentros.cen_id,
                    cc_debtdesc = item.ins_debtdesc ?? ""
                });
            });

            // Add services into portal carrinho
            services.Where(item => input.Services.Select(c => c.EnrollmentId).Contains(item.ins_id)).ToList().ForEach(item => {
                // The service's PaymentMethod is stored in cc_metodopagamento, and the payment
                // loop reads it from there. Rows without a method fall back to "MC".
                var service = input.Services.Where( m => m.EnrollmentId == item.ins_id).FirstOrDefault();
                if (service is null)
                    throw new BusinessException("");
 
                master.portalcarrinhocompras.Add(new portalcarrinhocompras() {
                    cc_insid = item.ins_id,
                    cc_valor = decimal.Round(item.ins_preco, 2),
                    cc_apagar = now.AddMinutes(30),
                    cc_pessid = id,
                    cc_paga = false,
                    cc_isdivida = true,
                    cc_qt = service.Quantity,
                    cc_pagarate = service.BillDate ?? now,
                    cc_cenid = item.spocentros.cen_id,
                    cc_debtdesc = item.ins_debtdesc ?? "",
                    cc_metodopagamento = service.PaymentMethod
                });
            });
            // Each requested ticket needs an existing enrollment and an existing package, and its
            // Value must equal ins_preco exactly as sent (it is not rounded first). Any other case
            // throws. Select is lazy, so ToList is what runs these lookups and checks, once per
            // ticket.
            var tickets = input.Tickets.Select( m => {
                var enrollment = db.spoinscricoes.FirstOrDefault( c => c.ins_id == m.EnrollmentId);
                if (enrollment is null)
                    throw new BusinessException("");
                return db.portalbilpacotes.FirstOrDefault(c => c.bil_id == m.PackageId) is portalbilpacotes p && enrollment.ins_id == m.EnrollmentId && m.Value == enrollment.ins_preco ? new portalcarrinhocompras() {
                    cc_insid = enrollment.ins_id,
                    cc_valor = decimal.Round(m.Value, 2),
                    cc_apagar = now.AddMinutes(30),
                    cc_pessid = id,
                    cc_paga = false,
                    cc_isdivida = true,
                    portalbilpacotes = p,
                    cc_qt = m.Quantity,
                    cc_pagarate = m.StartDate ?? now,
                    cc_cenid = enrollment.spocentros.cen_id,
                    cc_debtdesc = enrollment.ins_debtdesc ?? ""
                } : throw new BusinessException("");
            }).ToList();
            // Adding the master also adds its child rows through the navigation collection.
            // SaveChanges writes them all in one call before any payment is attempted, so each
            // payment refers to a stored row with its cc_id.
            master.portalcarrinhocompras.AddRange(tickets);
            db.portalcarrinhocompras_master.Add(master);

            db.SaveChanges();
            // The same dictionary is passed to every ProcessPaymentDebt call in the loop, so
            // whatever one call stores in it is visible to the calls for later rows. The
            // single-item checkouts pass a new empty dictionary instead.
            var MBWayProviders = new Dictionary<string, Shared.Pagamentos.Interfaces.IMBWayPaymentsReferenceRequest>();
            // Each stored row is paid separately through a one-debt TransactionRequestModel marked
            // with Platform "Massive". The debt that comes back is added to the returned cart.
            master.portalcarrinhocompras.ToList().ForEach( p => {
                var debt = ProcessPaymentDebt(new TransactionRequestModel() {
                    Debts = new List<ShoppingCartDebtItem>() {
                        new ShoppingCartDebtItem() {
                            // OneClick, ReclectorId and VisaCheckoutCallId come from the first
                            // request debt with the same enrollment id; rows with no such debt get
                            // null. The spoinscricoes lookups read a member straight off
                            // FirstOrDefault(), so a row whose enrollment is missing throws
                            // NullReferenceException. The shared billing, shipping and contact
                            // data is read from input.DebtDataPaymentMethod for every row.
                            Id = p.cc_id,
                            BillDate = p.cc_pagarate,
                            EnrollmentCanceled = db.spoinscricoes.Where(m => m.ins_id == p.cc_insid).FirstOrDefault().ins_jacancelou ?? false,
                            EnrollmentCanceledDate = db.spoinscricoes.Where(m => m.ins_id == p.cc_insid).FirstOrDefault().ins_cancelarem,
                            EnrollmentId = p.cc_insid ?? Guid.Empty,
                            Tax = new Tax() {
                                Id = p.spotaxas.tax_id,
                                Description = p.spotaxas.tax_descricao,
                                Price = p.spotaxas.tax_preco,
                                Periodicity = Utilities.GetResourceWithCulture(typeof(External), p.spotaxas.tax_unidmed, input.Language),
                                MeasureUnitOfUse = p.spotaxas.tax_unidut,
                                Type = p.spotaxas.tax_tipo
                            },
                            DebtDescription = p.cc_debtdesc,
                            Quantity = p.cc_qt,
                            Value = p.cc_valor ?? 0m,
                            OneClick = input.Debts.FirstOrDefault( m => m.EnrollmentId == p.cc_insid )?.OneClick,
                            ReclectorId = input.Debts.FirstOrDefault( m => m.EnrollmentId == p.cc_insid )?.ReclectorId,
                            VisaCheckoutCallId = input.Debts.FirstOrDefault( m => m.EnrollmentId == p.cc_insid )?.VisaCheckoutCallId
                        }
                    },
                    PaymentMethod = p.cc_metodopagamento ?? "MC",
                    BillDate = p.cc_pagarate,
                    Platform = "Massive",
                    ClientEmail = input.ClientEmail,
                    ClientPhone = input.ClientPhone,
                    Reservation = new ShoppingCartReservationItem {
                    },
                    BillingAddress = new CreditCard.AddressInfo() {
                        Address = (input.DebtDataPaymentMethod.BillingAddress.AddressLine1 ?? "") + " " + (input.DebtDataPaymentMethod.BillingAddress.AddressLine2 ?? ""),
                        City = input.DebtDataPaymentMethod.BillingAddress.Locality,
                        Country = input.DebtDataPaymentMethod.BillingAddress.Country,
                        Locality = input.DebtDataPaymentMethod.BillingAddress.Locality,
                        PostalCode = input.DebtDataPaymentMethod.BillingAddress.PostalCode
                    },
                    ClientId = input.CurrentUser.Id,
                    ClientName = input.ClientName,
                    FiscalNumber = input.DebtDataPaymentMethod.FiscalNumber,
                    AccountId = input.DebtDataPaymentMethod.AccountId,
                    ClientAlternativeEmail = input.DebtDataPaymentMethod.ClientEmail ?? "",
                    ClientAlternativePhone = input.DebtDataPaymentMethod.ClientPhone ?? "",
                    MobilePhoneNumber = input.DebtDataPaymentMethod.AccountId,
                    ShippingAddress = new CreditCard.AddressInfo() {
                        Address = (input.DebtDataPaymentMethod.ShippingAddress.AddressLine1 ?? "") + " " + (input.DebtDataPaymentMethod.ShippingAddress.AddressLine2 ?? ""),
                        City = input.DebtDataPaymentMethod.ShippingAddress.Locality,
                        Country = input.DebtDataPaymentMethod.ShippingAddress.Country,
                        Locality = input.DebtDataPaymentMethod.ShippingAddress.Locality,
                        PostalCode = input.DebtDataPaymentMethod.ShippingAddress.PostalCode
                    },
                    NIF = input.DebtDataPaymentMethod.NIF ?? "999999990",
                    Reference = p.cc_id.ToString(),
                    Redirect_Url = Settings.GetFinanceTicketForClient(input.CurrentUser.Id, p.cc_id, ""),
                    OneClick = true,
                    ReclectorId = input.ReclectorId,
                    VisaCheckoutCallId = input.VisaCheckoutCallId
                }, MBWayProviders );
                // The returned cart holds only these payment results, in the same order as the
                // master's rows.
                shoppingCart.Debts.Add(debt);
            });

            return shoppingCart;
        }

        /// <summary>
        /// Re-reads one unpaid debt row by id for the current user. It is accepted only if the
        /// client's cancel flag, cancel date and value agree with the database, so a stale or
        /// altered cart line fails with BusinessException. ToList runs the filter in SQL, and the
        /// ShoppingCartDebtItem projection runs in memory.
        /// </summary>
        public ShoppingCartDebtItem ValidateShoppingDebt(UserShoppingInputParameters input) {

            // Because ?? binds more loosely than -, the tolerance test is on (input value -
            // cc_valor) ?? 0, and the difference must be below 0.001. Example: 12.50 against a
            // stored 12.5004 passes, while 12.50 against 12.51 fails.
            var debt = db.portalcarrinhocompras.Where(item => item.cc_id == input.Debt.Id && item.cc_pessid == input.CurrentUser.Id && !item.cc_paga && item.cc_isdivida == true && item.cc_paga == false && item.cc_insid != null && input.Debt.EnrollmentCanceled == (item.spoinscricoes.ins_jacancelou == true) && input.Debt.EnrollmentCanceledDate == item.spoinscricoes.ins_cancelarem && Math.Abs(input.Debt.Value - item.cc_valor ?? 0) < 0.001m).ToList().Select(a => new ShoppingCartDebtItem() {
                BillDate = a.cc_pagarate,
                EnrollmentId = a.cc_insid.Value,
                EnrollmentCanceled = (a.spoinscricoes.ins_jacancelou == true),
                EnrollmentCanceledDate = (a.spoinscricoes.ins_jacancelou == true) ? a.spoinscricoes.ins_cancelarem : null,
                Tax = new Tax() {
                    Description = a.spoinscricoes.spotaxas.tax_descricao,
                    Id = a.spoinscricoes.spotaxas.tax_id,
                    Price = a.spoinscricoes.spotaxas.tax_preco,
                    Periodicity = Utilities.GetResourceWithCulture(typeof(External),a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                    MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                    Type = a.spoinscricoes.spotaxas.tax_tipo,
                    StartDate = a.spoinscricoes.spotaxas.tax_inicio.Value,
                    EndDate = a.spoinscricoes.spotaxas.tax_termino.Value,
                    MinimumAge = a.spoinscricoes.spotaxas.tax_idademin ?? 0,
                    MaximumAge = a.spoinscricoes.spotaxas.tax_idademax ?? 100,
                    Center = new ESPORT.Contracts.Center() {
                        Description = a.spoinscricoes.spocenproj.spocentros.cen_descricao,
                        Id =a.spocentros.cen_id
                    },
                    Project = new ESPORT.Contracts.Project() {
                        Id = a.spoinscricoes.spocenproj.spoprojectos.pro_id,
                        Name = a.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        ImageId = a.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                        Objectives = a.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                    },
                    PaymentPeriods = Taxes.GetPaymentPeriods(a.spoinscricoes.spotaxas, a.spoinscricoes, input.Language)
                },
                Quantity = a.cc_qt,
                Value = a.cc_valor ?? 0m,
                DebtDescription = a.cc_debtdesc
            }).FirstOrDefault();
            // No row passed every condition: the id is unknown, belongs to another user, is
            // already paid, or its value or cancellation data differ.
            if (debt is null)
                throw new BusinessException("");
            
            // The projection leaves Id unset, so it is copied from the request. The row was
            // selected by that id, so the two are equal.
            debt.Id = input.Debt.Id;
            return debt;
        }

        /// <summary>
        /// Loads the requested cart row with the same in-memory ticket projection as GetShoppings,
        /// plus BillDate. It keeps the row only if its family id equals the request's family id,
        /// where two nulls count as equal. It then checks dates against today and stock for the
        /// ticket's day.
        /// </summary>
        public ShoppingCartTicketItem ValidateShoppingTicket(UserShoppingInputParameters input) {
            
            // Unlike GetShoppings, there is no tax type or cc_apagar filter here, so a row whose
            // pay-from time is still in the future can be validated.
            var ticket = db.portalcarrinhocompras.Where(item => item.cc_id == input.Ticket.Id && item.cc_pessid == input.CurrentUser.Id && !item.cc_paga && item.cc_isdivida == true && item.cc_paga == false && item.cc_insid != null).ToList()
                .Select(a => new ShoppingCartTicketItem() {
                BillDate = a.cc_pagarate,
                PackageId = a.portalbilpacotes.bil_id,
                Title = a.portalbilpacotes.bil_titulo,
                Subtitle = a.portalbilpacotes.bil_subtitulo,
                Text = a.portalbilpacotes.bil_texto,
                Footer = a.portalbilpacotes.bil_rodape,
                Popup = a.portalbilpacotes.bil_popup,
                Family = a.portalbilpacotes.bil_familiabilid.HasValue ? db.portalbilpacotes.FirstOrDefault(c => c.bil_id == a.portalbilpacotes.bil_familiabilid) is portalbilpacotes f ? new Ticket() {
                    Id = f.bil_id,
                    Title = f.bil_titulo,
                    Subtitle = f.bil_subtitulo,
                    Text = f.bil_texto,
                    Footer = f.bil_rodape,
                    Order = f.bil_ordem ?? 1,
                    CardSizePortal = f.bil_tamanhoportal ?? 1,
                    CardSizeSA = f.bil_tamanhosa ?? 1,
                    Popup = f.bil_popup,
                    Filter = f.bil_filtro,
                    StartDate = f.bil_inicio,
                    EndDate = f.bil_termino,
                    Favorite = f.bil_favorito,
                    Translations = f.portalbilpacotes_traducoes.Select(c => new TicketTranslation() {
                        LanguageCode = c.tbil_paisid,
                        Title = c.tbil_titulo,
                        Subtitle = c.tbil_subtitulo,
                        Text = c.tbil_texto,
                        Footer = c.tbil_rodape
                    }).ToList(),
                    Images = f.portalbilpacotes_images.Select(c => new TicketImage() {
                        Id = c.Id,
                        Name = c.FileName,
                        Description = c.ImageDescription,
                        Title = c.ImageTitle,
                        MimeType = c.MimeType
                    }).ToList(),
                    TermsConditions = f.portalbilpacotes_files.Where(c => c.FileType == PackageFileSet.TYPE_TERMS_CONDITIONS).FirstOrDefault() is portalbilpacotes_files ft ? new TicketFile() {
                        Title = ft.FileTitle,
                        Filename = ft.FileName,
                        MimeType = ft.MimeType
                    } : null
                } : null : null,
                StartDate = a.portalbilpacotes.bil_inicio,
                Quantity = a.spoinscricoes.ins_quant,
                EnrollmentId = a.cc_insid.Value,
                Value = a.cc_valor ?? 0m,
                DebtDescription = a.cc_debtdesc,
                Center = new ESPORT.Contracts.Center() {
                    Id = a.spoinscricoes.spocenproj?.cpr_cenid,
                    Description = a.spoinscricoes.spocenproj?.spocentros.cen_descricao
                },
                Tax = new Tax() {
                    Id = a.spoinscricoes.spotaxas.tax_id,
                    Description = a.spoinscricoes.spotaxas.tax_descricao,
                    Price = a.spoinscricoes.spotaxas.tax_preco,
                    Quantity = a.spoinscricoes.spotaxas.tax_quant,
                    Periodicity = Utilities.GetResourceWithCulture(typeof(External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                    MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                    Type = a.spoinscricoes.spotaxas.tax_tipo,
                    StartDate = a.spoinscricoes.spotaxas.tax_inicio.Value,
                    EndDate = a.spoinscricoes.spotaxas.tax_termino.Value,
                    MinimumAge = a.spoinscricoes.spotaxas.tax_idademin ?? 0,
                    MaximumAge = a.spoinscricoes.spotaxas.tax_idademax ?? 100,
                    Center = new ESPORT.Contracts.Center() {
                        Description = a.spoinscricoes.spotaxas.spocenproj.spocentros.cen_descricao,
                        Id = a.spoinscricoes.spotaxas.spocenproj.cpr_cenid
                    },
                    Project = new ESPORT.Contracts.Project() {
                        Id = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_id,
                        Name = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        ImageId = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_logo,
                        Objectives = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_objectivos
                    }
                },
                Translations = a.portalbilpacotes.portalbilpacotes_traducoes.Select(c => new TicketTranslation() {
                    LanguageCode = c.tbil_paisid,
                    Title = c.tbil_titulo,
                    Subtitle = c.tbil_subtitulo,
                    Text = c.tbil_texto,
                    Footer = c.tbil_rodape
                }).ToList(),
                Images = a.portalbilpacotes.portalbilpacotes_images.Select(c => new TicketImage() {
                    Id = c.Id,
                    Name = c.FileName,
                    Description = c.ImageDescription,
                    Title = c.ImageTitle,
                    MimeType = c.MimeType
                }).ToList(),
                TermsConditions = a.portalbilpacotes.portalbilpacotes_files.Where(c => c.FileType == PackageFileSet.TYPE_TERMS_CONDITIONS).FirstOrDefault() is portalbilpacotes_files t ? new TicketFile() {
                    Title = t.FileTitle,
                    Filename = t.FileName,
                    MimeType = t.MimeType
                } : null
            }).Where( m => m.Family?.Id == input.Ticket.Family?.Id ).FirstOrDefault();

            // Thrown when the id is not an unpaid row of this user, or when the family sent by the
            // client differs from the stored one.
            if (ticket is null)
                throw new BusinessException("");
            

            // Uses only today's date, so a ticket whose package starts today passes the past-date
            // check below.
            var now = DateTime.Now.Date;
            // Rejects packages that start before today. A null StartDate skips this check.
            if (ticket.StartDate is DateTime bill && bill < now)
                throw new BusinessException(Resources.Trans.CANT_BUY_TICKETS_FOR_PASSED_DATE);
            // Rejects the purchase when the family's end date is before the ticket's start date.
            // With no family, no end date, or a null StartDate, the lifted comparison is false and
            // the check is skipped.
            if (ticket.Family?.EndDate is DateTime end && end < ticket.StartDate)
                throw new BusinessException(Resources.Trans.TICKET_CANT_BUY_FOR_EXPIRED_DATE);
            // Rejects a ticket that starts before its family starts. The same null rules as the
            // end-date check apply.
            if (ticket.Family?.StartDate is DateTime start && ticket.StartDate < start)
                throw new BusinessException(Resources.Trans.TICKET_DIDNT_START);
            
            // Stock is counted for the calendar day of the row's bill date, or for today when
            // there is none. A BillDate at 14:30 counts subscriptions anywhere on that day.
            var date = ticket.BillDate ?? now;
            var day = date.Date;
            // Counts "PS" subscriptions to this package on that day held by users other than
            // input.Ticket.UserId. DbFunctions.TruncateTime removes the time in SQL, so a
            // subscription at any hour of the day matches.
            var stock = db.portalbilbilhetessubscritos.Where( m => m.spoinscricoes.ins_estado == "PS" && m.spoinscricoes.ins_pessid != input.Ticket.UserId && m.sbi_bilid == input.Ticket.PackageId && DbFunctions.TruncateTime(m.sbi_data) == day).Count();
            // The quantity must fit within Tax.Stock minus the count above. Example: with 17
            // tickets held by others and a stock of 20, three remain, so a quantity of 4 throws
            // NO_TICKETS_AVAILABLE and a quantity of 3 passes.
            if (ticket.Quantity > (ticket.Tax.Stock - stock))
                throw new BusinessException(Resources.Trans.NO_TICKETS_AVAILABLE);
            
            // As with debts, the projection leaves Id unset, so the request id, which selected the
            // row, is copied in.
            ticket.Id = input.Ticket.Id;
            return ticket;
        }

        /// <summary>
        /// Prepares one ticket cart row for checkout and starts its payment. It returns the
        /// validated ticket, not the payment result.
        /// </summary>
        public ShoppingCartTicketItem StoreShoppingTicket(UserShoppingInputParameters input) {
            
            var id = input.CurrentUser.Id;
            var now = DateTime.Now;

            // Validation comes first, so a failed date, family or stock check throws before the
            // row is changed.
            var ticket = ValidateShoppingTicket(input);
            
            // The row is fetched by id alone. Validation has already confirmed that this id
            // belongs to the current user and is unpaid.
            var ticketData = db.portalcarrinhocompras.Where(m => m.cc_id == input.Ticket.Id).FirstOrDefault();
            // The amount is the stored cc_valor as returned by validation, rounded to two places,
            // not a value sent by the client.
            ticketData.cc_valor = decimal.Round(ticket.Value, 2);
            // Opens a new 30-minute window from now on the row.
            ticketData.cc_apagar = now.AddMinutes(30);
            ticketData.cc_pessid = id;
            ticketData.cc_paga = false;
            ticketData.cc_isdivida = true;
            ticketData.cc_isboleto = false;
            ticketData.cc_qt = ticket.Quantity;
            // Ajust to tomorrow if the bill comes the same as the day it has been bought
            ticketData.cc_pagarate = ticket.BillDate is DateTime d && d.Date == now.Date ? now.AddDays(1) : ticket.BillDate;
            // Throws ArgumentException, not BusinessException, when the tax's project center has
            // no id. The value comes from spotaxas.spocenproj.cpr_cenid in the projection.
            ticketData.cc_cenid = ticket.Tax.Center.Id ?? throw new ArgumentException("Invalid center");
            ticketData.cc_debtdesc = ticket.DebtDescription ?? "";

            // The chosen payment method reference is stored on the row. The payment request below
            // reads it back as PaymentMethod, with "MC" when it is null.
            ticketData.cc_metodopagamento = input.DebtDataPaymentMethod.Reference;

            // The row is saved before payment, so ProcessPaymentDebt works on stored values. A
            // payment failure after this point leaves these edits in place.
            db.SaveChanges();

            // The debt sent to payment is built from the saved row. This flow uses Platform
            // "Portal" and a redirect built with the language and EnrollmentCode. A null
            // input.Debt is tolerated through ?. in this method.
            var debt = ProcessPaymentDebt(new TransactionRequestModel() {
                Debts = new List<ShoppingCartDebtItem>() {
                    new ShoppingCartDebtItem() {
                        Id = ticketData.cc_id,
                        BillDate = ticketData.cc_pagarate,
                        EnrollmentCanceled = ticketData.spoinscricoes.ins_jacancelou ?? false,
                        EnrollmentCanceledDate = ticketData.spoinscricoes.ins_cancelarem,
                        EnrollmentId = ticketData.cc_insid ?? Guid.Empty,
                        Tax = new Tax() {
                            Id = ticketData.spotaxas.tax_id,
                            Description = ticketData.spotaxas.tax_descricao,
                            Price = ticketData.spotaxas.tax_preco,
                            Periodicity = Utilities.GetResourceWithCulture(typeof(External), ticketData.spotaxas.tax_unidmed, input.Language),
                            MeasureUnitOfUse = ticketData.spotaxas.tax_unidut,
                            Type = ticketData.spotaxas.tax_tipo
                        },
                        DebtDescription = ticketData.cc_debtdesc,
                        Quantity = ticketData.cc_qt,
                        Value = ticketData.cc_valor ?? 0m,
                        OneClick = input.Debt?.OneClick,
                        ReclectorId = input.ReclectorId,
                        VisaCheckoutCallId = input.VisaCheckoutCallId
                    }
                },
                PaymentMethod = ticketData.cc_metodopagamento ?? "MC",
                BillDate = ticketData.cc_pagarate,
                Platform = "Portal",
                ClientEmail = input.ClientEmail,
                ClientPhone = input.ClientPhone,
                Reservation = new ShoppingCartReservationItem {
                },
                BillingAddress = new CreditCard.AddressInfo() {
                    Address = (input.DebtDataPaymentMethod.BillingAddress.AddressLine1 ?? "") + " " + (input.DebtDataPaymentMethod.BillingAddress.AddressLine2 ?? ""),
                    City = input.DebtDataPaymentMethod.BillingAddress.Locality,
                    Country = input.DebtDataPaymentMethod.BillingAddress.Country,
                    Locality = input.DebtDataPaymentMethod.BillingAddress.Locality,
                    PostalCode = input.DebtDataPaymentMethod.BillingAddress.PostalCode
                },
                ClientId = input.CurrentUser.Id,
                ClientName = input.ClientName,
                FiscalNumber = input.DebtDataPaymentMethod.FiscalNumber,
                AccountId = input.DebtDataPaymentMethod.AccountId,
                ClientAlternativeEmail = input.DebtDataPaymentMethod.ClientEmail ?? "",
                ClientAlternativePhone = input.DebtDataPaymentMethod.ClientPhone ?? "",
                MobilePhoneNumber = input.DebtDataPaymentMethod.AccountId,
                ShippingAddress = new CreditCard.AddressInfo() {
                    Address = (input.DebtDataPaymentMethod.ShippingAddress.AddressLine1 ?? "") + " " + (input.DebtDataPaymentMethod.ShippingAddress.AddressLine2 ?? ""),
                    City = input.DebtDataPaymentMethod.ShippingAddress.Locality,
                    Country = input.DebtDataPaymentMethod.ShippingAddress.Country,
                    Locality = input.DebtDataPaymentMethod.ShippingAddress.Locality,
                    PostalCode = input.DebtDataPaymentMethod.ShippingAddress.PostalCode
                },
                NIF = input.DebtDataPaymentMethod.NIF ?? "999999990",
                Reference = ticketData.cc_id.ToString(),
                Redirect_Url = Settings.GetFinanceTicketForClient(input.CurrentUser.Id, ticketData.cc_id, input.Language, input.EnrollmentCode),
                OneClick = true,
                ReclectorId = input.Debt?.ReclectorId,
                VisaCheckoutCallId = input.Debt?.VisaCheckoutCallId
            }, new Dictionary<string, IMBWayPaymentsReferenceRequest>() );
            debt.Tax.Project = ticket.Tax.Project;

            // Returns the validated ticket, whose Id was set from the request, rather than the
            // payment result held in debt.
            return ticket;
        }

        /// <summary>
        /// Follows the same steps as StoreShoppingTicket, but for a debt row: validate, rewrite
        /// with a 30-minute expiry, save, then pay. Here the payment result replaces debt and is
        /// returned.
        /// </summary>
        public ShoppingCartDebtItem StoreShoppingDebt(UserShoppingInputParameters input) { 
            // Validation throws when the row is not an unpaid debt of this user or when the
            // client's value or cancellation data differ from the database.
            var debt = ValidateShoppingDebt(input);
            
            var id = input.CurrentUser.Id;
            var now = DateTime.Now;
            
            // The row is fetched by id only; validation above has already tied this id to the
            // current user.
            var debtData = db.portalcarrinhocompras.Where(m => m.cc_id == input.Debt.Id).FirstOrDefault();

            // The amount is the validated stored value rounded to two places.
            debtData.cc_valor = decimal.Round(debt.Value, 2);
            debtData.cc_apagar = now.AddMinutes(30);
            debtData.cc_pessid = id;
            debtData.cc_paga = false;
            debtData.cc_isdivida = true;
            debtData.cc_isboleto = false;
            debtData.cc_qt = debt.Quantity;
            // Ajust to tomorrow if the bill comes the same as the day it has been bought
            debtData.cc_pagarate = debt.BillDate is DateTime d && d.Date == now.Date ? now.AddDays(1) : debt.BillDate;
            // Requires a center id from the tax's project center and throws ArgumentException
            // without one.
            debtData.cc_cenid = debt.Tax.Center.Id ?? throw new ArgumentException("Invalid center");
            debtData.cc_debtdesc = debt.DebtDescription ?? "";

            // Saving the method reference here means the payment request reads it back from the
            // row, with "MC" when it is null.
            debtData.cc_metodopagamento = input.DebtDataPaymentMethod.Reference;
            
            // The rewritten row is saved before payment, so a payment failure does not undo the
            // new expiry, amount or method.
            db.SaveChanges();

            // input.Debt is read directly, without ?., for OneClick, ReclectorId and
            // VisaCheckoutCallId. It is non-null here because validation has already read
            // input.Debt.Id.
            debt = ProcessPaymentDebt(new TransactionRequestModel() {
                Debts = new List<ShoppingCartDebtItem>() {
                    new ShoppingCartDebtItem() {
                        Id = debtData.cc_id,
                        BillDate = debtData.cc_pagarate,
                        EnrollmentCanceled = debtData.spoinscricoes.ins_jacancelou ?? false,
                        EnrollmentCanceledDate = debtData.spoinscricoes.ins_cancelarem,
                        EnrollmentId = debtData.cc_insid ?? Guid.Empty,
                        Tax = new Tax() {
                            Id = debtData.spotaxas.tax_id,
                            Description = debtData.spotaxas.tax_descricao,
                            Price = debtData.spotaxas.tax_preco,
                            Periodicity = Utilities.GetResourceWithCulture(typeof(External), debtData.spotaxas.tax_unidmed, input.Language),
                            MeasureUnitOfUse = debtData.spotaxas.tax_unidut,
                            Type = debtData.spotaxas.tax_tipo
                        },
                        DebtDescription = debtData.cc_debtdesc,
                        Quantity = debtData.cc_qt,
                        Value = debtData.cc_valor ?? 0m,
                        OneClick = input.Debt.OneClick,
                        ReclectorId = input.ReclectorId,
                        VisaCheckoutCallId = input.VisaCheckoutCallId
                    }
                },
                PaymentMethod = debtData.cc_metodopagamento ?? "MC",
                BillDate = debtData.cc_pagarate,
                Platform = "Portal",
                ClientEmail = input.ClientEmail,
                ClientPhone = input.ClientPhone,
                Reservation = new ShoppingCartReservationItem {
                },
                BillingAddress = new CreditCard.AddressInfo() {
                    Address = (input.DebtDataPaymentMethod.BillingAddress.AddressLine1 ?? "") + " " + (input.DebtDataPaymentMethod.BillingAddress.AddressLine2 ?? ""),
                    City = input.DebtDataPaymentMethod.BillingAddress.Locality,
                    Country = input.DebtDataPaymentMethod.BillingAddress.Country,
                    Locality = input.DebtDataPaymentMethod.BillingAddress.Locality,
                    PostalCode = input.DebtDataPaymentMethod.BillingAddress.PostalCode
                },
                ClientId = input.CurrentUser.Id,
                ClientName = input.ClientName,
                FiscalNumber = input.DebtDataPaymentMethod.FiscalNumber,
                AccountId = input.DebtDataPaymentMethod.AccountId,
                ClientAlternativeEmail = input.DebtDataPaymentMethod.ClientEmail ?? "",
                ClientAlternativePhone = input.DebtDataPaymentMethod.ClientPhone ?? "",
                MobilePhoneNumber = input.DebtDataPaymentMethod.AccountId,
                ShippingAddress = new CreditCard.AddressInfo() {
                    Address = (input.DebtDataPaymentMethod.ShippingAddress.AddressLine1 ?? "") + " " + (input.DebtDataPaymentMethod.ShippingAddress.AddressLine2 ?? ""),
                    City = input.DebtDataPaymentMethod.ShippingAddress.Locality,
                    Country = input.DebtDataPaymentMethod.ShippingAddress.Country,
                    Locality = input.DebtDataPaymentMethod.ShippingAddress.Locality,
                    PostalCode = input.DebtDataPaymentMethod.ShippingAddress.PostalCode
                },
                NIF = input.DebtDataPaymentMethod.NIF ?? "999999990",
                Reference = debtData.cc_id.ToString(),
                Redirect_Url = Settings.GetFinanceTicketForClient(input.CurrentUser.Id, debtData.cc_id, input.Language, input.EnrollmentCode),
                OneClick = true,
                ReclectorId = input.Debt.ReclectorId,
                VisaCheckoutCallId = input.Debt.VisaCheckoutCallId
            }, new Dictionary<string, IMBWayPaymentsReferenceRequest>() );
            // Returns the debt produced by ProcessPaymentDebt, not the validated one.
            return debt;
        }

        /// <summary>
        /// Adds one item to the cart, picked from the first non-null of Reservation, Service,
        /// Ticket and Debt, in that order. Each branch first loads the enrollment restricted to the
        /// current user, so another user's enrollment id throws BusinessException. When none of the
        /// four is set, nothing is added, but VerifyAndResetShoppings still runs with the same now
        /// and the cart is rebuilt by GetShoppings.
        /// </summary>
        public ShoppingCart StoreShoppingCart(UserShoppingInputParameters input)
        {
            var now = DateTime.Now;
            string message = ValidateData(input);
            if (message != "")
            {
                throw new BusinessException(message);
            }

            // Set only when a reservation already has a cart row for the same bill day. In that
            // case the row is updated instead of a new entry being created.
            bool updateCarrinho = false;
            if (input.Reservation != null)
            {
                //somar no carrinho
                var data_atual = db.spoinscricoes.Where(item => item.ins_id == input.Reservation.EnrollmentId && item.ins_pessid == input.CurrentUser.Id).FirstOrDefault();
                // The enrollment is missing or belongs to someone else.
                if (data_atual is null)
                    throw new BusinessException("");
                // The quantity comes from the stored enrollment, not from the request.
                var qt = data_atual.ins_quant;
                // The price is the tax price times the enrollment quantity. ?? binds more loosely
                // than *, so a null product gives 0. Example: 7.50 × 4 gives 30.00.
                var preco = data_atual.spotaxas.tax_preco * data_atual.ins_quant ?? 0;

                // The description is the tax id, tax description and bill date as dd-MM-yyyy,
                // wrapped in single quotes. A null BillDate leaves the date part empty but keeps
                // the separating space.
                string descricaoDobCC = $"'{data_atual.spotaxas.tax_id} {data_atual.spotaxas.tax_descricao} {input.Reservation.BillDate?.ToString("dd-MM-yyyy")}'";

                // Looks up an existing cart row using the UserId, TaxId and EnrollmentId from the
                // reservation sent by the client.
                var carrinho = db.portalcarrinhocompras.Where(item => item.cc_pessid == input.Reservation.UserId && item.spotaxas.tax_id == input.Reservation.TaxId && item.cc_insid == input.Reservation.EnrollmentId).FirstOrDefault();
                if (carrinho != null)
                {
                    // Updates in place only when the existing row's cc_pagarate falls on the same
                    // calendar day as the reservation's BillDate. A null BillDate never matches,
                    // so a new entry is created through the procedure. cc_pagarate.Value throws if
                    // the found row has no pay date.
                    if (carrinho.cc_pagarate.Value.Date == input.Reservation.BillDate?.Date)
                    {
                        updateCarrinho = true;
                    }
                }

                // Divida atualiza
                if (updateCarrinho == true)
                {
                    // Overwrites the value, quantity and the debt and ticket flags with the
                    // recalculated data, and saves straight away. The procedure is not called on
                    // this path.
                    carrinho.cc_valor = preco;
                    carrinho.cc_qt = qt;
                    carrinho.cc_isdivida = input.IsDebt;
                    carrinho.cc_isboleto = input.IsTicket;
                    db.SaveChanges();
                }
                else
                {
                    // Adiciona no Carrinho de Compras
                    db.spo_cancelareservaecriadiv(data_atual.ins_id, qt, preco, descricaoDobCC, input.IsDebt, input.IsTicket, input.Reservation.BillDate);
                }


            }
            else if (input.Service != null)
            {
                //somar no carrinho
                var data_atual = db.spoinscricoes.Where(item => item.ins_id == input.Service.EnrollmentId && item.ins_pessid == input.CurrentUser.Id).FirstOrDefault();
                // Service branch: ownership and pricing work as in the reservation branch, but it
                // always goes through the procedure and never updates a row in place.
                if (data_atual is null)
                    throw new BusinessException("");
                var qt = data_atual.ins_quant;
                // The same null rule applies: a missing tax price or quantity yields a price of 0.
                var preco = data_atual.spotaxas.tax_preco * data_atual.ins_quant ?? 0;

                string descricaoDobCC = $"'{data_atual.spotaxas.tax_id} {data_atual.spotaxas.tax_descricao} {input.Service.BillDate?.ToString("dd-MM-yyyy")}'";

                // The service's BillDate serves as both the description date and the procedure's
                // date argument.
                db.spo_cancelareservaecriadiv(data_atual.ins_id, qt, preco, descricaoDobCC, input.IsDebt, input.IsTicket, input.Service.BillDate);
            }
            else if (input.Ticket != null)
            {
                
                // Ticket branch: the enrollment must belong to the current user, as in the other
                // branches.
                var data_atual = db.spoinscricoes.Where(item => item.ins_id == input.Ticket.EnrollmentId && item.ins_pessid == input.CurrentUser.Id).FirstOrDefault();
                if (data_atual is null)
                    throw new BusinessException("");
                // For tickets the quantity comes from the request, not from the stored enrollment.
                var qt = input.Ticket.Quantity;
                // The price is the stored ins_preco rounded to two places, not the tax price times
                // the quantity.
                var preco = decimal.Round(data_atual.ins_preco, 2);

                string descricaoDobCC = $"'{ data_atual.spotaxas.tax_id } { data_atual.spotaxas.tax_descricao } { input.Ticket.StartDate?.ToString("dd-MM-yyyy")}'";

                // The ticket's StartDate is passed as the procedure's date, and it also appears in
                // the description.
                db.spo_cancelareservaecriadiv(data_atual.ins_id, qt, preco, descricaoDobCC, input.IsDebt, input.IsTicket, input.Ticket.StartDate);

            }
            else if (input.Debt != null)
            {
                // Debt branch: the same ownership check as the other branches.
                var data_atual = db.spoinscricoes.Where(item => item.ins_id == input.Debt.EnrollmentId && item.ins_pessid == input.CurrentUser.Id).FirstOrDefault();
                if (data_atual is null)
                    throw new BusinessException("");
                // As in the ticket branch, the quantity comes from the request and the price from
                // the stored enrollment.
                var qt = input.Debt.Quantity;
                var preco = decimal.Round(data_atual.ins_preco, 2);

                string descricaoDobCC = $"'{data_atual.spotaxas.tax_id} {data_atual.spotaxas.tax_descricao} {input.Debt.BillDate?.ToString("dd-MM-yyyy")}'";

                // After this branch, as after every other, orphan cart rows are cleared and the
                // rebuilt cart is returned.
                db.spo_cancelareservaecriadiv(data_atual.ins_id, qt, preco, descricaoDobCC, input.IsDebt, input.IsTicket, input.Debt.BillDate);
            }


            // Limpar os restos de carrinhos de compras sem cabeçalho
            VerifyAndResetShoppings(input.CurrentUser.Id, now);
            // Obtém os carrinhos de compras
            return GetShoppings(input);
        }
    }
}
