/*
 * Prism event carrying whether an export finished or was cancelled.
 */
using Common.Infrastructure.Enums;
using Prism.Events;

namespace Common.Infrastructure.Events.ExportEvents
{
    public class ExportFinished : PubSubEvent<ExportResultEnum>
    {
    }
}
