/*
 * Takes the right panel view whose navigation logging ends.
 */
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Interfaces.Loggers
{
    public interface INavigationLogger
    {
        void End(NavigationToViewRightPanelEnum view);
    }
}
