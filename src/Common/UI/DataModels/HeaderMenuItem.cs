using Common.UI.Interfaces.MenuItems;

namespace Common.UI.DataModels
{
    /// <summary>
    /// A menu's title line: shown, never checked.
    /// </summary>
    public class HeaderMenuItem : ICommonMenuItem
    {
        public HeaderMenuItem(string header)
        {
            Header = header;
        }

        public string Header { get; }

        public bool IsChecked
        {
            get => false;
            set
            {
            }
        }
    }
}
