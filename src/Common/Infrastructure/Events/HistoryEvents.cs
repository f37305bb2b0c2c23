using System.Collections.Generic;
using Common.Core.Models.History;
using Prism.Events;

namespace Common.Infrastructure.Events
{
    /// <summary>
    /// Published by the history service when the steps of the open image change.
    /// </summary>
    public static class HistoryEvents
    {
        /// <summary>
        /// The steps, the newest first and the original last.
        /// </summary>
        public class StepsListChanged : PubSubEvent<IEnumerable<IHistoryStepInfo>>
        {
        }

        public class CurrentStepChanged : PubSubEvent<string>
        {
        }

        public class UndoRedoEnabledChanged : PubSubEvent<bool>
        {
        }
    }
}
