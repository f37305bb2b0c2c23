using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Common.Infrastructure.Common.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Goes on after the await on any thread.
        /// </summary>
        public static ConfiguredTaskAwaitable FreeContext(this Task task) => task.ConfigureAwait(false);

        /// <summary>
        /// Goes on after the await in the caller's context (the UI thread for a view model).
        /// </summary>
        public static ConfiguredTaskAwaitable KeepContext(this Task task) => task.ConfigureAwait(true);
    }
}
