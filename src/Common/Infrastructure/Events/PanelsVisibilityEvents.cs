using Prism.Events;

namespace Common.Infrastructure.Events
{
    /// <summary>
    /// A panel is shown or hidden: published by whoever changes it, followed by the main content and the panels menu.
    /// </summary>
    public static class PanelsVisibilityEvents
    {
        public class StripePanelVisibilityChanged : PubSubEvent<bool>
        {
        }

        public class RightPanelVisibilityChanged : PubSubEvent<bool>
        {
        }

        public class ImageAttributesPanelVisibilityChanged : PubSubEvent<bool>
        {
        }
    }
}
