/*
 * Keeps the state of the main window's content area and updates it from events: the current main,
 * side and web views, and the visibility flags of the stripe, right, layers, catalog and bottom
 * panels. These events come from the content model, the navigation models and Prism's event
 * aggregator. The constructor wires only the scale, load-start and app-argument handlers; Init
 * must then be awaited to attach the other handlers, create the navigation logger and search view
 * model, and ask whether the NPS prompt may appear. Each panel swap calls OnNavigateFrom on the
 * outgoing view and OnNavigateToAsync on the incoming one, then recomputes IsManipulationEnabled.
 * Image load and processing failures open a modal ReloadImageDialog whose buttons map to recovery
 * actions, and the NPS prompt is shown at most once after Init, on entering the Edit module.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Common.Core.Document;
using Common.Core.Interfaces;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Helpers;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Loggers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Interfaces.ViewModels;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Logics.Special;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.Web.Helpers;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Interfaces.Managers;
using Luminar.DAM.Core.Interfaces.Tutorial;
using Luminar.DAM.Core.Mediators;
using Luminar.DAM.Core.Models.MainContent;
using Luminar.DAM.Core.Settings;
using Luminar.DAM.Search.ViewModels;
using Luminar.UI.ViewModels.BottomPanel;
using Luminar.UI.Views;
using Prism.Events;
using Common.Infrastructure.Mediators;
using Prism.Commands;
using Luminar.UI.Enums;
using Luminar5.EducationCenter.ViewModels;

namespace Luminar.UI.ViewModels.MainContent
{
    /// <summary>
    /// Abstract base; derived classes may override the two side-panel change handlers, which are
    /// the only virtual members here.
    /// </summary>
    public abstract class BaseMainContentViewModel : ObservableItem
    {

        #region private Fields

        /// <summary>
        /// Raises the visibility, load-state and failure events subscribed in Init, and performs
        /// reloads, app-argument checks and tutorial image import.
        /// </summary>
        private readonly BaseMainContentModel _model;

        private readonly INavigationModel _navigationModel;

        private readonly IRightPanelNavigationModel _rightPanelNavigationModel;
        private readonly ISearchManager _searchManager;
        private readonly IPluginHelper _pluginHelper;
        private readonly ITutorialService _tutorialService;
        private readonly ILayersPanelNavigationModel _layersPanelNavigationModel;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Used twice: once in Init to learn whether the NPS prompt may be shown, and in
        /// SetRatingExecute to send the chosen vote.
        /// </summary>
        private readonly EvderiaAPIHelper _evderiaAPIHelper;
        private readonly IInstallerSettings _installerSettings;

        private ITopToolbarViewModel _topToolbarViewModel;


        private SearchViewModel _searchViewModel;

        /// <summary>
        /// Typed as object because it holds whatever stripe data context the navigation model
        /// reports.
        /// </summary>
        private object _stripeViewModel;

        private TutorialViewModel _tutorialViewModel;

        private ImageSettingsViewModel _imageSettingsViewModel;
        private object _currentView;
        private IView _rightPanelCurrentView;
        private IView _leftPanelCurrentView;
        private IView _webView;
        private bool _isToolBarShow;
        private bool _isBottomPanelBorderVisible;
        private bool _stripePanelIsVisible;
        private bool _rightPanelIsVisible;
        private bool _catalogPanelIsVisible;
        private bool _bottomPanelIsVisible;
        private bool _layersPanelIsVisible;
        private bool _imageAttributesPanelVisible;       // image attributes placed in top panel
        private bool _isPluginMode;
        /// <summary>
        /// Starts true so manipulation is allowed until the first load-state or panel change
        /// recomputes it.
        /// </summary>
        private bool _isManipulationEnabled = true;
        private INavigationLogger _navigationLogger;
        private bool _isOnboardingVisible;
        /// <summary>
        /// The latest load task reported by the document state reporter; it stays null until a load
        /// starts, and while it is null or unfinished UpdateIsManipulationEnabled never ends the
        /// Edit navigation log.
        /// </summary>
        private Task<IImageDocument> _documentLoadTask;
        private int _rating;
        private bool _isNpsVisible;
        private bool _isNpsThankYouVisible;
        private DelegateCommand<int?> _setRatingCommand;
        private DelegateCommand _npsCloseCommand;
        /// <summary>
        /// Filled from the API in Init and cleared as soon as the NPS panel is shown, so the prompt
        /// appears once.
        /// </summary>
        private bool _isShouldDisplayNps;

        #endregion

        #region Public Properties

        /// <summary>
        /// Compares by hand before assigning, so bindings are notified only when the value really
        /// changes.
        /// </summary>
        public int Rating
        {
            get => _rating;
            set
            {
                if (_rating == value)
                {
                    return;
                }

                _rating = value;
                RaisePropertyChanged();
            }
        }

        public object CurrentView
        {
            get => _currentView;
            set { SetProperty(ref _currentView, value); }
        }

        public IView RightPanelCurrentView
        {
            get => _rightPanelCurrentView;
            set { SetProperty(ref _rightPanelCurrentView, value); }
        }

        public IView LeftPanelCurrentView
        {
            get => _leftPanelCurrentView;
            set { SetProperty(ref _leftPanelCurrentView, value); }
        }

        /// <summary>
        /// The SetProperty callback receives the old and new views, so replacing or clearing the
        /// web view always leaves the previous one through OnNavigateFrom; setting null is how the
        /// other view handlers close an open web view.
        /// </summary>
        public IView WebView
        {
            get => _webView;
            set
            {
                SetProperty(ref _webView, value, (oldValue, newValue) =>
                {
                    oldValue?.OnNavigateFrom();
                    // A setter cannot await, so the incoming view's navigation runs in the
                    // background and any exception is only logged.
                    newValue?.OnNavigateToAsync().DontAwaitLogError();
                });
            }
        }

        public object StripeViewModel
        {
            get => _stripeViewModel;
            set { SetProperty(ref _stripeViewModel, value); }
        }

        public ImageSettingsViewModel ImageSettingsViewModel
        {
            get => _imageSettingsViewModel;
            set => SetProperty(ref _imageSettingsViewModel, value);
        }

        public bool IsNpsVisible
        {
            get => _isNpsVisible;
            set => SetProperty(ref _isNpsVisible, value);
        }

        public bool IsNpsThankYouVisible
        {
            get => _isNpsThankYouVisible;
            set => SetProperty(ref _isNpsThankYouVisible, value);
        }

        public bool IsBottomPanelBorderVisible
        {
            get => _isBottomPanelBorderVisible;
            set => SetProperty(ref _isBottomPanelBorderVisible, value);
        }

        public TutorialViewModel TutorialViewModel
        {
            get => _tutorialViewModel;
            set => SetProperty(ref _tutorialViewModel, value);
        }

        public bool StripePanelIsVisible
        {
            get => _stripePanelIsVisible;
            set => SetProperty(ref _stripePanelIsVisible, value);
        }

        public bool RightPanelIsVisible
        {
            get => _rightPanelIsVisible;
            set => SetProperty(ref _rightPanelIsVisible, value);
        }

        public bool CatalogPanelIsVisible
        {
            get => _catalogPanelIsVisible;
            set => SetProperty(ref _catalogPanelIsVisible, value);
        }
        public bool BottomPanelIsVisible
        {
            get => _bottomPanelIsVisible;
            set => SetProperty(ref _bottomPanelIsVisible, value);
        }

        public bool LayersPanelIsVisible
        {
            get => _layersPanelIsVisible;
            set => SetProperty(ref _layersPanelIsVisible, value);
        }

        /// <summary>
        /// Reads false in plugin mode whatever was stored; for example stored true with
        /// _isPluginMode true gives false. _isPluginMode is set in Init, so before Init the stored
        /// value is returned.
        /// </summary>
        public bool ImageAttributesPanelVisible
        {
            get => _imageAttributesPanelVisible && !_isPluginMode;
            set => SetProperty(ref _imageAttributesPanelVisible, value);
        }

        public bool IsToolBarShow
        {
            get => _isToolBarShow;
            set => SetProperty(ref _isToolBarShow, value);
        }

        /// <summary>
        /// Checks the Mode preview to determine whether or not manipulation is possible
        /// </summary>
        public bool IsManipulationEnabled
        {
            get => _isManipulationEnabled;
            set => SetProperty(ref _isManipulationEnabled, value);
        }

        public bool IsOnboardingVisible
        {
            get => _isOnboardingVisible;
            set => SetProperty(ref _isOnboardingVisible, value);
        }

        public ITopToolbarViewModel TopToolbarViewModel
        {
            get => _topToolbarViewModel;
            set { SetProperty(ref _topToolbarViewModel, value); }
        }

        public SearchViewModel SearchViewModel
        {
            get => _searchViewModel;
            set => SetProperty(ref _searchViewModel, value);
        }

        /// <summary>
        /// Both commands are created on first access and the same instance is returned afterwards.
        /// </summary>
        public DelegateCommand<int?> SetRatingCommand => _setRatingCommand ?? (_setRatingCommand = new DelegateCommand<int?>(SetRatingExecute));

        public DelegateCommand NpsCloseCommand => _npsCloseCommand ?? (_npsCloseCommand = new DelegateCommand(NpsCloseCommandExecute));

        #endregion

        #region Ctor

        /// <summary>
        /// Stores the dependencies it needs later; documentStateReporter and windowHelper are not
        /// kept, only their events are subscribed here, while all other subscriptions wait for
        /// Init.
        /// </summary>
        protected BaseMainContentViewModel(BaseMainContentModel model, INavigationModel navigationModel,
            ITopToolbarViewModel topToolbarViewModel, ImageSettingsViewModel imageSettingsViewModel,
            IRightPanelNavigationModel rightPanelNavigationModel, ILayersPanelNavigationModel layersPanelNavigationModel,
            ISearchManager searchManager, IDocumentStateReporter documentStateReporter, ITutorialService tutorialService, IPluginHelper
                pluginHelper, IWindowHelper windowHelper, IEventAggregator eventAggregator,
            EvderiaAPIHelper evderiaAPIHelper, IInstallerSettings installerSettings)
        {
            _eventAggregator = eventAggregator;
            _evderiaAPIHelper = evderiaAPIHelper;
            _installerSettings = installerSettings;
            _model = model;
            _navigationModel = navigationModel;
            TopToolbarViewModel = topToolbarViewModel;
            _rightPanelNavigationModel = rightPanelNavigationModel;
            _layersPanelNavigationModel = layersPanelNavigationModel;
            _searchManager = searchManager;
            _pluginHelper = pluginHelper;
            _tutorialService = tutorialService;
            // Assigned through the property before its ScaleChanged event is subscribed below,
            // since the subscription goes through the property.
            ImageSettingsViewModel = imageSettingsViewModel;
            // The border stays hidden until ScaleChanged reports a visibility.
            IsBottomPanelBorderVisible = false;

            // hide border on bottom panel in 50% scale mode
            ImageSettingsViewModel.ScaleChanged += ImageSettingsViewModelOnScaleChanged;
            // Records every new load task so UpdateIsManipulationEnabled can tell when the current
            // document has finished loading.
            documentStateReporter.NewLoadStarted += OnNewLoadStarted;

            // plugin
            windowHelper.ArgumentsReceived += CheckAppArgs;
        }
        #endregion


        #region public Methods

        /// <summary>
        /// Must be awaited once after construction. Handlers attached after InitViewModels do not
        /// see changes raised synchronously during that call.
        /// </summary>
        public async Task Init()
        {
            // check model events
            _model.RightPanelVisibilityChanged += OnRightPanelVisibilityChanged;
            _model.StripePanelVisibilityChanged += OnStripePanelVisibilityChanged;
            _model.ImageAttributesPanelVisibilityChanged += OnImageAttributesPanelVisibilityChanged;

            _model.ImageLoadStateChanged += OnImageLoadStateChanged;

            _model.ImageProcessingOperationFailed += OnImageProcessingOperationFailed;
            // A history load failure uses the processing-failure handler, so the user gets the
            // undo and clear-history choices too.
            _model.HistoryLoadFailed += OnImageProcessingOperationFailed;
            _model.ImageLoadFailed += OnImageLoadFailed;

            // binding
            _navigationModel.InitViewModels();
            _navigationModel.CurrentViewChanged += OnCurrentViewChanged;
            _navigationModel.CurrentStripeViewModelChanged += OnCurrentStripeViewModelChanged;
            _navigationModel.WebViewChanged += OnWebViewChanged;
            // ThreadOption.UIThread makes Prism deliver these events on the UI thread, where the
            // bound panel flags are set.
            _eventAggregator.GetEvent<NavigationToModuleRightPanelEvent>()
                .Subscribe(OnRightPanelModuleChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(OnModuleChanged, ThreadOption.UIThread);
            _layersPanelNavigationModel.CurrentViewChanged += OnLeftPanelCurrentViewChanged;
            _rightPanelNavigationModel.CurrentViewChanged += OnRightPanelCurrentViewChanged;

            // Cached for the ImageAttributesPanelVisible getter; other methods query _pluginHelper
            // directly each time.
            _isPluginMode = _pluginHelper.IsPluginMode;
            _navigationLogger = LoggersFactory.CreateNavigationLogger();

            // Awaited before the search and tutorial view models are created, so both stay null
            // until the API answers; if the call throws, Init faults and neither is created.
            _isShouldDisplayNps = await _evderiaAPIHelper.GetShowNps();

            SearchViewModel = new SearchViewModel(_searchManager);
            InitTutorial();
        }

        /// <summary>
        /// Settings or Culling forces the bottom panel hidden; any other module assigns the current
        /// value back, leaving it unchanged.
        /// </summary>
        private void OnModuleChanged(NavigationToViewEnum view)
        {
            BottomPanelIsVisible = view == NavigationToViewEnum.Settings || view == NavigationToViewEnum.Culling ? false : BottomPanelIsVisible;
        }

        /// <summary>
        /// Library passes false, which never meets the ShowHideNps condition, so NPS state is left
        /// as is; Edit hides the attributes panel, shows the bottom panel and may show NPS; other
        /// values change nothing.
        /// </summary>
        private void OnRightPanelModuleChanged(NavigationToViewRightPanelEnum view)
        {
            switch (view)
            {
                case NavigationToViewRightPanelEnum.Library:
                    ShowHideNps(false);
                    break;
                case NavigationToViewRightPanelEnum.Edit:
                    ImageAttributesPanelVisible = false;
                    BottomPanelIsVisible = true;
                    ShowHideNps(true);
                    break;
            }
        }

        /// <summary>
        /// Same activation as SetActivatedView, followed by the startup analytics that
        /// SetActivatedView alone does not send.
        /// </summary>
        public void SetFirstActivatedView()
        {
            SetActivatedView();
            SendStartupAnalytics();
        }

        public Task AddTutorialImagesAsync()
        {
            return _model.TryAddTutorialImagesAsync();
        }

        public void SetActivatedView()
        {
            _rightPanelNavigationModel?.SetSettingsView();
            _navigationModel?.SetFirstActivatedView();
        }

        /// <summary>
        /// Checks the arguments the model obtains itself and lets the caller await the result,
        /// unlike CheckAppArgs below.
        /// </summary>
        public async Task CheckAppArgsAsync()
        {
            await _model.CheckAppArgsAsync().FreeContext();
        }
        /// <summary>
        /// Handles arguments delivered later through the window helper; they are ignored in plugin
        /// mode and the check runs without being awaited.
        /// </summary>
        public void CheckAppArgs(IReadOnlyCollection<string> arguments)
        {
            if (!_pluginHelper.IsPluginMode)
            {
                _model.CheckAppArgsAsync(arguments).DontAwait();
            }
        }
        public Task SetFirstViewLicenseAsync()
        {
            return _navigationModel.ShowActivationViewAsync();
        }

        /// <summary>
        /// In plugin mode no image is loaded from the saved settings.
        /// </summary>
        public void LoadImageFromSettings()
        {
            if (!_pluginHelper.IsPluginMode)
            {
                _model.Loader.LoadImageFromSetting();
            }
        }

        private void OnNewLoadStarted(Task<IImageDocument> documentLoadTask)
        {
            _documentLoadTask = documentLoadTask;
        }

        /// <summary>
        /// Shows a modal dialog owned by the main window; each dictionary entry maps a dialog
        /// result to a localized label and the action invoked with the failed image model.
        /// ShowDialog blocks until the dialog closes.
        /// </summary>
        private void OnImageLoadFailed(IPropagateExceptionEventArgs<Luminar.DAM.Core.Models.IDAMImageModel> args)
        {
            ReloadImageDialog dialog = new ReloadImageDialog()
            {
                Owner = Application.Current.MainWindow,

                DataContext = new ReloadImageDialogViewModel(args, new Dictionary<ReloadDialogResultEnum, (string, Action<Luminar.DAM.Core.Models.IDAMImageModel>)>
                {
                    {
                        ReloadDialogResultEnum.MoveImageToTrash,
                        ("Move to trash".Translate(), MoveImageToTrash)
                    },
                    {
                        ReloadDialogResultEnum.CloseApp,
                        ("Close <AppName>".Translate(), CloseApplication)
                    }
                })
            };

            dialog.ShowDialog();
        }
        
        /// <summary>
        /// Offers four choices, two of which rebuild the image's history before reloading.
        /// </summary>
        private void OnImageProcessingOperationFailed(IPropagateExceptionEventArgs<Luminar.DAM.Core.Models.IDAMImageModel> args)
        {
            ReloadImageDialog dialog = new ReloadImageDialog()
            {
                Owner = Application.Current.MainWindow,

                DataContext = new ReloadImageDialogViewModel(args, new Dictionary<ReloadDialogResultEnum, (string, Action<Luminar.DAM.Core.Models.IDAMImageModel>)>
                {
                    {
                        ReloadDialogResultEnum.RemoveCurrentState,
                        ("Undo last step".Translate(), RemoveLastStepAndReload)
                    },
                    {
                        ReloadDialogResultEnum.RemoveAllStates,
                        ("Clear image history".Translate(), RemoveAllStepsAndReload)
                    },
                    {
                        ReloadDialogResultEnum.MoveImageToTrash,
                        ("Move to trash".Translate(), MoveImageToTrash)
                    },
                    {
                        ReloadDialogResultEnum.CloseApp,
                        ("Close <AppName>".Translate(), CloseApplication)
                    }
                })
            };

            dialog.ShowDialog();
        }
        /// <summary>
        /// When the model reports the reload did not succeed, closes through the navigation model,
        /// just as the close option does.
        /// </summary>
        private void RemoveLastStepAndReload(Luminar.DAM.Core.Models.IDAMImageModel model)
        {
            if (!_model.RemoveLastStepAndReload(model))
            {
                _navigationModel.Close();
            }
        }

        /// <summary>
        /// Same fallback as RemoveLastStepAndReload, but the whole history is removed before
        /// reloading.
        /// </summary>
        private void RemoveAllStepsAndReload(Luminar.DAM.Core.Models.IDAMImageModel model)
        {
            if (!_model.RemoveAllImageHistoryAndReload(model))
            {
                _navigationModel.Close();
            }
        }

        /// <summary>
        /// The image argument is not passed on; the mediator's MoveToTrash command is executed
        /// without a parameter.
        /// </summary>
        private void MoveImageToTrash(Luminar.DAM.Core.Models.IDAMImageModel model)
        {
            CommandMediatorContainer.Instance.GetMediator<IDAMCommandMediatorContainer>().AttributesCommands.MoveToTrash.Execute();
        }

        private void CloseApplication(Luminar.DAM.Core.Models.IDAMImageModel model)
        {
            _navigationModel.Close();
        }


        /// <summary>
        /// Manipulation is recomputed first, then the navigation model adjusts panel visibility for
        /// the new load state.
        /// </summary>
        private void OnImageLoadStateChanged()
        {
            UpdateIsManipulationEnabled();
            ChangeStripeVisibility();
        }

        private void ChangeStripeVisibility()
        {
            _navigationModel.ChangePanelVisibilityOnModuleChanged();
        }
        /// <summary>
        /// Clearing WebView first makes an open web view leave before the new panel view arrives;
        /// the switch itself runs unawaited and only logs errors.
        /// </summary>
        protected virtual void OnRightPanelCurrentViewChanged(IView currentView)
        {
            WebView = null;
            SetViewAsync(currentView).DontAwaitLogError();
        }

        protected virtual void OnLeftPanelCurrentViewChanged(IView currentView)
        {
            WebView = null;
            SetLeftViewAsync(currentView).DontAwaitLogError();
        }


        private void ImageSettingsViewModelOnScaleChanged(bool isVisible)
        {
            // hide border on bottom panel in 50% scale mode
            IsBottomPanelBorderVisible = isVisible;
        }


        /// <summary>
        /// Order matters: the old view leaves, the new one is assigned and its navigation awaited,
        /// and only then is manipulation recomputed, so the result reflects the new panel.
        /// </summary>
        private async Task SetViewAsync(IView currentView)
        {
            RightPanelCurrentView?.OnNavigateFrom();
            RightPanelCurrentView = currentView;
            if (RightPanelCurrentView != null)
            {
                await RightPanelCurrentView.OnNavigateToAsync().KeepContext();
            }

            UpdateIsManipulationEnabled();
        }

        /// <summary>
        /// Same sequence as SetViewAsync, applied to the left (layers) panel.
        /// </summary>
        private async Task SetLeftViewAsync(IView currentView)
        {
            LeftPanelCurrentView?.OnNavigateFrom();
            LeftPanelCurrentView = currentView;
            if (LeftPanelCurrentView != null)
            {
                await LeftPanelCurrentView.OnNavigateToAsync().KeepContext();
            }

            UpdateIsManipulationEnabled();
        }

        private void OnCurrentStripeViewModelChanged(object stripeDataContext)
        {
            StripeViewModel = stripeDataContext;
        }

        /// <summary>
        /// A new main view also closes any open web view.
        /// </summary>
        private void OnCurrentViewChanged(object currentView)
        {
            CurrentView = currentView;
            WebView = null;
        }

        /// <summary>
        /// In plugin mode no tutorial is created and TutorialViewModel stays null.
        /// </summary>
        private void InitTutorial()
        {
            if (!_pluginHelper.IsPluginMode)
            {
                TutorialViewModel = new TutorialViewModel(_tutorialService, _eventAggregator);
            }
        }

        /// <summary>
        /// Worked cases: visible in Library shows only the catalog; visible in Presets shows the
        /// right panel without layers; visible in any other mode shows right panel and layers; not
        /// visible hides all three.
        /// </summary>
        private void OnRightPanelVisibilityChanged(bool isVisible)
        {
            RightPanelIsVisible = isVisible && !IsInLibrary();
            LayersPanelIsVisible = isVisible && !IsInLibrary() && !IsInPresets();
            CatalogPanelIsVisible = isVisible && IsInLibrary();
        }

        private void OnStripePanelVisibilityChanged(bool isVisible)
        {
            StripePanelIsVisible = isVisible;
        }


        /// <summary>
        /// The bottom panel shows outside Library and Settings, or whenever the attributes panel
        /// reads visible. For example in Library with attributes visible it shows, but in plugin
        /// mode the getter reads false, so it hides.
        /// </summary>
        private void OnImageAttributesPanelVisibilityChanged(bool isVisible)
        {
            ImageAttributesPanelVisible = isVisible;

            BottomPanelIsVisible = (!IsInLibrary() &&
                !NavigationManager.Instance.IsCurrentModule(NavigationToViewEnum.Settings)) || ImageAttributesPanelVisible;
        }
        private void OnWebViewChanged(IView view)
        {
            WebView = view;
        }

        /// <summary>
        /// Manipulation is blocked while the model is in its preview load state; the Edit
        /// navigation log is ended only when manipulation is allowed, Edit is the current
        /// right-panel mode and the latest load task has completed.
        /// </summary>
        private void UpdateIsManipulationEnabled()
        {
            var hasFilterActive = _rightPanelNavigationModel.IsCurrentMode(NavigationToViewRightPanelEnum.Edit);
            IsManipulationEnabled = !_model.IsPreviewLoadState;

            if (IsManipulationEnabled &&
                hasFilterActive && _documentLoadTask?.IsCompleted == true)
            {
                _navigationLogger.End(NavigationToViewRightPanelEnum.Edit);
            }
        }

        /// <summary>
        /// Reads the saved settings: the view mode is always sent first, then Library and Edit get
        /// their own events and any other right-panel value is sent as OtherOnStart.
        /// </summary>
        private static void SendStartupAnalytics()
        {
            Analytics.Send(AnalyticsEventsEnum.ModeOnStart, SettingsProvider.DAMSettings.SelectedViewMode);

            switch (SettingsProvider.DAMSettings.SelectedRightPanelView)
            {
                case NavigationToViewRightPanelEnum.Library:
                    Analytics.Send(AnalyticsEventsEnum.LibraryOnStart, SettingsProvider.DAMSettings.SelectedRightPanelView);
                    break;
                case NavigationToViewRightPanelEnum.Edit:
                    Analytics.Send(AnalyticsEventsEnum.EditorOnStart, SettingsProvider.DAMSettings.SelectedRightPanelView);
                    break;
                default:
                    Analytics.Send(AnalyticsEventsEnum.OtherOnStart, SettingsProvider.DAMSettings.SelectedRightPanelView);
                    break;
            }
        }

        #endregion

        #region Private Methods


        private bool IsInLibrary()
        {
            return _rightPanelNavigationModel.IsCurrentMode(NavigationToViewRightPanelEnum.Library);
        }

        private bool IsInPresets()
        {
            return _rightPanelNavigationModel.IsCurrentMode(NavigationToViewRightPanelEnum.Presets);
        }

        /// <summary>
        /// All three conditions must hold; once shown the flag is cleared, so later visits to Edit
        /// never show it again, and with analytics disabled the prompt never appears.
        /// </summary>
        private void ShowHideNps(bool isEditTabSelected)
        {
            if (_isShouldDisplayNps && !_installerSettings.IsAnalyticsDisabled && isEditTabSelected)
            {
                IsNpsVisible = true;
                _isShouldDisplayNps = false;
                Analytics.Send(AnalyticsEventsEnum.EOSNpsViewed);
            }
        }

        /// <summary>
        /// A null rating is ignored. The vote is sent without waiting, and the thank-you view
        /// appears while IsNpsVisible stays true until the close command runs.
        /// </summary>
        private void SetRatingExecute(int? rating)
        {
            if (rating == null)
            {
                return;
            }

            _evderiaAPIHelper.SendVote(rating.Value).DontAwait();
            IsNpsThankYouVisible = true;
            Analytics.Send(AnalyticsEventsEnum.EOSNpsRating, rating);
        }

        /// <summary>
        /// Hides both the thank-you view and the NPS panel; the display flag is already cleared, so
        /// the prompt does not return.
        /// </summary>
        private void NpsCloseCommandExecute()
        {
            IsNpsThankYouVisible = false;
            IsNpsVisible = false;
        }

        #endregion
    }
}
