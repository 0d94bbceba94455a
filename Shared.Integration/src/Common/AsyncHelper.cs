/*
 * Runs asynchronous delegates to completion from synchronous code by starting them on the default
 * thread-pool scheduler and blocking the caller until the unwrapped task finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Integration.Common
{
    public static class AsyncHelper
    {
        /// <summary>
        /// With TaskScheduler.Default, the delegate starts on a pool thread rather than the
        /// caller's context, so its continuations don't need the thread that GetResult blocks.
        /// </summary>
        private static readonly TaskFactory _taskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
            => _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();

        public static void RunSync(Func<Task> func)
            => _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
    }
}
