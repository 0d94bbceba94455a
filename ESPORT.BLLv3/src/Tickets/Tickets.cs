/*
 * Builds the list of ticket packages a client can buy from a given start date. Active packages are
 * first filtered by the optional inputs, by package end, and by an event schedule that overlaps
 * the start date. The closure schedule details are then loaded once. Each package is mapped to a
 * Ticket with its center, event, project, tax (including payment periods from Taxes), facility,
 * schedule, translations, images and family package. GetUnavailableDates supplies each ticket's
 * blocked days by passing a configuration flag and the shared closure list to
 * Enrollments.UnavailableDates. Tickets with no free day before their cutoff are then dropped, and
 * the rest are sorted by event description and then title.
 */
namespace ESPORT.BLLv3.Tickets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using Shared.Utils.Utilities;
    using ESPORT.Contracts;
    using ESPORT.Resources;
    using ESPORT.DataModel;

    public class Tickets : BaseManager
    {
        public List<Ticket> GetTickets(int? id, TicketInputParameters input)
        {
            // A missing or unparsable date falls back to DateTime.Now, time of day included, so
            // the bil_termino comparison below uses the current moment.
            DateTime startDate = DateTime.TryParse(input.Date, out var parsedDate) ? parsedDate : DateTime.Now;
            // Each null input skips its own condition. OnlyFavorites that is null or false applies
            // no favorite filter, while true keeps only favorites. An empty CenterId is also
            // ignored. The two schedule conditions keep only events whose schedule begins no later
            // than the package end and ends no earlier than the start date.
            var listOfFilteredTickets = db.portalbilpacotes
                .Include("spotaxas.spocenproj.spoprojectos")
                .Include("spotaxas.spocenproj.spocentros")
                .Include("bileventos.spohorarios_master.spohorarios_detalhe")
                .Include("sporecintos")
                 .Where(p =>
                (id == null || p.bil_id == id)
                && (input.FacilityId == null || p.bil_recid == input.FacilityId)
                && (input.EventId == null || p.bil_bevid == input.EventId)
                && (input.OnlyFavorites == null || input.OnlyFavorites == false || p.bil_favorito == input.OnlyFavorites)
                && (input.FamilyId == null || p.bil_familiabilid == input.FamilyId)
                && (input.Filter == null || p.bil_filtro == input.Filter)
                && p.bil_status == true
                && p.bil_termino >= startDate
                && p.bileventos.spohorarios_master.hom_inicio <= p.bil_termino
                && p.bileventos.spohorarios_master.hom_termino >= startDate
                && (
                    input.CenterId == null ||
                    input.CenterId == "" ||
                    p.spotaxas.spocenproj.cpr_cenid == input.CenterId
                )).ToList();
            // Returning early skips the closure query and the Taxes instance.
            if (listOfFilteredTickets == null || listOfFilteredTickets.Count == 0) return new List<Ticket>();

            // Only active details of active schedule masters with type 1999 that end on or after
            // the start day are loaded. The list is loaded once and reused for every package
            // instead of being queried per ticket.
            var lstEncerramentos = db.spohorarios_detalhe.Include("spohorarios_master").Where(c => c.hod_status == true && c.spohorarios_master.hom_status == true && c.spohorarios_master.hom_thorid == 1999 && c.hod_datafim >= startDate.Date).ToList();

            // The final ToList runs inside this using block. That forces the lazy Select, and its
            // calls to tx.GetPaymentPeriods, to finish before tx is disposed.
            using (var tx = new ESPORT.BLLv3.Taxes())
            {
                var listOfTickets = listOfFilteredTickets.Select(p =>
                {
                    // Each package with a family id costs one extra query here. Without a family
                    // id, Family stays null.
                    portalbilpacotes familyPackage = p.bil_familiabilid.HasValue ? db.portalbilpacotes.FirstOrDefault(c => c.bil_id == p.bil_familiabilid) : null;
                    // hod_diasemana is one greater than .NET DayOfWeek, so a value of 1 matches
                    // Sunday (DayOfWeek 0). The match uses DateTime.Today, not startDate. The
                    // chosen hod_horafim is read below as an "H:mm" string.
                    var initHour = p.bileventos.spohorarios_master.spohorarios_detalhe.FirstOrDefault(a => a.hod_status == true && (a.hod_diasemana - 1) == (int)DateTime.Today.DayOfWeek)?.hod_horafim;

                    // Defaults: Order and card sizes are 1, Published is true, and the tax age
                    // range is 0 to 100. Project names have every line-break form turned into "<br
                    // />". Facility is always created, even with null fields. Family carries only
                    // the package's own text, dates, translations and images.
                    var ticket = new Ticket
                    {
                        Id = p.bil_id,
                        Title = p.bil_titulo,
                        Subtitle = p.bil_subtitulo,
                        Text = p.bil_texto,
                        Order = p.bil_ordem ?? 1,
                        CardSizePortal = p.bil_tamanhoportal ?? 1,
                        CardSizeSA = p.bil_tamanhosa ?? 1,
                        Popup = p.bil_popup,
                        Filter = p.bil_filtro,
                        StartDate = p.bil_inicio,
                        EndDate = p.bil_termino,
                        UnavailableDates = GetUnavailableDates(p, startDate, lstEncerramentos).ToList(),
                        Favorite = p.bil_favorito,
                        Published = p.bil_publicado ?? true,
                        HasCopy = p.portalbilpacotes11 != null && p.portalbilpacotes11.Any(),
                        Center = p.spotaxas != null ? new ESPORT.Contracts.Center
                        {
                            Id = p.spotaxas.spocenproj?.cpr_cenid,
                            Description = p.spotaxas.spocenproj?.spocentros.cen_descricao,
                        } : null,
                        Event = p.bileventos != null ? new ESPORT.Contracts.Event
                        {
                            Id = p.bileventos.bev_id,
                            Description = p.bileventos.bev_descricao,
                            // One hour before the end; an end hour of zero is midnight closing the day, so 23 here.
                            EndHour = !string.IsNullOrEmpty(initHour) ? (DateTime?)new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, (Convert.ToInt32(initHour.Split(':')[0]) + 23) % 24, Convert.ToInt32(initHour.Split(':')[1]), 0) : (DateTime?)null, /*Data Validade do bilhete*/
                        } : null,
                        Project = p.spotaxas != null ? new ESPORT.Contracts.Project
                        {
                            Id = p.spotaxas.spocenproj.spoprojectos.pro_id,
                            Name = p.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            Image = FileUtilities.ToBase64(p.spotaxas.spocenproj.spoprojectos.spoproimages?.proi_image),
                            Objectives = p.spotaxas.spocenproj.spoprojectos.pro_objectivos,
                        } : null,
                        Tax = p.spotaxas != null ? new ESPORT.Contracts.Tax
                        {
                            Id = p.spotaxas.tax_id,
                            Description = p.spotaxas.tax_descricao,
                            Price = p.spotaxas.tax_preco,
                            Quantity = p.spotaxas.tax_quant,
                            Periodicity = Resources.Utilities.GetResourceWithCulture(typeof(External), p.spotaxas.tax_unidmed, input.Language),
                            MeasureUnitOfUse = p.spotaxas.tax_unidut,
                            Type = p.spotaxas.tax_tipo,
                            Image = FileUtilities.ToBase64(p.spotaxas.spotaximages?.FirstOrDefault()?.txi_image),
                            StartDate = p.spotaxas.tax_inicio.Value,
                            EndDate = p.spotaxas.tax_termino.Value,
                            MinimumAge = p.spotaxas.tax_idademin ?? 0,
                            MaximumAge = p.spotaxas.tax_idademax ?? 100,
                            Center = new Center { Description = p.spotaxas.spocenproj.spocentros.cen_descricao, Id = p.spotaxas.spocenproj.cpr_cenid },
                            Project = new Project
                            {
                                Id = p.spotaxas.spocenproj.spoprojectos.pro_id,
                                Name = p.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                ImageId = p.spotaxas.spocenproj.spoprojectos.pro_logo,
                                Image = FileUtilities.ToBase64(p.spotaxas.spocenproj.spoprojectos.spoproimages?.proi_image),
                                Objectives = p.spotaxas.spocenproj.spoprojectos.pro_objectivos,
                            },
                            PaymentPeriods = tx.GetPaymentPeriods(DateTime.Today, p.spotaxas, input.Language),
                        } : null,
                        Facilitiy = new Facility
                        {
                            Id = p.sporecintos?.rec_id,
                            Name = p.sporecintos?.rec_nome,
                        },
                        Schedule = p.bileventos != null ? new Schedule
                        {
                            Id = p.bileventos.spohorarios_master?.hom_id ?? Guid.Empty,
                            Description = p.bileventos.spohorarios_master?.hom_descricao,
                        } : null,
                        Translations = p.portalbilpacotes_traducoes.Select(c => new TicketTranslation
                        {
                            LanguageCode = c.tbil_paisid,
                            Title = c.tbil_titulo,
                            Subtitle = c.tbil_subtitulo,
                            Text = c.tbil_texto
                        }).ToList(),
                        Images = p.portalbilpacotes_images.Select(c => new TicketImage
                        {
                            Id = c.Id,
                            Name = c.FileName,
                            Description = c.ImageDescription,
                            Title = c.ImageTitle,
                            Image = FileUtilities.ToBase64(c.Image),
                            MimeType = c.MimeType
                        }).ToList(),
                        Family = familyPackage != null ? new Ticket
                        {
                            Id = familyPackage.bil_id,
                            Title = familyPackage.bil_titulo,
                            Subtitle = familyPackage.bil_subtitulo,
                            Text = familyPackage.bil_texto,
                            Order = familyPackage.bil_ordem ?? 1,
                            CardSizePortal = familyPackage.bil_tamanhoportal ?? 1,
                            CardSizeSA = familyPackage.bil_tamanhosa ?? 1,
                            Popup = familyPackage.bil_popup,
                            Filter = familyPackage.bil_filtro,
                            StartDate = familyPackage.bil_inicio,
                            EndDate = familyPackage.bil_termino,
                            Favorite = familyPackage.bil_favorito,
                            Translations = familyPackage.portalbilpacotes_traducoes.Select(c => new TicketTranslation
                            {
                                LanguageCode = c.tbil_paisid,
                                Title = c.tbil_titulo,
                                Subtitle = c.tbil_subtitulo,
                                Text = c.tbil_texto
                            }).ToList(),
                            Images = familyPackage.portalbilpacotes_images.Select(c => new TicketImage
                            {
                                Id = c.Id,
                                Name = c.FileName,
                                Description = c.ImageDescription,
                                Title = c.ImageTitle,
                                Image = FileUtilities.ToBase64(c.Image),
                                MimeType = c.MimeType
                            }).ToList(),
                        } : null
                    };

                    return ticket;
                })
                .Where
                (
                    p =>
                    {
                        // A ticket stays in the list only if at least one day from the start day
                        // to lastDay is not unavailable.
                        var day = startDate.Date;
                        // lastDay is the earlier of "six months after the start" and the package
                        // end date. When EndDate is null, the comparison is false and today is
                        // used. Example: an end date ten days after the start gives lastDay as
                        // that end date.
                        var lastDay = p.EndDate > startDate.AddMonths(6) ? startDate.AddMonths(6).Date : (p.EndDate ?? DateTime.Now).Date;
                        // Dropping the time of day makes the match compare whole days.
                        var unavailableDays = p.UnavailableDates.Select(c => c?.Date).ToList();
                        // Example: if the start day and the next two days are unavailable and
                        // lastDay is two days after the start, day moves past lastDay and the
                        // ticket is removed.
                        while (unavailableDays.Contains(day) && day <= lastDay)
                            day = day.AddDays(1);
                        return day <= lastDay;
                    }
                )
                .OrderBy(p => p.Event?.Description)
                .ThenBy(p => p.Title)
                .ToList();
                return listOfTickets;
            }
        }

        /// <summary>
        /// Each call reads configuration row 5010 again, so this runs once per ticket in
        /// GetTickets.
        /// </summary>
        public List<DateTime?> GetUnavailableDates(portalbilpacotes package, DateTime startDate, List<spohorarios_detalhe> lstEncerramentos)
        {
            bool ignoreWeekDay = false;
            // A missing row or non-boolean text leaves ignoreWeekDay false, because bool.TryParse
            // writes false on failure.
            bool.TryParse(db.spoconf.Find(5010)?.spo_valor, out ignoreWeekDay);
            // The closure list loaded in GetTickets is passed through unchanged, and the last
            // argument is given as null.
            return ESPORT.BLL.Enrollments.UnavailableDates(db, package, startDate, ignoreWeekDay, lstEncerramentos, null);            
        }
    }
}
