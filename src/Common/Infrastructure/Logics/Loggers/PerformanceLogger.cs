using System.Diagnostics;
using System.Threading.Tasks;
using Common.Infrastructure.Interfaces.Loggers;

namespace Common.Infrastructure.Logics.Loggers
{
    /// <summary>
    /// Writes to the trace log how long a phase of work took.
    /// </summary>
    public class PerformanceLogger : IPerformanceLogger
    {
        public async Task LogExecutionTimeAsync(Task task, string phaseName)
        {
            var stopwatch = Stopwatch.StartNew();
            await task;
            Trace.TraceInformation($"{phaseName}: {stopwatch.ElapsedMilliseconds} ms");
        }
    }
}
