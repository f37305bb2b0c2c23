/*
 * Contract for applying a settings-buttons state to a given view, with a plug-in flag passed
 * alongside.
 */
using Common.Infrastructure.DataModels;
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Interfaces.Managers
{
    public interface ISettingsButtonsStateManager
    {
        void SetState(NavigationToViewEnum view, SettingsButtonsState state, bool isPhotoshopPlugin);
    }
}
