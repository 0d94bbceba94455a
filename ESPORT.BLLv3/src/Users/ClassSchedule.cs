/*
 * Builds one week of class schedules for a center, with per-slot flags that say whether a given
 * person is booked, holds a reservation, or may book now. Both public methods move the requested
 * date back to the Sunday that starts its week and work over that Sunday-to-Saturday span. They
 * load the person's movements and daily check-in rows for that span, then group stored-procedure
 * rows into one Schedule per schedule header, with one ScheduleDetail per weekly slot.
 * GetSchedules reads planner schedules through one of two procedures, chosen by whether an age
 * range was given, and ends with a pass that clamps capacity and sets booking state. GetClasses
 * reads class rows and drops slots that fall outside each schedule's active range. Both order
 * their result by earliest start hour, then by description.
 */
namespace ESPORT.BLLv3.Users
{
    using ESPORT.BLLv3.Centers;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Enums;
    using Shared.Utils.Utilities;
    using System;
    using DayOfWeek = System.DayOfWeek;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// Both methods keep their working data in locals and read everything through the db context
    /// available to the class, so each call rebuilds its lists from scratch.
    /// </summary>
    public class ClassSchedule : BaseManager
    {
        /// <summary>
        /// Gets the list of schedules the user is signed in, and also the ones he can sign in.
        /// </summary>
        /// <param name="id">Optional schedule id parameter if we only want one schedule as a result.</param>
        /// <param name="input">Input parameters used to search the schedules.</param>
        /// <returns>The list of schedules.</returns>
        public IEnumerable<Schedule> GetSchedules(string id, ClassScheduleInputParameters input)
        {
            // Stays null when CenterId is blank or no center matches. The Schedule center fields
            // read it with ?. and then come out null instead of failing.
            Center center = null;

            if (!string.IsNullOrWhiteSpace(input.CenterId))
            {
                // The Centers manager is disposable, so it is scoped to this one lookup, and only
                // the first match returned by ListCenters is kept.
                using (ESPORT.BLLv3.Centers.Centers c = new ESPORT.BLLv3.Centers.Centers())
                {
                    center = c.ListCenters(input.CenterId, null).FirstOrDefault();
                }
            }

            // Parsing tries three ways in order. First it strips double quotes and tries the
            // sortable yyyy-MM-ddTHH:mm:ss pattern, then TryParse on the raw text in the current
            // culture, then COM.DateUtils.FromJsonNullableDate, and finally today if that yields
            // null. A null Date keeps today.
            var date = DateTime.Today;
            if (input.Date != null)
            {
                if (!DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime fCDate))
                {
                    if (!DateTime.TryParse(input.Date, out DateTime niceDate))
                    {
                        date = COM.DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today;
                    }
                    else
                        date = niceDate;
                }
                else
                    date = fCDate;
            }

            // Drops the time part and moves back to the Sunday of that week. A Wednesday has
            // DayOfWeek 3, so 3 days are subtracted. Every later weekday offset counts from this
            // Sunday.
            date = date.Date.AddDays(-(int)date.DayOfWeek);

            // The Saturday of the same week. Range checks below include both ends, so the span
            // covers seven days.
            var endDate = date.AddDays(6);

            var schedules = new List<Schedule>();

            // This center row supplies only the two check-in window offsets, in minutes. It must
            // exist whenever slots are built, because its fields are read there without a null
            // check.
            var cen = db.spocentros.AsNoTracking().FirstOrDefault(c => c.cen_id == input.CenterId);

            var LstMov = new List<spomovime>();
            var LstRes = new List<spo_selectIndividuoHorariosCheckin_Result>();

            // Booking state is gathered only for a given person. With no PersonId both lists stay
            // empty, so Scheduled and Reserved come out false and MovId null.
            if (input.PersonId != null)
            {
                // Loads the person's movements in the week whose check-in status is Marcado or
                // Reserva, counting a null mov_status as active. The detail row is included
                // because the overlap tests read its start and end hours.
                LstMov = db.spomovime.AsNoTracking().Include("spohorarios_detalhe").Where(c => c.mov_indid == input.PersonId && c.mov_checkin != null && (c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Marcado || c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Reserva) && c.mov_data >= date && c.mov_data <= endDate && (c.mov_status == null || (bool)c.mov_status)).ToList();

                // Makes one procedure call per day, seven in all from Sunday to Saturday. Rows
                // from every day are pooled and later matched to a slot by TMP_HODID alone, taking
                // the first match.
                for (var day = date; day <= endDate; day = day.AddDays(1))
                {
                    LstRes.AddRange(db.spo_selectIndividuoHorariosCheckin(input.CenterId, input.PersonId, day, true, true, 1).ToList());
                }
            }

            if (LstMov == null) LstMov = new List<spomovime>();

            // Either age bound selects the age-aware procedure, which receives 0 for a missing
            // minimum and 100 for a missing maximum. Without both bounds the plain procedure in
            // the else branch is used.
            if (input.MinimumAge.HasValue || input.MaximumAge.HasValue)
            {
                var liststruct = new List<spo_selectCentrosProjectosHorariosIntervaloIdades_Result>();
                // Explicit ProjectIds take priority. When they are null or empty, the sub-projects
                // of RootProjectId are queried instead. With no RootProjectId that list is empty,
                // no procedure runs and the result is empty.
                if (!(input.ProjectIds?.Any() ?? false))
                {
                    var rootProjectIds = !input.RootProjectId.HasValue ? new List<Guid?>() : (db.spo_selectProjectosSub(input.RootProjectId)?.Select(s => s.pro_id).ToList()) ?? new List<Guid?>();

                    foreach (var projectId in rootProjectIds)
                    {
                        // Drops rows whose hom_nxpsemana exceeds MaximumTimesPerWeek. A null count
                        // is treated as 0, so it passes whenever the limit is 0 or more.
                        liststruct.AddRange(db.spo_selectCentrosProjectosHorariosIntervaloIdades(input.CenterId, projectId, date, false, true, null, input.MinimumAge ?? 0, input.MaximumAge ?? 100)
                            .Where(c => c.hom_nxpsemana.GetValueOrDefault(0) <= input.MaximumTimesPerWeek)
                            .ToList());
                    }
                }
                else
                {
                    // Each explicit project id gets its own procedure call with the same week,
                    // center and age arguments, and the rows are appended.
                    foreach (var projectId in input.ProjectIds)
                    {
                        liststruct.AddRange(db.spo_selectCentrosProjectosHorariosIntervaloIdades(input.CenterId, projectId, date, false, true, null, input.MinimumAge ?? 0, input.MaximumAge ?? 100)
                            .Where(c => c.hom_nxpsemana.GetValueOrDefault(0) <= input.MaximumTimesPerWeek)
                            .ToList());
                    }
                }

                // Fetches project rows with their images in one query for all distinct project
                // ids, so each schedule finds its image and initials in memory. A null PRO_ID maps
                // to Guid.Empty.
                var lstProIDs = liststruct.Select(c => (c.PRO_ID ?? Guid.Empty)).Distinct().ToList();
                var lstPros = db.spoprojectos.AsNoTracking().Include(s => s.spocenproj).Include(s => s.spoproimages).Where(c => lstProIDs.Contains(c.pro_id)).ToList();
                // Keeps rows whose TIPOHORI lies in 3000–3499 inclusive, that match the optional
                // id by its string form, whose active range overlaps the week, and that are active
                // right now. Rows are grouped by the header columns, so one Schedule comes out per
                // distinct header and each row in the group becomes one slot.
                schedules = liststruct.Where(c => c.TIPOHORI >= 3000 && c.TIPOHORI <= 3499 && (id == null || c.HOR_ID.ToString() == id) && c.DTINICIO <= endDate && c.DTTERMINO >= date && c.DTINICIO <= DateTime.Now && c.DTTERMINO >= DateTime.Now).GroupBy(c => new
                {
                    HOR_ID = c.HOR_ID,
                    HOR_NOME = c.HOR_NOME,
                    HOR_OVERBOOKING = c.HOR_OVERBOOKING,
                    CONTROLOVAGAS = c.CONTROLOVAGAS,
                    hom_nxpsemana = c.hom_nxpsemana,
                    HOR_MAXINSC = c.HOR_MAXINSC,
                    HOR_INSC_EA = c.HOR_INSC_EA,
                    HOR_INSC_ES = c.HOR_INSC_ES,
                    PRO_ID = c.PRO_ID,
                    PRO_NOME = c.PRO_NOME,
                    PRO_LOGO = c.PRO_LOGO,
                    PRO_COR = c.PRO_COR,
                    HOM_IDADEMAX = c.HOM_IDADEMAX,
                    HOM_IDADEMIN = c.HOM_IDADEMIN,
                }).Select(c =>
                {
                    // Two extra queries run for every schedule: the master row, read for ages and
                    // professor fields, and a count of waiting-list rows with esp_status true and
                    // esp_situacao 0.
                    var static_Horario = db.spohorarios_master.Find(c.Key.HOR_ID);
                    var countEspera = db.spoespera.AsNoTracking().Where(esp => esp.esp_status == true && esp.esp_situacao == 0 && esp.esp_homid == c.Key.HOR_ID).Count();
                    var Schedule = new Schedule();
                    Schedule.Id = c.Key.HOR_ID.Value;
                    Schedule.Description = c.Key.HOR_NOME;
                    Schedule.Type = ScheduleTypes.Planner;
                    Schedule.Overbooking = c.Key.HOR_OVERBOOKING.GetValueOrDefault(0);
                    Schedule.VacancyControl = c.Key.CONTROLOVAGAS.GetValueOrDefault(false);
                    // Vacancy and Capacity both count waiting-list rows as taken. With 20 places,
                    // 2 overbooking, 18 enrolled and 3 waiting, Vacancy is 22 - 18 - 3 = 1 and
                    // Capacity is round(2100 / 22.0) = 95. With no places at all, Capacity is 100.
                    Schedule.Vacancy = (c.Key.HOR_MAXINSC.GetValueOrDefault(0) + c.Key.HOR_OVERBOOKING.GetValueOrDefault(0)) - c.Key.HOR_INSC_EA.GetValueOrDefault(0) - countEspera;
                    Schedule.Capacity = (c.Key.HOR_MAXINSC.GetValueOrDefault(0) + c.Key.HOR_OVERBOOKING.GetValueOrDefault(0)) > 0 ? (int)Math.Round(((c.Key.HOR_INSC_EA.GetValueOrDefault(0) + countEspera) * 100) / ((double)(c.Key.HOR_MAXINSC.GetValueOrDefault(0) + c.Key.HOR_OVERBOOKING.GetValueOrDefault(0)))) : 100;
                    Schedule.TimesPerWeek = c.Key.hom_nxpsemana.GetValueOrDefault(0);
                    Schedule.MaximumEnrollments = c.Key.HOR_MAXINSC.GetValueOrDefault(0);
                    Schedule.CurrentlyEnrolled = c.Key.HOR_INSC_EA.GetValueOrDefault(0);
                    // Center fields come from the Centers lookup above, not from the raw cen row.
                    Schedule.CenterId = center?.Id;
                    Schedule.CenterInitials = center?.Initials;
                    Schedule.CenterDesc = center?.Description;
                    // Ages come from the master row, not from the grouped row. A null maximum
                    // becomes 100 and a null minimum 0.
                    Schedule.MaximumAge = static_Horario.hom_idademax.GetValueOrDefault(100);
                    Schedule.MinimumAge = static_Horario.hom_idademin.GetValueOrDefault(0);
                    Schedule.ProfessorCardName = static_Horario.spoindividuos?.ind_nomecartao;
                    // The photo bytes are reached through the master row's individual and its
                    // photo. A missing link passes null to FileUtilities.ToBase64.
                    Schedule.ProfessorPhoto = FileUtilities.ToBase64(static_Horario.spoindividuos?.spoindfotos?.ifo_foto);
                    Schedule.Project = new Project
                    {
                        Id = c.Key.PRO_ID.Value,
                        Name = c.Key.PRO_NOME.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        ImageId = c.Key.PRO_LOGO,
                        Image = FileUtilities.ToBase64(lstPros.FirstOrDefault(l => c.Key.PRO_ID == l.pro_id)?.spoproimages?.proi_image),
                        Color = c.Key.PRO_COR,
                        Initials = lstPros.FirstOrDefault(l => c.Key.PRO_ID == l.pro_id)?.pro_sigla
                    };
                    // Each grouped row becomes a slot placed in the requested week. DIA_SEMANA
                    // counts from 1 for Sunday, so a value of 3 lands two days after the week's
                    // Sunday and maps to DayOfWeek.Tuesday.
                    Schedule.ScheduleDetail = c.Where(d => d.HOR_ID == c.Key.HOR_ID)
                            .Select(d =>
                            {
                                // The person's check-in row for this slot. When it is null and a
                                // PersonId was given, the slot cannot be booked and
                                // StartCheckinDate is null.
                                var l_checkin = LstRes.FirstOrDefault(l => l.TMP_HODID == d.HOD_ID);
                                var aulaDate = date.AddDays((short)(d.DIA_SEMANA) - 1);

                                // HORAINI must be HH:mm text. For 18:30, the first two characters
                                // give hour 18 and characters 3 and 4 give minute 30.
                                var aula = new DateTime(aulaDate.Year, aulaDate.Month, aulaDate.Day, Convert.ToInt32(d.HORAINI.Substring(0, 2)), Convert.ToInt32(d.HORAINI.Substring(3, 2)), 0);

                                // Check-in opens cen_chkssminantes minutes before the class and
                                // closes cen_chkssateminantes minutes before it, with null read as
                                // 0. An 18:00 class with 120 and 30 gets a window from 16:00 to
                                // 17:30.
                                var date_durante = aula.AddMinutes(-cen.cen_chkssminantes.GetValueOrDefault(0));

                                var date_ate = aula.AddMinutes(-cen.cen_chkssateminantes.GetValueOrDefault(0));

                                // MovId is the first reservation movement for this slot, or null.
                                // Two slots overlap when the existing start is before this end and
                                // the existing end is after this start, so 17:00–18:00 and
                                // 18:00–19:00 do not clash. A movement for this same slot on that
                                // day also counts, so an already booked slot cannot be booked
                                // again. StartCheckinDate is the window opening only while it lies
                                // ahead. It becomes null when the window is open, the row is
                                // missing or NAO_PODE_MARCAR, occupancy has reached the check-in
                                // limit, or the person has an overlapping movement.
                                return new ScheduleDetail()
                                {
                                    Id = d.HOD_ID.Value,
                                    FromDate = aula.Date,
                                    ToDate = aula.Date,
                                    FromHour = d.HORAINI,
                                    ToHour = d.HORAFIM,
                                    WeekDay = (DayOfWeek)(d.DIA_SEMANA - 1),
                                    MaximumCheckin = d.LOTCHECKIN.GetValueOrDefault(0),
                                    FacilityName = d.REC_NOME,
                                    Scheduled = LstMov.Any(m => m.mov_hodid == d.HOD_ID && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Marcado),
                                    Reserved = LstMov.Any(m => m.mov_hodid == d.HOD_ID && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva),
                                    MovId = !LstMov.Any(m => m.mov_hodid == d.HOD_ID && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva) ? (Guid?)null : LstMov.FirstOrDefault(m => m.mov_hodid == d.HOD_ID && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva).mov_id,
                                    StartCheckinDate = date_durante <= DateTime.Now || l_checkin == null || l_checkin.TMP_TAXTIPO == "NAO_PODE_MARCAR" || l_checkin.TMP_LOTACTUAL >= l_checkin.TMP_LOTCHECKIN || LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.HORAFIM, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.HORAINI, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture)) ? (DateTime?)null : date_durante,
                                    CanSchedule = (!input.PersonId.HasValue || (l_checkin != null && l_checkin.TMP_TAXTIPO != "NAO_PODE_MARCAR" && l_checkin.TMP_LOTACTUAL < l_checkin.TMP_LOTCHECKIN && !LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.HORAFIM, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.HORAINI, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture)))) && (date_durante <= DateTime.Now && date_ate >= DateTime.Now && aula >= DateTime.Now)
                                };
                            }).ToList();
                    return Schedule;
                }).ToList();
            }
            else
            {
                // Uses the same retrieval and grouping, without ages. Slots here carry only their
                // static fields; booking flags and CanSchedule are filled in by the loop that
                // follows.
                var liststruct = new List<spo_selectCentrosProjectosHorarios_Result>();
                if (!(input.ProjectIds?.Any() ?? false))
                {
                    var rootProjectIds = !input.RootProjectId.HasValue ? new List<Guid?>() : (db.spo_selectProjectosSub(input.RootProjectId)?.Select(s => s.pro_id).ToList()) ?? new List<Guid?>();

                    foreach (var projectId in rootProjectIds)
                    {
                        liststruct.AddRange(db.spo_selectCentrosProjectosHorarios(input.CenterId, projectId, date, false, true, null, null)
                            .Where(c => c.hom_nxpsemana.GetValueOrDefault(0) <= input.MaximumTimesPerWeek)
                            .ToList());
                    }
                }
                else
                {
                    foreach (var projectId in input.ProjectIds)
                    {
                        liststruct.AddRange(db.spo_selectCentrosProjectosHorarios(input.CenterId, projectId, date, false, true, null, null)
                            .Where(c => c.hom_nxpsemana.GetValueOrDefault(0) <= input.MaximumTimesPerWeek)
                            .ToList());
                    }
                }

                var lstProIDs = liststruct.Select(c => (c.PRO_ID ?? Guid.Empty)).Distinct().ToList();
                var lstPros = db.spoprojectos.AsNoTracking().Include(s => s.spocenproj).Include(s => s.spoproimages).Where(c => lstProIDs.Contains(c.pro_id)).ToList();
                schedules = liststruct.Where(c => c.TIPOHORI >= 3000 && c.TIPOHORI <= 3499 && (id == null || c.HOR_ID.ToString() == id) && c.DTINICIO <= endDate && c.DTTERMINO >= date && c.DTINICIO <= DateTime.Now && c.DTTERMINO >= DateTime.Now).GroupBy(c => new
                {
                    HOR_ID = c.HOR_ID,
                    HOR_NOME = c.HOR_NOME,
                    HOR_OVERBOOKING = c.HOR_OVERBOOKING,
                    CONTROLOVAGAS = c.CONTROLOVAGAS,
                    hom_nxpsemana = c.hom_nxpsemana,
                    HOR_MAXINSC = c.HOR_MAXINSC,
                    HOR_INSC_EA = c.HOR_INSC_EA,
                    HOR_INSC_ES = c.HOR_INSC_ES,
                    PRO_ID = c.PRO_ID,
                    PRO_NOME = c.PRO_NOME,
                    PRO_LOGO = c.PRO_LOGO,
                    PRO_COR = c.PRO_COR,
                    HOM_IDADEMAX = c.HOM_IDADEMAX,
                    HOM_IDADEMIN = c.HOM_IDADEMIN,
                }).Select(c =>
                {
                    var static_Horario = db.spohorarios_master.Find(c.Key.HOR_ID);
                    var countEspera = db.spoespera.AsNoTracking().Where(esp => esp.esp_status == true && esp.esp_situacao == 0 && esp.esp_homid == c.Key.HOR_ID).Count();
                    // Schedule fields are built as in the age branch, including the waiting-list
                    // count in Vacancy and Capacity.
                    var Schedule = new Schedule();
                    Schedule.Id = c.Key.HOR_ID.Value;
                    Schedule.Description = c.Key.HOR_NOME;
                    Schedule.Type = ScheduleTypes.Planner;
                    Schedule.Overbooking = c.Key.HOR_OVERBOOKING.GetValueOrDefault(0);
                    Schedule.VacancyControl = c.Key.CONTROLOVAGAS.GetValueOrDefault(false);
                    Schedule.Vacancy = (c.Key.HOR_MAXINSC.GetValueOrDefault(0) + c.Key.HOR_OVERBOOKING.GetValueOrDefault(0)) - c.Key.HOR_INSC_EA.GetValueOrDefault(0) - countEspera;
                    Schedule.Capacity = (c.Key.HOR_MAXINSC.GetValueOrDefault(0) + c.Key.HOR_OVERBOOKING.GetValueOrDefault(0)) > 0 ? (int)Math.Round(((c.Key.HOR_INSC_EA.GetValueOrDefault(0) + countEspera) * 100) / ((double)(c.Key.HOR_MAXINSC.GetValueOrDefault(0) + c.Key.HOR_OVERBOOKING.GetValueOrDefault(0)))) : 100;
                    Schedule.TimesPerWeek = c.Key.hom_nxpsemana.GetValueOrDefault(0);
                    Schedule.MaximumEnrollments = c.Key.HOR_MAXINSC.GetValueOrDefault(0);
                    Schedule.CurrentlyEnrolled = c.Key.HOR_INSC_EA.GetValueOrDefault(0);
                    Schedule.CenterId = center?.Id;
                    Schedule.CenterInitials = center?.Initials;
                    Schedule.CenterDesc = center?.Description;
                    Schedule.MaximumAge = static_Horario.hom_idademax.GetValueOrDefault(100);
                    Schedule.MinimumAge = static_Horario.hom_idademin.GetValueOrDefault(0);
                    Schedule.ProfessorCardName = static_Horario.spoindividuos?.ind_nomecartao;
                    Schedule.ProfessorPhoto = FileUtilities.ToBase64(static_Horario.spoindividuos?.spoindfotos?.ifo_foto);
                    Schedule.Project = new Project
                    {
                        Id = c.Key.PRO_ID.Value,
                        Name = c.Key.PRO_NOME.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        ImageId = c.Key.PRO_LOGO,
                        Image = FileUtilities.ToBase64(lstPros.FirstOrDefault(l => c.Key.PRO_ID == l.pro_id)?.spoproimages?.proi_image),
                        Color = c.Key.PRO_COR,
                        Initials = lstPros.FirstOrDefault(l => c.Key.PRO_ID == l.pro_id)?.pro_sigla
                    };
                    // FromDate and ToDate hold the week's Sunday here, not the slot's own day. The
                    // final loop derives the slot's day again from WeekDay.
                    Schedule.ScheduleDetail = c.Where(d => d.HOR_ID == c.Key.HOR_ID)
                            .Select(d => new ScheduleDetail()
                            {
                                Id = d.HOD_ID.Value,
                                FromDate = date,
                                ToDate = date,
                                FromHour = d.HORAINI,
                                ToHour = d.HORAFIM,
                                WeekDay = (DayOfWeek)(d.DIA_SEMANA - 1),
                                FacilityName = d.REC_NOME,
                                MaximumCheckin = d.LOTCHECKIN.GetValueOrDefault(0)
                            }).ToList();
                    return Schedule;
                }).ToList();
            }

            // Runs for both branches. Capacity is clamped to 0–100, so 25 enrolled against 20
            // places (125) becomes 100.
            foreach (Schedule consultaAgendamento in schedules)
            {
                consultaAgendamento.Capacity = consultaAgendamento.Capacity > 100 ? 100 : consultaAgendamento.Capacity < 0 ? 0 : consultaAgendamento.Capacity;

                foreach (ScheduleDetail sch in consultaAgendamento.ScheduleDetail)
                {
                    var l_checkin = LstRes.FirstOrDefault(l => l.TMP_HODID == sch.Id);
                    // WeekDay was stored as DIA_SEMANA - 1, so adding it to the Sunday rebuilds
                    // the slot's date; Tuesday (2) gives Sunday plus two days. The window is
                    // recomputed here because slots from the non-age branch never had one.
                    var aulaDate = date.AddDays((int)sch.WeekDay);
                    var aula = new DateTime(aulaDate.Year, aulaDate.Month, aulaDate.Day, Convert.ToInt32(sch.FromHour.Substring(0, 2)), Convert.ToInt32(sch.FromHour.Substring(3, 2)), 0);

                    var date_durante = aula.AddMinutes(-cen.cen_chkssminantes.GetValueOrDefault(0));

                    var date_ate = aula.AddMinutes(-cen.cen_chkssateminantes.GetValueOrDefault(0));

                    // Fetched only when the caller asks for it, a person is given and that person
                    // has a check-in row for the slot, using the row's TMP_INSID. Otherwise the
                    // value is null.
                    sch.UserClassInfo = input.GetUserClassInfo && (input.PersonId != null && l_checkin != null) ? GetUserClassInfo(input.PersonId.Value, l_checkin.TMP_INSID) : null;
                    // Recomputed for every slot, so the non-age branch, which set none of these,
                    // gets the same values as the age branch.
                    sch.Scheduled = LstMov.Any(m => m.mov_hodid == sch.Id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Marcado);
                    sch.Reserved = LstMov.Any(m => m.mov_hodid == sch.Id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva);
                    sch.MovId = !LstMov.Any(m => m.mov_hodid == sch.Id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva) ? (Guid?)null : LstMov.FirstOrDefault(m => m.mov_hodid == sch.Id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva).mov_id;
                    // This loop runs over every schedule. For age-filtered schedules it keeps the
                    // CanSchedule set while the details were built; the value here also tests the
                    // booking flag and the check-in window.
                    sch.CanSchedule = ((!input.MinimumAge.HasValue && !input.MaximumAge.HasValue) || sch.CanSchedule == true) && (input.PersonId == null || (l_checkin != null && l_checkin.TMP_TAXTIPO != "NAO_PODE_MARCAR")) && date_durante <= DateTime.Now && date_ate >= DateTime.Now;
                }
            }

            // Orders by earliest slot start. HH:mm strings are fixed width and zero padded, so
            // text order matches time order: 09:00 sorts before 18:30. Ties are ordered by
            // Description.
            return schedules.Distinct().OrderBy(p => p.ScheduleDetail.Min(r => r.FromHour)).ThenBy(p => p.Description);
        }

        /// <summary>
        /// Gets the list of classes the user is signed in, and also the ones he can sign in.
        /// </summary>
        /// <param name="id">Optional schedule id parameter if we only want one schedule as a result.</param>
        /// <param name="input">Input parameters used to search the schedules.</param>
        /// <returns>The list of schedules.</returns>
        public IEnumerable<Schedule> GetClasses(string id, ClassScheduleInputParameters input)
        {
            // Uses the same three-step parsing and Sunday normalization as GetSchedules.
            var date = DateTime.Today;
            if (input.Date != null)
            {
                if (!DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime fCDate))
                {
                    if (!DateTime.TryParse(input.Date, out DateTime niceDate))
                    {
                        date = COM.DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today;
                    }
                    else
                        date = niceDate;
                }
                else
                    date = fCDate;
            }

            date = date.Date.AddDays(-(int)date.DayOfWeek);

            var endDate = date.AddDays(6);

            var schedules = new List<Schedule>();

            List<spo_selectAulas_Result> liststruct = new List<spo_selectAulas_Result>();

            // Loads active projects with pro_tipo T that end no earlier than the week's Sunday,
            // with their images. They supply images and initials and, without a RootProjectId, the
            // project ids to query.
            var lstPros = db.spoprojectos.Include(s => s.spocenproj).Include(s => s.spoproimages).Where(c => c.pro_tipo == "T" && c.pro_status == true && c.pro_termino >= date).ToList();

            // A RootProjectId goes straight to the procedure in one call. Otherwise the procedure
            // runs once per loaded project and the results are appended.
            if (input.RootProjectId.HasValue) { liststruct = db.spo_selectAulas(input.CenterId, date, input.RootProjectId, null).ToList(); }
            else
            {
                foreach (var pro in lstPros)
                {
                    liststruct.AddRange(db.spo_selectAulas(input.CenterId, date, pro.pro_id, null));
                }
            }
            if (liststruct == null) liststruct = new List<spo_selectAulas_Result>();

            // As in GetSchedules, this row supplies the check-in window offsets and is read for
            // every slot.
            var cen = db.spocentros.FirstOrDefault(c => c.cen_id == input.CenterId);

            var LstMov = new List<spomovime>();
            var LstRes = new List<spo_selectIndividuoHorariosCheckin_Result>();

            // Loads movements and daily check-in rows as in GetSchedules, except that these
            // queries are tracked by the context.
            if (input.PersonId != null)
            {
                LstMov = db.spomovime.Include("spohorarios_detalhe").Where(c => c.mov_indid == input.PersonId && c.mov_checkin != null && (c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Marcado || c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Reserva) && c.mov_data >= date && c.mov_data <= endDate && (c.mov_status == null || (bool)c.mov_status)).ToList();

                for (var day = date; day <= endDate; day = day.AddDays(1))
                {
                    LstRes.AddRange(db.spo_selectIndividuoHorariosCheckin(input.CenterId, input.PersonId, day, true, true, 1));
                }
            }

            if (LstMov == null) LstMov = new List<spomovime>();
            // Keeps rows that allow self-service, or every row when AppType is 2, whose
            // hom_inicio–hom_termino range overlaps the week. A null self-service flag counts as
            // false.
            schedules.AddRange(liststruct.Where(c => (c.hom_selfservice.GetValueOrDefault(false) || input.AppType == 2)
                                                                             && (c.hom_inicio <= endDate && c.hom_termino >= date))
                                                                        .GroupBy(c => new
                                                                        {
                                                                            c.hom_id,
                                                                            c.hom_descricao,
                                                                            c.hom_inicio,
                                                                            c.hom_termino,
                                                                            c.hom_overbooking,
                                                                            c.hom_controlovagas,
                                                                            c.hom_vagas,
                                                                            c.hom_nxpsemana,
                                                                            c.hom_maxinsc,
                                                                            c.hom_insc_ea,
                                                                            c.hom_insc_es,
                                                                            c.ocupacao_atual,
                                                                            c.pro_id,
                                                                            c.pro_nome,
                                                                            c.pro_logo,
                                                                            c.pro_cor,
                                                                            c.ind_nome,
                                                                            c.ind_nomecartao,
                                                                            c.hom_indid
                                                                        })
                                                                          .Select(c =>
                                                                          {
                                                                              var schedule = new Schedule();
                                                                              schedule.Id = c.Key.hom_id;
                                                                              schedule.Description = c.Key.hom_descricao;
                                                                              // Vacancy is copied from hom_vagas, and Capacity
                                                                              // counts enrolments only, with no waiting list: 15
                                                                              // enrolled of 20 places with no overbooking gives
                                                                              // 75.
                                                                              schedule.Type = ScheduleTypes.Scheduled;
                                                                              schedule.Overbooking = c.Key.hom_overbooking.GetValueOrDefault(0);
                                                                              schedule.VacancyControl = c.Key.hom_controlovagas.GetValueOrDefault(false);
                                                                              schedule.Vacancy = c.Key.hom_vagas.GetValueOrDefault(0);
                                                                              schedule.Capacity = (c.Key.hom_maxinsc.GetValueOrDefault(0) + c.Key.hom_overbooking.GetValueOrDefault(0)) > 0 ? (int)Math.Round((c.Key.hom_insc_ea.GetValueOrDefault(0) * 100) / ((double)(c.Key.hom_maxinsc.GetValueOrDefault(0) + c.Key.hom_overbooking.GetValueOrDefault(0)))) : 100;
                                                                              schedule.TimesPerWeek = c.Key.hom_nxpsemana.GetValueOrDefault(0);
                                                                              schedule.MaximumEnrollments = c.Key.hom_maxinsc.GetValueOrDefault(0);
                                                                              schedule.CurrentlyEnrolled = c.Key.hom_insc_ea.GetValueOrDefault(0);
                                                                              schedule.CurrentOccupation = c.Key.ocupacao_atual.GetValueOrDefault(0);
                                                                              schedule.Project = new Project { Id = c.Key.pro_id.Value, Name = c.Key.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"), ImageId = c.Key.pro_logo, Image = FileUtilities.ToBase64(lstPros.FirstOrDefault(l => c.Key.pro_id == l.pro_id)?.spoproimages?.proi_image), Color = c.Key.pro_cor, Initials = lstPros.FirstOrDefault(l => c.Key.pro_id == l.pro_id)?.pro_sigla };
                                                                              schedule.ScheduleDetail = c.Where(d => d.hom_id == c.Key.hom_id).Select(d =>
                                                                              {
                                                                                  var l_checkin = LstRes.FirstOrDefault(l => l.TMP_HODID == d.hod_id);
                                                                                  // The slot date is the week's Sunday plus
                                                                                  // hod_diasemana - 1 days, at the HH:mm start held in
                                                                                  // hod_horaini.
                                                                                  var aula = new DateTime(date.AddDays((short)(d.hod_diasemana) - 1).Year, date.AddDays((short)(d.hod_diasemana) - 1).Month, date.AddDays((short)(d.hod_diasemana) - 1).Day, Convert.ToInt32(d.hod_horaini.Substring(0, 2)), Convert.ToInt32(d.hod_horaini.Substring(3, 2)), 0);


                                                                                  var date_durante = aula.AddMinutes(-(cen.cen_chkssminantes.GetValueOrDefault(0)));

                                                                                  var date_ate = aula.AddMinutes(-(cen.cen_chkssateminantes.GetValueOrDefault(0)));

                                                                                  // A slot whose class time falls outside the
                                                                                  // schedule's active range returns null and is
                                                                                  // removed by the Where below. A schedule that starts
                                                                                  // on a Wednesday therefore loses its Monday slot.
                                                                                  if (aula < c.Key.hom_inicio || aula > c.Key.hom_termino)
                                                                                      return null;

                                                                                  // TmpInsId keeps the row's TMP_INSID so the final
                                                                                  // loop can fetch UserClassInfo without searching
                                                                                  // LstRes again. FreeUseValue is TMP_VALORUL only
                                                                                  // when TMP_UL is set, else 0. StartCheckinDate
                                                                                  // becomes null when the window is open, the row is
                                                                                  // missing or an overlapping movement exists that
                                                                                  // day. CanSchedule uses the same tests as
                                                                                  // GetSchedules.
                                                                                  return new ScheduleDetail
                                                                                  {
                                                                                      Id = d.hod_id,
                                                                                      FromDate = aula.Date,
                                                                                      ToDate = aula.Date,
                                                                                      FromHour = d.hod_horaini,
                                                                                      ToHour = d.hod_horafim,
                                                                                      WeekDay = (DayOfWeek)(d.hod_diasemana - 1),
                                                                                      MaximumCheckin = d.hod_lotcheckin.GetValueOrDefault(0),
                                                                                      FacilityName = d.rec_nome,
                                                                                      TmpInsId = l_checkin?.TMP_INSID,
                                                                                      FreeUseValue = l_checkin != null && l_checkin.TMP_UL ? l_checkin.TMP_VALORUL : 0,
                                                                                      Scheduled = LstMov.Any(m => m.mov_hodid == d.hod_id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Marcado),
                                                                                      Reserved = LstMov.Any(m => m.mov_hodid == d.hod_id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva),
                                                                                      MovId = !LstMov.Any(m => m.mov_hodid == d.hod_id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva) ? (Guid?)null : LstMov.FirstOrDefault(m => m.mov_hodid == d.hod_id && m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva).mov_id,
                                                                                      StartCheckinDate = date_durante <= DateTime.Now || l_checkin == null || LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture)) ?
                                                                                          (DateTime?)null : date_durante,
                                                                                      CanSchedule = (input.PersonId == null || (l_checkin != null && l_checkin.TMP_TAXTIPO != "NAO_PODE_MARCAR" && l_checkin.TMP_LOTACTUAL < l_checkin.TMP_LOTCHECKIN && !LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture))))
                                                                                      && (date_durante <= DateTime.Now && date_ate >= DateTime.Now && aula >= DateTime.Now)
                                                                                  };
                                                                              }).Where(d => d != null).ToList();
                                                                              // Professor name and card name come from the grouped
                                                                              // row. The photo takes a separate Find for each
                                                                              // schedule by hom_indid, and a missing person or
                                                                              // photo passes null to FileUtilities.ToBase64.
                                                                              schedule.ProfessorName = c.Key.ind_nome;
                                                                              schedule.ProfessorCardName = c.Key.ind_nomecartao;
                                                                              schedule.ProfessorPhoto = FileUtilities.ToBase64(db.spoindividuos.Find(c.Key.hom_indid)?.spoindfotos?.ifo_foto);
                                                                              return schedule;
                                                                          })
                                                                          .ToList());

            // This loop only clamps Capacity to 0–100 and, when asked, attaches UserClassInfo by
            // TmpInsId; the booking flags were already set while the slots were built.
            foreach (Schedule consultaAgendamento in schedules)
            {
                consultaAgendamento.Capacity = consultaAgendamento.Capacity > 100 ? 100 : consultaAgendamento.Capacity < 0 ? 0 : consultaAgendamento.Capacity;

                foreach (ScheduleDetail sch in consultaAgendamento.ScheduleDetail)
                {
                    sch.UserClassInfo = input.GetUserClassInfo && (input.PersonId != null && sch.TmpInsId != null) ? GetUserClassInfo(input.PersonId.Value, sch.TmpInsId.Value) : null;
                }
            }

            // Drops schedules left with no slots after the date-range check, then orders the rest
            // like GetSchedules, by earliest start hour and then Description.
            return schedules.Where(p => p.ScheduleDetail != null && p.ScheduleDetail.Count() > 0).Distinct().OrderBy(p => p.ScheduleDetail.Min(r => r.FromHour)).ThenBy(p => p.Description);
        }
    }
}
