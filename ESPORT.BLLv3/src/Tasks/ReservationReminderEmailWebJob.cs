/*
 * Runs reservation reminder emails as delayed background jobs and keeps a keyed set of delayed
 * tasks. ReservationReminderEmailWebJob waits its start delay on a pool task, passes its model and
 * connection string to ReservationReminderEmailProcessor, logs each stage and reports back through
 * a completion callback. SetJob must run before ScheduleJob for the delay to apply, and StopJob
 * cancels through the token source that ScheduleJob creates. ScheduledManager is one shared
 * instance holding ScheduledItem entries by id, and each item starts its worker after a delay and
 * then removes itself from the manager.
 */
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using Newtonsoft.Json;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace ESPORT.BLLv3.Tasks
{
    public class ReservationReminderEmailWebJob : Shared.Utils.Interfaces.IWebJob, IDisposable
    {
        public string Name => $"{"Process"}-{_model.apr_id}";
        public DateTime? StartAt { get; private set; }
        public int ID => _model.apr_id;
        public object ObjectState => _model;
        public string Description => null;
        public string ExecutionTime => null;
        public bool IsActive { get; private set; }
        public bool Running { get; private set; }
        public string ConnectionString { get; private set; }


        private volatile object _locker = new object();
        private spoagendamentoprocessos _model = null;
        private TimeSpan _startDelay;
        private CancellationTokenSource _tokenSource;
        private CancellationToken _cancellationToken;
        private Task _task;
        private ILogger _logger;

        public ReservationReminderEmailWebJob(spoagendamentoprocessos model, string connectionString, ILogger logger)
        {
            Running = false;
            ConnectionString = connectionString;
            _logger = logger;
            _model = model;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Parses "key=v;v,key2=v" text and returns the ids for one key, e.g. "a=1;null;x,b=2" with
        /// key "a" gives [1, null].
        /// </summary>
        public static List<int?> ParseMailModelArg(string args, string key)
        {
            var result = new List<int?>();
            // Null args return an empty list, not null.
            if (args != null)
            {
                var items = args.Split(',').ToList();
                if (items != null && items.Count() > 0)
                {
                    Dictionary<string, List<int?>> dic = new Dictionary<string, List<int?>>();
                    items.ForEach(e =>
                    {
                        var data = e.Split('=');
                        // Entries without exactly one '=' are skipped.
                        if (data != null && data.Count() == 2)
                        {
                            var arr = new List<int?>();
                            foreach (var p in data[1].Split(';'))
                            {
                                // Only the literal "null" adds a null; other non-integer tokens
                                // are dropped.
                                if (p == "null")
                                {
                                    arr.Add(null);
                                }
                                else
                                {
                                    if (int.TryParse(p, out var id))
                                    {
                                        arr.Add(id);
                                    }
                                }
                            }
                            // A key appearing twice makes Dictionary.Add throw ArgumentException,
                            // which ends the parse.
                            dic.Add(data[0], arr);
                        }
                    });
                    // When the key is absent, TryGetValue sets result to null, so callers get null
                    // here rather than an empty list.
                    dic.TryGetValue(key, out result);
                }
            }
            return result;
        }

        public void SetJob(TimeSpan interval, TimeSpan? startPoint, string operatorId)
        {
            // A null start point means the job runs as soon as it is scheduled.
            _startDelay = startPoint ?? TimeSpan.Zero;
        }

        public void StartJob()
        {
        }

        public void StopJob()
        {
            // Running is true only while SendAsync is in progress, so the message tells a stopped
            // send from a cancelled wait.
            var msg = Running ? "execução interrompida" : "cancelado o agendamento";
            _logger.LogEntry($"Tarefa de envio de email: {Name} será {msg} agora");
            // Cancellation fires after 100 ms; before ScheduleJob runs the source is null and the
            // call only logs.
            _tokenSource?.CancelAfter(100);
        }

        public bool UpdateJob(TimeSpan startPoint)
        {
            throw new NotSupportedException();
        }

        public void ScheduleJob(Func<IWebJob, bool> completeJobCallback)
        {
            _tokenSource = new CancellationTokenSource();
            _cancellationToken = _tokenSource.Token;
            // StartAt is local time, used here for the log line.
            StartAt = DateTime.Now.Add(_startDelay);
            _logger.LogEntry($"Tarefa de envio de email: {Name} agendada para {StartAt.Value.ToString("dd/MM/yyyy HH:mm:ss")}");
            // This catch only sees exceptions thrown while queuing the task. Faults and
            // cancellation inside the task are handled within it.
            try
            {
                _task = Task.Run(async () =>
                {
                    try
                    {
                        // Cancelling during this wait throws TaskCanceledException, caught below,
                        // so the processor is never built.
                        await Task.Delay(_startDelay, _cancellationToken);
                        ReservationReminderEmailProcessor processor = new ReservationReminderEmailProcessor(_model, ConnectionString);
                        _logger.LogEntry($"Tarefa de envio de email: {Name} será processada agora");
                        // Set only after the delay, so StopJob logs the interrupted-send message
                        // only once sending has begun.
                        Running = true;
                        await processor.SendAsync();
                        _logger.LogEntry($"Tarefa de envio de email: {Name} concluída");
                    }
                    catch (OperationCanceledException)
                    {
                        _logger.LogEntry($"Tarefa de envio de email: {Name} cancelada");
                    }
                    catch (Exception ex)
                    {
                        _logger.LogException(ex);
                    }
                    finally
                    {
                        Running = false;
                        // Reached after a send, a cancellation or an exception.
                        completeJobCallback?.Invoke(this);
                    }
                }, _cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
    }

    public class ScheduledItem
    {
        public CancellationTokenSource TokenSource { get; }
        public CancellationToken Token { get; }
        public int Id { get; private set; }
        public Task Worker { get; private set; }
        public DateTime Start { get; private set; }
        public double Delay { get; private set; }

        /// <summary>
        /// Starts its own timer at construction; worker must be an unstarted task, because Start is
        /// called on it later.
        /// </summary>
        public ScheduledItem(int id, Task worker, double delayMinutes, ScheduledManager manager)
        {
            Id = id;
            Worker = worker;
            TokenSource = new CancellationTokenSource();
            Token = TokenSource.Token;
            Start = DateTime.Now;
            Delay = delayMinutes;

            Task.Run(async () =>
            {
                // Minutes convert to milliseconds, e.g. 1.5 gives 90000; the cast drops any
                // fraction of a millisecond.
                await Task.Delay((int)(delayMinutes * 60 * 1000), Token);
                // Not reached if TokenSource is cancelled during the delay, so the worker then
                // never starts.
                worker.Start();
                // The continuation runs whether the worker completes, faults or is cancelled, so
                // the entry is removed in every case.
                await worker.ContinueWith(task => manager.RemoveItem(id));
            }, Token);
        }
    }

    public sealed class ScheduledManager
    {
        public Dictionary<int, ScheduledItem> Items { get; private set; }

        /// <summary>
        /// Lazy builds the single instance on first access to Instance.
        /// </summary>
        private static readonly Lazy<ScheduledManager> lazy
         = new Lazy<ScheduledManager>(() => new ScheduledManager());

        public static ScheduledManager Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        private volatile object locker = new object();

        private ScheduledManager()
        {
            Items = new Dictionary<int, ScheduledItem>();
        }

        /// <summary>
        /// Returns false and schedules nothing when the id is already present; otherwise the new
        /// item's delay timer starts inside the lock.
        /// </summary>
        public bool AddItem(int id, Task worker, double delayMinutes)
        {
            var result = false;
            lock (locker)
            {
                if (!Items.TryGetValue(id, out var entity))
                {
                    entity = new ScheduledItem(id, worker, delayMinutes, this);
                    result = true;
                    Items.Add(id, entity);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the id was present and removed; called by each item once its
        /// worker ends.
        /// </summary>
        public bool RemoveItem(int id)
        {
            var result = false;
            lock (locker)
            {
                if (Items.TryGetValue(id, out var item))
                {

                    result = Items.Remove(id);
                }
            }
            return result;
        }
    }
}
