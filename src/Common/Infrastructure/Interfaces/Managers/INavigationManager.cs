/*
 * Returns the module currently shown as a NavigationToViewEnum.
 */
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Interfaces.Managers
{
    public interface INavigationManager
    {
        NavigationToViewEnum GetCurrentModule();
    }
}
