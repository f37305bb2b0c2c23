/*
 * Turns the program's navigation and panel events into .NET events for the top toolbar. Initialize
 * subscribes to the aggregator's events with delivery on the UI thread and applies the current
 * module at once. Each module change lets the state manager refill the shared button state, which
 * is then raised flag by flag and read by the CanExecute getters. Onboarding mode clears the
 * buttons and keeps module changes from refilling them until it ends. Panel toggles publish the
 * opposite of the last visibility received rather than setting it here.
 */
using System;
using Common.Core.Interfaces;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.DataModels;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Interfaces.Managers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Mediators;
using Prism.Events;

namespace Luminar.TopBar.Models
{
    /// <summary>
    /// Which top toolbar buttons are enabled in the module shown, and which panels are visible.
    /// </summary>
    public class TopToolbarEnabledModel
    {
        private readonly INodeNavigator _nodeNavigator;
        private readonly IPluginHelper _pluginHelper;
        private readonly INavigationManager _navigationManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITopBarButtonsStateManager _topBarButtonsStateManager;
        /// <summary>
        /// Refilled by the state manager on each module change outside onboarding; the getters and
        /// the raised events all read this one object.
        /// </summary>
        private readonly TopBarButtonsState _topBarButtonsState;
        /// <summary>
        /// Last visibility received from the panel events; false until the first one arrives, so a
        /// toggle before then publishes true.
        /// </summary>
        private bool _isStripePanelVisible;
        private bool _isRightPanelVisible;
        private bool _isImageAttributesPanelVisible;

        /// <summary>
        /// Raised on every module navigation, during onboarding too.
        /// </summary>
        public event Action<NavigationToViewEnum> ViewModuleChanged;
        public event Action<NavigationToViewRightPanelEnum> RightPanelViewChanged;
        /// <summary>
        /// Carries no value: listeners ask GetIsShareCanExecute again.
        /// </summary>
        public event Action SharePopupCanExecuteAction;
        public event Action<bool> LibraryButtonEnabledChanged;
        public event Action<bool> DevelopButtonEnabledChanged;
        public event Action<bool> CatalogNavigationEnabledChanged;
        public event Action<bool> RightPanelModeButtonsEnabledChanged;
        public event Action<bool> PanelsViewButtonVisibilityChangedAction;
        public event Action<bool> LeftPanelVisibilityChangedAction;
        public event Action<bool> RightPanelVisibilityChangedAction;
        public event Action<bool> ImageAttributesPanelVisibilityChangedAction;

        public TopToolbarEnabledModel(INodeNavigator nodeNavigator, IPluginHelper pluginHelper, INavigationManager navigationManager,
            IEventAggregator eventAggregator, IRightPanelNavigationModel rightPanelNavigationModel, ITopBarButtonsStateManager topBarButtonsStateManager)
        {
            _nodeNavigator = nodeNavigator;
            _pluginHelper = pluginHelper;
            _navigationManager = navigationManager;
            _eventAggregator = eventAggregator;
            _topBarButtonsStateManager = topBarButtonsStateManager;
            _topBarButtonsState = new TopBarButtonsState();
        }

        /// <summary>
        /// Call once: each call adds another set of subscriptions. The direct call at the end sets
        /// the buttons without waiting for the first navigation event.
        /// </summary>
        public void Initialize(IDispatcher dispatcher)
        {
            _eventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(OnNavigationToModule, ThreadOption.UIThread);
            _eventAggregator.GetEvent<NavigationToModuleRightPanelEvent>().Subscribe(OnNavigationToRightPanel, ThreadOption.UIThread);
            _eventAggregator.GetEvent<PanelsVisibilityEvents.StripePanelVisibilityChanged>().Subscribe(OnStripePanelVisibilityChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<PanelsVisibilityEvents.RightPanelVisibilityChanged>().Subscribe(OnRightPanelVisibilityChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<PanelsVisibilityEvents.ImageAttributesPanelVisibilityChanged>().Subscribe(OnImageAttributesPanelVisibilityChanged, ThreadOption.UIThread);

            OnNavigationToModule(_navigationManager.GetCurrentModule());
        }

        public bool GetIsCurrentNodeTrash()
        {
            return _nodeNavigator.IsCurrentNodeTrash;
        }

        public bool GetAdjustersCommandCanExecute()
        {
            return _topBarButtonsState.IsEnabledAdjusters;
        }

        public bool GetIsShareCanExecute()
        {
            return _topBarButtonsState.IsEnabledShare;
        }

        /// <summary>
        /// Both plug-in mode and the state flag are needed, so outside plug-in mode Apply and
        /// Cancel stay disabled whatever the state says.
        /// </summary>
        public bool GetIsApplyCommandCanExecute()
        {
            return _pluginHelper.IsPluginMode && _topBarButtonsState.IsEnabledApplyCancel;
        }

        public bool GetIsCancelCommandCanExecute()
        {
            return _pluginHelper.IsPluginMode && _topBarButtonsState.IsEnabledApplyCancel;
        }

        public void ShowDevelop()
        {
            CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>().PanelsVisibilityCommands.ShowEdit.Execute();
        }

        public void SetEnabledForOnboarding(bool isOnboardingMode)
        {
            // Set before the branch: leaving onboarding relies on the flag already being false,
            // otherwise OnNavigationToModule would skip SetState and the buttons would stay
            // disabled.
            _topBarButtonsState.IsOnboardingMode = isOnboardingMode;
            if (isOnboardingMode)
            {
                _topBarButtonsState.IsEnabledLibrary = false;
                _topBarButtonsState.IsEnabledDevelop = false;
                _topBarButtonsState.IsEnabledCatalogNavigation = false;
                _topBarButtonsState.IsEnabledRightPanelModeButtons = false;
                _topBarButtonsState.IsEnabledAdjusters = false;
                _topBarButtonsState.IsEnabledShare = false;

                // Only these six flags are cleared; the panels-view button and Apply/Cancel keep
                // their values.
                RaiseAllButtonsEnabled();
            }
            else
            {
                // Recomputes every flag for the current module, undoing the six cleared above.
                OnNavigationToModule(_navigationManager.GetCurrentModule());
            }
        }

        public void StripePanelIsVisibleChanged()
        {
            // The field is not changed here; it follows when the event comes back through
            // OnStripePanelVisibilityChanged. Example: visible true publishes false, the handler
            // stores false and raises LeftPanelVisibilityChangedAction(false).
            _eventAggregator.GetEvent<PanelsVisibilityEvents.StripePanelVisibilityChanged>().Publish(!_isStripePanelVisible);
        }

        public void RightPanelIsVisibleChanged()
        {
            _eventAggregator.GetEvent<PanelsVisibilityEvents.RightPanelVisibilityChanged>().Publish(!_isRightPanelVisible);
        }

        public void ImageAttributesPanelIsVisibleChanged()
        {
            _eventAggregator.GetEvent<PanelsVisibilityEvents.ImageAttributesPanelVisibilityChanged>().Publish(!_isImageAttributesPanelVisible);
        }

        private void OnNavigationToModule(NavigationToViewEnum view)
        {
            // During onboarding the cleared flags stay as they are; the module change is still
            // passed on below.
            if (!_topBarButtonsState.IsOnboardingMode)
            {
                _topBarButtonsStateManager.SetState(view, _topBarButtonsState, _pluginHelper.IsPluginMode);
                RaiseAllButtonsEnabled();
            }

            ViewModuleChanged?.Invoke(view);
        }

        private void OnNavigationToRightPanel(NavigationToViewRightPanelEnum view)
        {
            RightPanelViewChanged?.Invoke(view);
        }

        /// <summary>
        /// Adjusters, Apply and Cancel are not raised; views read them through the Get methods.
        /// </summary>
        private void RaiseAllButtonsEnabled()
        {
            LibraryButtonEnabledChanged?.Invoke(_topBarButtonsState.IsEnabledLibrary);
            DevelopButtonEnabledChanged?.Invoke(_topBarButtonsState.IsEnabledDevelop);
            CatalogNavigationEnabledChanged?.Invoke(_topBarButtonsState.IsEnabledCatalogNavigation);
            RightPanelModeButtonsEnabledChanged?.Invoke(_topBarButtonsState.IsEnabledRightPanelModeButtons);
            PanelsViewButtonVisibilityChangedAction?.Invoke(_topBarButtonsState.IsVisiblePanelsViewButton);
            SharePopupCanExecuteAction?.Invoke();
        }

        private void OnStripePanelVisibilityChanged(bool isVisible)
        {
            _isStripePanelVisible = isVisible;
            // The stripe panel's change is passed on as the left panel's.
            LeftPanelVisibilityChangedAction?.Invoke(isVisible);
        }

        private void OnRightPanelVisibilityChanged(bool isVisible)
        {
            _isRightPanelVisible = isVisible;
            RightPanelVisibilityChangedAction?.Invoke(isVisible);
        }

        private void OnImageAttributesPanelVisibilityChanged(bool isVisible)
        {
            _isImageAttributesPanelVisible = isVisible;
            ImageAttributesPanelVisibilityChangedAction?.Invoke(isVisible);
        }
    }
}
