/*
 * Creates the trace-based loggers. Each call returns a new instance, so two navigation loggers
 * never share a stopwatch.
 */
using Common.Infrastructure.Interfaces.Loggers;

namespace Common.Infrastructure.Logics.Loggers
{
    public static class LoggersFactory
    {
        public static IPerformanceLogger CreatePerformanceLogger() => new PerformanceLogger();

        public static INavigationLogger CreateNavigationLogger() => new NavigationLogger();
    }
}
