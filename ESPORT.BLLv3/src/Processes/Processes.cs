/*
 * Reads and writes process schedule rows and their execution records through the db context
 * inherited from BaseManager. GetProcess filters schedule rows and, when asked for the next email,
 * computes each row's next send time from its day type, start date, day and hour, then keeps only
 * the row due soonest. The Create and Update methods turn request objects into entities through a
 * shared mapping helper that sets insert-only fields just for new entities; the Update methods
 * look the row up by key and save, while the Create methods only add to the context. Execution
 * records follow the same pattern in GetTask, CreateTask, UpdateTask and TaskFromRequest.
 */
using ESPORT.Contracts;
using ESPORT.Data.Scheduler;
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ESPORT.BLLv3.Processes
{
    public class Processes : BaseManager
    {
        public List<ProcessScheduler> GetProcess(ProcessSchedulerRequest request)
        {
            // A null Id or Filter drops that condition; GetNextEmail limits the rows to the email
            // process type before any times are computed.
            var result = db.spoagendamentoprocessos.Where(p => (request.Id == null || p.apr_id == request.Id) && (request.Filter == null || p.apr_app == request.Filter)
            && (!request.GetNextEmail || p.apr_prpid == (int)ESPORT.Enums.ProcessType.Email))
                .Select(p => new ProcessScheduler()
                {
                    PshApp = p.apr_app,
                    PshAppType = p.apr_apptype,
                    PshHandler = p.apr_handler,
                    PshSmsid = p.apr_smsid,
                    PshArgs = p.apr_args,
                    PshDtinserted = p.apr_dtinserted,
                    PshDtmodified = p.apr_dtmodified,
                    PshEmailid = p.apr_emailid,
                    PshFilterphrase = p.apr_filterphrase,
                    PshLastexecution = p.apr_lastexecution,
                    PshPrpid = p.apr_prpid,
                    PshId = p.apr_id,
                    PshScheduled = p.apr_scheduled,
                    PshScheduleday = p.apr_scheduleday,
                    PshScheduledaytype = p.apr_scheduledaytype,
                    PshScheduledfrom = p.apr_scheduledfrom,
                    PshScheduleduntil = p.apr_scheduleduntil,
                    PshSchedulehour = p.apr_schedulehour,
                    PshStatus = p.apr_status,
                    PshOpinserted = p.apr_opinserted,
                    PshOpmodified = p.apr_opmodified,
                    PshQuery = p.apr_query
                }).ToList();

            // En caso de que getNextEmail sea true calcular el próximo envío de mail de cada registro,
            // luego mantener solo el siguiente
            if (request.GetNextEmail && result != null)
            {
                // Every handled branch reads PshSchedulehour.Value, so such rows need an hour set;
                // only its hour and minute are added to a midnight date. A day type that matches
                // no case keeps the current moment as its next email.
                foreach (ProcessScheduler a in result)
                {
                    DateTime nextEmail = DateTime.Now;
                    switch (a.PshScheduledaytype)
                    {
                        case (int)Shared.Utils.Enums.enumScheduleDayType.Once:
                            // A one-off job runs on its start date at the schedule's hour and
                            // minute. Without a start date it falls back to the last execution,
                            // or to now when it never ran.
                            nextEmail = a.PshScheduledfrom != null ? ((DateTime)a.PshScheduledfrom).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute) : (a.PshLastexecution ?? nextEmail);
                            break;
                        case (int)Shared.Utils.Enums.enumScheduleDayType.EveryDay:
                            // While the start date is still ahead, the first send is that start
                            // date at the scheduled time; a null start date compares false and
                            // takes the daily rule below.
                            if (DateTime.Today < a.PshScheduledfrom)
                            {
                                nextEmail = ((DateTime)a.PshScheduledfrom).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);
                            }
                            else
                            {
                                // Verificar si la hora es posterior a la actual. Si es así, para hoy, sino para mañana
                                if (DateTime.Now > DateTime.Today.AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute))
                                {
                                    // Hour and minute are compared, so once the scheduled time has
                                    // passed the send moves to tomorrow. At 14:50 with a 14:30
                                    // schedule it gives tomorrow 14:30.
                                    nextEmail = DateTime.Today.AddDays(1).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);
                                }
                                else
                                {
                                    // Reached when the scheduled time is still ahead or equals the
                                    // current moment, so the send stays today.
                                    nextEmail = DateTime.Today.AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);
                                }
                            }
                            break;
                        case (int)Shared.Utils.Enums.enumScheduleDayType.Week:
                            // A null start date compares false and falls to the walk from today.
                            // For a future start the day offset is (day - start weekday + 7) % 7:
                            // a Wednesday start (3) with day 1 gives 5 days, the following Monday.
                            if (DateTime.Today < a.PshScheduledfrom)
                            {
                                // Moves from the start date, start date included, to the first
                                // date whose DayOfWeek (Sunday = 0) equals the schedule day.
                                nextEmail = ((DateTime)a.PshScheduledfrom).AddDays((a.PshScheduleday.Value - (int)((DateTime)a.PshScheduledfrom).DayOfWeek + 7) % 7).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute); ;
                            }
                            else
                            {
                                // Walks forward from today, today included, to the first date
                                // whose DayOfWeek (Sunday = 0) equals the schedule day modulo 7,
                                // as above, so a Sunday stored as 7 is found too.
                                DateTime nextOne = DateTime.Today;
                                // Example: on a Friday (5) with day 1 the loop steps three days to
                                // Monday; with day 5 it stays on today, even when the hour has
                                // already passed.
                                int sday = a.PshScheduleday.Value % 7;
                                while ((int)nextOne.DayOfWeek != sday)
                                {
                                    nextOne = nextOne.AddDays(1);
                                }
                                nextEmail = nextOne.AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);
                            }
                            break;
                        // Here PshScheduleday is a day of the month, clamped to the month's
                        // length, and a null day falls back to today's day number; day 31 in a
                        // 30-day month gives day 30.
                        case (int)Shared.Utils.Enums.enumScheduleDayType.Month:
                            // Según configuración es Día N de cada mes o Lunes de cada Mes, etc
                            if (DateTime.Today < a.PshScheduledfrom)
                            {
                                nextEmail = new DateTime(((DateTime)a.PshScheduledfrom).Year, ((DateTime)a.PshScheduledfrom).Month, Math.Min(a.PshScheduleday ?? DateTime.Today.Day, DateTime.DaysInMonth(((DateTime)a.PshScheduledfrom).Year, ((DateTime)a.PshScheduledfrom).Month))).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);
                            }
                            else
                            {
                                // A null day compares false and takes the current-month branch.
                                // Example: on day 20 with day 15 the send moves to day 15 of next
                                // month; on day 10 it stays on day 15 of this month.
                                if (DateTime.Today.Day > a.PshScheduleday && a.PshScheduleday != 0)
                                {
                                    nextEmail = new DateTime(DateTime.Today.AddMonths(1).Year, DateTime.Today.AddMonths(1).Month, Math.Min(a.PshScheduleday ?? DateTime.Today.Day, DateTime.DaysInMonth(DateTime.Today.AddMonths(1).Year, DateTime.Today.AddMonths(1).Month))).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);
                                }
                                else
                                {
                                    // When today is the schedule day, today's date is used even if
                                    // the hour has passed; that value then fails the later check
                                    // against the current time.
                                    nextEmail = new DateTime(DateTime.Today.Year, DateTime.Today.Month, Math.Min(a.PshScheduleday ?? DateTime.Today.Day, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month))).AddHours(a.PshSchedulehour.Value.Hour).AddMinutes(((DateTime)a.PshSchedulehour).Minute);

                                }
                            }
                            break;
                    }
                    // Only this path sets PshNextEmail, so rows returned without GetNextEmail
                    // carry no computed send time.
                    a.PshNextEmail = nextEmail;
                }
                // Una vez se tienen todos los mails próximos a enviarse se toman solo los que están despúes de hoy y se trae el siguiente
                if (result.Any(a => a.PshNextEmail > DateTime.Now))
                {
                    // Only sends after the current moment count; OrderBy is stable, so a tie on
                    // the earliest time picks the row that came first from the query.
                    ProcessScheduler next = result.Where(a => a.PshNextEmail > DateTime.Now).OrderBy(a => a.PshNextEmail).FirstOrDefault();

                    // The list is cut to rows sharing the soonest row's PshId; when no computed
                    // send lies in the future this step is skipped and all rows come back with
                    // their times.
                    result = result.Where(a => a.PshId == next.PshId).ToList();
                }
            }

            return result != null ? result.ToList() : new List<ProcessScheduler>();

        }

        public List<ProcessScheduler> CreateProcess(ProcessSchedulerRequest request)
        {
            // Only queues the new entity in the context and returns null; no SaveChanges call is
            // made here, so the row is written only when the context is saved later.
            db.spoagendamentoprocessos.Add(ProcessFromRequest(request.Process));
            return null;
        }

        public List<ProcessScheduler> UpdateProcess(ProcessSchedulerRequest request)
        {
            // Find looks up by primary key and returns a tracked entity, so the in-place mapping
            // below is picked up by SaveChanges; a key that is not found inserts a new row
            // instead.
            var process = db.spoagendamentoprocessos.Find(request.Process.PshId);
            if (process == null)
                db.spoagendamentoprocessos.Add(ProcessFromRequest(request.Process));
            else
                ProcessFromRequest(request.Process, process);

            db.SaveChanges();
            return null;
        }

        /// <summary>
        /// With no entity given, creates one and sets the insert-only fields: insert time, app, app
        /// type, inserting operator and process type. For an existing entity those stay unchanged,
        /// while every other field and the modified time are overwritten from the request on each
        /// call, nulls included.
        /// </summary>
        private spoagendamentoprocessos ProcessFromRequest(ProcessScheduler request, spoagendamentoprocessos process = null)
        {
            if (process == null)
            {
                process = new spoagendamentoprocessos();
                process.apr_dtinserted = DateTime.Now;
                process.apr_app = request.PshApp;
                process.apr_apptype = request.PshAppType;
                process.apr_opinserted = request.PshOpinserted;
                process.apr_prpid = request.PshPrpid;
            }
            process.apr_args = request.PshArgs;
            process.apr_dtmodified = DateTime.Now;
            process.apr_emailid = request.PshEmailid;
            process.apr_filterphrase = request.PshFilterphrase;
            process.apr_handler = request.PshHandler;
            process.apr_opmodified = request.PshOpmodified;
            process.apr_query = request.PshQuery;
            process.apr_scheduled = request.PshScheduled;
            process.apr_scheduleday = request.PshScheduleday;
            process.apr_scheduledaytype = request.PshScheduledaytype;
            process.apr_scheduledfrom = request.PshScheduledfrom;
            process.apr_scheduleduntil = request.PshScheduleduntil;
            process.apr_schedulehour = request.PshSchedulehour;
            process.apr_smsid = request.PshSmsid;
            process.apr_status = request.PshStatus;

            return process;
        }

        /// <summary>
        /// Returns one more than the highest apr_id, or 0 for an empty table; ids 1, 4 and 7 give
        /// 8.
        /// </summary>
        public int GetNextId()
        {
            return db.spoagendamentoprocessos.Any()
                ? db.spoagendamentoprocessos.Max(ap => ap.apr_id) + 1
                : 0;
        }

        public List<ProcessExecution> GetTask(ProcessSchedulerRequest request)
        {
            // A null Id returns every execution record, with no other filter applied.
            return db.spoprocessos.Where(p => (request.Id == null || p.prc_id == request.Id))
            .Select(p => new ProcessExecution()
            {
                PexCurrentitem = p.prc_itemcorrente,
                PexDtinserted = p.prc_inicio,
                PexFinish = p.prc_termino,
                PexId = p.prc_id,
                PexLink = p.prc_link,
                PexNitems = p.prc_nitens,
                PexObs = p.prc_obs,
                PexOpinserted = p.prc_opinserted,
                PexResult = p.prc_result,
                PexStart = p.prc_inicio,
                PexNitemsok = p.prc_nitemsok,
                PexPshargs = p.prc_pshargs,
                PexPshfilterphrase = p.prc_pshfilterphrase,

                PexPshid = p.prc_pshid,
                PexPshquery = p.prc_pshquery,
                PexState = p.prc_state
            }).ToList();
        }

        public List<ProcessExecution> CreateTask(ProcessSchedulerRequest request)
        {
            // Like CreateProcess, only queues the entity in the context and returns null without
            // saving.
            db.spoprocessos.Add(TaskFromRequest(request.Task));
            return null;
        }

        public List<ProcessExecution> UpdateTask(ProcessSchedulerRequest request)
        {
            // Same upsert as UpdateProcess, keyed by PexId: a tracked record is updated in place,
            // a missing one is inserted, and both are saved here.
            var task = db.spoprocessos.Find(request.Task.PexId);
            if (task == null)
                db.spoprocessos.Add(TaskFromRequest(request.Task));
            else
                TaskFromRequest(request.Task, task);

            db.SaveChanges();
            return null;
        }

        /// <summary>
        /// New entities get the insert time, inserting operator and prc_pshid only on creation, so
        /// an update never changes which schedule a record belongs to; the remaining fields are
        /// copied from the request on every call.
        /// </summary>
        private spoprocessos TaskFromRequest(ProcessExecution request, spoprocessos task = null)
        {
            if (task == null)
            {
                task = new spoprocessos();
                task.prc_opinserted = request.PexOpinserted;
                task.prc_dtinserted = DateTime.Now;
                task.prc_pshid = request.PexPshid;
            }
            task.prc_inicio = request.PexStart;
            task.prc_itemcorrente = request.PexCurrentitem;
            task.prc_link = request.PexLink;
            task.prc_nitens = request.PexNitems;
            task.prc_nitemsok = request.PexNitemsok;
            task.prc_obs = request.PexObs;
            task.prc_pshargs = request.PexPshargs;
            task.prc_pshfilterphrase = request.PexPshfilterphrase;
            task.prc_pshquery = request.PexPshquery;
            task.prc_result = request.PexResult;
            task.prc_state = request.PexState;
            task.prc_inicio = request.PexStart;
            task.prc_termino = request.PexFinish;

            return task;
        }
    }
}
