/*
 * Contract for a menu entry whose check state can be read and set.
 */
namespace Common.UI.Interfaces.MenuItems
{
    public interface ICommonMenuItem
    {
        bool IsChecked { get; set; }
    }
}
