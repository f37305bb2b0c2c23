/*
 * Writes warnings and errors to the trace listeners; a null message is passed on as null text.
 */
using System.Diagnostics;

namespace Common.Infrastructure.Logics.Loggers
{
    public static class Log
    {
        public static void Warning(object message) => Trace.TraceWarning(message?.ToString());

        public static void Error(object message) => Trace.TraceError(message?.ToString());
    }
}
