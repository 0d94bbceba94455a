/*
 * Returns schedule master records that match an optional id and the input filters, mapped to
 * Schedule objects with professor, center, project, hours and weekdays, and sorted by description.
 * The two input dates are parsed first and then serve as lower bounds in the query. Null filter
 * lists are replaced with empty ones, and an empty list means no filter. Filtering runs in the
 * database, while the mapping runs in memory after ToList and makes extra lookups for each
 * schedule.
 */
using ESPORT.COM;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Schedules
{
   
    public class Schedules : BaseManager
    {

        /// <summary>
        /// Gets the schedule master. If id is null return all
        /// </summary>
        public List<Schedule> GetSchedulesMaster(Guid? id, SchedulesInputParameters input)
        {
            // A null Date gives today. Any result equal to today is parsed again below: first as a
            // quoted value in the sortable yyyy-MM-ddTHH:mm:ss pattern, with its time kept, then
            // by a general parse. Today is used only when both parses fail.
            var date = input.Date == null ? DateTime.Today : DateUtils.FromJsonDate(input.Date);
            if (date == DateTime.Today)
            {
                if (!DateTime.TryParseExact(input.Date?.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var sDt))
                    if (!DateTime.TryParse(input.Date, out sDt))
                        sDt = DateTime.Today;
                date = sDt;
            }

            // The same fallback applies to DateIns, which is the cutoff for enrollments checked by
            // the Renewed filter.
            var dateIns = input.DateIns == null ? DateTime.Today : DateUtils.FromJsonDate(input.DateIns);
            if (dateIns == DateTime.Today)
            {
                if (!DateTime.TryParseExact(input.DateIns?.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var sDtIns))
                    if (!DateTime.TryParse(input.DateIns ?? "", out sDtIns))
                        sDtIns = DateTime.Today;
                dateIns = sDtIns;
            }

            // DayOfWeek counts Sunday as 0, so adding one gives the 1-based numbering used by
            // hod_diasemana, with Sunday 1 and Saturday 7. WeekDays in the result subtract one to
            // return to 0-based. This always uses the real current day, not the requested date.
            var weekDay = (int)DateTime.Today.DayOfWeek + 1;

            var schedule = new List<Schedule>();

            // The empty lists are written back onto the caller's input object, so the query can
            // call Any() without null checks.
            if (input.IdsLst == null) input.IdsLst = new List<string>();
            if (input.CprIdsLst == null) input.CprIdsLst = new List<string>();
            if (input.ProfessionalsIdsLst == null) input.ProfessionalsIdsLst = new List<string>();
            // Each filter applies only when its input is set. Ids are compared as strings, and
            // only schedules ending on or after date are kept. CheckInscEA requires hom_insc_ea
            // above zero or, when Renewed is true, hom_insc_es above zero. A non-null Renewed
            // requires an active linked enrollment ending on or after dateIns. Professor name and
            // email each run their own query per schedule.
            if (input.CenIdsLst == null) input.CenIdsLst = new List<string>();
            // Get schedule master
            var listSchedule = db.spohorarios_master.Where(h =>
                (id == null || h.hom_id == id)
                && (!input.IdsLst.Any() || input.IdsLst.Contains(h.hom_id.ToString()))
                && (input.Status == null || input.Status == h.hom_status)
                && h.hom_termino >= date
                && (!input.CprIdsLst.Any() || (h.hom_cprid != null && input.CprIdsLst.Contains(h.hom_cprid.ToString())))
                && (!input.ProfessionalsIdsLst.Any() || (h.hom_indid != null && input.ProfessionalsIdsLst.Contains(h.hom_indid.ToString())))
                && (input.ProId == null || (h.spocenproj != null && input.ProId == h.spocenproj.cpr_proid))
                && (input.CenId == null || (h.spocenproj != null && input.CenId == h.spocenproj.cpr_cenid))
                && (input.ThorMin == null || h.hom_thorid >= input.ThorMin)
                && (input.ThorMax == null || h.hom_thorid <= input.ThorMax)
                && (!input.CheckInscEA || h.hom_insc_ea > 0 || (input.Renewed == true && h.hom_insc_es > 0))
                && (input.Renewed == null || h.spoinshorarios.Any(p => p.spoinscricoes.ins_status == true && p.spoinscricoes.ins_termino >= dateIns))
                && (input.Today != true || h.spohorarios_detalhe.Any(p => p.hod_diasemana == weekDay))
                && (!input.CheckIndNull || h.hom_indid != null)
                && (!input.CenIdsLst.Any() || (h.hom_cenid != null && input.CenIdsLst.Contains(h.hom_cenid.ToString())))
                )?.ToList().Select(h => new Schedule
                {
                    Id = h.hom_id,
                    Description = h.hom_descricao,
                    ProfId = h.hom_indid,
                    ProfessorName = db.spoindividuos?.FirstOrDefault(i => i.ind_id == h.hom_indid)?.ind_nome,
                    ProfessorEmail = db.spoindividuos?.FirstOrDefault(i => i.ind_id == h.hom_indid)?.ind_email,
                    MaximumEnrollments = h.hom_maxinsc.GetValueOrDefault(),
                    CurrentlyEnrolled = h.hom_insc_ea.GetValueOrDefault(),
                    CenterId = h.spocenproj?.cpr_cenid,
                    CenterDesc = h.spocenproj?.spocentros?.cen_descricao,
                    CenterInitials = h.spocenproj?.spocentros?.cen_sigla,
                    Project = h.spocenproj?.cpr_proid != null ? new Project
                    {
                        Id = (Guid)h.spocenproj?.cpr_proid,
                        Name = h.spocenproj.spoprojectos.pro_nome,
                        Initials = h.spocenproj.spoprojectos.pro_sigla,
                        Color = h.spocenproj.spoprojectos.pro_cor
                    } : null,
                    FromHour = h.spohorarios_detalhe.Where(d => d.hod_status == true).Min(d => d.hod_horaini),
                    ToHour = h.spohorarios_detalhe.Where(d => d.hod_status == true).Max(d => d.hod_horafim),
                    WeekDays = h.spohorarios_detalhe.Where(d => d.hod_status == true).Select(d => d.hod_diasemana - 1).ToList(),
                    FromDate = h.hom_inicio,
                    ToDate = h.hom_termino
                }).ToList();
            if (listSchedule != null && listSchedule.Any())
            {
                schedule.AddRange(listSchedule);
            }

            // The sort runs in memory on the already mapped list.
            return schedule.OrderBy(p => p.Description).ToList();
        }
    }
}
