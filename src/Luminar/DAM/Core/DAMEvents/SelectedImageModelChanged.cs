/*
 * Aggregator event whose payload carries the newly selected image model.
 */
using Luminar.DAM.Core.DataModels;
using Prism.Events;

namespace Luminar.DAM.Core.DAMEvents
{
    public class SelectedImageModelChanged : PubSubEvent<SelectedImageChangedParameters>
    {
    }
}
