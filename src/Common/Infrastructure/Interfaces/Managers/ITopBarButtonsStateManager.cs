/*
 * Contract for applying a top-bar buttons state to a given view, with a flag saying whether
 * plug-in mode is on.
 */
using Common.Infrastructure.DataModels;
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Interfaces.Managers
{
    public interface ITopBarButtonsStateManager
    {
        void SetState(NavigationToViewEnum view, TopBarButtonsState state, bool isPluginMode);
    }
}
