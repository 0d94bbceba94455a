/*
 * Builds, for one requested day, the list of facilities a client may book, with the time slots
 * each one offers. GetFacilitySchedules first picks the facilities: the one named by id, the one
 * reached through a configured project link when the request is an evaluation, or else every
 * active self-service facility with a matching rate. For each facility it reads the center's
 * hours, the facility's own hours, the day's bookings and the day's closures, then cuts the
 * overlap of facility and center hours into back-to-back slots of the facility's minimum duration.
 * Each slot carries an occupancy percentage, a closed flag and whether the caller may still book
 * it. GetTaxesSchedDetails and GetDetail turn each rate's weekday flags into per-day hour ranges
 * attached to the result.
 */
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ReservationSchedule
{
    /// <summary>
    /// Keeps no state of its own between calls; every lookup goes through the inherited db context,
    /// so each call reads fresh data.
    /// </summary>
    public class ReservationSchedule : BaseManager
    {
        /// <summary>
        /// Obtains schedules details of a center based on their facilities
        /// </summary>
        /// <param name="id">Facility Guid</param>
        /// <param name="input">Schedule input parameters</param>
        /// <returns>List of center schedules</returns>
        public List<Facility> GetFacilitySchedules(string id, ReservationScheduleInputParameters input)
        {
            // Without a date in the input the schedules are built for today.
            var date = DateTime.Today;
            if (input.Date != null)
            {
                // Tries three parsers in turn: the sortable "s" format after stripping quotes,
                // then a general parse of the raw string, then the JSON date helper; if all fail
                // the date stays today. A time part that parses is kept and takes part in the
                // later date range comparisons.
                date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime sdateParsed) ? sdateParsed : DateTime.TryParse(input.Date, out DateTime rsdateParsed) ? rsdateParsed : DateUtils.FromJsonNullableDate(input.Date) ?? DateTime.Today;
            }
            var facilities = new List<Facility>();
            var recs = new List<sporecintos>();
            // An id that is not a Guid is not an error; it simply skips the single-facility branch
            // and lets the evaluation or all-facility lookup below choose the facilities.
            var recGuid = Guid.Empty;
            const string tandemTax = "MR";
            List<sporectaxas> taxas = null;
            if (Guid.TryParse(id, out recGuid))
            {
                var rec = db.sporecintos.Find(recGuid);
                // A facility that is missing, inactive or not open to self-service stops the
                // request with a localized ExpectationFailed fault.
                if (rec == null || rec.rec_status == false || rec.rec_selfservice == false)
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ORecintoSelecionadoNaoEValidoParaEfetuarAMarcacaoPorFavorTenteNovamente, input.Language), HttpStatusCode.ExpectationFailed);
                }

                // Only rates whose tax_unidut is "MR" count here and in every later rate filter.
                taxas = rec.sporectaxas.Where(rt => rt.spotaxas.tax_unidut == tandemTax).ToList();
                // Fails when no such rate exists or when every rate has all seven weekday flags
                // explicitly false; a null flag counts as allowed, so a rate with null flags
                // passes.
                if (taxas == null || taxas.Count() == 0 || taxas.All(t => t.rtax_seg == false && t.rtax_ter == false && t.rtax_qua == false && t.rtax_qui == false && t.rtax_sex == false && t.rtax_sab == false && t.rtax_dom == false))
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradaNenhumaTaxaValidaParaEfetuarAMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
                }

                // A valid facility whose rates belong to another project is not an error: the
                // caller gets that one facility with an empty schedule list and no rates.
                if (!taxas.Any(t => t.spotaxas.spocenproj.cpr_proid == input.ProjectId))
                {
                    return new List<Facility>
                    {
                        new Facility()
                        {
                            Id = rec.rec_id,
                            Name=rec.rec_nome,
                            IsEvaluation = input.IsEvaluation,
                            Schedules = new List<ScheduleDetail>(),
                            Image = FileUtilities.ToBase64(rec.sporecfotos?.rfo_foto)
                        }
                    };
                }
                recs.Add(rec);
            }
            var cprGuid = Guid.Empty;
            // The configuration row with key 4230 must hold a Guid only for evaluation requests;
            // for other requests a missing or unparsable value is ignored.
            string sCprConfig = db.spoconf.Find(4230)?.spo_valor;
            if (!Guid.TryParse(sCprConfig, out cprGuid) && input.IsEvaluation)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradaNenhumaAtividadeValidaParaEfetuarAMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
            }

            if (input.IsEvaluation)
            {
                // The Guid from the configuration row is used both as the key of the project link
                // and to find the project that owns that link.
                var spocenproj = db.spocenproj.Find(cprGuid);
                var spoproject = db.spoprojectos
                    .Include("spocenproj")
                    .Include("spoproimages")
                    .FirstOrDefault(c => c.spocenproj.Any(cpr => cpr.cpr_id == cprGuid));
                // Both the link and its project must be active; a null from either lookup fails
                // the check because null is not true.
                if (spocenproj?.cpr_status != true || spoproject?.pro_status != true)
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradaNenhumaAtividadeValidaParaEfetuarAMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
                }
                // From here on the project of the configured link replaces the caller's project
                // id, so the segment and project filters later in this method use it.
                input.ProjectId = spoproject.pro_id;
                var center = db.spocentros.Find(spocenproj.cpr_cenid);
                if (center?.cen_status != true)
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoNenhumCentroValidoParaEfetuarAMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
                }
                // Walks from the link to its first active rate that is attached to at least one
                // facility and takes that rate's first facility. On a request that also named a
                // valid facility by id, this adds a second facility to the list.
                var taxHotecno = spocenproj?.spotaxas?.FirstOrDefault(t => t.tax_status == true && t.sporectaxas.Count() > 0)?.sporectaxas?.FirstOrDefault()?.sporecintos;
                if (taxHotecno?.rec_status != true || taxHotecno.spocentros == null)
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoNenhumRecintoValidoParaEfetuarAMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
                }
                recs.Add(taxHotecno);
            }
            if (!recs.Any())
            {
                // Fallback when no facility was chosen yet: every active self-service facility
                // with at least one active "MR" rate of the requested project that is not closed
                // on all seven weekdays. Null status and weekday flags are treated as allowed.
                recs.AddRange(db.sporecintos.Where(r => r.rec_status != false && r.rec_selfservice != false && r.sporectaxas.Any(rt => rt.rtax_status != false && rt.spotaxas != null && rt.spotaxas.tax_status != false && rt.spotaxas.tax_unidut == tandemTax && rt.spotaxas.spocenproj.cpr_proid == input.ProjectId && (rt.rtax_seg != false || rt.rtax_ter != false || rt.rtax_qua != false || rt.rtax_qui != false || rt.rtax_sex != false || rt.rtax_sab != false || rt.rtax_dom != false))));
                
                if (!recs.Any())
                {
                    // With a device id an empty result is returned instead of a fault.
                    if (!input.DeviceId.HasValue)
                    {
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoNenhumRecintoValidoParaEfetuarAMarcacao, input.Language), HttpStatusCode.ExpectationFailed);
                    }
                }
            }
            if (!recs.Any())
            {
                return facilities;
            }
            foreach (var rec in recs)
            {
                // Center-level hours for the day: the first active master of the facility's center
                // with hom_thorid from 1000 to 1998 that covers the date and has no facility, then
                // its first active detail for this weekday. hod_diasemana counts from 1 on Sunday,
                // so 2 minus 1 matches DayOfWeek.Monday (1). An end of "00:00" becomes midnight at
                // the start of the next day.
                var cenSchedule = db.spohorarios_master.FirstOrDefault(e => e.hom_cenid == rec.spocentros.cen_id &&
                                                                            e.hom_status == true &&
                                                                            e.hom_thorid >= 1000 &&
                                                                            e.hom_thorid <= 1998 &&
                                                                            e.hom_inicio <= date &&
                                                                            e.hom_termino >= date &&
                                                                            e.hom_recid == null)?.spohorarios_detalhe
                                    .Where(e => e.hod_status == true &&
                                                e.hod_dataini <= date &&
                                                e.hod_datafim >= date &&
                                                (e.hod_diasemana - 1) == (int)date.DayOfWeek)
                                    .Select(e => new ScheduleDetail()
                                    {
                                        Id = e.hod_id,
                                        FromHour = e.hod_horaini,
                                        ToHour = e.hod_horafim,
                                        FromDate = !string.IsNullOrEmpty(e.hod_horaini) && TimeSpan.TryParse(e.hod_horaini, out TimeSpan fromTime) ? date.Date.AddTicks(fromTime.Ticks) : date,
                                        ToDate = !string.IsNullOrEmpty(e.hod_horafim) && TimeSpan.TryParse(e.hod_horafim, out TimeSpan toTime) ? (e.hod_horafim == "00:00" ? date.Date.AddDays(1) : date.Date.AddTicks(toTime.Ticks)) : date
                                    })
                                    .FirstOrDefault();

                // Facility-level hours: the facility's own active master in the same thorid range
                // with no project link and no hom_indid. Failing that, the master that owns the
                // center detail found above is used, and failing that an empty master, which
                // yields no slots.
                var masterSchedule = rec.spohorarios_master.FirstOrDefault(c => c.hom_status == true &&
                                                                                c.hom_inicio <= date &&
                                                                                c.hom_termino >= date &&
                                                                                c.hom_thorid >= 1000 &&
                                                                                c.hom_thorid <= 1998 &&
                                                                                c.hom_cenid == rec.rec_cenid &&
                                                                                c.hom_recid == rec.rec_id &&
                                                                                c.hom_cprid == null &&
                                                                                c.hom_indid == null)
                                     ?? db.spohorarios_detalhe.Find(cenSchedule?.Id)?.spohorarios_master
                                     ?? new spohorarios_master() { spohorarios_detalhe = new List<spohorarios_detalhe>() };

                // Existing bookings on this facility for the day, taken from masters with
                // hom_thorid from 3000 to 5999. The query is materialized with ToList before the
                // projection because Substring and Convert cannot run inside the database query.
                // Id holds the booking's person (hom_uteid), or Guid.Empty when none is set.
                List<ScheduleDetail> lstReservas = db.spohorarios_master.Where(h => h.hom_status == true && h.hom_cenid == rec.rec_cenid && h.hom_inicio <= date.Date && h.hom_termino >= date.Date && h.hom_thorid >= 3000 && h.hom_thorid <= 5999).SelectMany(h => h.spohorarios_detalhe).Where(hod => hod.hod_recid == rec.rec_id && hod.hod_status != false && hod.hod_dataini <= date.Date && hod.hod_datafim >= date.Date && (hod.hod_diasemana - 1) == (int)date.DayOfWeek).ToList().Select(h =>
                      {
                          // Booking hours are expected as "HH:mm". Another format makes the
                          // substring or conversion throw. The ranges take the requested date with
                          // the booking's own hours.
                          var hodInicial = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(h.hod_horaini.Substring(0, 2)), Convert.ToInt32(h.hod_horaini.Substring(3, 2)), 0);
                          // The end time is taken on the same date as the start; a booking ending
                          // at "00:00" therefore ends at the start of the requested day.
                          var hodFinal = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(h.hod_horafim.Substring(0, 2)), Convert.ToInt32(h.hod_horafim.Substring(3, 2)), 0);

                          return new ScheduleDetail()
                          {
                              FromDate = hodInicial,
                              ToDate = hodFinal,
                              FromHour = h.hod_horaini,
                              ToHour = h.hod_horafim,
                              MovId = h.spohorarios_master.hom_insid,
                              Id = h.spohorarios_master.hom_uteid.HasValue ? h.spohorarios_master.hom_uteid.GetValueOrDefault() : Guid.Empty
                          };
                      }).ToList();

                // Only for evaluation requests with a person: any active booking of that person on
                // this facility whose detail ends today or later blocks every slot of the facility
                // through CanSchedule.
                var hasAlreadyScheduled = input.PersonId.HasValue && input.IsEvaluation ? db.spohorarios_master.Any(h => h.hom_uteid == input.PersonId &&
                                                                                                                            h.hom_status == true &&
                                                                                                                            h.hom_cenid == rec.rec_cenid &&
                                                                                                                            h.hom_thorid >= 3000 &&
                                                                                                                            h.hom_thorid <= 5999 &&
                                                                                                                            h.spohorarios_detalhe.Any(hod => hod.hod_recid == rec.rec_id &&
                                                                                                                                                             hod.hod_status != false &&
                                                                                                                                                             hod.hod_datafim >= DateTime.Today)) : false;
                // Closures that apply to this facility on this date and weekday: active details of
                // masters with hom_thorid 1999 whose facility and center are either null, meaning
                // they apply to all, or equal to this facility's. The slot loop marks a slot
                // closed when it touches any of them.
                var lstEncerramentos = db.spohorarios_detalhe.AsNoTracking().Include("spohorarios_master").Where(c => c.hod_status == true &&
                                                                                                    c.spohorarios_master.hom_status == true &&
                                                                                                    c.spohorarios_master.hom_thorid == 1999 &&
                                                                                                    (c.spohorarios_master.hom_recid == null || c.spohorarios_master.hom_recid == rec.rec_id) &&
                                                                                                    (c.spohorarios_master.hom_cenid == null || c.spohorarios_master.hom_cenid == rec.rec_cenid) &&
                                                                                                    c.hod_dataini.HasValue && c.hod_dataini <= date && c.hod_datafim.HasValue && c.hod_datafim >= date &&
                                                                                                    (c.hod_diasemana - 1) == (int?)date.DayOfWeek).ToList();

                // Rates are re-read per facility and limited to self-service "MR" rates. When a
                // segment is requested, a rate with segments is kept only if its first segment
                // matches; a rate without segments is always kept. This list feeds both the Taxes
                // output and the slot loop below.
                taxas = rec.sporectaxas.Where(rt => rt.spotaxas.tax_unidut == tandemTax &&
                                                    rt.spotaxas.tax_selfservice == true &&
                                                    (input.SegId.HasValue && rt.spotaxas.spotaxsegmentos.Any() ? rt.spotaxas.spotaxsegmentos.FirstOrDefault().sposegmentos.seg_id == input.SegId : true)).ToList();

                var item = new Facility()
                {
                    Id = rec.rec_id,
                    Name = rec.rec_nome,
                    IsEvaluation = input.IsEvaluation,
                    CenterId = rec.rec_cenid,
                    Observations = rec.rec_obs,
                    MinDuration = rec.rec_duracaomin,
                    MaxDuration = rec.rec_duracaomax,
                    Increments = rec.rec_duracao_incremento,
                    Taxes = taxas != null ? taxas.Select(t => new Tax
                    {
                        Id = t.spotaxas.tax_id,
                        Schedules = new List<Schedule>
                        {
                            new Schedule
                            {
                                // One Schedule per rate, holding a detail for each weekday the
                                // rate is explicitly enabled on.
                                ScheduleDetail = this.GetTaxesSchedDetails(t)
                            }
                        },
                        Price = t.spotaxas.tax_preco,
                        Periodicity = t.spotaxas.tax_unidmed,
                        Segments = t.spotaxas.spotaxsegmentos.Select(ts => new Segment()
                        {
                            Id = ts.txs_segid
                        }).ToList()
                    }).ToList()
                         : new List<Tax>(),
                    Schedules = masterSchedule.spohorarios_detalhe.Where(d => d.hod_status == true &&
                                                       d.hod_dataini <= date &&
                                                       d.hod_datafim >= date &&
                                                       (d.hod_diasemana - 1) == (int?)date.DayOfWeek)
                                           .SelectMany(d =>
                                                {
                                                    // Without center hours for the day the facility gets
                                                    // no slots, whatever its own hours say.
                                                    if (cenSchedule == null) return new List<ScheduleDetail>();
                                                    // Hours are zero-padded "HH:mm" strings, so string
                                                    // comparison orders them as times. The start is the
                                                    // later of facility start and center start.
                                                    var start = d.hod_horaini.CompareTo(cenSchedule.FromHour) >= 0 ? d.hod_horaini : cenSchedule.FromHour;
                                                    // The end is the earlier of the two ends, with
                                                    // "00:00" meaning midnight: if one side ends at
                                                    // "00:00" the other side's end is used. Example:
                                                    // facility 08:00-00:00 and center 07:00-22:00 give
                                                    // 08:00-22:00.
                                                    var end = d.hod_horafim == "00:00" ? cenSchedule.ToHour :
                                                              (cenSchedule.ToHour == "00:00" ? d.hod_horafim :
                                                              (d.hod_horafim.CompareTo(cenSchedule.ToHour) <= 0 ? d.hod_horafim : cenSchedule.ToHour));
                                                    // Both bounds are built on the requested date from
                                                    // the "HH:mm" text; a start or end in another format
                                                    // makes the substring or conversion throw.
                                                    var startDate = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(start.Substring(0, 2)), Convert.ToInt32(start.Substring(3, 2)), 0);
                                                    var endDate = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(end.Substring(0, 2)), Convert.ToInt32(end.Substring(3, 2)), 0);
                                                    // A window ending at "00:00" closes at midnight of
                                                    // the following day, so a 20:00-00:00 window spans
                                                    // four hours instead of ending before it starts.
                                                    if (end == "00:00") endDate = endDate.AddDays(1);

                                                    var schedules = new List<ScheduleDetail>();

                                                    // With no minimum duration, null or zero, the
                                                    // facility shows its rates but no slots.
                                                    var minDur = rec.rec_duracaomin ?? 0;

                                                    if (minDur > 0 && taxas != null)
                                                    {
                                                        var duracao = rec.rec_duracaomin ?? 0;
                                                        // Slots are laid back to back from the window start,
                                                        // each one minimum duration long. Example: window
                                                        // 09:00-12:00 with 60 minutes gives 09:00-10:00,
                                                        // 10:00-11:00 and 11:00-12:00; the loop stops when
                                                        // the next end, 13:00, passes 12:00. A tail shorter
                                                        // than one duration is dropped.
                                                        var sessionEnd = startDate.AddMinutes(duracao);

                                                        while (sessionEnd <= endDate)
                                                        {
                                                            var fromHour = sessionEnd.AddMinutes(-duracao).ToString("HH:mm");
                                                            var toHour = sessionEnd.ToString("HH:mm");

                                                            // A slot is listed only if one rate covers it from
                                                            // start to end and is not switched off for the
                                                            // date's weekday. A slot ending at "00:00" is
                                                            // compared as "24:00" so it sorts after every other
                                                            // hour, and a rate ending at "00:00" covers up to
                                                            // midnight.
                                                            if (taxas.Any(t => t.rtax_hinicio != null &&
                                                                t.rtax_htermino != null &&
                                                                t.rtax_hinicio.CompareTo(fromHour) <= 0 &&
                                                                (t.rtax_htermino == "00:00" || t.rtax_htermino.CompareTo(toHour == "00:00" ? "24:00" : toHour) >= 0) &&
                                                                ((date.DayOfWeek == DayOfWeek.Monday && t.rtax_seg != false) ||
                                                                (date.DayOfWeek == DayOfWeek.Tuesday && t.rtax_ter != false) ||
                                                                (date.DayOfWeek == DayOfWeek.Wednesday && t.rtax_qua != false) ||
                                                                (date.DayOfWeek == DayOfWeek.Thursday && t.rtax_qui != false) ||
                                                                (date.DayOfWeek == DayOfWeek.Friday && t.rtax_sex != false) ||
                                                                (date.DayOfWeek == DayOfWeek.Saturday && t.rtax_sab != false) ||
                                                                (date.DayOfWeek == DayOfWeek.Sunday && t.rtax_dom != false))))
                                                            {
                                                                // Both limits count back from the slot start:
                                                                // bookings open rec_resminantes minutes before it
                                                                // and close rec_resmindps minutes before it.
                                                                // Example: a 10:00 slot with 1440 and 60 opens at
                                                                // 10:00 the day before and closes at 09:00.
                                                                var canScheduleFrom = sessionEnd.AddMinutes(-duracao - (rec.rec_resminantes ?? 0));
                                                                var canScheduleUntil = sessionEnd.AddMinutes(-duracao - (rec.rec_resmindps ?? 0));
                                                                // A booking occupies the slot when it overlaps it
                                                                // strictly; one that ends exactly at the slot start
                                                                // or begins exactly at its end does not count.
                                                                var splittedSchedules = lstReservas.Where(h => (h.FromDate < sessionEnd && h.ToDate > sessionEnd.AddMinutes(-duracao))).ToList();
                                                                var scholedInUserActivities = input.PersonId.HasValue ? splittedSchedules.Any(h => h.Id == input.PersonId.Value) : false;
                                                                // Occupancy in whole percent of the facility's
                                                                // capacity, with integer division; a null or zero
                                                                // capacity counts as one. Example: 3 bookings with
                                                                // capacity 10 give 30; 1 with capacity 3 gives 33;
                                                                // 12 with capacity 10 give 120, capped to 100 below.
                                                                var vacancy = ((splittedSchedules.Count() * 100) / (rec.rec_lotacao != 0 ? rec.rec_lotacao ?? 1 : 1));
                                                                vacancy = vacancy > 100 ? 100 : vacancy;
                                                                // A closure without hours closes the slot whatever
                                                                // its time. Otherwise the overlap test is inclusive
                                                                // at both ends, so a closure ending exactly at the
                                                                // slot start also marks the slot closed.
                                                                var closed = lstEncerramentos.Any(e => e.hod_horaini == null ||
                                                                                                       e.hod_horafim == null ||
                                                                                                       (e.hod_horaini.CompareTo(toHour == "00:00" ? "24:00" : toHour) <= 0 &&
                                                                                                       (e.hod_horafim == "00:00" || e.hod_horafim.CompareTo(fromHour) >= 0)));
                                                                // FromDate and ToDate hold only the date of the day;
                                                                // the slot's times are in FromHour and ToHour.
                                                                // MovId, From and Until come from the caller's own
                                                                // overlapping booking, if any.
                                                                schedules.Add(new ScheduleDetail
                                                                {
                                                                    Id = d.hod_id,
                                                                    FromDate = startDate.Date,
                                                                    ToDate = startDate.Date,
                                                                    Closed = closed,
                                                                    MovId = splittedSchedules.FirstOrDefault(h => h.Id == input.PersonId.GetValueOrDefault(Guid.Empty))?.MovId,
                                                                    From = splittedSchedules.FirstOrDefault(h => h.Id == input.PersonId.GetValueOrDefault(Guid.Empty))?.FromHour,
                                                                    Until = splittedSchedules.FirstOrDefault(h => h.Id == input.PersonId.GetValueOrDefault(Guid.Empty))?.ToHour,
                                                                    FromHour = fromHour,
                                                                    ToHour = toHour,
                                                                    WeekDay = (DayOfWeek)(d.hod_diasemana - 1),
                                                                    Vacancy = vacancy,
                                                                    MaximumCheckin = d.hod_lotcheckin ?? 0,
                                                                    Scheduled = scholedInUserActivities,
                                                                    CanSchedule = !closed &&
                                                                                  !hasAlreadyScheduled &&
                                                                                  !scholedInUserActivities &&
                                                                                  vacancy < 100 &&
                                                                                  canScheduleFrom <= DateTime.Now &&
                                                                                  canScheduleUntil >= DateTime.Now &&
                                                                                  sessionEnd.AddMinutes(-duracao) >= DateTime.Now
                                                                });
                                                            }

                                                            // The next slot starts where this one ended, so
                                                            // slots never overlap and leave no gaps.
                                                            sessionEnd = sessionEnd.AddMinutes(duracao);
                                                        }
                                                    }

                                                    return schedules.Where(l => l != null).ToList();
                                                }).ToList(),
                    Image = FileUtilities.ToBase64(rec.sporecfotos?.rfo_foto)
                };
                // The slot list is built by ToList inside the initializer, so it uses this
                // facility's rates before the next iteration replaces them.
                facilities.Add(item);
            }

            return facilities;
        }
        /// <summary>
        /// Unlike the slot loop, a weekday counts here only when its flag is exactly true; a null
        /// flag leaves that day out. DayOfWeek values run from Sunday to Saturday, which gives the
        /// order of the returned details.
        /// </summary>
        private List<ScheduleDetail> GetTaxesSchedDetails(sporectaxas t)
        {
            List<ScheduleDetail> details = new List<ScheduleDetail>();
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                switch (day)
                {
                    case DayOfWeek.Monday:
                        if (t.rtax_seg == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                    case DayOfWeek.Tuesday:
                        if (t.rtax_ter == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                    case DayOfWeek.Wednesday:
                        if (t.rtax_qua == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                    case DayOfWeek.Thursday:
                        if (t.rtax_qui == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                    case DayOfWeek.Friday:
                        if (t.rtax_sex == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                    case DayOfWeek.Saturday:
                        if (t.rtax_sab == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                    case DayOfWeek.Sunday:
                        if (t.rtax_dom == true)
                        {
                            details.Add(this.GetDetail(t, day));
                        }
                        break;
                }
            }
            return details;
        }

        /// <summary>
        /// Copies the rate's opening and closing hours as stored, "00:00" included, with no date
        /// and no id attached.
        /// </summary>
        private ScheduleDetail GetDetail(sporectaxas t, DayOfWeek d)
        {
            return new ScheduleDetail
            {
                FromHour = t.rtax_hinicio,
                ToHour = t.rtax_htermino,
                WeekDay = d
            };
        }
    }
}
