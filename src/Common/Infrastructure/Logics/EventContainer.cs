using Prism.Events;

namespace Common.Infrastructure.Logics
{
    /// <summary>
    /// The program's one event aggregator, for the parts that are not handed one.
    /// </summary>
    public class EventContainer
    {
        public static EventContainer EventInstance { get; } = new EventContainer();

        public IEventAggregator EventAggregator { get; } = new EventAggregator();
    }
}
