/*
 * Interface with no members, so implementing it adds no obligations.
 */
namespace Common.UI.Interfaces.MenuItems
{
    public interface IContextMenuItemsFactory
    {
    }
}
