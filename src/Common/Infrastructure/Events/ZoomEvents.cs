/*
 * Prism events carrying whether the scale can now be reduced, or increased.
 */
using Prism.Events;

namespace Common.Infrastructure.Events
{
    public static class ZoomEvents
    {
        public class IsCanReduceScaleChangedEvent : PubSubEvent<bool>
        {
        }

        public class IsCanIncreaseScaleChangedEvent : PubSubEvent<bool>
        {
        }
    }
}
