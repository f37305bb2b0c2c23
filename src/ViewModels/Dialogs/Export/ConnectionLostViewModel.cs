/*
 * Exposes one cached command that, when run, raises CloseRequest so a subscriber can close the
 * view.
 */
using System;
using Common.MVVM;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Dialogs.Export
{
    public class ConnectionLostViewModel : ObservableItem
    {
        private DelegateCommand _closeWindowCommand;

        public event Action CloseRequest;

        /// <summary>
        /// Created on first read, then reused.
        /// </summary>
        public DelegateCommand CloseCommand =>
            _closeWindowCommand ?? (_closeWindowCommand = new DelegateCommand(OnClose));

        private void OnClose()
        {
            // Does nothing when no handler has subscribed.
            CloseRequest?.Invoke();
        }
    }
}
