/*
 * Relays history events from the aggregator to the history panel. The constructor subscribes three
 * handlers on the UI thread. Two of them re-raise the steps list and the current step id as plain
 * events, and the third stores the undo/redo flag that CanExecuteUndoRedoHistory reports.
 */
using System;
using System.Collections.Generic;
using Common.Core.Models.History;
using Common.Infrastructure.Events;
using Prism.Events;

namespace Common.UI.Controls.History.Models
{
    /// <summary>
    /// Follows the history service's events for the history panel.
    /// </summary>
    public class HistoryStepsModel
    {
        /// <summary>
        /// Starts as true, so undo and redo count as allowed until the first enabled-changed event
        /// says otherwise.
        /// </summary>
        private bool _isUndoRedoEnabled = true;

        public event Action<IEnumerable<IHistoryStepInfo>> HistoryStepsListChanged;
        public event Action<string> HistoryCurrentStepChanged;

        public HistoryStepsModel(IEventAggregator eventAggregator)
        {
            // The subscriptions are made here, so events published before construction are not
            // seen, and every handler runs on the UI thread.
            eventAggregator.GetEvent<HistoryEvents.StepsListChanged>().Subscribe(OnStepsListChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<HistoryEvents.CurrentStepChanged>().Subscribe(OnCurrentStepChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<HistoryEvents.UndoRedoEnabledChanged>().Subscribe(OnUndoRedoEnabledChanged, ThreadOption.UIThread);
        }

        public bool CanExecuteUndoRedoHistory()
        {
            return _isUndoRedoEnabled;
        }

        private void OnStepsListChanged(IEnumerable<IHistoryStepInfo> list)
        {
            // The list is re-raised unchanged; with no listeners, nothing happens.
            HistoryStepsListChanged?.Invoke(list);
        }

        private void OnCurrentStepChanged(string id)
        {
            HistoryCurrentStepChanged?.Invoke(id);
        }

        private void OnUndoRedoEnabledChanged(bool isEnabled)
        {
            _isUndoRedoEnabled = isEnabled;
        }
    }
}
