/*
 * Builds a member's weekly timetable. GetUserSchedule turns input.Date into the Sunday that starts
 * its week, loads in one query the member's enrolment-schedule links whose enrolment, link period
 * and schedule overlap that week, with optional centre, project and schedule filters, and maps
 * each link in memory to a Schedule carrying that week's sessions, sorted by description.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using System;
using DayOfWeek = System.DayOfWeek;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Users
{
    public class UserSchedule : BaseManager
    {
        /// <summary>
        /// The schedules the member is enrolled in (spoinshorarios of the current enrolments), with
        /// their sessions in the week of input.Date (Sunday to Saturday), optionally for one centre
        /// or project.
        /// </summary>
        public IEnumerable<Schedule> GetUserSchedule(Guid? id, GroupClassScheduleInputParameters input)
        {
            // Same guard as the other user queries: no id gives HTTP 417 with a localised message.
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                    Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            DateTime date = DateTime.Today;
            if (input.Date != null)
            {
                // Three attempts in turn: the sortable "s" pattern after stripping JSON quotes,
                // then a culture-dependent TryParse of the raw string, then
                // COM.DateUtils.FromJsonNullableDate; if all fail, today's week is used.
                date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedDate) ? parsedDate : (DateTime.TryParse(input.Date, out parsedDate) ? parsedDate : (COM.DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today));
            }
            // DayOfWeek counts Sunday as 0, so subtracting it reaches the week's Sunday at
            // midnight: a Wednesday (3) moves back three days, a Sunday stays.
            date = date.Date.AddDays(-(int)date.DayOfWeek);
            var endDate = date.AddDays(6);

            // A link is kept only if all three periods overlap the week (a null start or end
            // counts as open) and the enrolment was not cancelled before the week began; a null
            // CenterId, ProjectId or HomId turns that filter off.
            var inshorarios = db.spoinshorarios.Include(c => c.spohorarios_master).Include(c => c.spohorarios_master.spohorarios_detalhe)
                .Include(c => c.spohorarios_master.spoindividuos).Include(c => c.spoinscricoes.spocenproj.spoprojectos)
                .Where(c => c.spoinscricoes.ins_indid == id && c.spoinscricoes.ins_status == true && c.spoinscricoes.ins_tipo == null
                            && (c.spoinscricoes.ins_jacancelou != true || c.spoinscricoes.ins_cancelarem >= date)
                            && (c.inh_inicio == null || c.inh_inicio <= endDate) && (c.inh_termino == null || c.inh_termino >= date)
                            && c.spohorarios_master.hom_status == true && c.spohorarios_master.hom_inicio <= endDate && c.spohorarios_master.hom_termino >= date
                            && (input.CenterId == null || c.spohorarios_master.hom_cenid == input.CenterId)
                            && (input.ProjectId == null || c.spoinscricoes.spocenproj.cpr_proid == input.ProjectId)
                            && (input.HomId == null || c.inh_homid == input.HomId))
                .AsNoTracking().ToList();

            // One Schedule per enrolment-schedule link; Status is set true because the query
            // already required an active schedule. hod_diasemana counts Sunday as 1, so minus one
            // gives both the DayOfWeek and the offset from date: 2 becomes Monday, Sunday plus one
            // day.
            return inshorarios.Select(c =>
            {
                var hom = c.spohorarios_master;
                // A missing centre-project or project leaves Project null instead of throwing.
                var pro = c.spoinscricoes.spocenproj?.spoprojectos;
                return new Schedule
                {
                    Id = hom.hom_id,
                    InshId = c.inh_id,
                    Description = hom.hom_descricao,
                    CenterId = hom.hom_cenid,
                    Status = true,
                    VacancyControl = hom.hom_controlovagas ?? false,
                    MaximumEnrollments = hom.hom_maxinsc ?? 0,
                    CurrentlyEnrolled = hom.hom_insc_ea ?? 0,
                    Overbooking = hom.hom_overbooking ?? 0,
                    TimesPerWeek = hom.hom_nxpsemana ?? 0,
                    ProfId = hom.hom_indid,
                    ProfessorName = hom.spoindividuos?.ind_nome,
                    ProfessorCardName = hom.spoindividuos?.ind_nomecartao,
                    FromDate = c.inh_inicio,
                    ToDate = c.inh_termino,
                    Project = pro == null ? null : new Project { Id = pro.pro_id, Name = pro.pro_nome, Color = pro.pro_cor, Initials = pro.pro_sigla },
                    ScheduleDetail = hom.spohorarios_detalhe.Where(d => d.hod_status == true && d.hod_dataini <= endDate && d.hod_datafim >= date)
                        .Select(d => new ScheduleDetail
                        {
                            Id = d.hod_id,
                            WeekDay = (DayOfWeek)((short)d.hod_diasemana - 1),
                            FromDate = date.AddDays((short)d.hod_diasemana - 1),
                            ToDate = date.AddDays((short)d.hod_diasemana - 1),
                            FromHour = d.hod_horaini,
                            ToHour = d.hod_horafim,
                        }).OrderBy(d => d.FromDate).ThenBy(d => d.FromHour).ToList()
                };
            }).OrderBy(s => s.Description).ToList();
        }
    }
}
