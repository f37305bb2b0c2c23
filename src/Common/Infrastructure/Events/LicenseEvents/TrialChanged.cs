/*
 * Prism event with no payload, raised about a trial change.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.LicenseEvents
{
    public class TrialChanged : PubSubEvent
    {
    }
}
