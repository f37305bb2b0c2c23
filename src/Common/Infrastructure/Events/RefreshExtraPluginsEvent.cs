using Prism.Events;

namespace Common.Infrastructure.Events
{
    /// <summary>
    /// The extra plug-ins were used: their list is to be read again.
    /// </summary>
    public class RefreshExtraPluginsEvent : PubSubEvent
    {
    }
}
