/*
 * Reads, creates and cancels a member's bookings on timetable slots at a center, and returns them
 * as Checkin contracts that carry a booking status for the member and one for a companion. The
 * read and create paths parse a date from the input, load the active "T" projects linked to the
 * center, and query spo_selectIndividuoHorariosCheckin for the member's slots. Create and cancel
 * hand the database write to BLL.CheckIn. When that write succeeds they notify the member by
 * e-mail and/or SMS through SendCheckInEmail, and create also renders a printable ticket through
 * GetCheckinTicket. Project images read by LoadProjectImage are cached in a static dictionary that
 * all instances share. Failures reach the caller as WebFaultException with a localized message and
 * HTTP 417.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.BLLv3.Messenger;
using ESPORT.Resources;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.BLL;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// All queries and writes go through the db context, which is not declared in this class. The
    /// only state shared between instances is the static projects cache.
    /// </summary>
    public class CheckinManager : BaseManager
    {
        /// <summary>
        /// Process-wide image cache keyed by project id, used by LoadProjectImage and accessed only
        /// under lock (projects). Entries are only ever added or overwritten here, so a changed
        /// project image keeps its cached value for the life of the process.
        /// </summary>
        private static Dictionary<Guid, ProjectProxy> projects = new Dictionary<Guid, ProjectProxy>();

        /// <summary>
        /// Lists the people who have a movement on a slot: it passes id, the parsed date and
        /// input.Time to spo_CHK_selectIndividuosHorario and maps each row to a Checkin with the
        /// person's card name and photo.
        /// </summary>
        public IEnumerable<Checkin> GetCheckins(Guid? id, CheckinInputParameters input)
        {
            // Defaults to today when input.Date is null or cannot be parsed by either attempt
            // below.
            DateTime date = DateTime.Today;

            #region TrafficCheckin

            if (input.Date != null)
            {
                // First tries the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) after stripping
                // double quotes, so a JSON-quoted value still parses. The fallback TryParse uses
                // the current culture on the raw string, so a quoted value in any other format
                // drops through to today.
                if (DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime tempDate))
                {
                    date = tempDate;
                }
                else if (DateTime.TryParse(input.Date, out tempDate))
                {
                    date = tempDate;
                }
                else
                {
                    date = DateTime.Today;
                }
            }

            List<spo_CHK_selectIndividuosHorario_Result> lstResult = null;
            // Any failure of the stored procedure becomes a generic localized message with HTTP
            // 417, and the original exception details are not passed on.
            try
            {
                lstResult = db.spo_CHK_selectIndividuosHorario(id, date, input.Time, false).ToList() ?? new List<spo_CHK_selectIndividuosHorario_Result>();
            }
            catch (Exception Ex)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, input.Language), HttpStatusCode.ExpectationFailed);
            }

            List<Checkin> checkins = new List<Checkin>();
            // Rows whose MOV_STATUS is null are kept along with true ones; only rows that are
            // explicitly false are dropped.
            foreach (var item in lstResult.Where(el => el.MOV_STATUS == null || el.MOV_STATUS == true))
            {
                // Looks up one individual per row. When none is found, the entry is still returned
                // but its User is null.
                var spoind = db.spoindividuos.Find(item.ALU_INDID);
                checkins.Add(new Checkin
                {
                    Id = item.MOV_ID,
                    User = spoind == null ? null : new User
                    {
                        Id = spoind.ind_id,
                        Name = spoind.ind_nomecartao,
                        Image = new Contracts.UserPhoto
                        {
                            Image = FileUtilities.ToBase64(spoind.spoindfotos?.ifo_foto)
                        }
                    },
                });
            }
            #endregion

            return checkins;
        }

        /// <summary>
        /// Builds the member's bookable slots at input.CenterId for every day from the start date
        /// to the end date inclusive. conf3070 equal to "true" turns on companion statuses;
        /// otherwise CompanionCheckinStatus is always NodBook. When conf4300 parses as an integer,
        /// that number of minutes past each slot's start hour is the point after which an Available
        /// status is downgraded.
        /// </summary>
        public IEnumerable<Checkin> UserCheckin_Read(Guid? id, CheckinInputParameters input, string conf3070, string conf4300)
        {
            // Parsed the same way as GetCheckins: the "s" pattern without quotes first, then
            // culture TryParse, then today.
            DateTime startDate = DateTime.Today;

            if (input.Date != null)
            {
                if (DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime tempDate))
                {
                    startDate = tempDate;
                }
                else if (DateTime.TryParse(input.Date, out tempDate))
                {
                    startDate = tempDate;
                }
                else
                {
                    startDate = DateTime.Today;
                }
            }

            // The end date also defaults to today. For example, a start date two days ahead with
            // no EndDate makes the day loop below run zero times, and the result is empty.
            DateTime endDate = DateTime.Today;

            if (input.EndDate != null)
            {
                if (DateTime.TryParseExact(input.EndDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime tempDate))
                {
                    endDate = tempDate;
                }
                else if (DateTime.TryParse(input.EndDate, out tempDate))
                {
                    endDate = tempDate;
                }
                else
                {
                    endDate = DateTime.Today;
                }
            }

            // Projects must be of type "T", active, overlap the requested range, and have an
            // active center link for input.CenterId that also overlaps it. The list drives the
            // entrance filter, the group check and the project images below.
            var projectList = db.spoprojectos.AsNoTracking()
                .Include(nameof(spoprojectos.spocenproj))
                .Include(nameof(spoprojectos.spoproimages))
                .Where(c => c.pro_tipo == "T" && c.pro_status == true && c.pro_inicio <= endDate && c.pro_termino >= startDate
                        && c.spocenproj.Any(p => p.cpr_cenid == input.CenterId && p.cpr_status == true && p.cpr_inicio <= endDate && p.cpr_termino >= startDate))
                .ToList();

            var lstCheckins = new List<Checkin>();

            // Always passed as true to the procedure for each day.
            bool branchFilter = true;

            // The center must exist, because its cen_chkssminantes is read for each slot that gets
            // a StartCheckinDate.
            var cen = db.spocentros.Find(input.CenterId);

            var LstMov = new List<spomovime>();
            // One millisecond before the day after endDate. With endDate at midnight this is
            // 23:59:59.999 of that day, so movements from any time on the end day fall into the
            // range.
            var tempDt = endDate.AddDays(1).AddMilliseconds(-1);
            // Loads the member's movements in the range that are Marcado or Reserva and whose
            // status is null or true. The status ladder below checks these for existing bookings
            // and time clashes.
            LstMov = db.spomovime.AsNoTracking().Where(c => c.mov_indid == id && c.mov_checkin != null && (c.mov_checkin == (short)CheckInStatus.Marcado || c.mov_checkin == (short)CheckInStatus.Reserva)
                                                            && c.mov_data >= startDate && c.mov_data < tempDt
                                                            && (c.mov_status == null || c.mov_status.Value)
                                                            ).ToList();

            // Two movement rules are used below. One is a clash: the same detail (mov_hodid equals
            // TMP_HODID) or an overlap of "hh:mm" hours, where start is before the slot's end and
            // end is after the slot's start. Example: an existing 10:00–11:00 clashes with a
            // 10:30–11:30 slot, but not with 11:00–12:00, because 11:00 > 11:00 is false. The
            // other is that any hour not in hh:mm form makes TimeSpan.ParseExact throw
            // FormatException.
            for (var dt = startDate; dt <= endDate; dt = dt.AddDays(1))
            {
                // Calls the procedure once per day and keeps only the first row for each
                // TMP_HOMID, so at most one detail row per master schedule survives for a given
                // day.
                var lst = db.spo_selectIndividuoHorariosCheckin(input.CenterId, id, dt, branchFilter, true, (short)CheckInStatus.Marcado)
                    .GroupBy(r => r.TMP_HOMID)
                    .Select(e => e.FirstOrDefault()).ToList();

                // Rows need a TMP_HOMID. When EntranceSchedules is not true, their project must
                // also be in projectList with a type other than "E", so rows for unlisted projects
                // are dropped. A project whose ancestor chain reaches a "G" project gets
                // ScheduleTypes.CheckIn, and any other gets Group. Line breaks in the project name
                // are turned into "<br />".
                if (lst.Any())
                {
                    // Member status ladder. NodBook applies if the last debit is before enrollment
                    // start or the fee type is NAO_PODE_MARCAR. Booked requires TMP_MARCADA plus a
                    // non-companion Marcado movement on this detail. Waiting does the same with
                    // TMP_RESERVADA and Reserva. Available needs neither flag, no clashing
                    // non-companion movement and occupancy below capacity. Anything else is
                    // NodBook. The companion ladder mirrors this with the _ACOMPANHANTE flags and
                    // companion movements. StartCheckinDate is the day plus the start hour minus
                    // cen_chkssminantes, for example 18:00 minus 30 gives 17:30. It is set only
                    // when the fee type is NAO_PODE_MARCAR; otherwise it is null.
                    lstCheckins.AddRange(lst
                        .Where(c => c.TMP_HOMID != null && (input.EntranceSchedules.GetValueOrDefault(false) || projectList.Any(p => p.pro_id == c.TMP_PROID && p.pro_tipoprojecto != "E")))
                        .Select(c => new Checkin
                        {
                            Id = c.TMP_HOMID,
                            Description = c.TMP_HOMDESCRICAO,
                            Type = IsGroupClass((Guid)c.TMP_PROID, projectList) ? ScheduleTypes.CheckIn : ScheduleTypes.Group,
                            Project = new Project
                            {
                                Id = (Guid)c.TMP_PROID,
                                Name = c.TMP_PRONOME.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                ImageId = c.TMP_PROLOGO,
                                Image = FileUtilities.ToBase64(projectList.FirstOrDefault(i => i.pro_id == c.TMP_PROID)?.spoproimages?.proi_image)
                            },
                            CheckinDetail = new CheckinDetail
                            {
                                ScheduleId = c.TMP_HODID,
                                CheckinId = c.TMP_MOVID,
                                FromDate = dt,
                                ToDate = dt,
                                FromHour = c.TMP_DAHORA,
                                ToHour = c.TMP_AHORA,
                                TotalCapacity = c.TMP_LOTCHECKIN,
                                Occupied = c.TMP_LOTACTUAL,
                                Available = (c.TMP_LOTCHECKIN - c.TMP_LOTACTUAL),
                                StartCheckinDate = (c.TMP_INSDATAULTDEB != null && c.TMP_INSINICIO != null && c.TMP_INSDATAULTDEB >= c.TMP_INSINICIO && c.TMP_TAXTIPO == "NAO_PODE_MARCAR"
                                                  && c.TMP_MARCADA != true && c.TMP_RESERVADA != true
                                                  && !LstMov.Any(m => (m.mov_hodid == c.TMP_HODID
                                                                    || (TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, @"hh\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(c.TMP_AHORA, @"hh\:mm", CultureInfo.InvariantCulture)
                                                                    && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, @"hh\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(c.TMP_DAHORA, @"hh\:mm", CultureInfo.InvariantCulture)))
                                                                    && m.mov_acompanhante != true)
                                                    && c.TMP_LOTACTUAL < c.TMP_LOTCHECKIN)
                                                    ? dt.Date.AddMinutes(TimeSpan.ParseExact(c.TMP_DAHORA, @"hh\:mm", CultureInfo.InvariantCulture).TotalMinutes - cen.cen_chkssminantes.GetValueOrDefault(0))
                                                    : (DateTime?)null,
                                UserCheckinStatus = (c.TMP_INSDATAULTDEB != null && c.TMP_INSINICIO != null && c.TMP_INSDATAULTDEB < c.TMP_INSINICIO) || (c.TMP_TAXTIPO == "NAO_PODE_MARCAR")
                                                  ? CheckinStatus.NodBook
                                                  : c.TMP_MARCADA == true && LstMov.Any(m => m.mov_hodid == c.TMP_HODID && m.mov_checkin == (int)CheckInStatus.Marcado && m.mov_acompanhante != true)
                                                    ? CheckinStatus.Booked
                                                    : c.TMP_RESERVADA == true && LstMov.Any(m => m.mov_hodid == c.TMP_HODID && m.mov_checkin == (int)CheckInStatus.Reserva && m.mov_acompanhante != true)
                                                        ? CheckinStatus.Waiting
                                                        : (c.TMP_MARCADA != true && c.TMP_RESERVADA != true
                                                            && !LstMov.Any(m => (m.mov_hodid == c.TMP_HODID
                                                                || (TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, @"hh\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(c.TMP_AHORA, @"hh\:mm", CultureInfo.InvariantCulture)
                                                                && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, @"hh\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(c.TMP_DAHORA, @"hh\:mm", CultureInfo.InvariantCulture)))
                                                                && m.mov_acompanhante != true)
                                                            && c.TMP_LOTACTUAL < c.TMP_LOTCHECKIN
                                                            ? CheckinStatus.Available
                                                            : CheckinStatus.NodBook),
                                CompanionCheckinStatus = (conf3070 != null && conf3070 == "true") ? ((c.TMP_INSDATAULTDEB != null && c.TMP_INSINICIO != null && c.TMP_INSDATAULTDEB < c.TMP_INSINICIO) || (c.TMP_TAXTIPO == "NAO_PODE_MARCAR"))
                                                  ? CheckinStatus.NodBook
                                                  : c.TMP_MARCADA_ACOMPANHANTE == true && LstMov.Any(m => m.mov_hodid == c.TMP_HODID && m.mov_checkin == (int)CheckInStatus.Marcado && m.mov_acompanhante == true)
                                                    ? CheckinStatus.Booked
                                                    : c.TMP_RESERVADA_ACOMPANHANTE == true && LstMov.Any(m => m.mov_hodid == c.TMP_HODID && m.mov_checkin == (int)CheckInStatus.Reserva && m.mov_acompanhante == true)
                                                        ? CheckinStatus.Waiting
                                                        : (c.TMP_MARCADA_ACOMPANHANTE != true && c.TMP_RESERVADA_ACOMPANHANTE != true
                                                            && !LstMov.Any(m => (m.mov_hodid == c.TMP_HODID
                                                                || (TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horaini, @"hh\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(c.TMP_AHORA, @"hh\:mm", CultureInfo.InvariantCulture)
                                                                && TimeSpan.ParseExact(m.spohorarios_detalhe.hod_horafim, @"hh\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(c.TMP_DAHORA, @"hh\:mm", CultureInfo.InvariantCulture)))
                                                                && m.mov_acompanhante == true)
                                                            && c.TMP_LOTACTUAL < c.TMP_LOTCHECKIN
                                                            ? CheckinStatus.Available
                                                            : CheckinStatus.NodBook)
                                                  : CheckinStatus.NodBook,

                            }
                        }));
                }
            }

            #region ValidUntil
            // Runs only when conf4300 is a non-empty integer. The loop below edits the same
            // Checkin objects that lstCheckins holds, because ToList copies only the references.
            if (!string.IsNullOrEmpty(conf4300) && int.TryParse(conf4300, out int horasLimiteCheckin))
            {
                lstCheckins.Where(ls => ls.CheckinDetail != null && ls.CheckinDetail.FromDate != null
                                     && (ls.CheckinDetail.UserCheckinStatus == CheckinStatus.Available || ls.CheckinDetail.CompanionCheckinStatus == CheckinStatus.Available)).ToList()
                    .ForEach(ls =>
                    {
                        // The cutoff is the slot day plus the start hour plus conf4300 as minutes.
                        // For example, FromHour "09:00" (540) with conf4300 "15" gives 09:15 that
                        // day; a negative value moves the cutoff before the start.
                        var schedule = ls.CheckinDetail.FromDate.Value.Date.AddMinutes(TimeSpan.ParseExact(ls.CheckinDetail.FromHour, @"hh\:mm", CultureInfo.InvariantCulture).TotalMinutes + horasLimiteCheckin);

                        // Only an Available status past the cutoff changes, and it becomes
                        // NodBook. Booked and Waiting are left as they are.
                        ls.CheckinDetail.UserCheckinStatus = ls.CheckinDetail.UserCheckinStatus == CheckinStatus.Available && schedule < DateTime.Now ? CheckinStatus.NodBook : ls.CheckinDetail.UserCheckinStatus;
                        ls.CheckinDetail.CompanionCheckinStatus = ls.CheckinDetail.CompanionCheckinStatus == CheckinStatus.Available && schedule < DateTime.Now ? CheckinStatus.NodBook : ls.CheckinDetail.CompanionCheckinStatus;
                    });
            }
            #endregion; 

            // FromHour is a zero-padded "hh:mm" string, so ordering it as text is chronological.
            // Across a multi-day range, entries from different days with the same hour end up next
            // to each other.
            return lstCheckins.Distinct().OrderBy(p => p.CheckinDetail.FromHour).ThenBy(p => p.Description);
        }

        /// <summary>
        /// Books input.ScheduleId for member id on the parsed date. It first checks, in order: the
        /// slot exists and is bookable, there is no hour clash, capacity allows it, the time limit
        /// has not passed, and an active card exists. Then BLL.CheckIn.SetInsertMemberCheckin
        /// writes the movement. On success it notifies the member and returns one Checkin with a
        /// ticket. It returns an empty list if no movement id comes back or the project is filtered
        /// out.
        /// </summary>
        public IEnumerable<Checkin> UserCheckin_Create(Guid? id, CheckinInputParameters input, string conf3070, string conf4300, Guid FirstUser, ILogger Logger)
        {
            DateTime date = DateTime.Today;

            if (input.Date != null)
            {
                if (DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime tempDate))
                {
                    date = tempDate;
                }
                else if (DateTime.TryParse(input.Date, out tempDate))
                {
                    date = tempDate;
                }
                else
                {
                    date = DateTime.Today;
                }
            }

            // Same project filter as UserCheckin_Read, but for the single booking date.
            var projectList = db.spoprojectos.AsNoTracking()
                .Include(nameof(spoprojectos.spocenproj))
                .Include(nameof(spoprojectos.spoproimages))
                .Where(c => c.pro_tipo == "T" && c.pro_status == true && c.pro_inicio <= date && c.pro_termino >= date
                        && c.spocenproj.Any(p => p.cpr_cenid == input.CenterId && p.cpr_status == true && p.cpr_inicio <= date && p.cpr_termino >= date))
                        .ToList();

            // The member's snapshot supplies the balances and points passed to the insert, so the
            // member must be returned by spo_selectIndividuo.
            var idi = db.spo_selectIndividuo(id, null).FirstOrDefault();

            // The procedure's row for the requested detail id. Missing rows and NAO_PODE_MARCAR
            // rows are rejected right below with OHorarioNaoEstaDisponivelParaMarcacao.
            var horCheckin = db.spo_selectIndividuoHorariosCheckin(input.CenterId, id, date, true, true, (short)CheckInStatus.Marcado)
                .FirstOrDefault(c => c.TMP_HODID == input.ScheduleId);

            if (horCheckin == null || horCheckin.TMP_TAXTIPO == "NAO_PODE_MARCAR")
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OHorarioNaoEstaDisponivelParaMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // Every movement of the member whose mov_data equals the parsed date, including its
            // time part, and whose mov_status is exactly true. Null status is not counted here,
            // unlike the read path.
            var availForMember = db.spomovime.AsNoTracking()
                .Where(c => c.mov_indid == id && c.mov_data == date && c.mov_status == true)
                .ToList();

            // Any overlapping active movement blocks the booking, whatever its detail or companion
            // flag. Back-to-back slots pass, because the comparisons are strict.
            if (availForMember != null && availForMember.Any(c => TimeSpan.ParseExact(c.spohorarios_detalhe.hod_horaini, @"hh\:mm", CultureInfo.InvariantCulture) < TimeSpan.ParseExact(horCheckin.TMP_AHORA, @"hh\:mm", CultureInfo.InvariantCulture)
                                    && TimeSpan.ParseExact(c.spohorarios_detalhe.hod_horafim, @"hh\:mm", CultureInfo.InvariantCulture) > TimeSpan.ParseExact(horCheckin.TMP_DAHORA, @"hh\:mm", CultureInfo.InvariantCulture)))
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.JaTemUmaMarcacaoParaAMesmaHora, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // Lotação
            if (horCheckin.TMP_LOTCHECKIN - horCheckin.TMP_LOTACTUAL <= 0)
            {
                // Reached when capacity minus occupancy is zero or less, for example 20 − 20. The
                // booking is refused only when the master has hom_controlovagas and the detail has
                // hod_multiplosrec set to true. A full slot without both flags goes on to be
                // booked.
                var horarios_detalhe = db.spohorarios_detalhe.Find(horCheckin.TMP_HODID);
                if (horarios_detalhe?.spohorarios_master?.hom_controlovagas == true)
                {
                    if (horarios_detalhe?.hod_multiplosrec == true)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OHorarioSelecionadoEstaLotado, input.Language), HttpStatusCode.ExpectationFailed);
                    }

                }
            }

            // conf4300 is added as minutes to the slot's end hour (TMP_AHORA) here, while the read
            // path adds it to the start hour. For example, end "10:00" with "-30" gives 09:30 that
            // day; after that the booking is refused with the OHorarioSelecionadoEstaLotado
            // message. A null or non-numeric value skips the check.
            if (int.TryParse(conf4300, out int horasLimiteCheckin))
            {
                if ((date.Date.AddMinutes(TimeSpan.ParseExact(horCheckin.TMP_AHORA, @"hh\:mm", CultureInfo.InvariantCulture).TotalMinutes + horasLimiteCheckin) < DateTime.Now))
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OHorarioSelecionadoEstaLotado, input.Language), HttpStatusCode.ExpectationFailed);
                }
            }

            // Null balances and points become zero, and are rewrapped as nullable to match the
            // insert signature.
            var _saldo = new decimal?(idi.SALDO.GetValueOrDefault(0));
            var _ul = new decimal?(idi.IND_ULSALDO.GetValueOrDefault(0));
            var _pontos = new int?(idi.IND_PONTOS.GetValueOrDefault(0));
            // Takes the first active card of the member whose type is null or anything other than
            // "P" (case-insensitive). Without one the booking fails with the generic message.
            var rCartao = db.spocartoes.FirstOrDefault(c => c.car_indid == id && (c.car_tipo == null || !"P".Equals(c.car_tipo, StringComparison.OrdinalIgnoreCase)) && c.car_status == true);
            if (rCartao == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, input.Language), HttpStatusCode.ExpectationFailed);
            }
            // Null when no device matches input.DeviceId; it is passed to the insert as it is.
            var dispositivo = db.spodispositivos.FirstOrDefault(c => c.dis_id == input.DeviceId);

            DateTime? valDateLimit = new DateTime?();

            // input.Manual and its negation are both passed, together with a fixed note that is
            // sent only for manual bookings. TMP_VALORUL is passed only when TMP_UL is true, and 0
            // otherwise. valDateLimit is passed by ref. A null id means no movement was created.
            Guid? _movId = BLL.CheckIn.SetInsertMemberCheckin(db, FirstUser, id, date, input.Manual, !input.Manual,
                                                      input.Manual ? "Marcação de Presença pelo Professor" : null, rCartao.car_numero,
                                                      input.CenterId, horCheckin.TMP_CPRID, horCheckin.TMP_HOMID, horCheckin.TMP_HODID, horCheckin.TMP_INSID,
                                                      horCheckin.TMP_TAXUNIDUT, horCheckin.TMP_DURACAOMEDIA, false, horCheckin.TMP_PROFISSIONALID, _saldo,
                                                      horCheckin.TMP_SESSOES, _ul, (horCheckin.TMP_UL) ? horCheckin.TMP_VALORUL : 0m, _pontos, ref valDateLimit, (int)CheckInStatus.Marcado, dispositivo);

            var lstCheckins = new List<Checkin>();
            if (_movId != null)
            {
                // A project missing from projectList yields null here, and null differs from "E",
                // so it passes. In the read path such rows are dropped instead.
                if (input.EntranceSchedules.GetValueOrDefault(false) || projectList.FirstOrDefault(c => c.pro_id == horCheckin.TMP_PROID)?.pro_tipoprojecto != "E")
                {
                    #region SendEmail
                    // The movement is already saved at this point. SendCheckInEmail logs send
                    // failures rather than throwing them, so a notification problem does not undo
                    // or fail the booking.
                    var ind = db.spoindividuos.Find(id);
                    if (StringUtilities.IsValidEmail(ind?.ind_email) || StringUtilities.IsValidPhone(ind?.ind_telemovel1))
                    {
                        SendCheckInEmail(ind, date, horCheckin.TMP_DAHORA, horCheckin.TMP_AHORA, horCheckin.TMP_PRONOME, false,
                                      FirstUser, input.Language, Logger);
                    }
                    #endregion

                    // Queried again after the insert so that the flags reflect the new booking.
                    // The slot must still be returned by the procedure, because its fields are
                    // read below without a null check.
                    var horCheckinUpdated = db.spo_selectIndividuoHorariosCheckin(input.CenterId, id, date, true, true, (short)CheckInStatus.Marcado)
                        .FirstOrDefault(c => c.TMP_HODID == input.ScheduleId);
                    horCheckin = horCheckinUpdated;

                    // This ladder uses only the row flags, with no movement cross-check or
                    // capacity test. The companion status reuses the member's
                    // TMP_MARCADA/TMP_RESERVADA flags when conf3070 is "true". The image comes
                    // from the static cache, and the ticket HTML is rendered for the new movement
                    // id.
                    lstCheckins.Add(new Checkin
                    {
                        Id = horCheckin.TMP_HOMID,
                        Type = IsGroupClass((Guid)horCheckin.TMP_PROID, projectList) ? ScheduleTypes.CheckIn : ScheduleTypes.Group,
                        Project = new Project
                        {
                            Id = (Guid)horCheckin.TMP_PROID,
                            Name = horCheckin.TMP_PRONOME.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = horCheckin.TMP_PROLOGO,
                            Image = horCheckin.TMP_PROID != null ? LoadProjectImage((Guid)horCheckin.TMP_PROID) : null
                        },
                        CheckinDetail = new CheckinDetail
                        {
                            ScheduleId = horCheckin.TMP_HODID,
                            CheckinId = _movId,
                            FromDate = date,
                            ToDate = date,
                            FromHour = horCheckin.TMP_DAHORA,
                            ToHour = horCheckin.TMP_AHORA,
                            UserCheckinStatus = (horCheckin.TMP_INSDATAULTDEB != null && horCheckin.TMP_INSINICIO != null && horCheckin.TMP_INSDATAULTDEB < horCheckin.TMP_INSINICIO) || (horCheckin.TMP_TAXTIPO == "NAO_PODE_MARCAR")
                                  ? CheckinStatus.NodBook
                                  : horCheckin.TMP_MARCADA == true 
                                  ? CheckinStatus.Booked
                                  : horCheckin.TMP_RESERVADA == true
                                    ? CheckinStatus.Waiting
                                    : CheckinStatus.Available,
                            CompanionCheckinStatus = (conf3070 != null && conf3070 == "true") ? ((horCheckin.TMP_INSDATAULTDEB != null && horCheckin.TMP_INSINICIO != null && horCheckin.TMP_INSDATAULTDEB < horCheckin.TMP_INSINICIO) || (horCheckin.TMP_TAXTIPO == "NAO_PODE_MARCAR"))
                                  ? CheckinStatus.NodBook
                                  : horCheckin.TMP_MARCADA == true
                                  ? CheckinStatus.Booked
                                  : horCheckin.TMP_RESERVADA == true
                                    ? CheckinStatus.Waiting
                                    : CheckinStatus.Available : CheckinStatus.NodBook,
                            CheckinTicket = GetCheckinTicket(horCheckin, id, rCartao, input.CenterId, _movId)
                        }
                    });
                }
            }

            return lstCheckins;
        }

        /// <summary>
        /// Cancels the member's movement input.CheckinId through BLL.CheckIn.SetDeleteMemberAccess,
        /// sends a cancellation notice, and returns the slot's refreshed state. The movement must
        /// belong to member id, or the generic failure is thrown.
        /// </summary>
        public IEnumerable<Checkin> UserCheckin_Delete(Guid? id, CheckinInputParameters input, string conf3070, Guid FirstUser, ILogger Logger)
        {
            var _mov = db.spomovime.FirstOrDefault(c => c.mov_id == input.CheckinId && c.mov_indid == id);
            if (_mov == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, input.Language), HttpStatusCode.ExpectationFailed);
            }
            // The booking date comes from the stored movement, so mov_data must not be null for
            // this cast.
            var date = (DateTime)_mov.mov_data;

            // Unlike the other two paths, this project filter does not restrict the center link to
            // a particular center.
            var projectList = db.spoprojectos.AsNoTracking()
    .Include(nameof(spoprojectos.spocenproj))
    .Include(nameof(spoprojectos.spoproimages))
    .Where(c => c.pro_tipo == "T" && c.pro_status == true && c.pro_inicio <= date && c.pro_termino >= date
            && c.spocenproj.Any(p => p.cpr_status == true && p.cpr_inicio <= date && p.cpr_termino >= date))
            .ToList();

            // A movement whose mov_checkin is 1 can be cancelled only when input.Manual is set.
            if (_mov.mov_checkin.GetValueOrDefault(0) == 1 && !input.Manual)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AAulaNaoPodeSerDesmarcadaAposConfirmacao, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // Only a result of 0 is treated as success. Any other value returns an empty list, and
            // no notice is sent.
            var _res = BLL.CheckIn.SetDeleteMemberAccess(db, FirstUser.ToString(), _mov.mov_id, _mov.mov_insid, _mov.mov_data, _mov.mov_checkin, _mov.mov_dmsgcod, _mov.mov_sentido);

            var lstCheckins = new List<Checkin>();
            if (_res == 0)
            {
                // The center comes from the movement's spocenproj link, which must be loaded. The
                // detail must still be returned for that day, because horCheckin is dereferenced
                // without a check.
                var horCheckin = db.spo_selectIndividuoHorariosCheckin(_mov.spocenproj.cpr_cenid, id, date, true, true, (short)CheckInStatus.Marcado)
                    .FirstOrDefault(c => c.TMP_HODID == _mov.mov_hodid);

                #region SendEmail
                var ind = db.spoindividuos.Find(id);

                // The notice goes out before the entrance filter below, so cancellations on "E"
                // projects are still notified even when they are not returned.
                if (StringUtilities.IsValidEmail(ind?.ind_email) || StringUtilities.IsValidPhone(ind?.ind_telemovel1))
                {
                    SendCheckInEmail(ind, date, horCheckin.TMP_DAHORA, horCheckin.TMP_AHORA, horCheckin.TMP_PRONOME, true,
                                      FirstUser, input.Language, Logger);
                }
                #endregion

                // Same entrance rule and the same flag-only status ladder as the create path.
                // CheckinId here is the procedure's TMP_MOVID rather than the cancelled id.
                if (input.EntranceSchedules.GetValueOrDefault(false) || projectList.FirstOrDefault(c => c.pro_id == horCheckin.TMP_PROID)?.pro_tipoprojecto != "E")
                {
                    lstCheckins.Add(new Checkin
                    {
                        Id = horCheckin.TMP_HOMID,
                        Type = IsGroupClass((Guid)horCheckin.TMP_PROID, projectList) ? ScheduleTypes.CheckIn : ScheduleTypes.Group,
                        Project = new Project
                        {
                            Id = (Guid)horCheckin.TMP_PROID,
                            Name = horCheckin.TMP_PRONOME.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = horCheckin.TMP_PROLOGO,
                            Image = FileUtilities.ToBase64(projectList.FirstOrDefault(i => i.pro_id == horCheckin.TMP_PROID)?.spoproimages?.proi_image),
                        },
                        CheckinDetail = new CheckinDetail
                        {
                            ScheduleId = horCheckin.TMP_HODID,
                            CheckinId = horCheckin.TMP_MOVID,
                            FromDate = date,
                            ToDate = date,
                            FromHour = horCheckin.TMP_DAHORA,
                            ToHour = horCheckin.TMP_AHORA,
                            UserCheckinStatus = (horCheckin.TMP_INSDATAULTDEB != null && horCheckin.TMP_INSINICIO != null && horCheckin.TMP_INSDATAULTDEB < horCheckin.TMP_INSINICIO) || (horCheckin.TMP_TAXTIPO == "NAO_PODE_MARCAR")
                                  ? CheckinStatus.NodBook
                                  : horCheckin.TMP_MARCADA == true 
                                  ? CheckinStatus.Booked
                                  : horCheckin.TMP_RESERVADA == true
                                    ? CheckinStatus.Waiting
                                    : CheckinStatus.Available,
                            CompanionCheckinStatus = (conf3070 != null && conf3070 == "true") ? ((horCheckin.TMP_INSDATAULTDEB != null && horCheckin.TMP_INSINICIO != null && horCheckin.TMP_INSDATAULTDEB < horCheckin.TMP_INSINICIO) || (horCheckin.TMP_TAXTIPO == "NAO_PODE_MARCAR"))
                                  ? CheckinStatus.NodBook
                                  : horCheckin.TMP_MARCADA == true
                                  ? CheckinStatus.Booked
                                  : horCheckin.TMP_RESERVADA == true
                                    ? CheckinStatus.Waiting
                                    : CheckinStatus.Available : CheckinStatus.NodBook
                        }
                    });
                }
            }

            return lstCheckins;
        }


        /// <summary>
        /// Fills the date, hours and project name into a placeholder map, then sends an e-mail and
        /// an SMS independently, each only when the matching contact is valid. The template pair is
        /// picked by isCancel. A missing template or a send error is logged through Logger; with a
        /// null Logger it is silently ignored.
        /// </summary>
        private void SendCheckInEmail(spoindividuos ind, DateTime date, string fromHour, string toHour, string proNome, bool isCancel,
                                      Guid FirstUser, string l, ILogger Logger)
        {
            // The date is formatted as dd/MM/yyyy. The hours are passed exactly as the procedure
            // returned them.
            var fields = new Dictionary<string, string>
            {
                { "#HOD_DATAINI#", date.ToString("dd/MM/yyyy") },
                { "#HOD_HORAINI#", fromHour },
                { "#HOD_HORAFIM#", toHour },
                { "#PRO_NOME#", proNome }
            };

            // One spoconfmailsms row serves e-mail and the other serves SMS. Each lookup selects
            // the cancel code or the booking code depending on isCancel.
            var spoconfmailsms = db.spoconfmailsms.FirstOrDefault(c => (isCancel && c.es_id == 9063) || (!isCancel && c.es_id == 9061));
            var spoconfmailsms1 = db.spoconfmailsms.FirstOrDefault(c =>(isCancel && c.es_id == 9064) || (!isCancel && c.es_id == 9062));

            if (StringUtilities.IsValidEmail(ind?.ind_email))
            {
                if (spoconfmailsms == null)
                {
                    // With the e-mail template missing, no e-mail is sent, but the SMS branch
                    // below still runs.
                    Logger?.LogException(new Exception($"Configuração em falta: spoconfmailsms, es_id {(isCancel ? 9063 : 9061)}."));
                }
                else
                    using (BLLv3.Messenger.MessageHelper msg = new BLLv3.Messenger.MessageHelper())
                    {
                        try
                        {
                            msg.ComposeSendIndEmailMessage(spoconfmailsms.es_id, ind.ind_id, FirstUser, l, ind.ind_email, fields, null, false);
                        }
                        catch (Exception e)
                        {
                            Logger?.LogException(e);
                        }
                    }
            }

            if (StringUtilities.IsValidPhone(ind?.ind_telemovel1))
            {
                if (spoconfmailsms1 == null)
                {
                    Logger?.LogException(new Exception($"Configuração em falta: spoconfmailsms, es_id {(isCancel ? 9064 : 9062)}."));
                    // Ends the method after logging a missing SMS template; nothing else follows
                    // either way.
                    return;
                }
                else
                    using (BLLv3.Messenger.MessageHelper msg = new BLLv3.Messenger.MessageHelper())
                    {
                        try
                        {
                            // The numeric and time arguments are fixed values passed to
                            // ComposeSendSMSMessage as they stand.
                            msg.ComposeSendSMSMessage(spoconfmailsms1.es_id, ind.ind_id, FirstUser, l, ind.ind_telemovel1, fields, 2, "08:00", "22:00");
                        }
                        catch (Exception e)
                        {
                            Logger?.LogException(e);
                        }
                    }
            }
        }

        /// <summary>
        /// Follows pro_hierarquia upward within lstPro and returns true as soon as an ancestor has
        /// type "G"; the project itself is not tested. For example, A → B ("X") → C ("G") gives
        /// true. The walk stops with false when a parent is not in the list. The hierarchy must be
        /// acyclic, or the recursion never ends.
        /// </summary>
        private bool IsGroupClass(Guid proId, List<spoprojectos> lstPro)
        {
            var hier = lstPro.FirstOrDefault(c => c.pro_id == lstPro.FirstOrDefault(p => p.pro_id == proId)?.pro_hierarquia);
            if (hier != null)
            {
                if (hier.pro_tipoprojecto == "G")
                {
                    return true;
                }

                return IsGroupClass(hier.pro_id, lstPro);
            }

            return false;
        }

        /// <summary>
        /// Renders the ticket HTML. The template is taken from assistente row 1300, or built in
        /// when that row is blank. Fixed #Lbl…# tokens are replaced from the row and related
        /// records, and ESportFields.PrepareHtml then processes the result with every record that
        /// was found. The replacements dereference _empresa, _cen, _ind, _horind, _mov and _ins, so
        /// those records must exist.
        /// </summary>
        private string GetCheckinTicket(spo_selectIndividuoHorariosCheckin_Result checkin, Guid? indId, spocartoes rCartao, string cenId, Guid? movId)
        {
            var templateCoach = db.assistente.Find(1300)?.ass_info;
            // If row 1300 exists but its text is blank, the built-in template is used on every
            // call and the row is never overwritten.
            if (string.IsNullOrWhiteSpace(templateCoach))
            {
                templateCoach = "<!DOCTYPE HTML PUBLIC \" -//W3C//DTD HTML 4.0 Transitional//EN\">" +
            "<html>" +
      "<head><title></title></head>" +
      "<body>" +
        "<div id=\"DivPrint\" style=\"width: 3251px\" visible=\"true\">" +
          "<table>" +
            "<tr>" +
              "<td style=\"width: 325px; text-align: center;\">" +
                "<asp:label id=\"LblEMP_BUSINESSNAME\" style=\"font-family: Calibri; font-size: medium;\">#empresa.emp_businessname#</asp:label><br />" +
                "<asp:label id=\"LblCEN_SIGLA\" style=\"font-family: Calibri; font-size: medium;\">#LblCEN_SIGLA#</asp:label>" +
                "<br /><asp:label id=\"Lbl1\" style=\"font-family: Calibri; font-size: medium;\">*********************************</asp:label>" +
                "<br /><asp:label id=\"Label3\" style=\"font-family: Calibri; font-size: medium;\">#spoindividuos.ind_nomecartao#</asp:label>" +
                "<br /><asp:label id=\"Lbl21\" style=\"font-family: Calibri; font-size: medium;\">Nº</asp:label><asp:label id=\"LblCAR_VISNUM\" style=\"font-family: Calibri; font-size: medium;\">#LblCAR_VISNUM#</asp:label><asp:label id=\"LblCAR_VISSTR\" style=\"font-family: Calibri; font-size: medium;\">#LblCAR_VISSTR#</asp:label>" +
                "<br />" +
                "<asp:label id=\"Label1\" style=\"font-family: Calibri; font-size: medium;\">*********************************</asp:label>" +
                " <br /><asp:label id=\"LblPROF_HORARIO\" style=\"font-family: Calibri; font-size: medium;\">#LblPROF_HORARIO#</asp:label>" +
                "<br /><asp:label id=\"LblHOM_NOME\" style=\"font-family: Calibri; font-size: medium;\">#LblHOM_NOME#</asp:label>" +
                "<br /><asp:label id=\"LblREC_NOME\" style=\"font-family: Calibri; font-size: medium;\">#LblREC_NOME#</asp:label>" +
                "<br /><asp:label id=\"LblHOD_DIASEMANA\" style=\"font-family: Calibri; font-size: medium;\">#LblHOD_DIASEMANA#</asp:label><asp:label id=\"Lbl4\" style=\"font-family: Calibri; font-size: medium;\">, das </asp:label> <asp:label id=\"LblHOD_HORAINI\" style=\"font-family: Calibri; font-size: medium;\">#LblHOD_HORAINI#</asp:label><asp:label id=\"Lbl5\" style=\"font-family: Calibri; font-size: medium;\"> ás </asp:label> <asp:label id=\"LblHOD_HORAFIM\" style=\"font-family: Calibri; font-size: medium;\">#LblHOD_HORAFIM#</asp:label>" +
                "<br /><br /><asp:label id=\"Lbl8\" style=\"font-family: Calibri; font-size: medium;\">*********************************</asp:label>" +
                "<br /><asp:label id=\"Lbl9\" style=\"font-family: Calibri; font-size: medium;\">Nº</asp:label><asp:label id=\"LblMOV_TDOULTNUM\" style=\"font-family: Calibri; font-size: medium;\">#LblMOV_TDOULTNUM#</asp:label>" +
                "<br />" +
                "</asp:label>" +
                "<asp:label id=\"LblDATETIME_NOW\" style=\"font-family: Calibri; font-size: medium;\">#LblDATETIME_NOW#</asp:label>" +
                "<br /><asp:label id=\"Lbl11\" style=\"font-family: Calibri; font-size: medium;\">*********************************</asp:label>" +
              "</td>" +
            "</tr>" +
          "</table>" +
        "</div>" +
      "</body>" +
    "</html>";
                // SaveChanges on the shared context also commits any other pending changes tracked
                // by db at this point.
                if (!db.assistente.Any(p => p.ass_id == 1300))
                {
                    db.assistente.Add(new assistente
                    {
                        ass_id = 1300,
                        ass_info = templateCoach
                    });
                    db.SaveChanges();
                }
            }

            // The company record is read from the row with key 1.
            var _empresa = db.empresa.Find(1);
            var _ind = db.spoindividuos.Find(indId);
            var _proindi = db.spoindividuos.Find(checkin.TMP_PROFISSIONALID);
            var _cen = db.spocentros.Find(cenId);
            var _horcab = db.spohorarios_master.Find(checkin.TMP_HOMID);
            var _horind = db.spohorarios_detalhe.Find(checkin.TMP_HODID);
            var _mov = db.spomovime.Find(movId);
            var _ins = db.spoinscricoes.Find(_mov.mov_insid);
            var _pro = db.spotaxas.Find(_ins.ins_txpid);
            var _rec = db.sporecintos.Find(_horcab?.hom_recid);

            // Load table informations
            templateCoach = templateCoach.Replace("#LblEMP_BUSINESSNAME#", _empresa.emp_businessname);
            templateCoach = templateCoach.Replace("#LblCEN_SIGLA#", _cen.cen_sigla);
            templateCoach = templateCoach.Replace("#LblIND_NOME#", _ind.ind_nome);
            templateCoach = templateCoach.Replace("#LblCAR_VISNUM#", rCartao.car_visnum.ToString());
            templateCoach = templateCoach.Replace("#LblCAR_VISSTR#", rCartao.car_visstr);
            templateCoach = templateCoach.Replace("#LblPROF_HORARIO#", checkin.TMP_PROFISSIONAL);
            templateCoach = templateCoach.Replace("#LblHOM_NOME#", checkin.TMP_HOMDESCRICAO);
            // Maps hod_diasemana to a Portuguese weekday name; unknown values give an empty
            // string.
            templateCoach = templateCoach.Replace("#LblHOD_DIASEMANA#", GetDiaSemana(_horind.hod_diasemana));
            templateCoach = templateCoach.Replace("#LblHOD_HORAINI#", checkin.TMP_DAHORA);
            templateCoach = templateCoach.Replace("#LblHOD_HORAFIM#", checkin.TMP_AHORA);
            templateCoach = templateCoach.Replace("#LblSESSOES#", checkin.TMP_SESSOES.ToString());
            templateCoach = templateCoach.Replace("#LblMOV_TDOULTNUM#", _mov.mov_tdoultnum?.ToString());
            // Stamps the local server time, formatted dd/MM/yyyy HH:mm:ss.
            templateCoach = templateCoach.Replace("#LblDATETIME_NOW#", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            templateCoach = templateCoach.Replace("#LblREC_NOME#", _rec?.rec_nome);
            // The "C" format follows the current thread culture's currency symbol and separators.
            templateCoach = templateCoach.Replace("#LblCONSUMO_UL#", _mov.mov_ulconsumo?.ToString("C"));
            templateCoach = templateCoach.Replace("#LblSALDO_UL#", _mov.mov_ulsaldo?.ToString("C"));


            // Only records that were actually found are handed to PrepareHtml, each tagged with
            // its ESportFields table.
            var Tables = new List<TableType>();

            if (_empresa != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.empresa, _empresa));
            if (_ind != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spoindividuos, _ind));
            if (_cen != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spocentros, _cen));
            if (rCartao != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spocartoes, rCartao));
            if (_proindi != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.tecnicos, _proindi));
            if (_horcab != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spohorarios_master, _horcab));
            if (_horind != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spohorarios_detalhe, _horind));
            if (_mov != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spomovime, _mov));
            if (_ins != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spoinscricoes, _ins));
            if (_pro != null)
                Tables.Add(new TableType(ESPORT.BLL.ESportFields.Table.spotaxas, _pro));


            // Rewrites templateCoach in place through ref, filling the remaining field tokens from
            // the listed records.
            ESPORT.BLL.ESportFields.PrepareHtml(ref templateCoach, Tables);

            return templateCoach;
        }

        /// <summary>
        /// Maps 1 to Sunday through 7 to Saturday. Null and any other value return an empty string.
        /// </summary>
        public string GetDiaSemana(short? day)
        {
            if (day != null)
            {
                switch (day)
                {
                    case 1:
                        return "Domingo";
                    case 2:
                        return "Segunda feira";
                    case 3:
                        return "Terça feira";
                    case 4:
                        return "Quarta feira";
                    case 5:
                        return "Quinta feira";
                    case 6:
                        return "Sexta feira";
                    case 7:
                        return "Sábado";

                }
            }
            return "";
        }

        /// <summary>
        /// Returns the cached Base64 image for a project, or loads it once from spoprojectos. The
        /// lock covers only the dictionary calls, so two threads can both load the same id, and the
        /// later write simply replaces the earlier one. A null image is cached as null. An unknown
        /// project is not cached, so it is queried on every call.
        /// </summary>
        private string LoadProjectImage(Guid id)
        {
            ProjectProxy pp;
            bool found;
            lock (projects) found = projects.TryGetValue(id, out pp);
            if (found == true)
            {
                return pp.ImageB64;
            }
            else
            {
                var pro = db.spoprojectos.AsNoTracking().FirstOrDefault(e => e.pro_id == id);
                if (pro != null)
                {
                    var np = new ProjectProxy
                    {
                        Id = id,
                        Initials = pro.pro_sigla,
                        ImageB64 = pro.spoproimages?.proi_image != null ? FileUtilities.ToBase64(pro.spoproimages.proi_image) : null
                    };

                    lock (projects) projects[id] = np;
                    return np.ImageB64;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Cache entry stored in projects; only ImageB64 is read by this class.
        /// </summary>
        private class ProjectProxy
        {
            public Guid Id { get; set; }
            public string Initials { get; set; }
            public string ImageB64 { get; set; }
        }
    }
}
