/*
 * Prism event whose payload is the BlockingProgressInfo to display.
 */
using Common.Infrastructure.DataModels;
using Prism.Events;

namespace Common.Infrastructure.Events.UIEvents
{
    public class ShowProgress : PubSubEvent<BlockingProgressInfo>
    {
    }
}
