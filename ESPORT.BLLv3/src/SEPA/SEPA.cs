/*
 * Builds a summary of direct-debit activity and finds the next scheduled process run. GetSEPAInfo
 * counts eligible references and enrollments and rates the most recent emissions as success
 * percentages. It derives a status code and start time from the latest emission, then takes the
 * earliest upcoming time from the active schedules. The static helpers return a deferred query of
 * pending references and prefix a numeric account string. SetInsertDD loads the debts due for
 * charge through the client-debts manager.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Data.Entity;
using System.Linq;

namespace ESPORT.BLLv3.SEPA
{
    /// <summary>
    /// SEPA class
    /// </summary>
    public class SEPA : BaseManager
    {
        /// <summary>
        /// Get SEPA info
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SEPAInfo GetSEPAInfo(SEPAInputParameters request)
        {
            // The date is the cutoff for emissions and cancellations and defaults to now. The
            // scheduling section below ignores it and reads the clock directly.
            DateTime date = request.Date ?? DateTime.Now;
            // Only enrollments whose ins_mpid equals this value count toward Total.
            int dd = 5;

            // Fields this method never sets keep their defaults, for example when no emission
            // exists.
            var result = new SEPAInfo();
            // A reference counts if it is not cancelled, is active, and has an individual. It also
            // needs at least one active enrollment with the same reference, individual and method
            // id that either was never cancelled or has a cancellation date on or after the
            // cutoff.
            result.Total = db.spoSDDReferencias.Count(r => r.ref_nemissaoradcancelamento == null && r.ref_activa == true && r.spoindividuos != null
                                                     && db.spoinscricoes.Any(i => i.ins_refsdd == r.ref_referencia && i.ins_indid == r.ref_indidadesao && i.ins_mpid == dd && i.ins_status == true && (i.ins_jacancelou != true || i.ins_cancelarem >= date)));

            // last export
            var lastExport = db.spoSDDEmissoes.Where(s => s.sdd_tipoficheiro == "REC_COB"
                                                    && s.sdd_concluida == true
                                                    && s.sdd_status == true
                                                    && s.sdd_sentido == "E"
                                                    && s.sdd_data != null
                                                    && s.sdd_data <= date)
                             .OrderByDescending(s => s.sdd_data).FirstOrDefault();

            // The latest completed, active outgoing emission of type REC_COB is rated. The latest
            // active emission of any kind is rated separately below.
            if (lastExport != null)
            {
                int total = (lastExport.sdd_nregistos ?? 0);
                int num = (lastExport.sdd_nregistoserro ?? 0) + (lastExport.sdd_nregistoscancelados ?? 0);
                // Errors and cancellations count as failures. With integer division, 200 records
                // and 3+7 failures give 100 - 1000/200 = 95. With 3 failures, 300/200 truncates to
                // 1, giving 99. Zero records give 0.
                int success = total == 0 ? 0 : 100 - (num * 100) / total;
                // The value is capped at 100.
                result.SuccessPercentage = success >= 100 ? 100 : success;
            }

            // last booking 
            var lastBooking = db.spoSDDEmissoes.Where(s => s.sdd_status == true
                                                    && s.sdd_data != null
                                                    && s.sdd_data <= date)
                             .OrderByDescending(s => s.sdd_data).FirstOrDefault();
            // This emission may be incomplete or of any type or direction, as long as it is active
            // and not after the cutoff.
            if (lastBooking != null)
            {
                int total = (lastBooking.sdd_nregistos ?? 0);
                int num = (lastBooking.sdd_nregistoserro ?? 0) + (lastBooking.sdd_nregistoscancelados ?? 0);
                int success = total == 0 ? 0 : 100 - (num * 100) / total;
                result.LastExPercentage = success >= 100 ? 100 : success;
            }

            if (lastBooking != null)
            {
                // A completed emission at 100% gives 1. An incomplete one at 100% gives 0.
                // Anything below 100%, for example a completed emission at 98%, gives 3.
                result.Status = lastBooking.sdd_concluida == true && result.LastExPercentage >= 100 ? 1 :
                    (lastBooking.sdd_concluida != true && result.LastExPercentage >= 100 ? 0 : 3);
            }


            if (lastBooking != null)
            {
                // The start time is the emission's insert timestamp, not its sdd_data.
                result.StartDate = lastBooking.sdd_dtinsert;
            }

            // scheduling
            var scheduling = db.spoagendamentoprocessos.Where(p => p.apr_status == true && p.apr_prpid != 20000 && p.apr_prpid < 20006 && p.apr_scheduled == true
                                        && (p.apr_scheduleduntil == null || p.apr_scheduleduntil > DateTime.Now) );
            // The candidates are active, scheduled processes with apr_prpid below 20006 other than
            // 20000, whose end is unset or still ahead.
            if (scheduling != null)
            {
                // Enumerating runs the query, and each process proposes one candidate time.
                foreach (var item in scheduling)
                {
                    // MinValue means no time was found. It stays so for schedule types the switch
                    // does not handle.
                    var next = DateTime.MinValue;
                    switch (item.apr_scheduledaytype)
                    {
                        case (int)ESPORT.Interfaces.Enums.JobSchedulerOpton.Unique:
                            // A one-off run is its start value plus the schedule hour and minute,
                            // for example midnight plus 14:30 gives 14:30 that day. It is kept
                            // only while it lies in the future.
                            if (item.apr_scheduledfrom != null && (item.apr_scheduledfrom.Value.AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute)) > DateTime.Now)
                                next = item.apr_scheduledfrom.Value.AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                            break;

                        case (int)ESPORT.Interfaces.Enums.JobSchedulerOpton.EveryDay:
                            if (item.apr_scheduledfrom == null || DateTime.Today >= item.apr_scheduledfrom)
                            {
                                // Hour and minute are compared, so once the scheduled time has
                                // passed the run is placed tomorrow.
                                if (DateTime.Now > DateTime.Today.AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute))
                                    next = (DateTime.Today.AddDays(1).AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute));
                                else
                                    next = (DateTime.Today.AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute));
                            }
                            else
                            {
                                // If the start value lies ahead, the first daily run is on that
                                // value at the scheduled hour.
                                next = item.apr_scheduledfrom.Value.AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                            }

                            break;

                        case (int)ESPORT.Interfaces.Enums.JobSchedulerOpton.DayOfWeek:
                            // Example: a start on Friday (5) with day 1 moves (1 - 5 + 7) % 7 = 3
                            // days, to Monday.
                            if (DateTime.Today < item.apr_scheduledfrom)
                            {
                                // Moves from the start date to the first date on the schedule day
                                // of the week, where Sunday counts as 0.
                                next = item.apr_scheduledfrom.Value.AddDays((item.apr_scheduleday.Value - (int)item.apr_scheduledfrom.Value.DayOfWeek + 7) % 7).AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                            }
                            else
                            {
                                int day = item.apr_scheduleday.Value % 7;
                                // Example: today Wednesday (3) and day 0 take four steps to
                                // Sunday. The loop never runs more than six times.
                                var firstDate = DateTime.Today;
                                // DayOfWeek counts Sunday as 0, and the day is taken modulo 7 as
                                // above, so a Sunday stored as 7 is found too. If today already
                                // matches, today is used even when the hour has passed.
                                while ((int)firstDate.DayOfWeek != day)
                                {
                                    firstDate = firstDate.AddDays(1);
                                }

                                next = firstDate.AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                            }

                            break;

                        case (int)ESPORT.Interfaces.Enums.JobSchedulerOpton.DayOfMonth:
                            // A future start places the run in the start's month. A null day falls
                            // back to today's day number.
                            if (DateTime.Today < item.apr_scheduledfrom)
                            {
                                // A day that does not exist in that month, for example 31 in
                                // April, falls back to the month's last day.
                                next = new DateTime(item.apr_scheduledfrom.Value.Year, item.apr_scheduledfrom.Value.Month, Math.Min(item.apr_scheduleday ?? DateTime.Today.Day, DateTime.DaysInMonth(item.apr_scheduledfrom.Value.Year, item.apr_scheduledfrom.Value.Month)))
                                    .AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                            }
                            else
                            {
                                // When today is past the day, the run moves to next month. For
                                // example, today the 20th with day 15 gives the 15th of next
                                // month. When the day equals today, today is used even if the hour
                                // has passed.
                                if (DateTime.Today.Day > item.apr_scheduleday && item.apr_scheduleday != null)
                                {
                                    // AddMonths on today keeps the month step correct across year
                                    // ends. The day is then clamped to that month's length, so day
                                    // 31 becomes 30 in a 30-day month.
                                    var nextMonth = DateTime.Today.AddMonths(1);
                                    next = new DateTime(nextMonth.Year, nextMonth.Month, Math.Min(item.apr_scheduleday ?? DateTime.Today.Day, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month)))
                                    .AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                                }
                                else
                                {
                                    next = new DateTime(DateTime.Today.Year, DateTime.Today.Month, Math.Min(item.apr_scheduleday ?? DateTime.Today.Day, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)))
                                    .AddHours(item.apr_schedulehour.Value.Hour).AddMinutes(item.apr_schedulehour.Value.Minute);
                                }
                            }

                            break;
                    }

                    // Only a set time is taken. Later items replace it only with an earlier,
                    // set time.
                    if (next != DateTime.MinValue && (result.NextExecution == null || next < result.NextExecution))
                        result.NextExecution = next;
                }
            }

            // NextExecution stays null when no process produced a time.
            return result;
        }


        /// <summary>
        /// Data access - ref SEPA
        /// </summary>
        /// <param name="db"></param>
        /// <param name="periodicity"></param>
        /// <returns></returns>
        public static IQueryable<spoSDDReferencias> GetReferences(ESDataModel db, string periodicity)
        {
            // Without a periodicity, a reference is pending if it is not cancelled and was never
            // sent or was received later than sent, comparing emission numbers. With one, a period
            // row of that periodicity must meet the same rule, or the reference has no period rows
            // at all. The query is untracked and deferred, so db must still be open when it is
            // enumerated.
            if (string.IsNullOrWhiteSpace(periodicity))
                return db.spoSDDReferencias.AsNoTracking().Where(p => p.ref_nemissaoradcancelamento == null && (p.ref_nemissaoenvcob == null || p.ref_nemissaoreccob > p.ref_nemissaoenvcob));
            else
                return db.spoSDDReferencias.AsNoTracking().Where(p => p.ref_nemissaoradcancelamento == null && (p.spoSDDReferenciasPeriodos.Any(pr => pr.rep_periodicidade == periodicity && (pr.rep_nemissaoenvcob == null || pr.rep_nemissaoreccob > pr.rep_nemissaoenvcob))
                                                                          || !p.spoSDDReferenciasPeriodos.Any()));
        }

        /// <summary>
        /// Convert from NIB to IBAN
        /// </summary>
        /// <param name="iban_nib"></param>
        /// <returns></returns>
        public static string IBANFromNIB(string iban_nib)
        {
            // Null, empty or whitespace input gives an empty string.
            if (string.IsNullOrWhiteSpace(iban_nib))
                return "";

            // If the first two characters are not a number, the value is returned unchanged.
            if (!int.TryParse(iban_nib?.Substring(0, 2), out _))
                return iban_nib;

            // A digit-leading value such as "0035…" becomes "PT500035…".
            return "PT50" + iban_nib;
        }

        public void SetInsertDD(BLLv3.ClientDebts.ClientDebts.DebtParameters debtParameters)
        {
            // The manager is disposed when the block ends.
            using (BLLv3.ClientDebts.ClientDebts debtsManager = new BLLv3.ClientDebts.ClientDebts())
            {
                var debts = debtsManager.GetDebtsForCharge(debtParameters);
                foreach (var custumer in debts.lstDebts)
                {

                }
            }
        }
    }

}
