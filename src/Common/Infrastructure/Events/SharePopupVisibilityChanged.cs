using Prism.Events;

namespace Common.Infrastructure.Events
{
    /// <summary>
    /// The share popup is opened or closed: by the top toolbar's Share button or by the popup itself.
    /// </summary>
    public class SharePopupVisibilityChanged : PubSubEvent<bool>
    {
    }
}
