/*
 * Contract for the right panel's navigation. It announces view changes, answers whether a given
 * mode is current, and switches to the settings view.
 */
using System;
using Common.Core.Interfaces;
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Interfaces.Models
{
    public interface IRightPanelNavigationModel
    {
        event Action<IView> CurrentViewChanged;

        bool IsCurrentMode(NavigationToViewRightPanelEnum mode);

        void SetSettingsView();
    }
}
