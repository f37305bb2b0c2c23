/*
 * Takes a task and a phase name to log its execution time asynchronously.
 */
using System.Threading.Tasks;

namespace Common.Infrastructure.Interfaces.Loggers
{
    public interface IPerformanceLogger
    {
        Task LogExecutionTimeAsync(Task task, string phaseName);
    }
}
