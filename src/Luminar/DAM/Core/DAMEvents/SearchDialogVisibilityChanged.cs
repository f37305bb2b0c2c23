/*
 * Aggregator event whose payload is a bool about the search dialog's visibility.
 */
using Prism.Events;

namespace Luminar.DAM.Core.DAMEvents
{
    public class SearchDialogVisibilityChanged : PubSubEvent<bool>
    {
    }
}
