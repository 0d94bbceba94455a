/*
 * Builds lists of group-class timetables for display and booking, either for one
 * Sunday-to-Saturday week (GetSchedules) or for a window from thirty minutes before a moment to
 * the end of the next day (GetSchedulesMobile). Both read timetable rows from the
 * spo_selectAulasGrupo procedure and group them into one Schedule per timetable, each holding a
 * ScheduleDetail for each weekly slot placed on a real date. When a person is given, each slot is
 * matched against that person's bookings, reservations and check-in rows to decide whether they
 * may book it now. The mobile path runs per center and fills project images, initials and
 * professor photos from static dictionaries shared by every instance. The weekly path looks these
 * up on each call.
 */
namespace ESPORT.BLLv3.Users
{
    using ESPORT.COM;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Enums;
    using Shared.Utils.Extensions;
    using Shared.Utils.Utilities;
    using System;
    using DayOfWeek = System.DayOfWeek;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Turns timetable rows into Schedule objects with capacity, project, professor and per-slot
    /// booking state. It relies on the base class for data access and for GetUserClassInfo.
    /// </summary>
    public class GroupClassScheduleManager : BaseManager
    {

        /// <summary>
        /// These are process-wide caches shared by all instances and requests, and entries are
        /// never refreshed or removed. Reads and writes go through locked helpers on the
        /// dictionary itself.
        /// </summary>
        private static Dictionary<Guid, ProjectProxy> projects = new Dictionary<Guid, ProjectProxy>();
        /// <summary>
        /// Keyed by the professor's person id and holding the base64 photo. Only professors who
        /// have a photo get an entry.
        /// </summary>
        private static Dictionary<Guid, string> professorPhotos = new Dictionary<Guid, string>();

        /// <summary>
        /// The lock on the dictionary instance keeps a lookup from running while another thread
        /// writes. On a miss it returns false and value is default.
        /// </summary>
        private static bool TryGetCached<TValue>(Dictionary<Guid, TValue> cache, Guid key, out TValue value)
        {
            lock (cache) return cache.TryGetValue(key, out value);
        }

        /// <summary>
        /// The indexer overwrites any existing entry for the key. Because lookup and store are
        /// separate locked steps, two threads that miss at the same time can both query and both
        /// store.
        /// </summary>
        private static void SetCached<TValue>(Dictionary<Guid, TValue> cache, Guid key, TValue value)
        {
            lock (cache) cache[key] = value;
        }
        /// <summary>
        /// Holds both the initials and the image of one project, so a single database read fills
        /// the entry that LoadProjectImage and LoadProjectInitials share.
        /// </summary>
        class ProjectProxy
        {
            public Guid Id { get; set; }
            public string Initials { get; set; }
            public string ImageB64 { get; set; }
        }


        /// <summary>
        /// Returns the timetables for the week containing input.Date, or the current week if no
        /// date is given. Per-person fields are filled only when input.PersonId is set.
        /// </summary>
        public IEnumerable<Schedule> GetSchedules(Guid? id, GroupClassScheduleInputParameters input)
        {
            //Get Input
            DateTime date = DateTime.Today;

            // The date is tried first as the sortable "s" format with quotes removed, then with
            // the current culture, then through DateUtils.FromJsonNullableDate. If all three fail,
            // today is used.
            if (input.Date != null)
            {
                if (!DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out date))
                {
                    if (!DateTime.TryParse(input.Date, out date))
                        date = DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today;
                }
            }

            //Set Auxiliary DateTime's

            date = date.Date.AddDays(-(int)date.DayOfWeek);
            // The line above moved date back to the Sunday of its week and dropped the time, so
            // endDate is the Saturday. For example, a Wednesday gives DayOfWeek 3, goes back three
            // days to Sunday, and endDate is six days later.
            var endDate = date.AddDays(6);

            //Initialize 

            var schedules = new List<Schedule>();


            // Loads active projects of type "T" that end on or after the week start, with their
            // images. The loop below uses them only to look up each schedule's image and initials.
            // A project not in this list gets no initials, and ToBase64 receives null for its
            // image.
            List<spoprojectos> lstPros = db.spoprojectos.AsNoTracking().Include("spocenproj").Include("spoproimages").Where(c => c.pro_tipo == "T" && c.pro_status == true && c.pro_termino >= date).ToList();


            // Rows are requested from the week start. Each row carries timetable fields together
            // with one slot's weekday, hours and facility.
            List<spo_selectAulasGrupo_Result> resGrupoAulas = db.spo_selectAulasGrupo(input.CenterId, date, input.ProjectId, input.HomId, null).ToList();
            if (resGrupoAulas == null) resGrupoAulas = new List<spo_selectAulasGrupo_Result>();

            // A null EntranceSchedules counts as false, so rows of type "E" are kept only when it
            // is explicitly true.
            if (input.EntranceSchedules != true)
            {
                resGrupoAulas.RemoveAll(c => c.proTipo == "E");
            }


            // The center provides the check-in offsets in minutes that each slot below uses.
            var cen = db.spocentros.AsNoTracking().FirstOrDefault(c => c.cen_id == input.CenterId);

            var LstMov = new List<spomovime>();
            var LstRes = new List<spo_selectIndividuoHorariosCheckin_Result>();
            // For the person, this gathers the week's bookings (Marcado) and reservations
            // (Reserva) whose status is null or true, plus check-in rows from the procedure.
            if (input.PersonId != null)
            {
                LstMov = db.spomovime.AsNoTracking().Include("spohorarios_detalhe").Where(c => c.mov_indid == input.PersonId && c.mov_checkin != null && (c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Marcado || c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Reserva) && c.mov_data >= date && c.mov_data <= endDate && (c.mov_status == null || c.mov_status.Value))
                    .ToList();
                // This makes seven procedure calls, Sunday through Saturday, and appends all their
                // rows. Later lookups by slot id take the first match, so they use the earliest
                // day that returned that slot.
                for (DateTime i = date; i <= endDate; i = i.AddDays(1))
                    LstRes.AddRange(db.spo_selectIndividuoHorariosCheckin(input.CenterId, input.PersonId, i, true, true, 1).ToList());
            }
            if (LstMov == null)
            {
                LstMov = new List<spomovime>();
            }
            // Keeps rows that are self-service, or all rows when the caller is the one-to-one app,
            // and whose timetable period overlaps the week. Rows are then grouped on the full set
            // of timetable, project and professor fields, so rows differing in any of these fields
            // form separate schedules.
            schedules.AddRange(resGrupoAulas.Where(c => (c.hom_selfservice.GetValueOrDefault(false) || input.AppType == (int)AppTypes.ONE_TO_ONE_APP) && (c.hom_inicio <= endDate && c.hom_termino >= date))
                .GroupBy(c => new { c.hom_id, c.hom_descricao, c.hom_inicio, c.hom_termino, c.hom_overbooking, c.hom_controlovagas, c.hom_vagas, c.hom_nxpsemana, c.hom_maxinsc, c.hom_insc_ea, c.hom_insc_es, c.ocupacao_atual, c.pro_id, c.pro_nome, c.pro_logo, c.pro_cor, c.ind_nome, c.ind_nomecartao, c.hom_indid })
                    .Select(c => new Schedule
                    {
                        Id = c.Key.hom_id,
                        Description = c.Key.hom_descricao,
                        Type = ScheduleTypes.HORARIO,
                        Overbooking = c.Key.hom_overbooking.GetValueOrDefault(0),
                        VacancyControl = c.Key.hom_controlovagas.GetValueOrDefault(false),
                        Vacancy = c.Key.hom_vagas.GetValueOrDefault(0),
                        Capacity = c.Key.hom_maxinsc.GetValueOrDefault(0) + c.Key.hom_overbooking.GetValueOrDefault(0) > 0 ? (int)Math.Round((double)(c.Key.hom_insc_ea.GetValueOrDefault(0) * 100) / (c.Key.hom_maxinsc.GetValueOrDefault(0) + c.Key.hom_overbooking.GetValueOrDefault(0))) : 100,
                        TimesPerWeek = c.Key.hom_nxpsemana.GetValueOrDefault(0),
                        MaximumEnrollments = c.Key.hom_maxinsc.GetValueOrDefault(0),
                        CurrentlyEnrolled = c.Key.hom_insc_ea.GetValueOrDefault(0),
                        CurrentOccupation = c.Key.ocupacao_atual.GetValueOrDefault(0),

                        Project = new Project
                        {
                            Id = c.Key.pro_id.Value,
                            Name = c.Key.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = c.Key.pro_logo,
#pragma warning disable CS0618
                            Image = FileUtilities.ToBase64(lstPros.FirstOrDefault(l => c.Key.pro_id == l.pro_id)?.spoproimages?.proi_image),
#pragma warning restore CS0618
                            Color = c.Key.pro_cor,
                            Initials = lstPros.FirstOrDefault(l => c.Key.pro_id == l.pro_id)?.pro_sigla
                        },

                        ScheduleDetail = (c.Where(d => d.hom_id == c.Key.hom_id).Select(d =>
                        {
                            // This is the person's check-in row for this slot. It is null when no
                            // person was given or when the procedure returned nothing for the
                            // slot.
                            var spo_selectIndividuoHorariosCheckin_Result = LstRes.FirstOrDefault(l => l.TMP_HODID == d.hod_id);

                            // hod_diasemana counts from 1 for Sunday, so the slot falls on the
                            // week start plus hod_diasemana − 1; for example, 4 gives Wednesday.
                            // Hours and minutes are read from hod_horaini in the two-digit "hh:mm"
                            // form.
                            var aula = new DateTime(date.AddDays((short)(d.hod_diasemana - 1)).Year, date.AddDays((short)(d.hod_diasemana - 1)).Month, date.AddDays((short)(d.hod_diasemana - 1)).Day, Convert.ToInt32(d.hod_horaini.Substring(0, 2)), Convert.ToInt32(d.hod_horaini.Substring(3, 2)), 0);
                            DateTime minchk, maxchk;
                            // The booking window opens cen_chkssminantes minutes before the class
                            // and closes cen_chkssateminantes minutes before it; a null offset
                            // counts as zero. For example, a class at 18:00 with 120 and 15 gives
                            // 16:00 to 17:45. CanSchedule requires the current time to fall inside
                            // this window and the class not to have started.
                            minchk = aula.AddMinutes(-cen.cen_chkssminantes ?? 0);
                            maxchk = aula.AddMinutes(-cen.cen_chkssateminantes ?? 0);


                            // A slot whose computed date falls outside the timetable's start and
                            // end is returned as null. The Where below then drops it.
                            if (aula < c.Key.hom_inicio || aula > c.Key.hom_termino)
                                return null;

                            // MovId is the id of the first reservation row for this slot. A
                            // person's booking overlaps a slot when it falls on the same date,
                            // starts before the slot ends and ends after the slot starts; for
                            // example, 18:00–19:00 overlaps 18:30–19:30. A booking of this same
                            // slot also counts as an overlap. StartCheckinDate is set only when
                            // the window opens in the future, a check-in row exists and nothing
                            // overlaps. CanSchedule also needs TMP_TAXTIPO other than
                            // "NAO_PODE_MARCAR" and TMP_LOTACTUAL below TMP_LOTCHECKIN, unless no
                            // person was given.
                            return new ScheduleDetail
                            {
                                Id = d.hod_id,
                                FromDate = aula.Date,
                                ToDate = aula.Date,
                                FromHour = d.hod_horaini,
                                ToHour = d.hod_horafim,
                                WeekDay = (DayOfWeek)(d.hod_diasemana - 1),
                                FacilityName = d.rec_nome,
                                MaximumCheckin = d.hod_lotcheckin.GetValueOrDefault(0),
                                TmpInsId = spo_selectIndividuoHorariosCheckin_Result?.TMP_INSID,
                                FreeUseValue = spo_selectIndividuoHorariosCheckin_Result != null && spo_selectIndividuoHorariosCheckin_Result.TMP_UL ? spo_selectIndividuoHorariosCheckin_Result.TMP_VALORUL : 0,
                                Scheduled = LstMov.Any(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Marcado)),
                                Reserved = LstMov.Any(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva)),
                                MovId = !LstMov.Any(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva)) ? null : (Guid?)LstMov.FirstOrDefault(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva)).mov_id,
                                StartCheckinDate = !(minchk > DateTime.Now) || spo_selectIndividuoHorariosCheckin_Result == null || LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture)) ? null : (DateTime?)minchk,
                                CanSchedule = (input.PersonId == null || (spo_selectIndividuoHorariosCheckin_Result != null && spo_selectIndividuoHorariosCheckin_Result.TMP_TAXTIPO != "NAO_PODE_MARCAR" && spo_selectIndividuoHorariosCheckin_Result.TMP_LOTACTUAL < spo_selectIndividuoHorariosCheckin_Result.TMP_LOTCHECKIN && !LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture)))) && minchk <= DateTime.Now && maxchk >= DateTime.Now && aula >= DateTime.Now,
                            };
                        }).Where(d => d != null)).ToList(),
                        ProfessorName = c.Key.ind_nome,
                        ProfessorCardName = c.Key.ind_nomecartao,
                        //Montar Foto
                        ProfessorPhoto = FileUtilities.ToBase64(db.spoindividuos.Find(c.Key.hom_indid)?.spoindfotos?.ifo_foto),
                    }).ToList());

            // Capacity was computed as enrolled × 100 / (maximum + overbooking), or 100 when that
            // sum is zero or less. For example, 18 enrolled with 20 + 4 gives 75. Thirty enrolled
            // would give 125, which the clamp below caps at 100.
            foreach (var item in schedules)
            {
                item.Capacity = item.Capacity > 100 ? 100 : item.Capacity < 0 ? 0 : item.Capacity;

                foreach (var item2 in item.ScheduleDetail)
                {

                    // This is filled only when the caller asks for it, a person is given and the
                    // slot has a TmpInsId. Otherwise it is null.
                    item2.UserClassInfo = (input.GetUserClassInfo && input.PersonId != null && item2.TmpInsId != null ? this.GetUserClassInfo(input.PersonId.Value, item2.TmpInsId.Value) : null);
                }
            }

            // Schedules with no remaining slots are dropped. The rest are ordered by their
            // earliest FromHour, compared as a string, which orders correctly in the two-digit
            // "hh:mm" form, and then by description.
            return schedules.Where(p => p.ScheduleDetail != null && p.ScheduleDetail.Count() > 0).Distinct().OrderBy(p => p.ScheduleDetail.Min(r => r.FromHour)).ThenBy(p => p.Description);
        }

        /// <summary>
        /// Returns slots from thirty minutes before input.Date (or now) through the end of the next
        /// day, across one or several centers, with each schedule tagged with its center.
        /// </summary>
        public IEnumerable<Schedule> GetSchedulesMobile(Guid? id, GroupClassScheduleInputParameters input)
        {
            //Get Input
            DateTime now = DateTime.Now;

            // The parsing order is the same as in GetSchedules, but the final fallback is the
            // current moment rather than today.
            if (input.Date != null)
            {
                if (!DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out now))
                {
                    if (!DateTime.TryParse(input.Date, out now))
                        now = DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Now;
                }
            }

            // The window starts thirty minutes back and ends at 23:59 of the day after the start's
            // date. For example, 00:10 on a Monday moves to 23:40 on Sunday, so endDate becomes
            // 23:59 on Monday.
            now = now.AddMinutes(-30);//start
            DateTime endDate = now.Date.AddDays(2).AddMinutes(-1);//end

            //Initialize 

            var schedules = new List<Schedule>();


            // Obter centros a executar aulas...

            // Verificar se existem centros de execução dentro do input.CenIdsLst
            // em caso positivo... obter os centros de execução dentro do input.CenIdsLst

            List<spocentros> centers = null;
            // Every center in CenIdsLst is used when the list has entries. Otherwise only
            // input.CenterId is used.
            if (input.CenIdsLst?.Any() == true)
                centers = GetSpocentros().Where(e => input.CenIdsLst.Contains(e.cen_id)).ToList();
            else
                centers = GetSpocentros().Where(e => e.cen_id == input.CenterId).ToList();

            //Para cada centro de execução... gerar lista de aulas

            foreach (var cen in centers)
            {
                // The procedure is called once per center, starting from the shifted moment rather
                // than a week start.
                List<spo_selectAulasGrupo_Result> resGrupoAulas = db.spo_selectAulasGrupo(cen.cen_id, now, input.ProjectId, input.HomId, null).ToList();
                if (resGrupoAulas == null) resGrupoAulas = new List<spo_selectAulasGrupo_Result>();
                // As in the weekly path, only an explicit true keeps the type "E" rows.
                if (input.EntranceSchedules != true)
                {
                    resGrupoAulas.RemoveAll(c => c.proTipo == "E");
                }

                //Marcadas e Reservadas
                var LstMov = new List<spomovime>();
                var LstRes = new List<spo_selectIndividuoHorariosCheckin_Result>();
                // Bookings are read from the start of now's day up to endDate, so slots earlier
                // that day still count for the overlap test.
                if (input.PersonId != null)
                {
                    var startDay = now.Date;
                    LstMov = db.spomovime.AsNoTracking().Include("spohorarios_detalhe").Where(c => c.mov_indid == input.PersonId && c.mov_checkin != null && (c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Marcado || c.mov_checkin == (short)ESPORT.Enums.CheckInStatus.Reserva) && c.mov_data >= startDay && c.mov_data <= endDate && (c.mov_status == null || c.mov_status.Value))
                        .ToList();
                    // The loop steps a day at a time from the shifted moment while it stays at or
                    // before endDate, which usually means two calls. For example, 09:30 Monday
                    // runs for Monday and Tuesday.
                    for (DateTime i = now; i <= endDate; i = i.AddDays(1))
                        LstRes.AddRange(db.spo_selectIndividuoHorariosCheckin(cen.cen_id, input.PersonId, i, true, true, 1).ToList());
                }
                if (LstMov == null)
                {
                    LstMov = new List<spomovime>();
                }
                // Only self-service rows are kept here; there is no one-to-one app exception.
                // Schedules left with no slot after the date checks are dropped for each center.
                schedules.AddRange(resGrupoAulas.Where(c => c.hom_selfservice.GetValueOrDefault(false) && (c.hom_inicio <= endDate && c.hom_termino >= now))
                    .GroupBy(c => new { c.hom_id, c.hom_descricao, c.hom_inicio, c.hom_termino, c.hom_overbooking, c.hom_controlovagas, c.hom_vagas, c.hom_nxpsemana, c.hom_maxinsc, c.hom_insc_ea, c.hom_insc_es, c.ocupacao_atual, c.pro_id, c.pro_nome, c.pro_logo, c.pro_cor, c.ind_nome, c.ind_nomecartao, c.hom_indid })
                        .Select(c => new Schedule
                        {
                            Id = c.Key.hom_id,
                            CenterId = cen.cen_id,
                            CenterDesc = cen.cen_descricao,
                            Description = c.Key.hom_descricao,
                            Type = ScheduleTypes.HORARIO,
                            Overbooking = c.Key.hom_overbooking.GetValueOrDefault(0),
                            VacancyControl = c.Key.hom_controlovagas.GetValueOrDefault(false),
                            Vacancy = c.Key.hom_vagas.GetValueOrDefault(0),
                            Capacity = c.Key.hom_maxinsc.GetValueOrDefault(0) + c.Key.hom_overbooking.GetValueOrDefault(0) > 0 ? (int)Math.Round((double)(c.Key.hom_insc_ea.GetValueOrDefault(0) * 100) / (c.Key.hom_maxinsc.GetValueOrDefault(0) + c.Key.hom_overbooking.GetValueOrDefault(0))) : 100,
                            TimesPerWeek = c.Key.hom_nxpsemana.GetValueOrDefault(0),
                            MaximumEnrollments = c.Key.hom_maxinsc.GetValueOrDefault(0),
                            CurrentlyEnrolled = c.Key.hom_insc_ea.GetValueOrDefault(0),
                            CurrentOccupation = c.Key.ocupacao_atual.GetValueOrDefault(0),

                            Project = new Project
                            {
                                Id = c.Key.pro_id.Value,
                                Name = c.Key.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                ImageId = c.Key.pro_logo,
                                Color = c.Key.pro_cor,
                            },

                            ScheduleDetail = (c.Where(d => d.hom_id == c.Key.hom_id).Select(d =>
                            {
                                // This is the person's check-in row for this slot, from any day's
                                // call. Its TMP_INSID is used for UserClassInfo below.
                                var spo_selectIndividuoHorariosCheckin_Result = LstRes.FirstOrDefault(l => l.TMP_HODID == d.hod_id);

                                // Placed on the next occurrence of the slot's weekday on or after
                                // now's date, so a Sunday slot viewed on Saturday falls on the next
                                // day. A null weekday is treated as Sunday.
                                var dia = now.Date.AddDays(((d.hod_diasemana - 1 ?? 0) - (int)now.DayOfWeek + 7) % 7);
                                // Hours and minutes come from hod_horaini in the same two-digit
                                // form as the weekly path.
                                var aula = new DateTime(dia.Year, dia.Month, dia.Day, Convert.ToInt32(d.hod_horaini.Substring(0, 2)), Convert.ToInt32(d.hod_horaini.Substring(3, 2)), 0);
                                DateTime minchk, maxchk;
                                // This is the same booking window as in GetSchedules, using this
                                // center's offsets, so each center can have its own window.
                                minchk = aula.AddMinutes(-cen.cen_chkssminantes ?? 0);
                                maxchk = aula.AddMinutes(-cen.cen_chkssateminantes ?? 0);

                                // Unlike the weekly path, this keys on the check-in row's
                                // TMP_INSID and is computed before the date checks below.
                                var userClassInfo = (input.GetUserClassInfo && input.PersonId != null && spo_selectIndividuoHorariosCheckin_Result != null) ? this.GetUserClassInfo(input.PersonId.Value, spo_selectIndividuoHorariosCheckin_Result.TMP_INSID) : null;

                                // Slots outside the timetable's dates or after the two-day end are
                                // dropped. Slots before the start are dropped too.
                                if (aula < c.Key.hom_inicio || aula > c.Key.hom_termino)
                                    return null;
                                else if (aula > endDate)
                                    return null;
                                else if (aula < now)
                                    return null;

                                // The fields match the weekly path except that TmpInsId and
                                // FreeUseValue are not set. The project's image and initials are
                                // also filled later rather than here.
                                return new ScheduleDetail
                                {
                                    Id = d.hod_id,
                                    FromDate = aula.Date,
                                    ToDate = aula.Date,
                                    FromHour = d.hod_horaini,
                                    ToHour = d.hod_horafim,
                                    WeekDay = (DayOfWeek)(d.hod_diasemana - 1 ?? 0),
                                    FacilityName = d.rec_nome,
                                    MaximumCheckin = d.hod_lotcheckin.GetValueOrDefault(0),
                                    UserClassInfo = userClassInfo,
                                    Scheduled = LstMov.Any(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Marcado)),
                                    Reserved = LstMov.Any(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva)),
                                    MovId = !LstMov.Any(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva)) ? null : (Guid?)LstMov.FirstOrDefault(m => m.mov_hodid == d.hod_id && (m.mov_checkin == (int)ESPORT.Enums.CheckInStatus.Reserva)).mov_id,
                                    StartCheckinDate = !(minchk > DateTime.Now) || spo_selectIndividuoHorariosCheckin_Result == null || LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture)) ? null : (DateTime?)minchk,
                                    CanSchedule = (input.PersonId == null || (spo_selectIndividuoHorariosCheckin_Result != null && spo_selectIndividuoHorariosCheckin_Result.TMP_TAXTIPO != "NAO_PODE_MARCAR" && spo_selectIndividuoHorariosCheckin_Result.TMP_LOTACTUAL < spo_selectIndividuoHorariosCheckin_Result.TMP_LOTCHECKIN && !LstMov.Any(m => m.mov_data == aula.Date && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(d.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, "hh\\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(d.hod_horaini, "hh\\:mm", CultureInfo.InvariantCulture)))) && minchk <= DateTime.Now && maxchk >= DateTime.Now && aula >= DateTime.Now,
                                };
                            }).Where(e => e != null)).ToList(),
                            ProfId = c.Key.hom_indid,
                            ProfessorName = c.Key.ind_nome,
                            ProfessorCardName = c.Key.ind_nomecartao,
                        }).Where(e => e.ScheduleDetail?.Any() == true).ToList());
            }

            // Carregar informação relativa aos projectos

            foreach (var schedule in schedules)
            {
                // This is the same 0–100 clamp as in the weekly path.
                schedule.Capacity = schedule.Capacity > 100 ? 100 : schedule.Capacity < 0 ? 0 : schedule.Capacity;
                // Image and initials come from the shared project cache, and the photo from the
                // professor cache keyed by ProfId. A project or professor not found gives null.
                schedule.Project.Image = this.LoadProjectImage(schedule.Project.Id);
                schedule.Project.Initials = this.LoadProjectInitials(schedule.Project.Id);
                schedule.ProfessorPhoto = this.LoadProfessorPhoto(schedule.ProfId);
            }

            // Ordenar aulas...

            return schedules.Where(p => p.ScheduleDetail != null && p.ScheduleDetail.Count() > 0).Distinct().OrderBy(p => p.ScheduleDetail.Min(r => r.FromHour)).ThenBy(p => p.Description);
        }

        ///<summary>
        /// Carrega imagem em base64 do projecto fornecido
        ///</summary>
        private string LoadProjectImage(Guid id) {

            // Tentar carregar dados do dicionário
            if (!TryGetCached(GroupClassScheduleManager.projects, id, out ProjectProxy proj))
            {
                //Informação ainda não existe. Tentar carregar da BD.
                var project = this.db.spoprojectos.AsNoTracking().FirstOrDefault(e => e.pro_id == id);
                // A missing project returns null and is not cached, so each later call queries it
                // again.
                if (project != null){
                    // The image is null when the project has no image row. The initials are stored
                    // at the same time, so a later LoadProjectInitials call for this id needs no
                    // query.
                    proj = new ProjectProxy() {
                        Id = id,
                        Initials = project.pro_sigla,
                        ImageB64 = project.spoproimages?.proi_image != null ? FileUtilities.ToBase64(project.spoproimages.proi_image) : null
                    };
                    // Once stored, this entry answers both loaders for the id for the life of the
                    // process.
                    SetCached(GroupClassScheduleManager.projects, id, proj);
                } 
                else return null;
            }

            // Retornar valor
            return proj.ImageB64;

        }

        ///<summary>
        /// LoadProjectInitials
        ///</summary>
        private string LoadProjectInitials(Guid id) {

            // Tentar carregar dados do dicionário
            if (!TryGetCached(GroupClassScheduleManager.projects, id, out ProjectProxy proj))
            {
                //Informação ainda não existe. Tentar carregar da BD.
                var project = this.db.spoprojectos.AsNoTracking().FirstOrDefault(e => e.pro_id == id);
                // This follows the same miss path as LoadProjectImage. Whichever loader runs first
                // fills the entry for both.
                if (project != null) {
                    proj = new ProjectProxy()
                    {
                        Id = id,
                        Initials = project.pro_sigla,
                        ImageB64 = project.spoproimages?.proi_image != null ? FileUtilities.ToBase64(project.spoproimages.proi_image) : null
                    };
                    // This writes the same key and values that LoadProjectImage would write.
                    SetCached(GroupClassScheduleManager.projects, id, proj);
                } 
                else return null;
            }

            // Retornar valor
            return proj.Initials;

        }

        ///<summary>
        /// LoadProfessorPhoto
        ///</summary>
        private string LoadProfessorPhoto(Guid? profId) {

            // A schedule without a professor id gets no photo and causes no query.
            if (!profId.HasValue) return null;

            // Tentar carregar dados do dicionário
            if (!TryGetCached(GroupClassScheduleManager.professorPhotos, profId.Value, out string photo))
            {
                //Informação ainda não existe. Tentar carregar da BD.
                var image = this.db.spoindividuos.AsNoTracking().FirstOrDefault(e => e.ind_id == profId)?.spoindfotos?.ifo_foto;
                // Only professors who have a photo are cached. One without a photo is queried
                // again on every call.
                if (image!=null) {
                    photo = FileUtilities.ToBase64(image);
                    // The photo is stored as base64, so later hits skip both the query and the
                    // conversion.
                    SetCached(GroupClassScheduleManager.professorPhotos, profId.Value, photo);
                    return photo;
                } 
                else return null;
            }

            // Retornar valor
            return photo;

        }
    }
}
