using System.Windows.Input;
using Common.MVVM;
using Common.UI.Interfaces.MenuItems;

namespace Common.UI.DataModels
{
    /// <summary>
    /// A menu line with a check mark that runs its command, with itself as the parameter, when chosen.
    /// </summary>
    public class SelectableMenuItem : ObservableItem, ICommonMenuItem
    {
        private bool _isChecked;

        public SelectableMenuItem(string header, ICommand command)
        {
            Header = header;
            Command = command;
        }

        public string Header { get; }

        public ICommand Command { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
    }
}
