/*
 * Drives the toolbar under the image: zoom menu, zoom in/out, quick before/after compare, revert,
 * save as preset and the history steps. Init connects three sources: the toolbar-enable model
 * raises can-execute events, the app-wide command mediators send keyboard or menu actions to the
 * same zoom and compare handlers, and the image settings model reports zoom mode and scale
 * changes, which flow into the zoom menu values view model. Zoom-menu enablement is computed from
 * a stored flag, the license block flag and whether an image composer exists, so code that changes
 * the last two raises its change by hand. Module and right-panel navigation events show or hide
 * the zoom, quick-preview and more buttons.
 */
using System;
using System.Threading.Tasks;
using Common.Core.Interfaces;
using Common.Core.Models.History;
using Common.GLImageView.Models;
using Common.Infrastructure;
using Common.Infrastructure.Common.Events;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Managers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Interfaces.ViewModels;
using Common.Infrastructure.Logics.Special;
using Common.Infrastructure.Mediators;
using Common.Infrastructure.Mediators.CommandManagers;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.Web.Helpers;
using Luminar.Core.Storages;
using Luminar.DAM.Core.Mediators;
using Luminar.UI.Interfaces;
using Luminar.UI.Models;
using Luminar5.Core.Templates.ActiveTemplate;
using Luminar5.Core.Templates.UserTemplates;
using Prism.Commands;
using Prism.Events;

namespace Luminar.UI.ViewModels.BottomPanel
{
	public class ImageSettingsViewModel : ObservableItem, IToolBarViewModel
	{
		private bool _isQuickCompare;

		/// <summary>
		/// Besides its own property, this flag switches off IsZoomMenuEnabled.
		/// </summary>
		private bool _isBlockedByLicense;

		private bool _isOnboardingVisible;

		private bool _isMoreButtonVisible;

		private bool _quickPreviewIsVisible;

		/// <summary>
		/// Raw value only; the public getter adds the license and composer conditions.
		/// </summary>
		private bool _isZoomMenuEnabled;

		private bool _zoomIsVisible;

		private DelegateCommand _zoomInCommand;

		private DelegateCommand _zoomOutCommand;

		private DelegateCommand _revertToOriginalCommand;

		private DelegateCommand _revertToOriginalNewCommand;

		private DelegateCommand _zoomCommand;

		private DelegateCommand _saveAsPresetCommand;

		private DelegateCommand<bool?> _quickCompareCommand;

		private readonly IActiveTemplateModel _activeTemplateModel;

		private readonly IEventAggregator _eventAggregator;

		private readonly IRightPanelNavigationModel _rightPanelNavigationModel;

		private readonly IImageComposerStorage _imageComposerStorage;

		private readonly ITemplatesCreator _templatesCreator;

		private readonly SettingsToolbarEnableModel _settingsToolbarEnableModel;

		private readonly ImageSettingsModel _imageSettingsModel;

		private readonly ICommonCommandMediatorContainer _mediatorContainer;

		private readonly ZoomMenuValuesViewModel _zoomDevelopMenuValuesViewModel;

		private readonly GalleryCommandManager _galleryCommands;

		private IZoomMenuViewModel _zoomMenuViewModel;

		private ZoomModeEnum _zoomMode;

		private readonly PanelsVisibilityCommandManager _panelsVisibilityCommands;

		/// <summary>
		/// Commands are created lazily on first access and the same instance is returned
		/// afterwards, so RaiseCanExecuteChanged reaches the bound controls.
		/// </summary>
		public DelegateCommandBase SaveAsPresetCommand => _saveAsPresetCommand ?? (_saveAsPresetCommand = new DelegateCommand(SaveAsPresetCommandExecute, SaveAsPresetCommandCanExecute));

		public DelegateCommand RevertToOriginalCommand => _revertToOriginalCommand ?? (_revertToOriginalCommand = new DelegateCommand(RevertToOriginalCommandExecute, RevertToOriginalCanExecute));

		public DelegateCommand RevertToOriginalNewCommand => _revertToOriginalNewCommand ?? (_revertToOriginalNewCommand = new DelegateCommand(RevertToOriginalNewCommandExecute, RevertToOriginalNewCommandCanExecute));

		public DelegateCommand<bool?> QuickCompareCommand => _quickCompareCommand ?? (_quickCompareCommand = new DelegateCommand<bool?>(QuickCompareCommandExecute, QuickCompareCommandCanExecute));

		public DelegateCommand ZoomCommand => _zoomCommand ?? (_zoomCommand = new DelegateCommand(ZoomCommandExecute, ZoomCommandCanExecute));

		public DelegateCommand ZoomInCommand => _zoomInCommand ?? (_zoomInCommand = new DelegateCommand(ZoomInCommandExecute, ZoomInCommandCanExecute));

		public DelegateCommand ZoomOutCommand => _zoomOutCommand ?? (_zoomOutCommand = new DelegateCommand(ZoomOutCommandExecute, ZoomOutCommandCanExecute));

		public HistoryStepsViewModel HistoryStepsViewModel { get; }

		public bool IsMoreButtonVisible
		{
			get
			{
				return _isMoreButtonVisible;
			}
			set
			{
				SetProperty(ref _isMoreButtonVisible, value);
			}
		}

		public bool QuickPreviewIsVisible
		{
			get
			{
				return _quickPreviewIsVisible;
			}
			set
			{
				SetProperty(ref _quickPreviewIsVisible, value);
			}
		}

		public bool ZoomIsVisible
		{
			get
			{
				return _zoomIsVisible;
			}
			set
			{
				SetProperty(ref _zoomIsVisible, value);
			}
		}

		public bool IsOnboardingVisible
		{
			get
			{
				return _isOnboardingVisible;
			}
			set
			{
				SetProperty(ref _isOnboardingVisible, value);
			}
		}

		public bool IsZoomMenuEnabled
		{
			get
			{
				// Example: stored flag true, not blocked, no composer loaded gives false. The
				// setter stores only the raw flag, so a change in the other two conditions needs
				// an explicit RaisePropertyChanged.
				return _isZoomMenuEnabled && !_isBlockedByLicense && _imageComposerStorage.CurrentImageComposer != null;
			}
			set
			{
				SetProperty(ref _isZoomMenuEnabled, value);
			}
		}

		public bool IsQuickCompare
		{
			get
			{
				return _isQuickCompare;
			}
			set
			{
				SetProperty(ref _isQuickCompare, value);
			}
		}

		public bool IsBlockedByLicense
		{
			get
			{
				return _isBlockedByLicense;
			}
			set
			{
				SetProperty(ref _isBlockedByLicense, value);
			}
		}

		public IZoomMenuViewModel ZoomMenuViewModel
		{
			get
			{
				return _zoomMenuViewModel;
			}
			set
			{
				SetProperty(ref _zoomMenuViewModel, value);
			}
		}

		public ZoomModeEnum ZoomMode
		{
			get
			{
				return _zoomMode;
			}
			set
			{
				SetProperty(ref _zoomMode, value);
			}
		}

		/// <summary>
		/// The argument tells whether the current scale is larger than the fit-to-screen scale.
		/// </summary>
		public event Action<bool> ScaleChanged;

		public ImageSettingsViewModel(IEventAggregator eventAggregator, IRenderManager renderManager, IActiveTemplateModel activeTemplateModel, IRightPanelNavigationModel rightPanelNavigationModel, ISettingsButtonsStateManager settingsButtonsStateManager, INavigationManager navigationManager, IPluginHelper pluginHelper, LuminarStorage luminarStorage, INewHistoryService historyService, IImageComposerStorage imageComposerStorage, IEventMediatorContainer eventMediatorContainer, ITemplatesCreator templatesCreator)
		{
			_eventAggregator = eventAggregator;
			_activeTemplateModel = activeTemplateModel;
			_rightPanelNavigationModel = rightPanelNavigationModel;
			_imageComposerStorage = imageComposerStorage;
			_templatesCreator = templatesCreator;
			// Mediators come from the static container instance, not from the injected parameters.
			_galleryCommands = CommandMediatorContainer.Instance.GetMediator<IDAMCommandMediatorContainer>().GalleryCommands;
			_mediatorContainer = CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>();
			_panelsVisibilityCommands = _mediatorContainer.PanelsVisibilityCommands;
			_settingsToolbarEnableModel = new SettingsToolbarEnableModel(_eventAggregator, settingsButtonsStateManager, navigationManager, pluginHelper, _mediatorContainer);
			_imageSettingsModel = new ImageSettingsModel(renderManager, _mediatorContainer, luminarStorage);
			_zoomDevelopMenuValuesViewModel = new ZoomMenuValuesViewModel();
			HistoryStepsViewModel = new HistoryStepsViewModel(_eventAggregator, historyService);
			// Runs last because it subscribes to and wires up the models created above.
			Init();
		}

		private void Init()
		{
			// Delivered on the UI thread; in Prism, false means the subscription holds this view
			// model only by a weak reference.
			_eventAggregator.GetEvent<NavigationToModuleRightPanelEvent>().Subscribe(OnRightPanelModuleChanged, ThreadOption.UIThread, false);
			_settingsToolbarEnableModel.ImageQuickCompareCanExecuteAction += RaiseImageQuickCompareCanExecute;
			_settingsToolbarEnableModel.ViewModuleChanged += OnModuleChanged;
			_settingsToolbarEnableModel.ZoomCanExecuteAction += RaiseZoomCanExecute;
			_settingsToolbarEnableModel.ZoomInCanExecuteAction += RaiseZoomInCanExecute;
			_settingsToolbarEnableModel.ZoomOutCanExecuteAction += RaiseZoomOutCanExecute;
			// Shortcut and menu actions reach the same handlers as the toolbar buttons; quick
			// compare goes through the toggling OnQuickCompareCommand.
			_mediatorContainer.ContentCommands.QuickCompare.ActionExecute = OnQuickCompareCommand;
			_mediatorContainer.ContentCommands.ZoomOut.ActionExecute = ZoomOutCommandExecute;
			_mediatorContainer.ContentCommands.ZoomIn.ActionExecute = ZoomInCommandExecute;
			_mediatorContainer.ContentCommands.ZoomIn.FunctionCanExecute = ZoomInCommandCanExecute;
			_mediatorContainer.ContentCommands.ZoomOut.FunctionCanExecute = ZoomOutCommandCanExecute;
			_zoomDevelopMenuValuesViewModel.Zoom += _imageSettingsModel.ZoomValueChange;
			_zoomDevelopMenuValuesViewModel.ZoomIn += _imageSettingsModel.ZoomIn;
			_zoomDevelopMenuValuesViewModel.ZoomOut += _imageSettingsModel.ZoomOut;
			_zoomDevelopMenuValuesViewModel.IsCanZoomIn = _imageSettingsModel.IsCanZoomIn;
			_zoomDevelopMenuValuesViewModel.IsCanZoomOut = _imageSettingsModel.IsCanZoomOut;
			// These callbacks are assigned, not added, so any earlier handler on the model is
			// replaced.
			_imageSettingsModel.ZoomModeChanged = ZoomModeChanged;
			_imageSettingsModel.FitToScreenScaleChanged = FitToScreenScaleChanged;
			_imageSettingsModel.ZoomScaleChanged = ZoomScaleChanged;
			ZoomMenuViewModel = _zoomDevelopMenuValuesViewModel;
			// Initial value: quick compare alone is enough to enable the zoom menu here.
			IsZoomMenuEnabled = (IsQuickCompare || _settingsToolbarEnableModel.GetIsZoomCanExecute());
			_imageComposerStorage.ComposerInit += OnComposerInited;
		}

		/// <summary>
		/// A composer appearing changes the composer condition of both quick compare and the zoom
		/// menu, so both are refreshed.
		/// </summary>
		private void OnComposerInited(bool e)
		{
			RaiseImageQuickCompareCanExecute();
			RaisePropertyChanged(nameof(IsZoomMenuEnabled));
		}

		private void OnRightPanelModuleChanged(NavigationToViewRightPanelEnum view)
		{
			// Only None and Advanced show the three buttons; other panels leave the flags
			// untouched.
			if (view == NavigationToViewRightPanelEnum.None || view == NavigationToViewRightPanelEnum.Advanced)
			{
				IsMoreButtonVisible = true;
				ZoomIsVisible = true;
				QuickPreviewIsVisible = true;
			}
		}

		private bool RevertToOriginalCanExecute()
		{
			return HistoryStepsViewModel.ResetHistoryCanExecute();
		}

		private void RevertToOriginalCommandExecute()
		{
			HistoryStepsViewModel.ResetHistoryExecute();
		}

		private void RevertToOriginalNewCommandExecute()
		{
			ResetAdjustmentExecute();
		}

		private void ResetAdjustmentExecute()
		{
			_galleryCommands.ResetAdjustment.Execute();
			Analytics.Send(AnalyticsEventsEnum.ResetAdjustment);
		}

		private bool RevertToOriginalNewCommandCanExecute()
		{
			return _galleryCommands.ResetAdjustment.CanExecute();
		}

		private bool SaveAsPresetCommandCanExecute()
		{
			// With no composer loaded, the preset can't be saved.
			return _imageComposerStorage.CurrentImageComposer?.HasChangesExceptPreset() ?? false;
		}

		/// <summary>
		/// The presets panel is shown first; Task.Yield moves template creation to a later
		/// continuation after that command has run.
		/// </summary>
		private async void SaveAsPresetCommandExecute()
		{
			_panelsVisibilityCommands.ShowUserPresets.Execute();
			await Task.Yield();
			_templatesCreator.CreateTemplate("My Preset".Translate());
		}

		private bool QuickCompareCommandCanExecute(bool? isQuickCompare)
		{
			// The command parameter is ignored; the toolbar model's state and a loaded composer
			// decide.
			return _settingsToolbarEnableModel.GetIsImageQuickCompareCanExecute() && _imageComposerStorage.CurrentImageComposer != null;
		}

		private void QuickCompareCommandExecute(bool? isVisible)
		{
			// A null value from the toggle is treated as turning compare off, and no analytics
			// event is sent.
			if (!isVisible.HasValue)
			{
				ImageQuickCompare(false);
				return;
			}
			ImageQuickCompare(isVisible.Value);
			if (isVisible.Value)
			{
				Analytics.Send(AnalyticsEventsEnum.CompareButton);
			}
		}

		private void ImageQuickCompare(bool isVisible)
		{
			// Returns early only when compare is already on and on is requested; a request to turn
			// it off always reaches the model, even when it is already off.
			if (IsQuickCompare && IsQuickCompare == isVisible)
			{
				return;
			}
			IsQuickCompare = isVisible;
			_imageSettingsModel.ImageQuickCompareExecute(isVisible);
		}

		private void OnQuickCompareCommand()
		{
			// Keyboard or menu actions toggle the current state rather than set it.
			QuickCompareCommandExecute(!IsQuickCompare);
		}

		public void SetOnboardingView(bool isOnboardingView)
		{
			IsOnboardingVisible = isOnboardingView;
			_settingsToolbarEnableModel.SetEnabledForOnboarding(isOnboardingView);
		}

		private void RaiseImageQuickCompareCanExecute()
		{
			QuickCompareCommand.RaiseCanExecuteChanged();
		}

		private void ZoomCommandExecute()
		{
			// Zoom actions can move the scale to a limit, so both zoom in and zoom out can-execute
			// states are refreshed afterwards.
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

		private bool ZoomCommandCanExecute()
		{
			// Both the toolbar gate and the zoom menu's own limit must allow the action.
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

		private void ZoomModeChanged(ZoomModeEnum zoomMode)
		{
			ZoomMode = zoomMode;
		}

		private void ZoomScaleChanged(double value)
		{
			_zoomDevelopMenuValuesViewModel.ZoomScaleChanged(value);
			// Listeners receive only a comparison with fit-to-screen, not the scale value itself.
			ScaleChanged?.Invoke(_imageSettingsModel.IsScaleBiggerThanFitToScreen());
		}

		private void FitToScreenScaleChanged(double value)
		{
			_zoomDevelopMenuValuesViewModel.SetFitToScreenValue(value);
			// The fit-to-screen value moves the zoom limits, so the in/out buttons are
			// re-evaluated.
			RaiseZoomCommandsCanExecute();
		}

		private void OnModuleChanged(NavigationToViewEnum navigationToViewEnum)
		{
			switch (navigationToViewEnum)
			{
			// Entering Advanced sets the license block through SetTrialState; inside this class it
			// is only ever set to true.
			case NavigationToViewEnum.Advanced:
				if (!IsBlockedByLicense)
				{
					SetTrialState(state: true);
				}
				break;
			// The editor and import views hide zoom and quick preview but leave the more button as
			// it was.
			case NavigationToViewEnum.LuminarEditor:
				ZoomIsVisible = false;
				QuickPreviewIsVisible = false;
				break;
			case NavigationToViewEnum.ImportProject:
				ZoomIsVisible = false;
				QuickPreviewIsVisible = false;
				break;
			// In other views zoom and quick preview are shown, and the zoom menu state is
			// re-raised because its getter depends on outside conditions.
			default:
				ZoomIsVisible = true;
				RaisePropertyChanged(nameof(IsZoomMenuEnabled));
				QuickPreviewIsVisible = true;
				// The more button is hidden unless the right panel is in None or Advanced; this
				// branch never shows it again.
				if (!_rightPanelNavigationModel.IsCurrentMode(NavigationToViewRightPanelEnum.None) && !_rightPanelNavigationModel.IsCurrentMode(NavigationToViewRightPanelEnum.Advanced))
				{
					IsMoreButtonVisible = false;
				}
				break;
			}
		}

		private void SetTrialState(bool state)
		{
			IsBlockedByLicense = state;
			RaisePropertyChanged(nameof(IsZoomMenuEnabled));
		}

		private void RaiseZoomCanExecute()
		{
			ZoomCommand.RaiseCanExecuteChanged();
			// Unlike the initial value set in Init, quick compare is not taken into account here.
			IsZoomMenuEnabled = _settingsToolbarEnableModel.GetIsZoomCanExecute();
		}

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
