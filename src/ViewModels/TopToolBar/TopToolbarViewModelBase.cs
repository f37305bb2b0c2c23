/*
 * Drives the top toolbar: it exposes bindable enabled, checked and visible flags and lazily built
 * Prism commands that forward to shared mediator commands, the zoom menu and the export model. The
 * constructor stores its collaborators and calls Init, which builds the enable models and the
 * toolbar model, attaches to their callbacks and subscribes to event-aggregator events. Module
 * changes, license and trial events, and selection changes arrive in private handlers that rewrite
 * the flags. A license block, held in _isBlockedByLicense, masks several enabled getters. In
 * plugin mode Apply exports to the host and the application closes once the export finishes, while
 * Cancel closes directly.
 */
using System;
using System.Resources;
using Common.Core.Interfaces;
using Common.Core.Models.History;
using Common.Files.Models.LuminarProject;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.LicenseEvents;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Events.WebEvents;
using Common.Infrastructure.Interfaces.Instruments;
using Common.Infrastructure.Interfaces.Managers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Interfaces.ViewModels;
using Common.Infrastructure.Logics.Special;
using Common.Infrastructure.Mediators;
using Common.Infrastructure.Mediators.CommandManagers;
using Common.MVVM;
using Common.PresetsList;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Common.Web.Licensing;
using Luminar.Core.Storages;
using Luminar.DAM.Core.DataModels;
using Luminar.DAM.Core.DAMEvents;
using Luminar.DAM.Core.Enums;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Managers;
using Luminar.DAM.Core.Mediators;
using Luminar.DAM.Core.Storages;
using Luminar.TopBar.Models;
using Luminar.UI.Interfaces;
using Luminar.UI.Models;
using Prism.Commands;
using Prism.Events;

namespace Luminar.UI.ViewModels.TopToolBar
{
    /// <summary>
    /// Base view model whose virtual hooks (export popup, right-panel visibility and button checks,
    /// panels-visibility can-execute) let subclasses add their own toolbar behaviour.
    /// </summary>
    public class TopToolbarViewModelBase : ObservableItem, ITopToolbarViewModel, IToolBarViewModel
    {
        /// <summary>
        /// Built in Init; owns the share popup, the export to the plugin host and the gallery zoom
        /// change, and reports back through PopupShareClosed and ExportFinished.
        /// </summary>
        private TopToolbarModel _topToolbarModel;
        /// <summary>
        /// Shared Library, Edit and Presets commands taken from the common mediator container; the
        /// mode commands here mirror both their can-execute and their execute.
        /// </summary>
        protected PanelsVisibilityCommandManager _panelsVisibilityCommands;
        /// <summary>
        /// Source of most enable state, built in Init; ShareCommand binds its can-execute to this
        /// object, so ShareCommand must not be read before Init has run.
        /// </summary>
        protected TopToolbarEnabledModel _topToolbarEnableModel;
        private SettingsToolbarEnableModel _settingsToolbarEnableModel;
        private bool _panelsViewButtonIsVisible;
        private bool _isCatalogNavigationEnabled;
        private bool _isRightPanelModeButtonsEnabled;
        private bool _isShareChecked;
        private bool _isLibraryModeEnabled;
        private bool _purchaseVisible;
        private bool _isSurveyVisible;
        private bool _isLoginView;
        private bool _isLibraryModeChecked;
        private bool _isDevelopModeChecked;
        private bool _isPresetsModeChecked;
        private bool _isPluginMode;
        private bool _isGalleryButtonChecked;
        /// <summary>
        /// Set only through SetTrialState; ANDed into the library, catalog, right-panel, develop
        /// and gallery/single getters.
        /// </summary>
        private bool _isBlockedByLicense;
        private bool _isGallerySingleButtonsEnabled;
        private bool _isDevelopButtonEnabled;
        private bool _isOnboardingVisible;

        private IZoomMenuViewModel _zoomMenuViewModel;
        /// <summary>
        /// Created in the constructor before Init, because Init subscribes the toolbar model to its
        /// Zoom event and installs it as ZoomMenuViewModel.
        /// </summary>
        private readonly ZoomGalleryMenuValuesViewModel _zoomGalleryMenuValuesViewModel;

        private DelegateCommand _zoomInCommand;
        private DelegateCommand _zoomOutCommand;
        private DelegateCommand _zoomCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand _applyCommand;
        private DelegateCommand _purchaseCommand;
        private DelegateCommand _surveyCommand;
        private DelegateCommand _libraryCommand;
        private DelegateCommand _developCommand;
        private DelegateCommand _presetsCommand;
        private DelegateCommand _shareCommand;
        private DelegateCommand _galleryCommand;
        private DelegateCommand _singleImageCommand;
        /// <summary>
        /// Written by OnRightPanelViewChanged just before SetRightPanelButtonsIsChecked runs, so
        /// overrides of that hook can read the new view.
        /// </summary>
        protected NavigationToViewRightPanelEnum _selectedRightPanelView;
        /// <summary>
        /// Starts as the library view in Init and is overwritten with every module OnModuleChanged
        /// receives.
        /// </summary>
        private NavigationToViewEnum _selectedView;
        private PanelsVisibilityMenuViewModel _panelsVisibilityMenuViewModel;
        private IEventAggregator _eventAggregator;
        private readonly IPluginHelper _pluginHelper;
        private readonly IInstrumentCollapser _collapser;
        private readonly DAMStorage _damStorage;
        private bool _isExportButtonEnabled;
        private bool _isCompareButtonEnabled;
        private ICommonCommandMediatorContainer _mediatorContainer;
        private IDAMCommandMediatorContainer _damMediatorContainer;
        private bool _zoomIsVisible;

        public TopToolbarViewModelBase(
            INodeManager nodeManager,
            IRenderManager renderManager,
            LuminarDeserializeSpecific deserializeSpecific,
            LuminarStorage luminarStorage,
            INavigationManager navigationManager,
            IEventAggregator eventAggregator,
            IRightPanelNavigationModel rightPanelNavigationModel,
            ITopBarButtonsStateManager topBarButtonsStateManager,
            ISettingsButtonsStateManager settingsButtonsStateManager,
            IPluginHelper pluginHelper,
            IInstrumentCollapser collapser,
            IDAMStateSettings damStateSettings,
            IDispatcher dispatcher,
            DAMStorage damStorage,
            PreferredItemHeightManager preferredItemHeightManager,
            INewHistoryService historyService,
            ISurveyWebClient surveyWebClient)
        {
            // Fetched first because Init passes it to SettingsToolbarEnableModel and reads its
            // panels-visibility commands.
            _mediatorContainer = CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>();

            _eventAggregator = eventAggregator;
            _pluginHelper = pluginHelper;
            _collapser = collapser;
            _damStorage = damStorage;

            _zoomGalleryMenuValuesViewModel = new ZoomGalleryMenuValuesViewModel(damStateSettings, _eventAggregator);

            // When the survey client reports success, survey button visibility is evaluated again
            // against the stored settings.
            surveyWebClient.Success += OnSurveySuccess;

            Init(nodeManager, renderManager, deserializeSpecific, luminarStorage, navigationManager, eventAggregator, rightPanelNavigationModel, topBarButtonsStateManager, settingsButtonsStateManager, dispatcher, preferredItemHeightManager, historyService);
        }

        /// <summary>
        /// This setter and most of the others below raise PropertyChanged only when the value
        /// actually changes.
        /// </summary>
        public bool IsLibraryModeChecked
        {
            get => _isLibraryModeChecked;
            set
            {
                if (_isLibraryModeChecked != value)
                {
                    _isLibraryModeChecked = value;
                    RaisePropertyChanged(nameof(IsLibraryModeChecked));
                }
            }
        }

        public bool IsDevelopModeChecked
        {
            get => _isDevelopModeChecked;
            set
            {
                if (_isDevelopModeChecked != value)
                {
                    _isDevelopModeChecked = value;
                    RaisePropertyChanged(nameof(IsDevelopModeChecked));
                }
            }
        }

        public bool IsPresetsModeChecked
        {
            get => _isPresetsModeChecked;
            set
            {
                if (_isPresetsModeChecked != value)
                {
                    _isPresetsModeChecked = value;
                    RaisePropertyChanged(nameof(IsPresetsModeChecked));
                }
            }
        }

        public bool ZoomIsVisible
        {
            get => _zoomIsVisible;
            set => SetProperty(ref _zoomIsVisible, value);
        }

        public IZoomMenuViewModel ZoomMenuViewModel
        {
            get => _zoomMenuViewModel;
            set => SetProperty(ref _zoomMenuViewModel, value);
        }

        /// <summary>
        /// Computed on each read from IsPluginMode; it has no backing field of its own.
        /// </summary>
        public bool ApplyCancelBtnsVisible => IsPluginMode;

        public bool IsPluginMode
        {
            get => _isPluginMode;
            set
            {
                if (_isPluginMode != value)
                {
                    _isPluginMode = value;
                    RaisePropertyChanged(nameof(IsPluginMode));
                }
            }
        }

        /// <summary>
        /// The getter masks the stored value with the license block, while the setter compares
        /// against the raw field. With the field true and the toolbar blocked, bindings read false.
        /// When SetTrialState(false) raises this name again, they read true.
        /// </summary>
        public bool IsLibraryModeEnabled
        {
            get => _isLibraryModeEnabled && !_isBlockedByLicense;
            set
            {
                if (_isLibraryModeEnabled != value)
                {
                    _isLibraryModeEnabled = value;
                    RaisePropertyChanged(nameof(IsLibraryModeEnabled));
                }
            }
        }

        /// <summary>
        /// Written only by UpdateButtonsEnabled.
        /// </summary>
        public bool IsCompareButtonEnabled
        {
            get => _isCompareButtonEnabled;
            private set => SetProperty(ref _isCompareButtonEnabled, value);
        }

        public bool IsShareChecked
        {
            get => _isShareChecked;
            set
            {
                if (_isShareChecked != value)
                {
                    _isShareChecked = value;
                    RaisePropertyChanged(nameof(IsShareChecked));
                }
            }
        }

        public bool PanelsViewButtonIsVisible
        {
            get => _panelsViewButtonIsVisible;
            set
            {
                if (_panelsViewButtonIsVisible != value)
                {
                    _panelsViewButtonIsVisible = value;
                    RaisePropertyChanged(nameof(PanelsViewButtonIsVisible));
                }
            }
        }

        public bool IsCatalogNavigationEnabled
        {
            get => _isCatalogNavigationEnabled && !_isBlockedByLicense;
            set
            {
                if (_isCatalogNavigationEnabled != value)
                {
                    _isCatalogNavigationEnabled = value;
                    RaisePropertyChanged(nameof(IsCatalogNavigationEnabled));
                }
            }
        }

        public bool IsRightPanelModeButtonsEnabled
        {
            get => _isRightPanelModeButtonsEnabled && !_isBlockedByLicense;
            set
            {
                if (_isRightPanelModeButtonsEnabled != value)
                {
                    _isRightPanelModeButtonsEnabled = value;
                    RaisePropertyChanged(nameof(IsRightPanelModeButtonsEnabled));
                }
            }
        }

        public bool IsDevelopButtonEnabled
        {
            get => _isDevelopButtonEnabled && !_isBlockedByLicense;
            set
            {
                if (_isDevelopButtonEnabled != value)
                {
                    _isDevelopButtonEnabled = value;
                    RaisePropertyChanged(nameof(IsDevelopButtonEnabled));
                }
            }
        }

        public PanelsVisibilityMenuViewModel PanelsVisibilityMenuViewModel
        {
            get => _panelsVisibilityMenuViewModel;
            set
            {
                if (_panelsVisibilityMenuViewModel != value)
                {
                    _panelsVisibilityMenuViewModel = value;
                    RaisePropertyChanged(nameof(PanelsVisibilityMenuViewModel));
                }
            }
        }

        /// <summary>
        /// Raises on every assignment. The getters it masks are not re-raised here; SetTrialState
        /// does that after setting it.
        /// </summary>
        public bool IsBlockedByLicense
        {
            get => _isBlockedByLicense;
            set
            {
                _isBlockedByLicense = value;
                RaisePropertyChanged(nameof(IsBlockedByLicense));
            }
        }

        /// <summary>
        /// Raises on every assignment; set from OnModuleChanged to whether the module is the
        /// gallery.
        /// </summary>
        public bool IsGalleryButtonChecked
        {
            get => _isGalleryButtonChecked;
            set
            {
                _isGalleryButtonChecked = value;
                RaisePropertyChanged(nameof(IsGalleryButtonChecked));
            }
        }

        /// <summary>
        /// Masked by the license block. It is written from two places: OnModuleChanged, which
        /// enables it for the gallery and single-image views, and OnSelectImageChanged, which
        /// enables it only when a model is selected. Whichever runs last wins.
        /// </summary>
        public bool IsGallerySingleButtonsEnabled
        {
            get => _isGallerySingleButtonsEnabled && !_isBlockedByLicense;
            set
            {
                _isGallerySingleButtonsEnabled = value;
                RaisePropertyChanged(nameof(IsGallerySingleButtonsEnabled));
            }
        }

        public bool IsOnboardingVisible
        {
            get => _isOnboardingVisible;
            set
            {
                if (_isOnboardingVisible != value)
                {
                    _isOnboardingVisible = value;
                    RaisePropertyChanged(nameof(IsOnboardingVisible));
                }
            }
        }

        /// <summary>
        /// Switched on by navigation to the manage-account view, and recomputed from license
        /// activation in SetTrialState.
        /// </summary>
        public bool PurchaseVisible
        {
            get => _purchaseVisible;
            set
            {
                _purchaseVisible = value;
                RaisePropertyChanged(nameof(PurchaseVisible));
            }
        }

        public bool IsSurveyVisible
        {
            get => _isSurveyVisible;
            set
            {
                _isSurveyVisible = value;
                RaisePropertyChanged(nameof(IsSurveyVisible));
            }
        }

        public bool IsLoginView
        {
            get => _isLoginView;
            set
            {
                _isLoginView = value;
                RaisePropertyChanged(nameof(IsLoginView));
            }
        }

        /// <summary>
        /// Written only by UpdateButtonsEnabled, from the selection, the license block and whether
        /// the current node is trash.
        /// </summary>
        public bool IsExportButtonEnabled
        {
            get => _isExportButtonEnabled;
            private set => SetProperty(ref _isExportButtonEnabled, value);
        }

        /// <summary>
        /// Each command is created on first read and then cached. Prism queries the can-execute
        /// delegate whenever a binding asks, and RaiseCanExecuteChanged tells bindings to ask
        /// again.
        /// </summary>
        public DelegateCommand LibraryCommand => _libraryCommand ?? (_libraryCommand = new DelegateCommand(LibraryCommandExecute, LibraryCommandCanExecute));
        public DelegateCommand DevelopCommand => _developCommand ?? (_developCommand = new DelegateCommand(DevelopCommandExecute, DevelopCommandCanExecute));
        public DelegateCommand PresetsCommand => _presetsCommand ?? (_presetsCommand = new DelegateCommand(PresetsCommandExecute, PresetsCommandCanExecute));
        /// <summary>
        /// Reads _topToolbarEnableModel at first access, so the command depends on Init having run.
        /// </summary>
        public DelegateCommand ShareCommand => _shareCommand ?? (_shareCommand = new DelegateCommand(ShareCommandExecute, _topToolbarEnableModel.GetIsShareCanExecute));
        /// <summary>
        /// Gallery, SingleImage, Purchase and Survey have no can-execute delegate and are always
        /// enabled; the navigation commands check the mediator at execution time instead.
        /// </summary>
        public DelegateCommand GalleryCommand => _galleryCommand ?? (_galleryCommand = new DelegateCommand(GalleryCommandExecute));
        public DelegateCommand SingleImageCommand => _singleImageCommand ?? (_singleImageCommand = new DelegateCommand(SingleImageCommandExecute));
        public DelegateCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new DelegateCommand(CancelCommandExecute, CancelCommandCanExecute));
        public DelegateCommand ApplyCommand => _applyCommand ?? (_applyCommand = new DelegateCommand(ApplyCommandExecute, ApplyCommandCanExecute));
        public DelegateCommand PurchaseCommand => _purchaseCommand ?? (_purchaseCommand = new DelegateCommand(PurchaseCommandExecute));
        public DelegateCommand SurveyCommand => _surveyCommand ?? (_surveyCommand = new DelegateCommand(SurveyCommandExecute));
        public DelegateCommand ZoomCommand => _zoomCommand ?? (_zoomCommand = new DelegateCommand(ZoomCommandExecute, ZoomCommandCanExecute));
        public DelegateCommand ZoomInCommand => _zoomInCommand ?? (_zoomInCommand = new DelegateCommand(ZoomInCommandExecute, ZoomInCommandCanExecute));
        public DelegateCommand ZoomOutCommand => _zoomOutCommand ?? (_zoomOutCommand = new DelegateCommand(ZoomOutCommandExecute, ZoomOutCommandCanExecute));

        /// <summary>
        /// Sets the visibility flag and lets the enable model adjust its own state for the
        /// onboarding view.
        /// </summary>
        public void SetOnboardingView(bool isOnboardingView)
        {
            IsOnboardingVisible = isOnboardingView;
            _topToolbarEnableModel.SetEnabledForOnboarding(isOnboardingView);
        }

        private void Init(INodeManager nodeManager,
            IRenderManager renderManager,
            LuminarDeserializeSpecific deserializeSpecific,
            LuminarStorage luminarStorage,
            INavigationManager navigationManager,
            IEventAggregator eventAggregator,
            IRightPanelNavigationModel rightPanelNavigationModel,
            ITopBarButtonsStateManager topBarButtonsStateManager,
            ISettingsButtonsStateManager settingsButtonsStateManager,
            IDispatcher dispatcher,
            PreferredItemHeightManager preferredItemHeightManager,
            INewHistoryService historyService)
        {
            // Reassigns the same aggregator the constructor already stored.
            _eventAggregator = eventAggregator;
            IsRightPanelModeButtonsEnabled = true;
            // The library mode starts disabled in plugin mode, the same rule
            // OnLibraryButtonEnabledChanged applies later.
            IsLibraryModeEnabled = !_pluginHelper.IsPluginMode;
            var nodeNavigator = nodeManager.NodeNavigator;
            // The enable model needs the node navigator, which it uses among other things to tell
            // whether the current node is trash.
            _topToolbarEnableModel = new TopToolbarEnabledModel(nodeNavigator, _pluginHelper, navigationManager, eventAggregator, rightPanelNavigationModel, topBarButtonsStateManager);
            _settingsToolbarEnableModel = new SettingsToolbarEnableModel(eventAggregator, settingsButtonsStateManager, navigationManager, _pluginHelper, _mediatorContainer);
            _topToolbarModel = new TopToolbarModel(renderManager, deserializeSpecific, luminarStorage, eventAggregator, preferredItemHeightManager, historyService);
            _panelsVisibilityCommands = _mediatorContainer.PanelsVisibilityCommands;

            // These are single delegate assignments, so a later assignment replaces the handler
            // rather than adding to it.
            _topToolbarModel.PopupShareClosed = PopupShareClosed;
            _topToolbarModel.ExportFinished = OnExportFinished;
            _topToolbarEnableModel.ViewModuleChanged += OnModuleChanged;
            _topToolbarEnableModel.SharePopupCanExecuteAction += RaiseShareCanExecute;
            _topToolbarEnableModel.SharePopupCanExecuteAction += RaiseShareCanExecute;
            _topToolbarEnableModel.DevelopButtonEnabledChanged += OnDevelopButtonEnabledChanged;
            _topToolbarEnableModel.PanelsViewButtonVisibilityChangedAction += OnPanelsViewButtonVisibilityChanged;
            _topToolbarEnableModel.CatalogNavigationEnabledChanged += OnCatalogNavigationEnabledChanged;
            _topToolbarEnableModel.RightPanelViewChanged += OnRightPanelViewChanged;
            _topToolbarEnableModel.RightPanelVisibilityChangedAction += OnRightPanelVisibilityChanged;
            _topToolbarEnableModel.RightPanelModeButtonsEnabledChanged += OnRightPanelModeButtonsEnabledChanged;
            _topToolbarEnableModel.LibraryButtonEnabledChanged += OnLibraryButtonEnabledChanged;
            // The handlers are attached before Initialize, so any events it raises while
            // initializing reach this view model.
            _topToolbarEnableModel.Initialize(dispatcher);

            // Built only after both enable models exist, because it takes both.
            PanelsVisibilityMenuViewModel = new PanelsVisibilityMenuViewModel(_topToolbarEnableModel, _settingsToolbarEnableModel);
            // Gallery zoom steps from the menu go to the toolbar model, which applies the new item
            // size.
            _zoomGalleryMenuValuesViewModel.Zoom += _topToolbarModel.GalleryZoomValueChange;
            ZoomMenuViewModel = _zoomGalleryMenuValuesViewModel;
            // Installs this view model's can-execute functions into the shared mediator commands,
            // so any binding to them follows the adjusters rule here, or a subclass override of
            // PanelsVisibilityChangeCanExecute.
            _mediatorContainer.PanelsVisibilityCommands.PanelsVisibilityChange.FunctionCanExecute = PanelsVisibilityChangeCanExecute;
            _mediatorContainer.PanelsVisibilityCommands.RightPanelVisibilityChange.FunctionCanExecute = AdjustersCommandCanExecute;
            // Used only by the gallery and single-image navigation commands.
            _damMediatorContainer = CommandMediatorContainer.Instance.GetMediator<IDAMCommandMediatorContainer>();

            // The trial and selection subscriptions run on the UI thread and keep a strong
            // reference to this view model, so the aggregator keeps it alive.
            _eventAggregator.GetEvent<TrialChanged>().Subscribe(OnTrialChanged, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<SelectedImageModelChanged>().Subscribe(OnSelectImageChanged, ThreadOption.UIThread, true);
            IsPluginMode = _pluginHelper.IsPluginMode;
            _selectedView = NavigationToViewEnum.ViewLibrary;

            // This subscription is weak (keepSubscriberReferenceAlive false), and the selection
            // subscription below uses Prism's default weak, publisher-thread delivery.
            _eventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(OnNavigationToModule, ThreadOption.UIThread, false);
            _eventAggregator.GetEvent<SelectedImageModelChanged>().Subscribe(OnSelectedImageChanged);

            // Evaluated once at start-up and again on each survey success.
            CheckSurveyButtonVisibility();
        }

        private void OnSurveySuccess()
        {
            CheckSurveyButtonVisibility();
        }

        /// <summary>
        /// The button shows only from the second launch on, and only while the survey is not
        /// completed. With LaunchNumber 1 it is hidden; with 2 and IsSurveyCompleted false it is
        /// visible.
        /// </summary>
        private void CheckSurveyButtonVisibility()
        {
            IsSurveyVisible = DAM.Core.Settings.SettingsProvider.DAMSettings.LaunchNumber > 1 && 
                              !DAM.Core.Settings.SettingsProvider.DAMSettings.IsSurveyCompleted;
        }

        /// <summary>
        /// This is the second handler for the selection event: it refreshes export and compare,
        /// while OnSelectImageChanged handles the gallery/single buttons.
        /// </summary>
        private void OnSelectedImageChanged(SelectedImageChangedParameters parameters)
        {
            UpdateButtonsEnabled();
        }

        /// <summary>
        /// Hooks with empty bodies, for subclasses that own an export popup.
        /// </summary>
        public virtual void ShowExportPopup() { }

        public virtual void HideExportPopup() { }
        
        /// <summary>
        /// Stores the flag, then asks the command to re-query, although DevelopCommand's
        /// can-execute comes from the ShowEdit mediator command, not from this flag.
        /// </summary>
        private void OnDevelopButtonEnabledChanged(bool isEnabled)
        {
            IsDevelopButtonEnabled = isEnabled;
            DevelopCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs on each module change from the enable model. It sets the gallery/single buttons and
        /// the gallery check, then, with a selection, the develop button. Then it applies the
        /// per-module rules and records the module.
        /// </summary>
        private void OnModuleChanged(NavigationToViewEnum navigationToViewEnum)
        {
            CheckForDisableGallerySingleButtons(navigationToViewEnum);
            IsGalleryButtonChecked = navigationToViewEnum == NavigationToViewEnum.ViewGallery;
            
            // With no selection the develop flag keeps its previous value; with one, videos and
            // models whose path is not accessible disable it.
            if (_damStorage.SelectedModel != null)
            { 
                IsDevelopButtonEnabled = !_damStorage.SelectedModel.IsVideo && _damStorage.SelectedModel.GetIsPathAccessible();
            }
            switch (navigationToViewEnum)
            {
                case NavigationToViewEnum.ViewManageAccount:
                case NavigationToViewEnum.ViewOffline:
                case NavigationToViewEnum.ViewTrialExpired:
                    // The guard puts the toolbar into the blocked state only once; later license
                    // views do not repeat the property notifications. These cases leave
                    // ZoomIsVisible unchanged.
                    if (!IsBlockedByLicense)
                    {
                        SetTrialState(true);
                    }
                    break;
                case NavigationToViewEnum.ViewGallery:
                    // Zoom is shown only in the gallery and hidden for every other module that is
                    // not a license view.
                    ZoomIsVisible = true;
                    break;
                default:
                    ZoomIsVisible = false;
                    break;
            }

            _selectedView = navigationToViewEnum;
        }

        /// <summary>
        /// PurchaseVisible is only switched on here, never off. IsLoginView is true only while the
        /// offline view is the target.
        /// </summary>
        private void OnNavigationToModule(NavigationToViewEnum navigationToViewMode)
        {
            if (navigationToViewMode == NavigationToViewEnum.ViewManageAccount)
            {
                PurchaseVisible = true;
            }
            IsLoginView = navigationToViewMode == NavigationToViewEnum.ViewOffline;
        }

        /// <summary>
        /// The block flag is set first so that the getters re-raised below, and
        /// UpdateButtonsEnabled, read the new mask. The purchase button shows whenever the license
        /// checker reports no activation.
        /// </summary>
        private void SetTrialState(bool state)
        {
            IsBlockedByLicense = state;

            PurchaseVisible = !LicenseChecker.Instance.IsActivated;

            RaisePropertyChanged(nameof(IsRightPanelModeButtonsEnabled));
            RaisePropertyChanged(nameof(IsLibraryModeEnabled));
            RaisePropertyChanged(nameof(IsCatalogNavigationEnabled));
            RaisePropertyChanged(nameof(IsGallerySingleButtonsEnabled));
            RaisePropertyChanged(nameof(IsDevelopButtonEnabled));

            UpdateButtonsEnabled();
        }

        /// <summary>
        /// Export needs a selected model, no license block and a node other than trash; compare
        /// needs only a node other than trash. With a selection, unblocked, in trash, both are off.
        /// The same case outside trash turns both on.
        /// </summary>
        private void UpdateButtonsEnabled()
        {
            var isCurrentNodeTrash = _topToolbarEnableModel.GetIsCurrentNodeTrash();

            IsExportButtonEnabled = _damStorage.SelectedModel != null && !IsBlockedByLicense && !isCurrentNodeTrash;
            IsCompareButtonEnabled = !isCurrentNodeTrash;
        }

        /// <summary>
        /// Any TrialChanged event lifts the block and recomputes the purchase button.
        /// </summary>
        private void OnTrialChanged()
        {
            SetTrialState(false);
        }

        public void OnSelectImageChanged(SelectedImageChangedParameters parameters)
        {
            // A null parameters object counts as no selection and disables the buttons.
            IsGallerySingleButtonsEnabled = parameters?.SelectedModel != null;
        }

        private void CheckForDisableGallerySingleButtons(NavigationToViewEnum navigationToViewEnum)
        {
            if (navigationToViewEnum == NavigationToViewEnum.ViewSingleImage ||
                navigationToViewEnum == NavigationToViewEnum.ViewGallery)
            {
                IsGallerySingleButtonsEnabled = true;
            }
            else
            {
                IsGallerySingleButtonsEnabled = false;
            }
        }

        /// <summary>
        /// Resets the share toggle when the toolbar model reports the popup closed, so the
        /// IsShareChecked value ShareCommandExecute passes to ShowPopup stays in step with the
        /// popup.
        /// </summary>
        private void PopupShareClosed()
        {
            if (IsShareChecked)
            {
                IsShareChecked = false;
            }
        }

        private void OnPanelsViewButtonVisibilityChanged(bool isVisible)
        {
            PanelsViewButtonIsVisible = isVisible;
        }

        private void OnCatalogNavigationEnabledChanged(bool isEnabled)
        {
            IsCatalogNavigationEnabled = isEnabled;
        }

        private void OnRightPanelModeButtonsEnabledChanged(bool isEnabled)
        {
            IsRightPanelModeButtonsEnabled = isEnabled;
        }

        private void OnLibraryButtonEnabledChanged(bool isEnabled)
        {
            // Plugin mode forces the library button off whatever the enable model reports.
            IsLibraryModeEnabled = isEnabled && !_pluginHelper.IsPluginMode;
        }

        protected virtual void OnRightPanelVisibilityChanged(bool isVisible) { }

        /// <summary>
        /// Records the view and lets subclasses update their checks. In plugin mode, if the library
        /// mode is checked, it switches to the develop view.
        /// </summary>
        private void OnRightPanelViewChanged(NavigationToViewRightPanelEnum view)
        {
            _selectedRightPanelView = view;
            SetRightPanelButtonsIsChecked();
            if (IsLibraryModeChecked && IsPluginMode)
            {
                ShowDevelop();
            }
        }

        protected virtual void SetRightPanelButtonsIsChecked() { }

        /// <summary>
        /// Also serves as the can-execute for the shared right-panel visibility command and as the
        /// default for the panels-visibility command.
        /// </summary>
        private bool AdjustersCommandCanExecute()
        {
            return _topToolbarEnableModel.GetAdjustersCommandCanExecute();
        }

        private bool CancelCommandCanExecute()
        {
            return _topToolbarEnableModel.GetIsCancelCommandCanExecute();
        }

        private bool ApplyCommandCanExecute()
        {
            return _topToolbarEnableModel.GetIsApplyCommandCanExecute();
        }

        /// <summary>
        /// The three mode commands are enabled exactly when the matching shared panels-visibility
        /// command is.
        /// </summary>
        private bool LibraryCommandCanExecute()
        {
            return _panelsVisibilityCommands.ShowLibrary.CanExecute();
        }

        private bool DevelopCommandCanExecute()
        {
            return _panelsVisibilityCommands.ShowEdit.CanExecute();
        }

        private bool PresetsCommandCanExecute()
        {
            return _panelsVisibilityCommands.ShowPresets.CanExecute();
        }

        /// <summary>
        /// The settings enable model and the current zoom menu must both allow it;
        /// ZoomMenuViewModel is the gallery zoom values model set in Init unless something replaces
        /// it.
        /// </summary>
        private bool ZoomCommandCanExecute()
        {
            return _settingsToolbarEnableModel.GetIsZoomCanExecute() && ZoomMenuViewModel.ZoomCommandCanExecute();
        }

        private bool ZoomOutCommandCanExecute()
        {
            return _settingsToolbarEnableModel.GetIsZoomCanExecute() && ZoomMenuViewModel.ZoomOutCommandCanExecute();
        }

        private bool ZoomInCommandCanExecute()
        {
            return _settingsToolbarEnableModel.GetIsZoomCanExecute() && ZoomMenuViewModel.ZoomInCommandCanExecute();
        }

        /// <summary>
        /// After each zoom action the in and out commands are re-queried so their enabled state
        /// follows the new zoom value.
        /// </summary>
        private void ZoomCommandExecute()
        {
            ZoomMenuViewModel.ZoomCommandExecute();
            RaiseZoomCommandsCanExecute();
        }

        private void ZoomOutCommandExecute()
        {
            ZoomMenuViewModel.ZoomOutCommandExecute();
            RaiseZoomCommandsCanExecute();
        }

        private void ZoomInCommandExecute()
        {
            ZoomMenuViewModel.ZoomInCommandExecute();
            RaiseZoomCommandsCanExecute();
        }
        
        /// <summary>
        /// Async void: the last expanded instrument is collapsed and awaited before the analytics
        /// event is sent and the application closes.
        /// </summary>
        private async void CancelCommandExecute()
        {
            await _collapser.CollapseLastExpandedAsync().FreeContext();

            Analytics.Send(AnalyticsEventsEnum.PluginCancelButtonPress);
            CloseApplication();
        }

        /// <summary>
        /// The collapse finishes before the export starts. Closing happens later, in
        /// OnExportFinished, when the toolbar model reports the export done.
        /// </summary>
        private async void ApplyCommandExecute()
        {
            await _collapser.CollapseLastExpandedAsync().KeepContext();
            _topToolbarModel.ExportToPlugin();

            Analytics.Send(AnalyticsEventsEnum.PluginDoneButtonPress);
        }

        /// <summary>
        /// Purchase and survey screens are opened by whoever subscribes to these aggregator events.
        /// </summary>
        private void PurchaseCommandExecute()
        {
            _eventAggregator.GetEvent<ShowPurchase>().Publish();
            Analytics.Send(AnalyticsEventsEnum.ViewPurchaseScreenTopBar);
        }

        private void SurveyCommandExecute()
        {
            _eventAggregator.GetEvent<ShowSurvey>().Publish();
        }

        private void ShowDevelop()
        {
            _topToolbarEnableModel.ShowDevelop();
        }

        private void ShareCommandExecute()
        {
            _topToolbarModel.ShowPopup(IsShareChecked);
        }

        /// <summary>
        /// The command itself has no can-execute, so the mediator's rule is checked here; when it
        /// refuses, the click does nothing.
        /// </summary>
        protected void GalleryCommandExecute()
        {
            if (_damMediatorContainer.GalleryCommands.NavigateToGalleryView.CanExecute())
            {
                _damMediatorContainer.GalleryCommands.NavigateToGalleryView.Execute();
            }
        }

        private void SingleImageCommandExecute()
        {
            if (_damMediatorContainer.GalleryCommands.NavigateToSingleImageView.CanExecute())
            {
                _damMediatorContainer.GalleryCommands.NavigateToSingleImageView.Execute();
            }
        }

        private void LibraryCommandExecute()
        {
            _panelsVisibilityCommands.ShowLibrary.Execute();

            Analytics.Send(AnalyticsEventsEnum.EnterLibrary);
        }

        private void DevelopCommandExecute()
        {
            _panelsVisibilityCommands.ShowEdit.Execute();

            Analytics.Send(AnalyticsEventsEnum.EnterDetails);
        }

        private void PresetsCommandExecute()
        {
            _panelsVisibilityCommands.ShowPresets.Execute();

            Analytics.Send(AnalyticsEventsEnum.EnterPresets);
        }

        /// <summary>
        /// Only in plugin mode: marks the export complete on the plugin helper before closing, so
        /// the flag is set before the close runs.
        /// </summary>
        private void OnExportFinished()
        {
            if (IsPluginMode)
            {
                _pluginHelper.IsExportCompleted = true;
                CloseApplication();
            }
        }

        /// <summary>
        /// Executes the shared Close file command, fetched again from the mediator singleton, then
        /// records the exit event.
        /// </summary>
        protected void CloseApplication()
        {
            CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>().FilesCommands.Close.Execute();

            Analytics.Send(AnalyticsEventsEnum.AppExit);
        }

        /// <summary>
        /// Raised whenever the enable model reports that share availability changed.
        /// </summary>
        private void RaiseShareCanExecute()
        {
            ShareCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// By default the panels-visibility command follows the adjusters rule; subclasses can
        /// override it.
        /// </summary>
        protected virtual bool PanelsVisibilityChangeCanExecute()
        {
            return AdjustersCommandCanExecute();
        }

        /// <summary>
        /// ZoomCommand itself is not re-raised here, only the in and out steps.
        /// </summary>
        private void RaiseZoomCommandsCanExecute()
        {
            RaiseZoomInCanExecute();
            RaiseZoomOutCanExecute();
        }

        private void RaiseZoomInCanExecute()
        {
            ZoomInCommand.RaiseCanExecuteChanged();
        }

        private void RaiseZoomOutCanExecute()
        {
            ZoomOutCommand.RaiseCanExecuteChanged();
        }
    }
}
