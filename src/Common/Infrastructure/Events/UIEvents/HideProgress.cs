/*
 * Prism event with no payload, the counterpart of ShowProgress.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.UIEvents
{
    public class HideProgress : PubSubEvent
    {
    }
}
