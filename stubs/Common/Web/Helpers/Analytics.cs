// Stand-in for the analytics web service: each event is written to the trace log instead of being sent.
using System.Diagnostics;
using Common.Infrastructure.Logics.Special;

namespace Common.Web.Helpers
{
    public static class Analytics
    {
        public static void Send(AnalyticsEventsEnum analyticsEvent, object value = null)
        {
            Trace.TraceInformation($"Analytics: {analyticsEvent} {value}");
        }
    }
}
