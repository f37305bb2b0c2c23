using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Common.Infrastructure.Logics.Loggers;

namespace Common.Infrastructure.Common.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the rest of the method run on any thread instead of the caller's context.
        /// </summary>
        public static ConfiguredTaskAwaitable FreeContext(this Task task) => task.ConfigureAwait(false);

        /// <summary>
        /// Goes on after the await in the caller's context (the UI thread for a view model).
        /// </summary>
        public static ConfiguredTaskAwaitable KeepContext(this Task task) => task.ConfigureAwait(true);

        /// <summary>
        /// Lets the task run without waiting for it; its failure is observed and dropped.
        /// </summary>
        public static void DontAwait(this Task task)
        {
            task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Lets the task run without waiting for it; its failure is written to the log.
        /// </summary>
        public static void DontAwaitLogError(this Task task)
        {
            task.ContinueWith(t => Log.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
