/*
 * Contract for the main navigation. It raises events when the current view, the stripe view model
 * or the web view changes. It also offers calls to initialise view models, set the first activated
 * view, show the activation view, adjust panel visibility on a module change, and close.
 */
using System;
using System.Threading.Tasks;
using Common.Core.Interfaces;

namespace Common.Infrastructure.Interfaces.Models
{
    public interface INavigationModel
    {
        event Action<object> CurrentViewChanged;

        event Action<object> CurrentStripeViewModelChanged;

        event Action<IView> WebViewChanged;

        void InitViewModels();

        void SetFirstActivatedView();

        Task ShowActivationViewAsync();

        void ChangePanelVisibilityOnModuleChanged();

        void Close();
    }
}
