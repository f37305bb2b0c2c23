/*
 * Keeps the enabled state of the quick compare and zoom toolbar buttons in one
 * SettingsButtonsState object. Event aggregator events, received on the UI thread, change that
 * state and raise matching parameterless events, so listeners requery through the GetIs...
 * methods. On module navigation, the quick preview visibility is updated and the state passes to
 * the settings buttons state manager. Onboarding mode disables quick compare and blocks those
 * module-driven updates. The constructor subscribes everything and applies the current module
 * immediately.
 */
using System;
using System.Windows;
using Common.Infrastructure.DataModels;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Interfaces.Managers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Mediators;
using Prism.Events;

namespace Luminar.UI.Models
{
    public class SettingsToolbarEnableModel
    {
        private readonly IPluginHelper _pluginHelper;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The single state object shared by every handler, the getters and the state manager. It
        /// is mutated in place and never replaced.
        /// </summary>
        private readonly SettingsButtonsState _settingsBarButtonsState;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// These events carry no value. Listeners read the new state through GetIsZoomCanExecute or
        /// GetIsImageQuickCompareCanExecute.
        /// </summary>
        public event Action ZoomCanExecuteAction;
        public event Action ZoomInCanExecuteAction;
        public event Action ZoomOutCanExecuteAction;
        public event Action ImageQuickCompareCanExecuteAction;
        public event Action<NavigationToViewEnum> ViewModuleChanged;
        public event Action<bool> QuickPreviewVisibilityChangedAction;
        private readonly ICommonCommandMediatorContainer _mediatorContainer;
        private readonly ISettingsButtonsStateManager _settingsButtonsStateManager;

        public SettingsToolbarEnableModel(IEventAggregator eventAggregator, ISettingsButtonsStateManager settingsButtonsStateManager,
            INavigationManager navigationManager, IPluginHelper pluginHelper, ICommonCommandMediatorContainer mediatorContainer)
        {
            _pluginHelper = pluginHelper;
            _eventAggregator = eventAggregator;
            _navigationManager = navigationManager;
            _mediatorContainer = mediatorContainer;
            _settingsButtonsStateManager = settingsButtonsStateManager;
            // Created before Init, because Init's first navigation call passes this object to the
            // state manager.
            _settingsBarButtonsState = new SettingsButtonsState();
            Init();
        }

        private void Init()
        {
            // Every subscription runs on the UI thread, so all state changes happen there.
            _eventAggregator.GetEvent<TopToolbarEnabledEvents.QuickCompareEnabled>().Subscribe(OnQuickCompareEnabledChangedEvent, ThreadOption.UIThread);
            _eventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(OnNavigationToModule, ThreadOption.UIThread);
            _eventAggregator.GetEvent<TopToolbarEnabledEvents.ZoomEnabled>().Subscribe(OnZoomEnabledChangedEvent, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ZoomEvents.IsCanReduceScaleChangedEvent>().Subscribe(OnIsCanReduceScaleChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ZoomEvents.IsCanIncreaseScaleChangedEvent>().Subscribe(OnIsCanIncreaseScaleChanged, ThreadOption.UIThread);

            // The quick compare command asks this model whether it can execute.
            _mediatorContainer.ContentCommands.QuickCompare.FunctionCanExecute = GetIsImageQuickCompareCanExecute;
            // Applies the current module immediately, so the state is set before any navigation
            // event arrives.
            OnNavigationToModule(_navigationManager.GetCurrentModule());
        }

        public bool GetIsImageQuickCompareCanExecute()
        {
            return _settingsBarButtonsState.IsEnabledQuickCompare;
        }

        private void RaiseImageQuickCompareCanExecute()
        {
            ImageQuickCompareCanExecuteAction?.Invoke();
        }


        private void OnQuickCompareEnabledChangedEvent(bool isEnabled)
        {
            _settingsBarButtonsState.IsEnabledQuickCompare = isEnabled;
            RaiseImageQuickCompareCanExecute();
        }

        /// <summary>
        /// Entering onboarding turns quick compare off and notifies. Leaving re-applies the current
        /// module through the usual path.
        /// </summary>
        public void SetEnabledForOnboarding(bool isOnboardingMode)
        {
            _settingsBarButtonsState.IsOnboardingMode = isOnboardingMode;
            if (isOnboardingMode)
            {
                _settingsBarButtonsState.IsEnabledQuickCompare = false;

                RaiseAllButtonsCanExecute();
            }
            else
            {
                // IsOnboardingMode is already false here, so the early return in
                // RaiseAllEnabledByModuleChanged does not fire.
                RaiseAllEnabledByModuleChanged(_navigationManager.GetCurrentModule(), _settingsBarButtonsState);
            }
        }
        /// <summary>
        /// Raises only the quick compare notification. Zoom notifications come from the zoom
        /// handlers.
        /// </summary>
        private void RaiseAllButtonsCanExecute()
        {
            RaiseImageQuickCompareCanExecute();
        }

        private void RaiseAllEnabledByModuleChanged(NavigationToViewEnum view, SettingsButtonsState topBarEnabled)
        {
            // During onboarding, navigation leaves the state untouched, though
            // OnNavigationToModule still raises ViewModuleChanged.
            if (topBarEnabled.IsOnboardingMode)
                return;
            // Only these two views change quick preview visibility. Other views leave it as it
            // was.
            switch (view)
            {
                case NavigationToViewEnum.SingleImageView:
                    {
                        QuickPreviewVisibilityChangedAction?.Invoke(true);
                        break;
                    }
                case NavigationToViewEnum.ExtraPlugin:
                    {
                        QuickPreviewVisibilityChangedAction?.Invoke(false);
                        break;
                    }
            }

            // The state manager receives the shared state object and the Photoshop plugin flag.
            // The notification follows so listeners see the result.
            _settingsButtonsStateManager.SetState(view,
                topBarEnabled, _pluginHelper.IsPhotoshopPlugin());
            RaiseAllButtonsCanExecute();
        }

        private void OnNavigationToModule(NavigationToViewEnum view)
        {
            RaiseAllEnabledByModuleChanged(view, _settingsBarButtonsState);
            ViewModuleChanged?.Invoke(view);
        }

        public bool GetIsZoomCanExecute()
        {
            return _settingsBarButtonsState.IsEnabledZoom;
        }

        /// <summary>
        /// Sets zoom, zoom-in and zoom-out together. Later scale events can narrow zoom-in or
        /// zoom-out. For example, ZoomEnabled true then IsCanReduceScale false leaves zoom and
        /// zoom-in enabled and zoom-out disabled.
        /// </summary>
        private void OnZoomEnabledChangedEvent(bool isEnabled)
        {
            _settingsBarButtonsState.IsEnabledZoom = isEnabled;
            _settingsBarButtonsState.IsEnableZoomIn = isEnabled;
            _settingsBarButtonsState.IsEnableZoomOut = isEnabled;
            RaiseZoomInCanExecute();
            RaiseZoomOutCanExecute();
            RaiseImageZoomCanExecute();
        }

        /// <summary>
        /// Changes only the zoom-out flag, so the overall zoom flag keeps its last value.
        /// </summary>
        private void OnIsCanReduceScaleChanged(bool isCanReduce)
        {
            _settingsBarButtonsState.IsEnableZoomOut = isCanReduce;
            RaiseZoomOutCanExecute();
        }

        private void OnIsCanIncreaseScaleChanged(bool isCanIncrease)
        {
            _settingsBarButtonsState.IsEnableZoomIn = isCanIncrease;
            RaiseZoomInCanExecute();
        }

        private void RaiseImageZoomCanExecute()
        {
            ZoomCanExecuteAction?.Invoke();
        }

        private void RaiseZoomInCanExecute()
        {
            ZoomInCanExecuteAction?.Invoke();
        }

        private void RaiseZoomOutCanExecute()
        {
            ZoomOutCanExecuteAction?.Invoke();
        }
    }
}
