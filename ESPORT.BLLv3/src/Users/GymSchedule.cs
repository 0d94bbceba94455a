/*
 * Builds one week of gym timetable for a centre: it aligns the requested date to the week's
 * Sunday, loads the active gym schedules and their sessions for that week, and turns each into a
 * Schedule with occupancy figures and per-session dates. When a person is given, their bookings
 * and reservations plus per-day slot rows from a stored procedure feed each session's flags,
 * check-in start and whether it can be booked now. A second pass over the built sessions sets the
 * class info and the booking flags again and narrows CanSchedule further before empty schedules
 * are dropped and the rest are sorted.
 */
using ESPORT.BLL;
using Shared.Utils;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.DataModel;
using System;
using DayOfWeek = System.DayOfWeek;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using ESPORT.Enums;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// Reads through the db context inherited from BaseManager; holds no state of its own between
    /// calls.
    /// </summary>
    public class GymSchedule : BaseManager
    {
        /// <summary>
        /// Passing a null id returns every matching schedule; otherwise only the master whose
        /// hom_id, as text, equals id.
        /// </summary>
        public IEnumerable<Schedule> GetSchedules(string id, GymScheduleInputParameters input)
        {
            DateTime Date = DateTime.Today;

            List<spohorarios_master> res;

            if (input.Date != null)
            {
                DateTime parsedDate;
                // Tries the sortable "s" pattern with quotes stripped, then a general parse, then
                // the JSON date helper, and falls back to today if all three fail.
                Date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out parsedDate) ? parsedDate : (DateTime.TryParse(input.Date, out parsedDate) ? parsedDate : (COM.DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today));
            }

            // Moves back to the week's Sunday, since Sunday is zero in DayOfWeek: a Wednesday goes
            // back three days.
            Date = Date.Date.AddDays(-(int)Date.DayOfWeek);

            // endDate is Saturday at midnight, so the week runs Sunday through Saturday.
            var endDate = Date.AddDays(6); //Last of WeekdDate + 6 days

            //Função relativa ao Project
            var pro = db.spoprojectos.Where(c => c.pro_tipoprojecto == "N").Include(c => c.spocenproj).Include(c => c.spoproimages).FirstOrDefault();
            // proid is null when no project of type "N" exists, and the query below then compares
            // cpr_proid with null.
            var proid = pro?.pro_id;

            // Keeps active masters whose dates and whose centre-project link overlap the week, for
            // this centre and project, with hom_thorid in the range 3000 to 3499.
            res = db.spohorarios_master.Where(c => c.hom_status == true && (id == null || c.hom_id.ToString() == id) && c.hom_inicio <= endDate && c.hom_termino >= Date && c.hom_thorid >= 3000 && c.hom_thorid < 3500 && c.hom_cenid == input.CenterId && c.spocenproj.cpr_status == true && c.spocenproj.cpr_inicio <= endDate && c.spocenproj.cpr_termino >= Date && c.spocenproj.cpr_proid == proid).ToList();

            // Its check-in minute settings define each session's check-in window.
            var cen = db.spocentros.FirstOrDefault(c => c.cen_id == input.CenterId);

            var LstMov = new List<spomovime>();
            var LstRes = new List<spo_selectIndividuoHorariosCheckin_Result>();

            if (input.PersonId != null)
            {
                // mov_checkin 1 marks a booking, 2 a reservation. The upper bound is inclusive, so
                // movements on the final day of the week are loaded.
                LstMov = db.spomovime.Include(c => c.spohorarios_detalhe).Where(c => c.mov_indid == input.PersonId && c.mov_checkin != null && (c.mov_checkin == (short)CheckInStatus.Marcado || c.mov_checkin == (short)CheckInStatus.Reserva) && c.mov_data >= Date && c.mov_data <= endDate && (c.mov_status == null || (bool)c.mov_status)).ToList();

                // The stored procedure is called once per day, seven calls in all, and the rows
                // are pooled.
                for (var dt = Date; dt <= endDate; dt = dt.AddDays(1))
                    LstRes.AddRange(db.spo_selectIndividuoHorariosCheckin(input.CenterId, input.PersonId, dt, true, true, 1).ToList());
            }

            if (LstMov == null) LstMov = new List<spomovime>();

            // Vacancy and Capacity use the limit of maximum plus overbooking: with 20 maximum, 5
            // overbooking and 22 enrolled, Vacancy is 3 and Capacity is round(2200 / 25) = 88. A
            // zero limit gives Capacity 100.
            var sch = res.Select(c => new Schedule()
            {
                Id = c.hom_id,
                Description = c.hom_descricao,
                Type = ScheduleTypes.Gym,
                Overbooking = c.hom_overbooking ?? 0,
                VacancyControl = c.hom_controlovagas ?? false,
                Vacancy = (((c.hom_maxinsc ?? 0) + (c.hom_overbooking ?? 0)) - (c.hom_insc_ea ?? 0)),
                Capacity = ((c.hom_maxinsc ?? 0) + (c.hom_overbooking ?? 0)) > 0 ? (int)Math.Round((double)((c.hom_insc_ea ?? 0) * 100) / ((c.hom_maxinsc ?? 0) + (c.hom_overbooking ?? 0))) : 100,
                TimesPerWeek = c.hom_nxpsemana ?? 0,
                MaximumEnrollments = c.hom_maxinsc ?? 0,
                CurrentlyEnrolled = c.hom_insc_ea ?? 0,
                ProfessorCardName = c.spoindividuos?.ind_nomecartao,
                ProfessorPhoto = FileUtilities.ToBase64(c.spoindividuos?.spoindfotos?.ifo_foto),
                Project = new Project()
                {
                    Id = pro.pro_id,
                    Name = pro.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                    ImageId = pro.pro_logo,
                    Image = FileUtilities.ToBase64(pro?.spoproimages?.proi_image),
                    Color = pro.pro_cor,
                    Initials = pro.pro_sigla
                },
                ScheduleDetail = c.spohorarios_detalhe.Where(d => d.hod_status == true && d.hod_dataini <= endDate && d.hod_datafim >= Date).Select(d =>
                {
                    // Matches the slot row whose TMP_HODID equals this session's id; rows with a
                    // null TMP_HODID never match.
                    var tmp = LstRes.FirstOrDefault(l => l.TMP_HODID == null ? false : (l.TMP_HODID == null ? true : l.TMP_HODID == d.hod_id));

                    // hod_diasemana is 1-based from Sunday and hod_horaini is "HH:mm": day 3 at
                    // "18:30" becomes Tuesday of this week at 18:30.
                    var aula = new DateTime(Date.AddDays((short)((short)d.hod_diasemana - 1)).Year, Date.AddDays((short)((short)d.hod_diasemana - 1)).Month, Date.AddDays((short)((short)d.hod_diasemana - 1)).Day, Convert.ToInt32(d.hod_horaini.Substring(0, 2)), Convert.ToInt32(d.hod_horaini.Substring(3, 2)), 0);
                    // With 60 and 10 minutes configured, an 18:30 class opens check-in at 17:30
                    // and closes it at 18:20.
                    DateTime CheckinHi = aula.AddMinutes(-(cen.cen_chkssminantes ?? 0));
                    DateTime CheckinHf = aula.AddMinutes(-(cen.cen_chkssateminantes ?? 0));

                    // Sessions falling outside the master's own date range become null and are
                    // filtered out after the projection.
                    if (aula < c.hom_inicio || aula > c.hom_termino)
                        return null;

                    // StartCheckinDate is set only while the window has not opened yet, and
                    // CanSchedule only while it is open and the class has not started. Both need a
                    // slot row whose fee type is not "NAO_PODE_MARCAR", occupancy below the
                    // check-in limit, and no movement that day overlapping this session, where
                    // overlap means the other start is before this end and the other end is after
                    // this start. CanSchedule is true whenever no person is given.
                    return new ScheduleDetail()
                    {
                        Id = d.hod_id,
                        FacilityName = d.sporecintos?.rec_nome,
                        WeekDay = (DayOfWeek)((short)d.hod_diasemana - 1),
                        FromDate = aula.Date,
                        ToDate = aula.Date,
                        FromHour = d.hod_horaini,
                        ToHour = d.hod_horafim,
                        MaximumCheckin = d.hod_lotcheckin ?? 0,
                        FreeUseValue = tmp != null ? (tmp.TMP_UL ? tmp.TMP_VALORUL : 0) : 0,
                        Scheduled = LstMov.Any(m => m.mov_hodid == d.hod_id && m.mov_checkin != null && (int)m.mov_checkin == (int)CheckInStatus.Marcado),
                        Reserved = LstMov.Any(m => m.mov_hodid == d.hod_id && m.mov_checkin != null && (int)m.mov_checkin == (int)CheckInStatus.Reserva),
                        MovId = LstMov.Any(m => m.mov_hodid == d.hod_id && m.mov_checkin != null && (int)m.mov_checkin == (int)CheckInStatus.Reserva) ? LstMov.FirstOrDefault(m => m.mov_hodid == d.hod_id && m.mov_checkin != null && (int)m.mov_checkin == (int)CheckInStatus.Reserva).mov_id : (Guid?)null,
                        StartCheckinDate = CheckinHi > DateTime.Now && tmp != null && tmp.TMP_TAXTIPO != "NAO_PODE_MARCAR" && tmp.TMP_LOTACTUAL < tmp.TMP_LOTCHECKIN && !LstMov.Any(m => m.mov_data == aula.Date && (TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture))) ? CheckinHi : (DateTime?)null,
                        CanSchedule = input.PersonId == null || (tmp != null && tmp.TMP_TAXTIPO != "NAO_PODE_MARCAR" && tmp.TMP_LOTACTUAL < tmp.TMP_LOTCHECKIN && !LstMov.Any(m => m.mov_data == aula.Date && (TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture))) && CheckinHi <= DateTime.Now && CheckinHf >= DateTime.Now && aula >= DateTime.Now)
                    };
                }).Where(d => d != null).ToList()
            }).ToList();

            foreach (var s in sch)
            {
                // Clamps to 0 through 100, since Vacancy can go negative when enrolment exceeds
                // the limit.
                s.Capacity = s.Capacity < 0 ? 0 : s.Capacity > 100 ? 100 : s.Capacity;

                foreach (var sc in s.ScheduleDetail)
                {
                    // Second pass over the built details: recomputes booking flags and narrows
                    // CanSchedule with the fee-type and check-in-window tests, so the capacity and
                    // overlap tests from the projection still hold in the result.
                    var tmp = LstRes.FirstOrDefault(l => l.TMP_HODID == null ? false : (l.TMP_HODID == null ? true : l.TMP_HODID == sc.Id));

                    // Class info is fetched only when asked for and when both a person and a slot
                    // row exist.
                    var ci = input.GetUserClassInfo && input.PersonId != null && tmp != null ? GetUserClassInfo(input.PersonId.Value, tmp.TMP_INSID) : null;

                    // WeekDay was stored as hod_diasemana minus 1, so adding it to Sunday rebuilds
                    // the same session date as in the projection.
                    var aula = new DateTime(Date.AddDays((short)sc.WeekDay).Year, Date.AddDays((short)sc.WeekDay).Month, Date.AddDays((short)sc.WeekDay).Day, Convert.ToInt32(sc.FromHour.Substring(0, 2)), Convert.ToInt32(sc.FromHour.Substring(3, 2)), 0);

                    DateTime CheckinHi = aula.AddMinutes(-(cen.cen_chkssminantes ?? 0));
                    DateTime CheckinHf = aula.AddMinutes(-(cen.cen_chkssateminantes ?? 0));

                    sc.UserClassInfo = ci;
                    sc.Scheduled = LstMov.Any(c => c.mov_hodid == sc.Id && c.mov_checkin != null && (int)c.mov_checkin == (int)CheckInStatus.Marcado);
                    sc.Reserved = LstMov.Any(c => c.mov_hodid == sc.Id && c.mov_checkin != null && (int)c.mov_checkin == (int)CheckInStatus.Reserva);
                    sc.MovId = LstMov.Any(c => c.mov_hodid == sc.Id && c.mov_checkin != null && (int)c.mov_checkin == (int)CheckInStatus.Reserva) ? LstMov.FirstOrDefault(c => c.mov_hodid == sc.Id && c.mov_checkin != null && (int)c.mov_checkin == (int)CheckInStatus.Reserva).mov_id : (Guid?)null;
                    // The window test here is applied even without a person, so an anonymous
                    // caller gets true only while check-in is open.
                    sc.CanSchedule = sc.CanSchedule && (input.PersonId == null || (tmp != null && tmp.TMP_TAXTIPO != "NAO_PODE_MARCAR")) && (CheckinHi <= DateTime.Now && CheckinHf >= DateTime.Now);
                }
            }

            // Drops schedules left with no sessions and orders by earliest start; the "HH:mm"
            // strings are zero-padded, so text order matches time order.
            return sch
                .Distinct()
                .Where(p => p.ScheduleDetail != null && p.ScheduleDetail.Count() > 0)
                .OrderBy(p => p.ScheduleDetail.Min(r => r.FromHour))
                .ThenBy(p => p.Description);
        }
    }

}
