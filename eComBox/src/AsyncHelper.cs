/*
 * Blocking bridge over async code: each RunSync overload starts the delegate on the default
 * thread-pool scheduler, then blocks the caller until the resulting task finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace eComBox {
    public static class AsyncHelper {
        private static readonly TaskFactory _taskFactory = new TaskFactory(
            CancellationToken.None,
            TaskCreationOptions.None,
            TaskContinuationOptions.None,
            TaskScheduler.Default); // ensure default scheduler to prevent deadlocks

        public static TResult RunSync<TResult>(Func<Task<TResult>> func) {
            // StartNew on an async delegate yields Task<Task<TResult>>; Unwrap collapses it to the
            // inner task, and GetResult blocks and rethrows the first failure directly rather than
            // as an AggregateException.
            return _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        public static void RunSync(Func<Task> func) {
            _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }
    }
}
