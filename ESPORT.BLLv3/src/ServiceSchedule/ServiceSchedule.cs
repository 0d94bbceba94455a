/*
 * Builds a week's timetable of service-type projects from schedule masters and their detail rows.
 * The requested date is moved back to the Sunday that starts its week, and the active masters
 * overlapping that week are loaded with the given filters. They are then grouped by fee and
 * professional. Each group becomes one Service carrying the fee data, base64 images from separate
 * lookups, and that week's slots sorted by date and start hour.
 */
using ESPORT.Contracts;
using System;
using DayOfWeek = System.DayOfWeek;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;

namespace ESPORT.BLLv3.ServiceSchedule
{
    public class ServiceSchedule : BaseManager
    {
        /// <summary>
        /// The schedules of the service projects (type "S") of a centre in the week of input.Date
        /// (Sunday to Saturday), one Service per fee and professional, with the sessions of that
        /// week; id, when given, is the schedule master id.
        /// </summary>
        public List<Service> GetServiceSchedules(string id, ServiceScheduleInputParameters input)
        {
            DateTime date = DateTime.Today;
            if (input.Date != null)
            {
                // The date is parsed three ways in turn: the sortable "s" pattern with quotes
                // stripped, then a general parse of the raw text, then the JSON date helper, with
                // today as the fallback.
                date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedDate) ? parsedDate : (DateTime.TryParse(input.Date, out parsedDate) ? parsedDate : (COM.DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today));
            }
            // Sunday is 0 in DayOfWeek, so a Wednesday (3) goes back three days to its Sunday,
            // with the time of day dropped.
            date = date.Date.AddDays(-(int)date.DayOfWeek);
            // endDate is the Saturday at midnight, and both master and slot checks compare against
            // it.
            var endDate = date.AddDays(6);

            // A master overlaps the week when it starts on or before endDate and ends on or after
            // the Sunday, and only fees whose project type is "S" are kept.
            var query = db.spohorarios_master.Include(c => c.spohorarios_detalhe).Include(c => c.spoindividuos)
                .Include(c => c.spotaxas).Include(c => c.spotaxas.spocenproj.spoprojectos)
                .Where(c => c.hom_status == true && (id == null || c.hom_id.ToString() == id)
                            && c.hom_inicio <= endDate && c.hom_termino >= date && c.hom_taxid != null
                            && c.spotaxas.spocenproj.spoprojectos.pro_tipo == "S"
                            && (input.CenterId == null || c.hom_cenid == input.CenterId)
                            && (input.ProfId == null || c.hom_indid == input.ProfId)
                            && (input.TaxId == null || c.hom_taxid == input.TaxId)
                            && (input.ProjectId == null || c.spotaxas.spocenproj.cpr_proid == input.ProjectId));
            // The segment filter goes into the query only when a segment is asked for.
            if (input.Segment != null)
                query = query.Where(c => !c.spotaxas.spotaxsegmentos.Any() || c.spotaxas.spotaxsegmentos.Any(s => s.txs_segid == input.Segment && s.txs_status == true));
            // The included navigation data comes back in this single query, so the grouping below
            // runs in memory on untracked entities.
            var res = query.AsNoTracking().ToList();

            // Masters sharing a fee id and professional id merge their slots into one Service.
            return res.GroupBy(c => new { c.hom_taxid, c.hom_indid }).Select(g =>
            {
                // Every entry in the group has the same fee and professional ids, so the first
                // entry's objects stand for the group, and the professional may be null.
                var tax = g.First().spotaxas;
                var prof = g.First().spoindividuos;
                // The member's photo (ind_foto) and the project's image (pro_logo) by their keys.
                var photo = prof?.ind_foto == null ? null : db.spoindfotos.Find(prof.ind_foto)?.ifo_foto;
                var logo = tax.spocenproj?.spoprojectos?.pro_logo;
                // Each group makes up to two extra Find lookups, one for the photo and one for the
                // image.
                var image = logo == null ? null : db.spoproimages.Find(logo)?.proi_image;
                // hod_diasemana counts from 1 for Sunday, so 4 gives Wednesday, dated Sunday plus
                // three days. A slot is also dropped when that date falls outside its master's own
                // start and end.
                return new Service
                {
                    Tax = new Tax
                    {
                        Id = tax.tax_id,
                        Description = tax.tax_descricao,
                        Quantity = tax.tax_quant,
                        Price = tax.tax_preco,
                        Periodicity = tax.tax_unidmed,
                        Type = tax.tax_tipo,
                        MeasureUnitOfUse = tax.tax_unidut,
                    },
                    Professional = prof == null ? null : new Professor
                    {
                        Id = prof.ind_id,
                        Name = prof.ind_nome,
                        CardName = prof.ind_nomecartao,
                        Image = photo == null ? null : Convert.ToBase64String(photo),
                    },
                    Image = image == null ? null : Convert.ToBase64String(image),
                    Schedules = g.SelectMany(c => c.spohorarios_detalhe.Where(d => d.hod_status == true && d.hod_dataini <= endDate && d.hod_datafim >= date)
                            .Select(d => new ScheduleDetail
                            {
                                Id = d.hod_id,
                                WeekDay = (DayOfWeek)((short)d.hod_diasemana - 1),
                                FromDate = date.AddDays((short)d.hod_diasemana - 1),
                                ToDate = date.AddDays((short)d.hod_diasemana - 1),
                                FromHour = d.hod_horaini,
                                ToHour = d.hod_horafim,
                            })
                            .Where(d => d.FromDate >= c.hom_inicio && d.FromDate <= c.hom_termino))
                        .OrderBy(d => d.FromDate).ThenBy(d => d.FromHour).ToList()
                };
            }).ToList();
        }
    }
}
