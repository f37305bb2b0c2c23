/*
 * Prism events carrying whether quick compare, or zoom, is now enabled.
 */
using Prism.Events;

namespace Common.Infrastructure.Events
{
    public static class TopToolbarEnabledEvents
    {
        public class QuickCompareEnabled : PubSubEvent<bool>
        {
        }

        public class ZoomEnabled : PubSubEvent<bool>
        {
        }
    }
}
