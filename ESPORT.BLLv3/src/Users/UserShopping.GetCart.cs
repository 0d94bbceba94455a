/*
 * Builds the shopping-cart view of one individual. It loads that person's record and their cart
 * rows only when the caller asks for the cart and passes an id. Four local delegates turn a cart
 * row into a ticket, reservation, debt or service item, each carrying its tax, centre and project
 * data. The cart rows come from the database in one query, left-joined to enrollment freezes. In
 * memory, each row is then classified, the rows are merged into a single cart, and each list is
 * grouped per enrollment. The delegates run only on that in-memory side, because they are plain
 * functions the database provider could not translate.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Shared.Pagamentos.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        /// <summary>
        /// input.Language picks the culture for tax periodicity texts and payment periods, and is
        /// passed on to the contract mapping of the individual. On the loading path the result is a
        /// list holding exactly one UserShopping.
        /// </summary>
        public async Task<IEnumerable<Contracts.UserShopping>> GetCart(Guid? id, UserShoppingInputParameters input)
        {
            // When LoadShoppingCart is false nothing is read and the caller gets null (see the
            // else branch), not an empty list.
            if (input.LoadShoppingCart)
            {
                // With the flag set but no id, the caller gets an empty list rather than null, so
                // the two outcomes can be told apart.
                if (!id.HasValue)
                    return new List<Contracts.UserShopping>();

                // Turns a cart row that has an enrollment but no centre into a ticket item built
                // from its package (portalbilpacotes). It reads the package, the enrollment, the
                // enrollment's tax and the tax's centre-project chain through navigation
                // properties, so it works on entities already in memory. It runs only when a
                // cart's Tickets sequence is enumerated, which first happens in the per-enrollment
                // grouping further down.
                Func<portalcarrinhocompras, ShoppingCartTicketItem> ticketItem = a =>
                {
                    // Families are rows of portalbilpacotes too. When bil_familiabilid is set, the
                    // family is fetched by bil_id, which is one extra database query per ticket.
                    // No match gives null, and Family is then left null. In the family contract,
                    // Order and both card sizes default to 1 when their columns are null.
                    var family = a.portalbilpacotes.bil_familiabilid.HasValue ?
                                 db.portalbilpacotes.FirstOrDefault(f => f.bil_id == a.portalbilpacotes.bil_familiabilid) :
                                 null;

                    // Quantity here is the enrollment's ins_quant, but the grouping below replaces
                    // it with a row count. A null cc_valor gives a Value of 0. Unset age limits
                    // default to 0 and 100. The Project name swaps CRLF, then lone CR, then lone
                    // LF for "<br />". Doing "\r\n" first turns "A\r\nB" into "A<br />B" instead
                    // of two breaks. EnrollmentId can read cc_insid.Value because tickets are only
                    // built from rows whose cc_insid is non-null.
                    return new ShoppingCartTicketItem()
                    {
                        PackageId = a.portalbilpacotes.bil_id,
                        Title = a.portalbilpacotes.bil_titulo,
                        Subtitle = a.portalbilpacotes.bil_subtitulo,
                        Text = a.portalbilpacotes.bil_texto,
                        Footer = a.portalbilpacotes.bil_rodape,
                        Popup = a.portalbilpacotes.bil_popup,
                        StartDate = a.portalbilpacotes.bil_inicio,
                        Quantity = a.spoinscricoes.ins_quant,
                        EnrollmentId = a.cc_insid.Value,
                        Value = a.cc_valor ?? 0,
                        DebtDescription = a.cc_debtdesc,
                        Center = new Center()
                        {
                            Id = a.spoinscricoes.spocenproj?.cpr_cenid,
                            Description = a.spoinscricoes.spocenproj?.spocentros.cen_descricao
                        },
                        Tax = new Tax()
                        {
                            Id = a.spoinscricoes.spotaxas.tax_id,
                            Description = a.spoinscricoes.spotaxas.tax_descricao,
                            Price = a.spoinscricoes.spotaxas.tax_preco,
                            Quantity = a.spoinscricoes.spotaxas.tax_quant,
                            Periodicity = Utilities.GetResourceWithCulture(typeof(Resources.External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                            MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                            Type = a.spoinscricoes.spotaxas.tax_tipo,
                            StartDate = (DateTime)a.spoinscricoes.spotaxas.tax_inicio,
                            EndDate = (DateTime)a.spoinscricoes.spotaxas.tax_termino,
                            MinimumAge = a.spoinscricoes.spotaxas.tax_idademin != null ?
                            a.spoinscricoes.spotaxas.tax_idademin.Value : 0,
                            MaximumAge = a.spoinscricoes.spotaxas.tax_idademax != null ?
                            a.spoinscricoes.spotaxas.tax_idademax.Value : 100,
                            Center = new Center()
                            {
                                Description = a.spoinscricoes.spotaxas.spocenproj.spocentros.cen_descricao,
                                Id = a.spoinscricoes.spotaxas.spocenproj.cpr_cenid
                            },
                            Project = new Project()
                            {
                                Id = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_id,
                                Name = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                ImageId = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_logo,
                                Objectives = a.spoinscricoes.spotaxas.spocenproj.spoprojectos.pro_objectivos
                            }
                        },
                        Translations = (from t in a.portalbilpacotes.portalbilpacotes_traducoes
                                        select new TicketTranslation()
                                        {
                                            // One TicketTranslation per translation row of the
                                            // package, keyed by tbil_paisid; ToList fixes the set
                                            // when the item is built.
                                            LanguageCode = t.tbil_paisid,
                                            Title = t.tbil_titulo,
                                            Subtitle = t.tbil_subtitulo,
                                            Text = t.tbil_texto,
                                            Footer = t.tbil_rodape,
                                        }).ToList(),
                        Images = (from i in a.portalbilpacotes.portalbilpacotes_images
                                  select new TicketImage()
                                  {
                                      // Only the image id and its metadata are copied, one entry
                                      // per image row of the package; a package without images
                                      // gives an empty list.
                                      Id = i.Id,
                                      Name = i.FileName,
                                      Description = i.ImageDescription,
                                      Title = i.ImageTitle,
                                      MimeType = i.MimeType
                                  }).ToList(),
                        Family = family != null ?
                                 new Ticket()
                                 {
                                     Id = family.bil_id,
                                     Title = family.bil_titulo,
                                     Subtitle = family.bil_subtitulo,
                                     Text = family.bil_texto,
                                     Footer = family.bil_rodape,
                                     Order = family.bil_ordem ?? 1,
                                     CardSizePortal = family.bil_tamanhoportal ?? 1,
                                     CardSizeSA = family.bil_tamanhosa ?? 1,
                                     Popup = family.bil_popup,
                                     Filter = family.bil_filtro,
                                     StartDate = family.bil_inicio,
                                     EndDate = family.bil_termino,
                                     Favorite = family.bil_favorito,
                                     Translations = (from t in family.portalbilpacotes_traducoes
                                                     select new TicketTranslation()
                                                     {
                                                         // The family's translations have the same shape as
                                                         // the package's own, keyed by tbil_paisid.
                                                         LanguageCode = t.tbil_paisid,
                                                         Title = t.tbil_titulo,
                                                         Subtitle = t.tbil_subtitulo,
                                                         Text = t.tbil_texto,
                                                         Footer = t.tbil_rodape
                                                     }).ToList(),
                                     Images = (from i in family.portalbilpacotes_images
                                               select new TicketImage()
                                               {
                                                   // Family images likewise carry id and metadata only,
                                                   // one per image row of the family package.
                                                   Id = i.Id,
                                                   Name = i.FileName,
                                                   Description = i.ImageDescription,
                                                   Title = i.ImageTitle,
                                                   MimeType = i.MimeType
                                               }).ToList()
                                 } : null
                    };
                };

                // Builds a debt item. It is used for rows with a centre (cc_cenid) whose
                // enrollment tax has a tax_fpid other than 10. EnrollmentCanceled is true only
                // when ins_jacancelou is true; null or false give false, and the cancellation date
                // is then null even if ins_cancelarem is set. Center takes its id from the cart
                // row's own centre and its description from the enrollment's centre project.
                // PaymentPeriods comes from Taxes.GetPaymentPeriods, given the tax, the enrollment
                // and the language. Quantity starts as cc_qt.
                Func<portalcarrinhocompras, ShoppingCartDebtItem> debtItem = a => new ShoppingCartDebtItem()
                {
                    BillDate = a.cc_pagarate,
                    EnrollmentId = a.cc_insid.Value,
                    EnrollmentCanceled = (a.spoinscricoes.ins_jacancelou.HasValue && a.spoinscricoes.ins_jacancelou.Value == true) ? true : false,
                    EnrollmentCanceledDate = (a.spoinscricoes.ins_jacancelou.HasValue && a.spoinscricoes.ins_jacancelou.Value == true) ? a.spoinscricoes.ins_cancelarem : null,
                    Tax = new Tax()
                    {
                        Description = a.spoinscricoes.spotaxas.tax_descricao,
                        Id = a.spoinscricoes.spotaxas.tax_id,
                        Price = a.spoinscricoes.spotaxas.tax_preco,
                        Periodicity = Utilities.GetResourceWithCulture(typeof(Resources.External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                        MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                        Type = a.spoinscricoes.spotaxas.tax_tipo,
                        StartDate = (DateTime)a.spoinscricoes.spotaxas.tax_inicio,
                        EndDate = (DateTime)a.spoinscricoes.spotaxas.tax_termino,
                        MinimumAge = a.spoinscricoes.spotaxas.tax_idademin != null ?
                        a.spoinscricoes.spotaxas.tax_idademin.Value : 0,
                        MaximumAge = a.spoinscricoes.spotaxas.tax_idademax != null ?
                        a.spoinscricoes.spotaxas.tax_idademax.Value : 100,
                        Center = new Center()
                        {
                            Description = a.spoinscricoes.spocenproj.spocentros.cen_descricao,
                            Id = a.spocentros.cen_id,
                        },
                        Project = new Project()
                        {
                            Id = a.spoinscricoes.spocenproj.spoprojectos.pro_id,
                            Name = a.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = a.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                            Objectives = a.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(a.spoinscricoes.spotaxas, a.spoinscricoes, input.Language)
                    },
                    Quantity = a.cc_qt,
                    Value = a.cc_valor ?? 0,
                    DebtDescription = a.cc_debtdesc
                };

                // Same mapping as debtItem, yielding a reservation item. It is used for rows with
                // a centre and no package. The filters do not exclude each other: such a row also
                // meets either the debt or the service filter, so it shows up both as a
                // reservation and in one of those lists.
                Func<portalcarrinhocompras, ShoppingCartReservationItem> reservationItem = a => new ShoppingCartReservationItem()
                {
                    BillDate = a.cc_pagarate,
                    EnrollmentId = a.cc_insid.Value,
                    EnrollmentCanceled = (a.spoinscricoes.ins_jacancelou.HasValue && a.spoinscricoes.ins_jacancelou.Value == true) ? true : false,
                    EnrollmentCanceledDate = (a.spoinscricoes.ins_jacancelou.HasValue && a.spoinscricoes.ins_jacancelou.Value == true) ? a.spoinscricoes.ins_cancelarem : null,
                    Tax = new Tax()
                    {
                        Description = a.spoinscricoes.spotaxas.tax_descricao,
                        Id = a.spoinscricoes.spotaxas.tax_id,
                        Price = a.spoinscricoes.spotaxas.tax_preco,
                        Periodicity = Utilities.GetResourceWithCulture(typeof(Resources.External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                        MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                        Type = a.spoinscricoes.spotaxas.tax_tipo,
                        StartDate = (DateTime)a.spoinscricoes.spotaxas.tax_inicio,
                        EndDate = (DateTime)a.spoinscricoes.spotaxas.tax_termino,
                        MinimumAge = a.spoinscricoes.spotaxas.tax_idademin != null ?
                        a.spoinscricoes.spotaxas.tax_idademin.Value : 0,
                        MaximumAge = a.spoinscricoes.spotaxas.tax_idademax != null ?
                        a.spoinscricoes.spotaxas.tax_idademax.Value : 100,
                        Center = new Center()
                        {
                            Description = a.spoinscricoes.spocenproj.spocentros.cen_descricao,
                            Id = a.spocentros.cen_id,
                        },
                        Project = new Project()
                        {
                            Id = a.spoinscricoes.spocenproj.spoprojectos.pro_id,
                            Name = a.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = a.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                            Objectives = a.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(a.spoinscricoes.spotaxas, a.spoinscricoes, input.Language)
                    },
                    Quantity = a.cc_qt,
                    Value = a.cc_valor ?? 0,
                    DebtDescription = a.cc_debtdesc
                };

                // Same mapping again, yielding a service item. It is used for rows with a centre
                // whose enrollment tax has tax_fpid equal to 10, so tax_fpid splits centre rows
                // between Debts and Services. A row with neither a centre nor an enrollment id
                // matches none of the four filters and adds no item.
                Func<portalcarrinhocompras, ShoppingCartServiceItem> serviceItem = a => new ShoppingCartServiceItem()
                {
                    BillDate = a.cc_pagarate,
                    EnrollmentId = a.cc_insid.Value,
                    EnrollmentCanceled = (a.spoinscricoes.ins_jacancelou.HasValue && a.spoinscricoes.ins_jacancelou.Value == true) ? true : false,
                    EnrollmentCanceledDate = (a.spoinscricoes.ins_jacancelou.HasValue && a.spoinscricoes.ins_jacancelou.Value == true) ? a.spoinscricoes.ins_cancelarem : null,
                    Tax = new Tax()
                    {
                        Description = a.spoinscricoes.spotaxas.tax_descricao,
                        Id = a.spoinscricoes.spotaxas.tax_id,
                        Price = a.spoinscricoes.spotaxas.tax_preco,
                        Periodicity = Utilities.GetResourceWithCulture(typeof(Resources.External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                        MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                        Type = a.spoinscricoes.spotaxas.tax_tipo,
                        StartDate = (DateTime)a.spoinscricoes.spotaxas.tax_inicio,
                        EndDate = (DateTime)a.spoinscricoes.spotaxas.tax_termino,
                        MinimumAge = a.spoinscricoes.spotaxas.tax_idademin != null ?
                        a.spoinscricoes.spotaxas.tax_idademin.Value : 0,
                        MaximumAge = a.spoinscricoes.spotaxas.tax_idademax != null ?
                        a.spoinscricoes.spotaxas.tax_idademax.Value : 100,
                        Center = new Center()
                        {
                            Description = a.spoinscricoes.spocenproj.spocentros.cen_descricao,
                            Id = a.spocentros.cen_id,
                        },
                        Project = new Project()
                        {
                            Id = a.spoinscricoes.spocenproj.spoprojectos.pro_id,
                            Name = a.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = a.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                            Objectives = a.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(a.spoinscricoes.spotaxas, a.spoinscricoes, input.Language)
                    },
                    Quantity = a.cc_qt,
                    Value = a.cc_valor ?? 0,
                    DebtDescription = a.cc_debtdesc
                };

                // The individual is read without change tracking. The nullable id is known to have
                // a value here because of the check above. FirstOrDefaultAsync gives null when no
                // row has that id.
                var individual = await db.spoindividuos.AsNoTracking().Where(i => i.ind_id == id).FirstOrDefaultAsync();
                // Cart rows are picked by cc_indid and inner-joined to portal_utilizadores on the
                // same id. An individual with no portal user row therefore gets no cart, and one
                // with several such rows gets every cart row repeated. GroupJoin plus SelectMany
                // over DefaultIfEmpty is a left join to freezes on the enrollment id, cast to
                // Guid? to match the nullable cc_insid. A row without a freeze appears once with a
                // null freeze id; a row with two freezes appears twice. ToList ends the database
                // query; everything after runs in memory.
                var carts = new List<Contracts.UserShopping>
                {
                    new Contracts.UserShopping()
                    {
                        // GetContract maps the individual to a User contract in the requested
                        // language, and the mapper callback sets the two country ids from the
                        // columns below.
                        Individual = individual.GetContract<Contracts.User, spoindividuos>(null, input.Language, mapper: (contract, dataModel) =>
                        {
                            contract.BirthCountryId = dataModel.ind_nacionalidade;
                            contract.CitizenshipCountryId = dataModel.ind_naturalidade;
                        }),
                        ShoppingCart = db.portalcarrinhocompras.AsNoTracking().Where(a => a.cc_indid == id)
                                               .Join(db.portal_utilizadores.AsNoTracking().Where(t => t.ind_id == id),
                                                     cc => cc.cc_indid,
                                                     portal_utilizadores => portal_utilizadores.ind_id,
                                                     (cc, portal_utilizadores) => new
                                                     {
                                                         cc,
                                                         portal_utilizadores
                                                     })
                                               .Select(p => p.cc)
                                               .GroupJoin(db.spoinscricoes_congelamentos.AsNoTracking(),
                                                   carrinho => carrinho.cc_insid,
                                                   cong => (Guid?)cong.cong_insid,
                                                   (carrinho, congs) => new
                                                   {
                                                       carrinho = carrinho,
                                                       congs = congs
                                                   })
                                               .SelectMany(@t => @t.congs.DefaultIfEmpty(), (@t, congs) => new
                                               {
                                                   carrinho = @t.carrinho,
                                                   congelamentoId = congs != null ? congs.cong_id : (Guid?)null
                                               }).ToList()
                                               .Select(@t => new ShoppingCart()
                                               {
                                                   Id = @t.carrinho.cc_indid,
                                                   Family = @t.carrinho.portalcarrinhocompras_master,
                                                   PromoCode = @t.carrinho.portalcarrinhocompras_master?.ccm_promocode,
                                                   HasConsents = @t.carrinho.cc_consentimento.HasValue,
                                                   ConsentsDate = @t.carrinho.cc_consentimento,

                                                   Tickets = from p in new[] { @t.carrinho }
                                                             where p.cc_cenid == null && p.cc_insid != null //Tickets
                                                             select ticketItem(p),
                                                   Reservations = from p in new[] { @t.carrinho }
                                                                  where p.cc_cenid != null && p.portalbilpacotes == null
                                                                  select reservationItem(p),
                                                   Debts = from p in new[] { @t.carrinho }
                                                           where p.cc_cenid != null && p.spoinscricoes.spotaxas.tax_fpid != 10
                                                           select debtItem(p),
                                                   Services = from p in new[] { @t.carrinho }
                                                              where p.cc_cenid != null && p.spoinscricoes.spotaxas.tax_fpid == 10
                                                              select serviceItem(p),
                                                   CongelamentoId = @t.congelamentoId
                                               }).OrderBy(c => c.Id).ToList()
                                               .ToLookup(p => p.Id)
                                               .Select(p => new ShoppingCart()
                                               {
                                                   Id = p.Key,
                                                   Family = p.FirstOrDefault().Family,
                                                   PromoCode = p.FirstOrDefault().PromoCode,
                                                   HasConsents = p.FirstOrDefault().HasConsents,
                                                   ConsentsDate = p.FirstOrDefault().ConsentsDate,
                                                   Tickets = p.Select(c => c.Tickets.FirstOrDefault()).Where(c => c != null),
                                                   Reservations = p.Select(c => c.Reservations.FirstOrDefault()).Where(c => c != null),
                                                   Debts = p.Select(c => c.Debts.FirstOrDefault()).Where(c => c != null),
                                                   Services = p.Select(c => c.Services.FirstOrDefault()).Where(c => c != null),
                                                   CongelamentoId = p.Select(c => c.CongelamentoId).FirstOrDefault()
                                               }).ToList()
                                               .Select(p =>
                                               {
                                                   // By now every joined row has become its own
                                                   // ShoppingCart with at most one item per list.
                                                   // ToLookup on Id has merged them, and since every
                                                   // row's cc_indid equals id, there is at most one
                                                   // cart. Its promo code, consents and freeze id come
                                                   // from its first row. Tickets are copied and grouped
                                                   // by EnrollmentId: Quantity becomes the group's row
                                                   // count, replacing ins_quant, and every other field
                                                   // comes from the first row. ticketItem never sets
                                                   // BillDate or the cancellation fields, so they keep
                                                   // their defaults.
                                                   p.Tickets = p.Tickets.ToList().Select(c =>
                                                       new ShoppingCartTicketItem()
                                                       {
                                                           BillDate = c.BillDate,
                                                           EnrollmentId = c.EnrollmentId,
                                                           PackageId = c.PackageId,
                                                           Quantity = c.Quantity,
                                                           Title = c.Title,
                                                           Subtitle = c.Subtitle,
                                                           Text = c.Text,
                                                           Footer = c.Footer,
                                                           Popup = c.Popup,
                                                           StartDate = c.StartDate,
                                                           Value = c.Value,
                                                           DebtDescription = c.DebtDescription,
                                                           EnrollmentCanceled = c.EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.EnrollmentCanceledDate,
                                                           Family = c.Family,
                                                           Center = c.Center,
                                                           Tax = c.Tax,
                                                           Translations = c.Translations,
                                                           Images = c.Images
                                                       })
                                                       .GroupBy(t => t.EnrollmentId)
                                                       .Select(c => new ShoppingCartTicketItem()
                                                       {
                                                           BillDate = c.FirstOrDefault().BillDate,
                                                           EnrollmentId = c.FirstOrDefault().EnrollmentId,
                                                           PackageId = c.FirstOrDefault().PackageId,
                                                           Quantity = c.Count(),
                                                           Title = c.FirstOrDefault().Title,
                                                           Subtitle = c.FirstOrDefault().Subtitle,
                                                           Text = c.FirstOrDefault().Text,
                                                           Footer = c.FirstOrDefault().Footer,
                                                           Popup = c.FirstOrDefault().Popup,
                                                           StartDate = c.FirstOrDefault().StartDate,
                                                           Value = c.FirstOrDefault().Value,
                                                           DebtDescription = c.FirstOrDefault().DebtDescription,
                                                           EnrollmentCanceled = c.FirstOrDefault().EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.FirstOrDefault().EnrollmentCanceledDate,
                                                           Family = c.FirstOrDefault().Family,
                                                           Center = c.FirstOrDefault().Center,
                                                           Tax = c.FirstOrDefault().Tax,
                                                           Translations = c.FirstOrDefault().Translations,
                                                           Images = c.FirstOrDefault().Images
                                                       });

                                                   // Reservations get the same copy-then-group
                                                   // treatment, and the copy keeps every field
                                                   // reservationItem set. Example: two rows for one
                                                   // enrollment, both with cc_qt 1 and values 10 and
                                                   // 12, give one reservation with Quantity 2 and Value
                                                   // 10, taken from the first row; values are not
                                                   // summed.
                                                   p.Reservations = p.Reservations.ToList().Select(c =>
                                                       new ShoppingCartReservationItem()
                                                       {
                                                           BillDate = c.BillDate,
                                                           EnrollmentId = c.EnrollmentId,
                                                           Quantity = c.Quantity,
                                                           Value = c.Value,
                                                           DebtDescription = c.DebtDescription,
                                                           EnrollmentCanceled = c.EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.EnrollmentCanceledDate,
                                                           Tax = c.Tax,
                                                       })
                                                       .GroupBy(t => t.EnrollmentId)
                                                       .Select(c => new ShoppingCartReservationItem()
                                                       {
                                                           BillDate = c.FirstOrDefault().BillDate,
                                                           EnrollmentId = c.FirstOrDefault().EnrollmentId,
                                                           Quantity = c.Count(),
                                                           Value = c.FirstOrDefault().Value,
                                                           DebtDescription = c.FirstOrDefault().DebtDescription,
                                                           EnrollmentCanceled = c.FirstOrDefault().EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.FirstOrDefault().EnrollmentCanceledDate,
                                                           Tax = c.FirstOrDefault().Tax,
                                                       });

                                                   // Debts follow the same pattern. The freeze left
                                                   // join and the portal user join can repeat a cart
                                                   // row, and each repeat counts here. One cart row for
                                                   // an enrollment with two freezes ends up as a debt
                                                   // with Quantity 2, because the count is of joined
                                                   // rows, not a sum of cc_qt.
                                                   p.Debts = p.Debts.ToList().Select(c =>
                                                       new ShoppingCartDebtItem()
                                                       {
                                                           BillDate = c.BillDate,
                                                           EnrollmentId = c.EnrollmentId,
                                                           Quantity = c.Quantity,
                                                           Value = c.Value,
                                                           DebtDescription = c.DebtDescription,
                                                           EnrollmentCanceled = c.EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.EnrollmentCanceledDate,
                                                           Tax = c.Tax,
                                                       })
                                                       .GroupBy(t => t.EnrollmentId)
                                                       .Select(c => new ShoppingCartDebtItem()
                                                       {
                                                           BillDate = c.FirstOrDefault().BillDate,
                                                           EnrollmentId = c.FirstOrDefault().EnrollmentId,
                                                           Quantity = c.Count(),
                                                           Value = c.FirstOrDefault().Value,
                                                           DebtDescription = c.FirstOrDefault().DebtDescription,
                                                           EnrollmentCanceled = c.FirstOrDefault().EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.FirstOrDefault().EnrollmentCanceledDate,
                                                           Tax = c.FirstOrDefault().Tax,
                                                       });

                                                   // Services are grouped last in the same way; the
                                                   // grouped item keeps the first row's Tax, including
                                                   // the payment periods that Taxes.GetPaymentPeriods
                                                   // produced for that row.
                                                   p.Services = p.Services.ToList().Select(c =>
                                                       new ShoppingCartServiceItem()
                                                       {
                                                           BillDate = c.BillDate,
                                                           EnrollmentId = c.EnrollmentId,
                                                           Quantity = c.Quantity,
                                                           Value = c.Value,
                                                           DebtDescription = c.DebtDescription,
                                                           EnrollmentCanceled = c.EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.EnrollmentCanceledDate,
                                                           Tax = c.Tax,
                                                       })
                                                       .GroupBy(t => t.EnrollmentId)
                                                       .Select(c => new ShoppingCartServiceItem()
                                                       {
                                                           BillDate = c.FirstOrDefault().BillDate,
                                                           EnrollmentId = c.FirstOrDefault().EnrollmentId,
                                                           Quantity = c.Count(),
                                                           Value = c.FirstOrDefault().Value,
                                                           DebtDescription = c.FirstOrDefault().DebtDescription,
                                                           EnrollmentCanceled = c.FirstOrDefault().EnrollmentCanceled,
                                                           EnrollmentCanceledDate = c.FirstOrDefault().EnrollmentCanceledDate,
                                                           Tax = c.FirstOrDefault().Tax,
                                                       });

                                                   // These reassigned sequences are deferred. Each time
                                                   // Tickets, Reservations, Debts or Services is
                                                   // enumerated, the grouping runs again over the
                                                   // already materialised lists. The outer
                                                   // OrderByDescending is materialised once, so
                                                   // ShoppingCart itself is built a single time.
                                                   return p;
                                               }).OrderByDescending(c => c.Id).ToList()
                    }
                };

                // On this path the list holds a single UserShopping. Its ShoppingCart list is
                // empty when no joined rows exist, and otherwise holds one cart, so the descending
                // order by Id never reorders anything.
                return carts;
            }
            else
                return null;
        }
    }
}
