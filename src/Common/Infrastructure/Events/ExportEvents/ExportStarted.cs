/*
 * Prism event with no payload, marking the start of an export.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.ExportEvents
{
    public class ExportStarted : PubSubEvent
    {
    }
}
