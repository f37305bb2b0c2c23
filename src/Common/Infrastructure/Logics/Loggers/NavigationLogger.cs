using System.Diagnostics;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Interfaces.Loggers;

namespace Common.Infrastructure.Logics.Loggers
{
    /// <summary>
    /// Writes to the trace log how long the way to a view took, counted from the logger's start or the previous view's end.
    /// </summary>
    public class NavigationLogger : INavigationLogger
    {
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public void End(NavigationToViewRightPanelEnum view)
        {
            Trace.TraceInformation($"Navigation to {view}: {_stopwatch.ElapsedMilliseconds} ms");
            _stopwatch.Restart();
        }
    }
}
