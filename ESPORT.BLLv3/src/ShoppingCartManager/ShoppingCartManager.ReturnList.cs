/*
 * Builds the view of one shopping cart, identified by its master id, for display in the language
 * given by lang. It loads the cart master and its line rows through its own context. Each line
 * goes into exactly one of six lists, chosen in this order: tickets, activities, vouchers,
 * reservations, services, and debts for all other lines. Each line is mapped into a nested item
 * with its center, tax, project, translations, images and a computed value. The caller's db
 * context serves the lookups: families, timetables, segments, payment methods and debt values.
 * After the loop, five lists are re-sorted and the totals are computed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Linq.Expressions;
using ESPORT.Enums;
using ESPORT.DataModel;
using ESPORT.Resources;
using ESPORT.Contracts;
using Shared.Printing.EPrint.Document;
using ESPORT.BLL;
using ESPORT.BLLv3.Tickets;
using Shared.Integration;
using System.Data.Entity.SqlServer;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        #region ReturnList

        /// <summary>
        /// Return shopping cart as a list of sorted objects
        /// </summary>
        public static ShoppingCart ReturnList(ESDataModel db, int id, string lang, List<int> schedulingIds = null)
        {
            // Return result
            using (ESDataModel db2 = EFLoader.LoadInstance())
            {
                // The master row is read through db2, a second context owned by this method, while
                // db stays owned by the caller. The id must match an existing master, because
                // ccm_validade and the line collection are read from this row without a null
                // check. Everything reached through this row's navigation properties is read
                // inside the using block, before db2 is disposed.
                portalcarrinhocompras_master _portalcarrinhocomprasMaster = db2.portalcarrinhocompras_master.
                    FirstOrDefault(c => c.ccm_id == id);

                // All six lists start empty so that Add in the loop and the Sum and Count calls at
                // the end work for a cart with no lines; such a cart ends with TotalValue 0 and
                // both counts 0. The currency name and symbol are resolved for lang. schedulingIds
                // is passed through unchanged and is null when the caller omits it.
                var _shoppingCart = new ShoppingCart()
                {
                    Currency = Utilities.GetResourceWithCulture(typeof(Internal), Internal.Currency, lang),
                    CurrencySymbol = Utilities.GetResourceWithCulture(typeof(Internal), Internal.CurrencySymbol, lang),
                    ScheduledProcessesIds = schedulingIds,
                    Tickets = new List<ShoppingCartTicketItem>(),
                    Activities = new List<ShoppingCartActivityItem>(),
                    Debts = new List<ShoppingCartDebtItem>(),
                    Reservations = new List<ShoppingCartReservationItem>(),
                    Services = new List<ShoppingCartServiceItem>(),
                    Vouchers = new List<ShoppingCartVoucherItem>(),
                    Expiration = _portalcarrinhocomprasMaster.ccm_validade
                };

                // Loaded once before the loop and shared by every activity line. It is only used
                // as the fallback segment list for packages that have no pac_segid of their own.
                // The filter keeps only segments with both seg_status and seg_selfservice true.
                var _segments = db.sposegmentos.Where(c => c.seg_status == true && c.seg_selfservice == true).ToList();

                // Lines with a cc_bilid get primary key 1 and all others get 2, so ticket lines
                // are visited first. The ThenBy key orders each group. Most lists are re-sorted
                // after the loop, so this visiting order only lasts in the final output for Debts,
                // which are never re-sorted. Example: lines with cc_bilid 7, cc_bilid 3 and one
                // with only cc_pacid 5 are visited as 3, 7, then the package line.
                foreach (var car in _portalcarrinhocomprasMaster.portalcarrinhocompras
                    .OrderBy(c => !c.cc_bilid.HasValue ? 2 : 1)
                    .ThenBy(c =>
                    {
                        // For non-ticket lines the secondary key comes from the package id or the
                        // start date. Both kinds of key are compared in the same int? sequence
                        // within group 2.
                        if (!c.cc_bilid.HasValue)
                        {
                            // Package lines sort by cc_pacid. Lines with neither a ticket nor a
                            // package id sort by the ticks of cc_dtinicio, so such lines need a
                            // start date or .Value throws.
                            if (!c.cc_pacid.HasValue)
                                return (int?)c.cc_dtinicio.Value.Ticks;
                            else
                                return c.cc_pacid;
                        }
                        else
                        {
                            // Ticket lines sort by their ticket package id, so lines for the same
                            // package end up next to each other.
                            return c.cc_bilid;
                        }
                    }))
                {
                    // Ticket package
                    if (car.cc_bilid != null)
                    {
                        // Tickets bll
                        var _bllTickets = new ESPORT.BLLv3.Tickets.Tickets();
                        //portal ticket family
                        var _ticketPortalFamily = car.portalbilpacotes.bil_familiabilid != null ? db.portalbilpacotes.FirstOrDefault(t => t.bil_id == car.portalbilpacotes.bil_familiabilid) : null;
                        
                        // The date part of the enrollment start drops the time of day. ins_inicio
                        // must be set on every ticket line's enrollment.
                        DateTime _startDate = car.spoinscricoes.ins_inicio.Value.Date;

                        // This query runs again for every ticket line because it sits inside the
                        // loop. It keeps active detail rows whose master is active, has hom_thorid
                        // 1999, and ends today or later. The list is handed to GetUnavailableDates
                        // together with today's date to compute the dates the ticket cannot be
                        // used.
                        List<ESPORT.DataModel.spohorarios_detalhe> timetable = db.spohorarios_detalhe
                            .Include("spohorarios_master")
                            .Where(c => c.hod_status == true
                            && c.spohorarios_master.hom_status == true
                            && c.spohorarios_master.hom_thorid == 1999
                            && c.hod_datafim >= DateTime.Today)
                            .ToList();
                        // Finds the end hour of the event's schedule for today's weekday. The code
                        // treats hod_diasemana as one higher than .NET DayOfWeek, where Sunday is
                        // 0. On a Wednesday, DayOfWeek is 3, so the row with hod_diasemana 4
                        // matches. The result is null when the package has no event, or when no
                        // active detail row matches today.
                        var _activityEndTime = car.portalbilpacotes.bileventos?.spohorarios_master.spohorarios_detalhe
                            .FirstOrDefault(p => p.hod_status == true &&
                                                 p.hod_diasemana - 1 ==
                                                 (int) DateTime.Today.DayOfWeek)?.hod_horafim;

                        // Most values are copied from the ticket package and its tax. Missing
                        // minimum and maximum ages become 0 and 100. Missing family order and card
                        // sizes become 1. EndHour takes the "HH:mm" end time and moves it back one
                        // hour on today's date, wrapping at midnight through (h + 23) % 24:
                        // "18:30" gives 17:30, and "00:15" gives 23:15 on the same day. In project
                        // names "\r\n" is replaced before the single characters, so a CRLF becomes
                        // one <br /> rather than two. Value uses cc_valor when present. Otherwise
                        // it asks Dividas.GetDebtsValue when the enrollment has a person, and uses
                        // 0 when there is no person or the call returns null.
                        _shoppingCart.Tickets.Add(
                            new ShoppingCartTicketItem
                            {
                                PackageId = car.portalbilpacotes.bil_id,
                                Title = car.portalbilpacotes.bil_titulo,
                                Subtitle = car.portalbilpacotes.bil_subtitulo,
                                Text = car.portalbilpacotes.bil_texto,
                                Footer = car.portalbilpacotes.bil_rodape,
                                Popup = car.portalbilpacotes.bil_popup,
                                StartDate = _startDate,
                                MinDate = car.portalbilpacotes.bil_inicio,
                                MaxDate = car.portalbilpacotes.bil_termino,

                                Quantity = car.spoinscricoes.ins_quant,
                                EnrollmentId = car.cc_insid.Value,

                                UnavailableDates = _bllTickets.GetUnavailableDates(car.portalbilpacotes, 
                                    DateTime.Today, timetable),

                                Center = new Center
                                {
                                    Id = car.portalbilpacotes.spotaxas.spocenproj?.cpr_cenid,
                                    Description = car.portalbilpacotes.spotaxas.spocenproj?.spocentros.cen_descricao,
                                },

                                Event = car.portalbilpacotes.bileventos != null
                                    ? new Event()
                                    {
                                        Id = car.portalbilpacotes.bileventos.bev_id,
                                        Description = car.portalbilpacotes.bileventos.bev_descricao,
                                        EndHour = !string.IsNullOrEmpty(_activityEndTime)? (DateTime?)new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, (Convert.ToInt32(_activityEndTime.Split(':')[0]) + 23) % 24, Convert.ToInt32(_activityEndTime.Split(':')[1]), 0) : null,
                                    }
                                : null,

                                Tax = new Tax
                                {
                                    Id = car.portalbilpacotes.spotaxas.tax_id,
                                    Description = car.portalbilpacotes.spotaxas.tax_descricao,
                                    Image =
                                        FileUtilities.ToBase64(
                                            car.portalbilpacotes.spotaxas.spotaximages
                                                ?.FirstOrDefault()?.txi_image),
                                    Price = car.portalbilpacotes.spotaxas.tax_preco,
                                    Quantity = car.portalbilpacotes.spotaxas.tax_quant,
                                    StartDate = car.portalbilpacotes.spotaxas.tax_inicio.Value,
                                    EndDate = car.portalbilpacotes.spotaxas.tax_termino.Value,
                                    Periodicity = Utilities.GetResourceWithCulture(typeof(External), car.portalbilpacotes.spotaxas.tax_unidmed, lang),
                                    MeasureUnitOfUse = car.portalbilpacotes.spotaxas.tax_unidut,
                                    Type = car.portalbilpacotes.spotaxas.tax_tipo,
                                    MinimumAge =
                                        car.portalbilpacotes.spotaxas.tax_idademin.GetValueOrDefault(0),
                                    MaximumAge =
                                        car.portalbilpacotes.spotaxas.tax_idademax.GetValueOrDefault(100),

                                    Center = new Center
                                    {
                                        Description = car.portalbilpacotes.spotaxas.spocenproj.spocentros.cen_descricao,
                                        Id = car.portalbilpacotes.spotaxas.spocenproj.cpr_cenid
                                    },

                                    Project = new Contracts.Project
                                    {
                                        Id = car.portalbilpacotes.spotaxas.spocenproj.spoprojectos.pro_id,
                                        Name =
                                            car.portalbilpacotes.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n",
                                                "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                        ImageId = car.portalbilpacotes.spotaxas.spocenproj.spoprojectos.pro_logo,
                                        Image =
                                            FileUtilities.ToBase64(car.portalbilpacotes.spotaxas.spocenproj.spoprojectos
                                                .spoproimages?.proi_image),
                                        Objectives = car.portalbilpacotes.spotaxas.spocenproj.spoprojectos.pro_objectivos
                                    }
                                },

                                Translations = car.portalbilpacotes.portalbilpacotes_traducoes.Select(c => new TicketTranslation()
                                {
                                    LanguageCode = c.tbil_paisid,
                                    Title = c.tbil_titulo,
                                    Subtitle = c.tbil_subtitulo,
                                    Text = c.tbil_texto,
                                    Footer = c.tbil_rodape
                                }).ToList(),

                                Images = car.portalbilpacotes.portalbilpacotes_images.Select(c => new TicketImage()
                                {
                                    Id = c.Id,
                                    Name = c.FileName,
                                    Description = c.ImageDescription,
                                    Title = c.ImageTitle,
                                    Image = FileUtilities.ToBase64(c.Image),
                                    MimeType = c.MimeType
                                }).ToList(),

                                Family = _ticketPortalFamily != null
                                    ? new ESPORT.Contracts.Ticket()
                                    {
                                        Id = _ticketPortalFamily.bil_id,
                                        Title = _ticketPortalFamily.bil_titulo,
                                        Subtitle = _ticketPortalFamily.bil_subtitulo,
                                        Footer = _ticketPortalFamily.bil_rodape,
                                        Text = _ticketPortalFamily.bil_texto,
                                        Order = _ticketPortalFamily.bil_ordem.GetValueOrDefault(1),
                                        CardSizePortal = _ticketPortalFamily.bil_tamanhoportal.GetValueOrDefault(1),
                                        CardSizeSA = _ticketPortalFamily.bil_tamanhosa.GetValueOrDefault(1),
                                        Popup = _ticketPortalFamily.bil_popup,
                                        Filter = _ticketPortalFamily.bil_filtro,
                                        StartDate = _ticketPortalFamily.bil_inicio,
                                        EndDate = _ticketPortalFamily.bil_termino,
                                        Favorite = _ticketPortalFamily.bil_favorito,
                                        Translations = _ticketPortalFamily.portalbilpacotes_traducoes.Select(c => new TicketTranslation()
                                        {
                                            LanguageCode = c.tbil_paisid,
                                            Title = c.tbil_titulo,
                                            Subtitle = c.tbil_subtitulo,
                                            Footer = c.tbil_rodape,
                                            Text = c.tbil_texto
                                        }).ToList(),

                                        Images = _ticketPortalFamily.portalbilpacotes_images.Select(c => new TicketImage()
                                        {
                                            Id = c.Id,
                                            Name = c.FileName,
                                            Description = c.ImageDescription,
                                            Title = c.ImageTitle,
                                            Image = FileUtilities.ToBase64(c.Image),
                                            MimeType = c.MimeType
                                        }).ToList(),
                                    } : null,

                                Value = (car.cc_valor ?? (car.spoinscricoes.ins_indid != null ? (ESPORT.BLL.Dividas.GetDebtsValue(db, car.spoinscricoes.ins_indid.Value, car.cc_insid.Value, car.spoinscricoes.ins_inicio.Value) ?? 0) : 0)),
                                DebtDescription = car.cc_debtdesc
                            });
                    }
                    else if (car.cc_pacid != null)
                    {
                        //portal package family
                        var _packagePortalFamily = car.portalpacotes.pac_familiapacid != null ? db.portalpacotes.FirstOrDefault(t => t.pac_id == car.portalpacotes.pac_familiapacid) : null;

                        // Reached only when the line has no cc_bilid but has a cc_pacid.
                        // PackageExclusionGroup carries pac_grupo only when pac_exclusivocarrinho
                        // is true, and is null otherwise. HasContract, Tax.Order, HasAgreement,
                        // the age limits and NotAllowedToCancel all come from the package-tax link
                        // row whose ptax_taxid equals the enrollment's ins_txpid; with no such row
                        // they fall back to false, 1, 0, 100 and false. ContractSigned is true
                        // only when ins_assutente is 1, and null counts as 0. PaymentMethod falls
                        // back to the first payment method row, so that table must not be empty
                        // when tax_mp is null. For a tax with Universal measure unit and Year
                        // type, Value is cc_valorul, or 0 if missing. Any other tax uses the same
                        // fallback chain as tickets: cc_valor, then the debt value, then 0.
                        _shoppingCart.Activities.Add(
                            new ShoppingCartActivityItem
                            {
                                Center = new Center
                                {
                                    Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                    Id = car.spocentros.cen_id
                                },

                                PackageId = car.portalpacotes.pac_id,
                                PackageExclusionGroup = (car.portalpacotes.pac_exclusivocarrinho == true)
                                    ? car.portalpacotes.pac_grupo : null,
                                PackageSegmentId = car.portalpacotes.pac_segid,

                                Title = car.portalpacotes.pac_titulo,
                                Subtitle = car.portalpacotes.pac_subtitulo,
                                Text = car.portalpacotes.pac_texto,
                                Footer = car.portalpacotes.pac_rodape,
                                Popup = car.portalpacotes.pac_popup,
                                Mobile = car.portalpacotes.pac_mobile,
                                StartDate = car.spoinscricoes.ins_inicio.Value.Date,
                                MinDate = car.portalpacotes.pac_inicio,
                                MaxDate = car.portalpacotes.pac_termino,
                                BillDate = car.cc_pagarate.Value,
                                MaxBillDate = car.spoinscricoes.ins_termino.Value.Date,
                                Quantity = car.cc_qt ?? 1, // If null should be 1
                                EnrollmentId = car.cc_insid.Value,
                                EnrollmentPersonId = car.spoinscricoes.ins_indid.Value,
                                ChooseDate = car.portalpacotes.pac_inputdatainscricao,
                                HasContract = car.portalpacotes.portalpacotes_taxas.FirstOrDefault(e => e.ptax_taxid == car.spoinscricoes.ins_txpid)?.ptax_hasAgreement ?? false,
                                ContractSigned = (car.spoinscricoes.ins_assutente??0)==1,
                                RecurrentValueText = car.portalpacotes.pac_textovalorrecorrente,
                                Family = _packagePortalFamily != null ? new Activity()
                                {
                                    Id = _packagePortalFamily.pac_id,
                                    Title = _packagePortalFamily.pac_titulo,
                                    Subtitle = _packagePortalFamily.pac_subtitulo,
                                    Text = _packagePortalFamily.pac_texto,
                                    Footer = _packagePortalFamily.pac_rodape,
                                    Mobile = _packagePortalFamily.pac_mobile,
                                    Popup = _packagePortalFamily.pac_popup,
                                    StartDate = _packagePortalFamily.pac_inicio,
                                    EndDate = _packagePortalFamily.pac_termino,
                                    Favorite = _packagePortalFamily.pac_favorito ?? false,
                                    Order = _packagePortalFamily.pac_ordem.GetValueOrDefault(1),
                                    CardSizePortal = _packagePortalFamily.pac_tamanhoportal.GetValueOrDefault(1),
                                    CardSizeSA = _packagePortalFamily.pac_tamanhosa.GetValueOrDefault(1),
                                    Filter = _packagePortalFamily.pac_filtro,
                                    Translations = _packagePortalFamily.portalpacotes_traducoes.Select(c => new ActivityTranslation()
                                    {
                                        LanguageCode = c.tpac_paisid,
                                        Title = c.tpac_titulo,
                                        Subtitle = c.tpac_subtitulo,
                                        Footer = c.tpac_rodape,
                                        Text = c.tpac_texto,
                                        Mobile = c.tpac_mobile,
                                        Popup = c.tpac_popup,
                                    }).ToList(),
                                    Images = _packagePortalFamily.portalpacotes_images.Select(c => new ActivityImage()
                                    {
                                        Id = c.Id,
                                        Name = c.FileName,
                                        Description = c.ImageDescription,
                                        Title = c.ImageTitle,
                                        Image = FileUtilities.ToBase64(c.Image),
                                        MimeType = c.MimeType
                                    }).ToList(),
                                } : null,
                                Tax = new Tax
                                {
                                    Description = car.spoinscricoes.spotaxas.tax_descricao,
                                    Id = car.spoinscricoes.spotaxas.tax_id,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spotaxas.spotaximages.FirstOrDefault()?.txi_image),
                                    Price = car.spoinscricoes.spotaxas.tax_preco,
                                    Periodicity = Utilities.GetResourceWithCulture(typeof(External), car.spoinscricoes.spotaxas.tax_unidmed, lang),
                                    MeasureUnitOfUse = car.spoinscricoes.spotaxas.tax_unidut,
                                    Type = car.spoinscricoes.spotaxas.tax_tipo,
                                    PaymentMethod = car.spoinscricoes.spotaxas.tax_mp.HasValue ? car.spoinscricoes.spotaxas.tax_mp.Value : db.spomeiospagamento.First().mp_id,
                                    StartDate = car.spoinscricoes.spotaxas.tax_inicio.Value,
                                    EndDate = car.spoinscricoes.spotaxas.tax_termino.Value,
                                    Order = car.portalpacotes.portalpacotes_taxas.FirstOrDefault(t => t.ptax_taxid == car.spoinscricoes.ins_txpid)?.ptax_ordem ?? 1,
                                    HasAgreement = car.portalpacotes.portalpacotes_taxas.FirstOrDefault(e => e.ptax_taxid == car.spoinscricoes.ins_txpid)?.ptax_hasAgreement ?? false,
                                    MinimumAge = car.portalpacotes.portalpacotes_taxas.FirstOrDefault(e => e.ptax_taxid == car.spoinscricoes.ins_txpid)?.spotaxas.tax_idademin ?? 0,
                                    MaximumAge = car.portalpacotes.portalpacotes_taxas.FirstOrDefault(e => e.ptax_taxid == car.spoinscricoes.ins_txpid)?.spotaxas.tax_idademax ?? 100,
                                    Center = new Center
                                    {
                                        Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                        Id = car.spocentros.cen_id
                                    },
                                    Project = new Contracts.Project
                                    {
                                        Id = car.spoinscricoes.spocenproj.spoprojectos.pro_id,
                                        Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                        ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                        Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos.spoproimages?.proi_image),
                                        Objectives = car.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                                    },
                                    PaymentPeriods = Taxes.GetPaymentPeriods(car.spoinscricoes.spotaxas, car.spoinscricoes, lang),
                                    Segments = car.portalpacotes.pac_segid != null
                                        ? new List<Segment>() { new Segment()
                                        {
                                            // A package with pac_segid offers only its own
                                            // segment, read from the package's navigation
                                            // property, with a missing seg_comprovativo treated as
                                            // false. A package without pac_segid offers every
                                            // active self-service segment loaded before the loop.
                                            Id = car.portalpacotes.sposegmentos.seg_id,
                                            Description = car.portalpacotes.sposegmentos.seg_descricao,
                                            EntityType = car.portalpacotes.sposegmentos.seg_tipoentidade,
                                            RequiresProof = car.portalpacotes.sposegmentos.seg_comprovativo ?? false
                                        } }
                                        : _segments.Select(c => new Segment()
                                        {
                                            Id = c.seg_id,
                                            Description = c.seg_descricao,
                                            EntityType = c.seg_tipoentidade,
                                            RequiresProof = c.seg_comprovativo ?? false
                                        }).ToList()
                                },
                                NotAllowedToCancel = car.portalpacotes.portalpacotes_taxas?.FirstOrDefault(pt => pt.ptax_taxid == car.spoinscricoes.ins_txpid)?.ptax_nocancel ?? false,
                                Value = ((car.spoinscricoes.spotaxas.tax_unidmed == Tax_UnidMed.Universal.ToString() &&
                                car.spoinscricoes.spotaxas.tax_tipo == Tax_Tipo.Year.ToString()) ? (car.cc_valorul ?? 0): (car.cc_valor ?? (car.spoinscricoes.ins_indid != null ? (ESPORT.BLL.Dividas.GetDebtsValue(db, car.spoinscricoes.ins_indid.Value, car.cc_insid.Value, car.spoinscricoes.ins_inicio.Value) ?? 0) : 0))),
                                DebtDescription = car.cc_debtdesc,


                                Translations = car.portalpacotes.portalpacotes_traducoes.Select(c => new ActivityTranslation()
                                {
                                    LanguageCode = c.tpac_paisid,
                                    Title = c.tpac_titulo,
                                    Subtitle = c.tpac_subtitulo,
                                    Footer = c.tpac_rodape,
                                    Text = c.tpac_texto,
                                    Mobile = c.tpac_mobile,
                                    Popup = c.tpac_popup
                                }).ToList(),

                                Images = car.portalpacotes.portalpacotes_images.Select(c => new ActivityImage()
                                {
                                    Id = c.Id,
                                    Name = c.FileName,
                                    Description = c.ImageDescription,
                                    Title = c.ImageTitle,
                                    Image = FileUtilities.ToBase64(c.Image),
                                    MimeType = c.MimeType
                                }).ToList()
                            });
                    }
                    else if (car.cc_vouid != null)
                    {
                        // Reached for lines with a cc_vouid but no ticket or package id. VoiId and
                        // VoiExternalId come from the first issued voucher of the enrollment, and
                        // both are null when none has been issued. Unlike activities, the project
                        // sits on the item itself and not inside Tax. The age limits default to 0
                        // and 100. Value follows the activity rule: cc_valorul for a Universal and
                        // Year tax, otherwise cc_valor, then the debt value, then 0. cc_pagarate,
                        // ins_termino and ins_indid are read with .Value, so they must be set.
                        _shoppingCart.Vouchers.Add(
                                 new ShoppingCartVoucherItem
                                 {
                                     Center = new Center
                                     {
                                         Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                         Id = car.spocentros.cen_id
                                     },

                                     VoucherId = car.cc_vouid,
                                     VoiId = car.spoinscricoes.spovouchers_issued?.FirstOrDefault()?.voi_id,
                                     ExternalId = car.spovouchers.vou_idexterno,
                                     VoiExternalId = car.spoinscricoes.spovouchers_issued?.FirstOrDefault()?.voi_idexterno,
                                     Title = car.spovouchers.vou_titulo,
                                     Description = car.spovouchers.vou_descricao,
                                     BillDate = car.cc_pagarate.Value,
                                     MaxBillDate = car.spoinscricoes.ins_termino.Value.Date,
                                     Quantity = car.spoinscricoes.ins_quant,
                                     EnrollmentId = car.cc_insid.Value,
                                     EnrollmentPersonId = car.spoinscricoes.ins_indid.Value,

                                     Tax = new Tax
                                     {
                                         Description = car.spoinscricoes.spotaxas.tax_descricao,
                                         Id = car.spoinscricoes.spotaxas.tax_id,
                                         Image = FileUtilities.ToBase64(car.spoinscricoes.spotaxas.spotaximages.FirstOrDefault()?.txi_image),
                                         Price = car.spoinscricoes.spotaxas.tax_preco,
                                         Periodicity = Utilities.GetResourceWithCulture(typeof(External), car.spoinscricoes.spotaxas.tax_unidmed, lang),
                                         MeasureUnitOfUse = car.spoinscricoes.spotaxas.tax_unidut,
                                         Type = car.spoinscricoes.spotaxas.tax_tipo,
                                         PaymentMethod = car.spoinscricoes.spotaxas.tax_mp.HasValue ? car.spoinscricoes.spotaxas.tax_mp.Value : db.spomeiospagamento.First().mp_id,
                                         StartDate = car.spoinscricoes.spotaxas.tax_inicio.Value,
                                         EndDate = car.spoinscricoes.spotaxas.tax_termino.Value,
                                         MinimumAge = car.spoinscricoes.spotaxas.tax_idademin.GetValueOrDefault(0),
                                         MaximumAge = car.spoinscricoes.spotaxas.tax_idademax.GetValueOrDefault(100),
                                         Center = new Center
                                         {
                                             Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                             Id = car.spocentros.cen_id
                                         },
                                         PaymentPeriods = Taxes.GetPaymentPeriods(car.spoinscricoes.spotaxas, car.spoinscricoes, lang)
                                     },

                                     Project = new Contracts.Project
                                     {
                                         Id = car.spoinscricoes.spocenproj.spoprojectos.pro_id,
                                         Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                         ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                         Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos.spoproimages?.proi_image),
                                         Objectives = car.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                                     },

                                     Value = ((car.spoinscricoes.spotaxas.tax_unidmed == Tax_UnidMed.Universal.ToString() && car.spoinscricoes.spotaxas.tax_tipo == Tax_Tipo.Year.ToString()) ? (car.cc_valorul ?? 0) : (car.cc_valor ?? (car.spoinscricoes.ins_indid != null ? (ESPORT.BLL.Dividas.GetDebtsValue(db, car.spoinscricoes.ins_indid.Value, car.cc_insid.Value, car.spoinscricoes.ins_inicio.Value) ?? 0) : 0))),

                                     DebtDescription = car.cc_debtdesc
                                 });
                    }
                    else if (car.spoinscricoes?.spotaxas?.tax_unidut == Tax_UnidUt.Reservation.ToString())
                    {
                        // Chosen when the enrollment's tax has the Reservation use unit; the
                        // null-conditional test sends lines without an enrollment or tax to the
                        // later branches. MaxBillDate first takes the cancellation date if the
                        // enrollment was cancelled, or its end date otherwise. It then raises that
                        // date to today if it is in the past: an enrollment cancelled two days ago
                        // yields today, and one ending next month yields its end date. Hours,
                        // facility and image come from the first detail row of the first linked
                        // schedule, which must exist for the Facility and Image lookups. Value is
                        // the quantity times cc_valor with no debt fallback: cc_qt 3 and cc_valor
                        // 4 give 12, and a null cc_qt counts as 1.
                        _shoppingCart.Reservations.Add(
                            new ShoppingCartReservationItem
                            {
                                Center = new Center
                                {
                                    Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                    Id = car.spocentros.cen_id
                                },

                                EnrollmentCanceled = car.spoinscricoes.ins_jacancelou ?? false,
                                EnrollmentCanceledDate = (car.spoinscricoes.ins_jacancelou ?? false) ? (DateTime?)car.spoinscricoes.ins_cancelarem.Value.Date : null,
                                BillDate = car.cc_pagarate,
                                MaxBillDate = (((car.spoinscricoes.ins_jacancelou ?? false) ? car.spoinscricoes.ins_cancelarem.Value.Date : car.spoinscricoes.ins_termino.Value.Date) < DateTime.Today) ? DateTime.Today : (car.spoinscricoes.ins_jacancelou ?? false) ? car.spoinscricoes.ins_cancelarem.Value.Date : car.spoinscricoes.ins_termino.Value.Date,
                                Quantity = car.cc_qt ?? 1, // If null should be 1
                                EnrollmentId = car.cc_insid.Value,
                                StartDate = car.spoinscricoes.ins_inicio.Value.Date,
                                StartHour = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spohorarios_detalhe?.FirstOrDefault().hod_horaini,
                                EndHour = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spohorarios_detalhe?.FirstOrDefault().hod_horafim,
                                Facility = new Facility
                                {
                                    Id = car.spoinscricoes.spoinshorarios.FirstOrDefault().spohorarios_master.spohorarios_detalhe.FirstOrDefault().hod_recid,
                                    Name = car.spoinscricoes.spoinshorarios.FirstOrDefault().spohorarios_master.spohorarios_detalhe.FirstOrDefault().sporecintos.rec_nome,
                                },
                                Project = new Contracts.Project
                                {
                                    Id = (Guid)car.spoinscricoes.spocenproj.cpr_proid,
                                    Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                    ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos?.spoproimages?.proi_image),
                                    Objectives = car.spoinscricoes.spocenproj.spoprojectos?.pro_objectivos
                                },
                                Tax = new Tax
                                {
                                    Description = car.spoinscricoes.spotaxas.tax_descricao,
                                    Id = car.spoinscricoes.spotaxas.tax_id,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spotaxas.spotaximages.FirstOrDefault()?.txi_image),
                                    Price = car.spoinscricoes.spotaxas.tax_preco,
                                    Periodicity = Utilities.GetResourceWithCulture(typeof(External), car.spoinscricoes.spotaxas.tax_unidmed, lang),
                                    MeasureUnitOfUse = car.spoinscricoes.spotaxas.tax_unidut,
                                    Type = car.spoinscricoes.spotaxas.tax_tipo,
                                    StartDate = car.spoinscricoes.spotaxas.tax_inicio.Value,
                                    EndDate = car.spoinscricoes.spotaxas.tax_termino.Value,
                                    Center = new Center
                                    {
                                        Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                        Id = car.spocentros.cen_id
                                    },
                                    Project = new Contracts.Project
                                    {
                                        Id = car.spoinscricoes.spocenproj.spoprojectos.pro_id,
                                        Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                        ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                        Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos.spoproimages?.proi_image),
                                        Objectives = car.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                                    },

                                    PaymentPeriods = Taxes.GetPaymentPeriods(car.spoinscricoes.spotaxas, car.spoinscricoes, lang),
                                },
                                Image = car.spoinscricoes.spoinshorarios.FirstOrDefault().spohorarios_master.spohorarios_detalhe.FirstOrDefault().sporecintos.sporecfotos != null ? new ReservationImage()
                                {
                                    Id = car.spoinscricoes.spoinshorarios.FirstOrDefault().spohorarios_master.spohorarios_detalhe.FirstOrDefault().sporecintos.sporecfotos.rfo_id,
                                    Name = car.spoinscricoes.spoinshorarios.FirstOrDefault().spohorarios_master.spohorarios_detalhe.FirstOrDefault().sporecintos.sporecfotos.rfo_nomedoficheirocomextensao,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spoinshorarios.FirstOrDefault().spohorarios_master.spohorarios_detalhe.FirstOrDefault().sporecintos.sporecfotos.rfo_foto)
                                } : null,
                                Value = ((car.cc_qt ?? 1) * (car.cc_valor ?? 0)),
                                DebtDescription = car.cc_debtdesc,
                            });
                    }
                    else if (car.spoinscricoes?.spotaxas?.tax_unidut == Tax_UnidUt.Service.ToString())
                    {
                        // Chosen when the enrollment's tax has the Service use unit. Dates,
                        // quantity and value follow the reservation rules above, including raising
                        // MaxBillDate to today and multiplying cc_qt (default 1) by cc_valor
                        // (default 0). Every schedule lookup here is null-conditional, so a
                        // service without a linked schedule gets null hours, facility and
                        // professional rather than failing. Professional is the card name of the
                        // individual on the schedule master. The image comes from the project
                        // image, not a facility photo.
                        _shoppingCart.Services.Add(
                            new ShoppingCartServiceItem
                            {
                                Center = new Center
                                {
                                    Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                    Id = car.spocentros.cen_id
                                },

                                Professional = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spoindividuos?.ind_nomecartao,
                                EnrollmentCanceled = car.spoinscricoes.ins_jacancelou ?? false,
                                EnrollmentCanceledDate = (car.spoinscricoes.ins_jacancelou ?? false) ? (DateTime?)car.spoinscricoes.ins_cancelarem.Value.Date : null,
                                BillDate = car.cc_pagarate,
                                MaxBillDate = (((car.spoinscricoes.ins_jacancelou ?? false) ? car.spoinscricoes.ins_cancelarem.Value.Date : car.spoinscricoes.ins_termino.Value.Date) < DateTime.Today) ? DateTime.Today : (car.spoinscricoes.ins_jacancelou ?? false) ? car.spoinscricoes.ins_cancelarem.Value.Date : car.spoinscricoes.ins_termino.Value.Date,
                                Quantity = car.cc_qt ?? 1, // If null should be 1
                                EnrollmentId = car.cc_insid.Value,
                                StartDate = car.spoinscricoes.ins_inicio.Value.Date,
                                StartHour = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spohorarios_detalhe?.FirstOrDefault()?.hod_horaini,
                                EndHour = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spohorarios_detalhe?.FirstOrDefault()?.hod_horafim,
                                Facility = new Facility
                                {
                                    Id = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spohorarios_detalhe?.FirstOrDefault()?.hod_recid,
                                    Name = car.spoinscricoes.spoinshorarios.FirstOrDefault()?.spohorarios_master?.spohorarios_detalhe?.FirstOrDefault()?.sporecintos?.rec_nome,
                                },
                                Project = new Contracts.Project
                                {
                                    Id = (Guid)car.spoinscricoes.spocenproj.cpr_proid,
                                    Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                    ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos?.spoproimages?.proi_image),
                                    Objectives = car.spoinscricoes.spocenproj.spoprojectos?.pro_objectivos
                                },

                                Tax = new Tax
                                {
                                    Description = car.spoinscricoes.spotaxas.tax_descricao,
                                    Id = car.spoinscricoes.spotaxas.tax_id,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spotaxas.spotaximages.FirstOrDefault()?.txi_image),
                                    Price = car.spoinscricoes.spotaxas.tax_preco,
                                    Periodicity = Utilities.GetResourceWithCulture(typeof(External), car.spoinscricoes.spotaxas.tax_unidmed, lang),
                                    MeasureUnitOfUse = car.spoinscricoes.spotaxas.tax_unidut,
                                    Type = car.spoinscricoes.spotaxas.tax_tipo,
                                    StartDate = car.spoinscricoes.spotaxas.tax_inicio.Value,
                                    EndDate = car.spoinscricoes.spotaxas.tax_termino.Value,
                                    Center = new Center
                                    {
                                        Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                        Id = car.spocentros.cen_id
                                    },
                                    Project = new Contracts.Project
                                    {
                                        Id = car.spoinscricoes.spocenproj.spoprojectos.pro_id,
                                        Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                        ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                        Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos.spoproimages?.proi_image),
                                        Objectives = car.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                                    },
                                    PaymentPeriods = Taxes.GetPaymentPeriods(car.spoinscricoes.spotaxas, car.spoinscricoes, lang)
                                },
                                Image = car.spoinscricoes.spocenproj.spoprojectos.spoproimages != null ? new ReservationImage()
                                {
                                    Id = car.spoinscricoes.spocenproj.spoprojectos.spoproimages.proi_id,
                                    Name = car.spoinscricoes.spocenproj.spoprojectos.spoproimages.proi_nomeficheirocomextensao,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos.spoproimages.proi_image)
                                } : null,
                                Value = ((car.cc_qt ?? 1) * (car.cc_valor ?? 0)),
                                DebtDescription = car.cc_debtdesc,
                            });
                    }
                    else
                    {
                        // Every line not matched above lands here, so this branch assumes the line
                        // still has an enrollment with a tax, project and center, since those are
                        // read without null checks. cc_pagarate, ins_termino and cpr_proid must be
                        // set. The MaxBillDate and cancellation rules match reservations and
                        // services. Value follows the activity rule: cc_valorul for a Universal
                        // and Year tax, otherwise cc_valor, then the debt value, then 0. Debts are
                        // not re-sorted after the loop, so their final order is the one produced
                        // by the sort on the line collection.
                        _shoppingCart.Debts.Add(
                            new ShoppingCartDebtItem
                            {
                                Center = new Center
                                {
                                    Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                    Id = car.spocentros.cen_id
                                },

                                EnrollmentCanceled = car.spoinscricoes.ins_jacancelou ?? false,
                                EnrollmentCanceledDate = (car.spoinscricoes.ins_jacancelou ?? false) ? (DateTime?)car.spoinscricoes.ins_cancelarem.Value.Date : null,
                                BillDate = car.cc_pagarate.Value,
                                MaxBillDate = (((car.spoinscricoes.ins_jacancelou ?? false) ? car.spoinscricoes.ins_cancelarem.Value.Date : car.spoinscricoes.ins_termino.Value.Date) < DateTime.Today) ? DateTime.Today : (car.spoinscricoes.ins_jacancelou ?? false) ? car.spoinscricoes.ins_cancelarem.Value.Date : car.spoinscricoes.ins_termino.Value.Date,
                                Quantity = car.cc_qt ?? 1, // If null should be 1
                                EnrollmentId = car.cc_insid.Value,

                                Project = new Contracts.Project
                                {
                                    Id = (Guid)car.spoinscricoes.spocenproj.cpr_proid,
                                    Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                    ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos?.spoproimages?.proi_image),
                                    Objectives = car.spoinscricoes.spocenproj.spoprojectos?.pro_objectivos
                                },

                                Tax = new Tax
                                {
                                    Description = car.spoinscricoes.spotaxas.tax_descricao,
                                    Id = car.spoinscricoes.spotaxas.tax_id,
                                    Image = FileUtilities.ToBase64(car.spoinscricoes.spotaxas.spotaximages.FirstOrDefault()?.txi_image),
                                    Price = car.spoinscricoes.spotaxas.tax_preco,
                                    Periodicity = Utilities.GetResourceWithCulture(typeof(External), car.spoinscricoes.spotaxas.tax_unidmed, lang),
                                    MeasureUnitOfUse = car.spoinscricoes.spotaxas.tax_unidut,
                                    Type = car.spoinscricoes.spotaxas.tax_tipo,
                                    StartDate = car.spoinscricoes.spotaxas.tax_inicio.Value,
                                    EndDate = car.spoinscricoes.spotaxas.tax_termino.Value,
                                    Center = new Center
                                    {
                                        Description = car.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                        Id = car.spocentros.cen_id
                                    },
                                    Project = new Contracts.Project
                                    {
                                        Id = car.spoinscricoes.spocenproj.spoprojectos.pro_id,
                                        Name = car.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                        ImageId = car.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                        Image = FileUtilities.ToBase64(car.spoinscricoes.spocenproj.spoprojectos.spoproimages?.proi_image),
                                        Objectives = car.spoinscricoes.spocenproj.spoprojectos.pro_objectivos
                                    },
                                    PaymentPeriods = Taxes.GetPaymentPeriods(car.spoinscricoes.spotaxas, car.spoinscricoes, lang),
                                },
                                Value = ((car.spoinscricoes.spotaxas.tax_unidmed == Tax_UnidMed.Universal.ToString() && car.spoinscricoes.spotaxas.tax_tipo == Tax_Tipo.Year.ToString()) ? (car.cc_valorul ?? 0) : (car.cc_valor ?? (car.spoinscricoes.ins_indid != null ? (ESPORT.BLL.Dividas.GetDebtsValue(db, car.spoinscricoes.ins_indid.Value, car.cc_insid.Value, car.spoinscricoes.ins_inicio.Value) ?? 0) : 0))),
                                DebtDescription = car.cc_debtdesc
                            });
                    }
                }

                // Order shopping cart items
                _shoppingCart.Tickets = _shoppingCart.Tickets.OrderBy(c => c.Title).ThenBy(c => c.StartDate).ToList();
                // Activities are ordered by title, and lines with the same title by start date,
                // the same rule that is applied to tickets.
                _shoppingCart.Activities = _shoppingCart.Activities.OrderBy(c => c.Title).ThenBy(c => c.StartDate).ToList();
                // Reservations are ordered by start date and then by facility name. The
                // null-conditional keeps a reservation without a Facility from failing the sort,
                // and null names sort first.
                _shoppingCart.Reservations = _shoppingCart.Reservations.OrderBy(c => c.StartDate).ThenBy(c => c.Facility?.Name).ToList();
                // Services are ordered by start date and then by tax description. Tax is always
                // assigned in the service branch, so the key never dereferences null.
                _shoppingCart.Services = _shoppingCart.Services.OrderBy(c => c.StartDate).ThenBy(c => c.Tax.Description).ToList();
                // Vouchers are ordered by title and then by tax description. Debts are left in the
                // order in which the loop added them.
                _shoppingCart.Vouchers = _shoppingCart.Vouchers.OrderBy(c => c.Title).ThenBy(c => c.Tax.Description).ToList();
                // The total adds every item's Value across all six lists and rounds it to two
                // decimals, with midpoints going away from zero. A sum of 10.125 becomes 10.13,
                // where banker's rounding would give 10.12. Reservation and service values already
                // include their quantity. The other item values are taken exactly as computed in
                // the loop.
                _shoppingCart.TotalValue = Math.Round(_shoppingCart.Tickets.Sum(c => c.Value) + _shoppingCart.Activities.Sum(c => c.Value) + 
                    _shoppingCart.Debts.Sum(c => c.Value) + _shoppingCart.Reservations.Sum(c => c.Value) + _shoppingCart.Services.Sum(c => c.Value) + 
                    _shoppingCart.Vouchers.Sum(c => c.Value), 2, MidpointRounding.AwayFromZero);

                // Ticket lines add their Quantity, and Sum skips null quantities. Activities add
                // one per distinct PackageId, so two lines for the same package count once. Debts,
                // reservations, services and vouchers add one per line, whatever their cc_qt.
                // Example: tickets with quantities 3 and 2, activity lines for packages 5, 5 and
                // 8, and one debt give 5 + 2 + 1 = 8.
                _shoppingCart.TotalQuantity = (_shoppingCart.Tickets.Sum(c => c.Quantity) ?? 0) + _shoppingCart.Activities.Select(c => c.PackageId).Distinct().Count() + _shoppingCart.Debts.Count() + _shoppingCart.Reservations.Count() + _shoppingCart.Services.Count()+ _shoppingCart.Vouchers.Count();

                // Same as TotalQuantity except that each ticket line counts as one regardless of
                // its quantity. The example above gives 2 + 2 + 1 = 5.
                _shoppingCart.TotalItems = _shoppingCart.Tickets.Count() + _shoppingCart.Activities.Select(c => c.PackageId).Distinct().Count() + _shoppingCart.Debts.Count() + _shoppingCart.Reservations.Count() + _shoppingCart.Services.Count() + _shoppingCart.Vouchers.Count();

                // True when any line of the master, in any category, has a package with
                // pac_acompanhante set. A cart whose lines have no package is therefore false.
                _shoppingCart.Companhion = _portalcarrinhocomprasMaster.portalcarrinhocompras.Any(e => e.portalpacotes != null && e.portalpacotes.pac_acompanhante);

                // The cart is returned from inside the using block, so db2 is disposed as the
                // method exits. All reads through the master's navigation properties, and all
                // ToList projections, have already run by this point. The caller's db is not
                // disposed here.
                return _shoppingCart;
            }
        }

        #endregion
    }
}
