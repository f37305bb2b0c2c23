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

		private bool _isBlockedByLicense;

		private bool _isOnboardingVisible;

		private bool _isMoreButtonVisible;

		private bool _quickPreviewIsVisible;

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

		public DelegateCommandBase SaveAsPresetCommand
		{
			get
			{
				DelegateCommand command;
				if ((command = _saveAsPresetCommand) == null)
				{
					command = (_saveAsPresetCommand = new DelegateCommand(new Action(SaveAsPresetCommandExecute), new Func<bool>(SaveAsPresetCommandCanExecute)));
				}
				return command;
			}
		}

		public DelegateCommand RevertToOriginalCommand
		{
			get
			{
				DelegateCommand command;
				if ((command = _revertToOriginalCommand) == null)
				{
					command = (_revertToOriginalCommand = new DelegateCommand(new Action(RevertToOriginalCommandExecute), new Func<bool>(RevertToOriginalCanExecute)));
				}
				return command;
			}
		}

		public DelegateCommand RevertToOriginalNewCommand
		{
			get
			{
				DelegateCommand command;
				if ((command = _revertToOriginalNewCommand) == null)
				{
					command = (_revertToOriginalNewCommand = new DelegateCommand(new Action(RevertToOriginalNewCommandExecute), new Func<bool>(RevertToOriginalNewCommandCanExecute)));
				}
				return command;
			}
		}

		public DelegateCommand<bool?> QuickCompareCommand
		{
			get
			{
				DelegateCommand<bool?> command;
				if ((command = _quickCompareCommand) == null)
				{
					command = (_quickCompareCommand = new DelegateCommand<bool?>(new Action<bool?>(QuickCompareCommandExecute), new Func<bool?, bool>(QuickCompareCommandCanExecute)));
				}
				return command;
			}
		}

		public DelegateCommand ZoomCommand
		{
			get
			{
				DelegateCommand command;
				if ((command = _zoomCommand) == null)
				{
					command = (_zoomCommand = new DelegateCommand(new Action(ZoomCommandExecute), new Func<bool>(ZoomCommandCanExecute)));
				}
				return command;
			}
		}

		public DelegateCommand ZoomInCommand
		{
			get
			{
				DelegateCommand command;
				if ((command = _zoomInCommand) == null)
				{
					command = (_zoomInCommand = new DelegateCommand(new Action(ZoomInCommandExecute), new Func<bool>(ZoomInCommandCanExecute)));
				}
				return command;
			}
		}

		public DelegateCommand ZoomOutCommand
		{
			get
			{
				DelegateCommand command;
				if ((command = _zoomOutCommand) == null)
				{
					command = (_zoomOutCommand = new DelegateCommand(new Action(ZoomOutCommandExecute), new Func<bool>(ZoomOutCommandCanExecute)));
				}
				return command;
			}
		}

		public HistoryStepsViewModel HistoryStepsViewModel { get; }

		public bool IsMoreButtonVisible
		{
			get
			{
				return _isMoreButtonVisible;
			}
			set
			{
				SetProperty(ref _isMoreButtonVisible, value, "IsMoreButtonVisible");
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
				SetProperty(ref _quickPreviewIsVisible, value, "QuickPreviewIsVisible");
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
				SetProperty(ref _zoomIsVisible, value, "ZoomIsVisible");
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
				SetProperty(ref _isOnboardingVisible, value, "IsOnboardingVisible");
			}
		}

		public bool IsZoomMenuEnabled
		{
			get
			{
				return _isZoomMenuEnabled && !_isBlockedByLicense && _imageComposerStorage.CurrentImageComposer != null;
			}
			set
			{
				SetProperty(ref _isZoomMenuEnabled, value, "IsZoomMenuEnabled");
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
				SetProperty(ref _isQuickCompare, value, "IsQuickCompare");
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
				SetProperty(ref _isBlockedByLicense, value, "IsBlockedByLicense");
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
				SetProperty(ref _zoomMenuViewModel, value, "ZoomMenuViewModel");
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
				SetProperty(ref _zoomMode, value, "ZoomMode");
			}
		}

		public event Action<bool> ScaleChanged;

		public ImageSettingsViewModel(IEventAggregator eventAggregator, IRenderManager renderManager, IActiveTemplateModel activeTemplateModel, IRightPanelNavigationModel rightPanelNavigationModel, ISettingsButtonsStateManager settingsButtonsStateManager, INavigationManager navigationManager, IPluginHelper pluginHelper, LuminarStorage luminarStorage, INewHistoryService historyService, IImageComposerStorage imageComposerStorage, IEventMediatorContainer eventMediatorContainer, ITemplatesCreator templatesCreator)
		{
			_eventAggregator = eventAggregator;
			_activeTemplateModel = activeTemplateModel;
			_rightPanelNavigationModel = rightPanelNavigationModel;
			_imageComposerStorage = imageComposerStorage;
			_templatesCreator = templatesCreator;
			IDAMCommandMediatorContainer mediator = CommandMediatorContainer.Instance.GetMediator<IDAMCommandMediatorContainer>();
			_galleryCommands = mediator.GalleryCommands;
			_mediatorContainer = CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>();
			_panelsVisibilityCommands = _mediatorContainer.PanelsVisibilityCommands;
			_settingsToolbarEnableModel = new SettingsToolbarEnableModel(_eventAggregator, settingsButtonsStateManager, navigationManager, pluginHelper, _mediatorContainer);
			_imageSettingsModel = new ImageSettingsModel(renderManager, _mediatorContainer, luminarStorage);
			_zoomDevelopMenuValuesViewModel = new ZoomMenuValuesViewModel();
			HistoryStepsViewModel = new HistoryStepsViewModel(_eventAggregator, historyService);
			Init();
		}

		private void Init()
		{
			_eventAggregator.GetEvent<NavigationToModuleRightPanelEvent>().Subscribe(OnRightPanelModuleChanged, ThreadOption.UIThread, false);
			_settingsToolbarEnableModel.ImageQuickCompareCanExecuteAction += RaiseImageQuickCompareCanExecute;
			_settingsToolbarEnableModel.ViewModuleChanged += OnModuleChanged;
			_settingsToolbarEnableModel.ZoomCanExecuteAction += RaiseZoomCanExecute;
			_settingsToolbarEnableModel.ZoomInCanExecuteAction += RaiseZoomInCanExecute;
			_settingsToolbarEnableModel.ZoomOutCanExecuteAction += RaiseZoomOutCanExecute;
			_mediatorContainer.ContentCommands.QuickCompare.ActionExecute = new Action(OnQuickCompareCommand);
			_mediatorContainer.ContentCommands.ZoomOut.ActionExecute = new Action(ZoomOutCommandExecute);
			_mediatorContainer.ContentCommands.ZoomIn.ActionExecute = new Action(ZoomInCommandExecute);
			_mediatorContainer.ContentCommands.ZoomIn.FunctionCanExecute = new Func<bool>(ZoomInCommandCanExecute);
			_mediatorContainer.ContentCommands.ZoomOut.FunctionCanExecute = new Func<bool>(ZoomOutCommandCanExecute);
			_zoomDevelopMenuValuesViewModel.Zoom += _imageSettingsModel.ZoomValueChange;
			_zoomDevelopMenuValuesViewModel.ZoomIn += _imageSettingsModel.ZoomIn;
			_zoomDevelopMenuValuesViewModel.ZoomOut += _imageSettingsModel.ZoomOut;
			_zoomDevelopMenuValuesViewModel.IsCanZoomIn = _imageSettingsModel.IsCanZoomIn;
			_zoomDevelopMenuValuesViewModel.IsCanZoomOut = _imageSettingsModel.IsCanZoomOut;
			_imageSettingsModel.ZoomModeChanged = ZoomModeChanged;
			_imageSettingsModel.FitToScreenScaleChanged = FitToScreenScaleChanged;
			_imageSettingsModel.ZoomScaleChanged = ZoomScaleChanged;
			ZoomMenuViewModel = _zoomDevelopMenuValuesViewModel;
			IsZoomMenuEnabled = (IsQuickCompare || _settingsToolbarEnableModel.GetIsZoomCanExecute());
			_imageComposerStorage.ComposerInit += OnComposerInited;
		}

		private void OnComposerInited(bool e)
		{
			RaiseImageQuickCompareCanExecute();
			RaisePropertyChanged("IsZoomMenuEnabled");
		}

		private void OnRightPanelModuleChanged(NavigationToViewRightPanelEnum view)
		{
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
			Analytics.Send(AnalyticsEventsEnum.ResetAdjustment, null);
		}

		private bool RevertToOriginalNewCommandCanExecute()
		{
			return _galleryCommands.ResetAdjustment.CanExecute();
		}

		private bool SaveAsPresetCommandCanExecute()
		{
			IImageComposer currentImageComposer = _imageComposerStorage.CurrentImageComposer;
			if (currentImageComposer == null)
			{
				return false;
			}
			return currentImageComposer.HasChangesExceptPreset();
		}

		private async void SaveAsPresetCommandExecute()
		{
			_panelsVisibilityCommands.ShowUserPresets.Execute();
			await Task.Yield();
			_templatesCreator.CreateTemplate(Common.Localizer.Helpers.TranslatorExtension.Translate("My Preset"));
		}

		private bool QuickCompareCommandCanExecute(bool? isQuickCompare)
		{
			return _settingsToolbarEnableModel.GetIsImageQuickCompareCanExecute() && _imageComposerStorage.CurrentImageComposer != null;
		}

		private void QuickCompareCommandExecute(bool? isVisible)
		{
			if (!isVisible.HasValue)
			{
				ImageQuickCompare(false);
				return;
			}
			ImageQuickCompare(isVisible.Value);
			if (isVisible.Value)
			{
				Analytics.Send(AnalyticsEventsEnum.CompareButton, null);
			}
		}

		private void ImageQuickCompare(bool isVisible)
		{
			if (IsQuickCompare && IsQuickCompare == isVisible)
			{
				return;
			}
			IsQuickCompare = isVisible;
			_imageSettingsModel.ImageQuickCompareExecute(isVisible);
		}

		private void OnQuickCompareCommand()
		{
			QuickCompareCommandExecute(!IsQuickCompare);
		}

		public void SetOnboardingView(bool isOnboardingView)
		{
			IsOnboardingVisible = isOnboardingView;
			_settingsToolbarEnableModel.SetEnabledForOnboarding(isOnboardingView);
		}

		private void RaiseImageQuickCompareCanExecute()
		{
			((DelegateCommandBase)QuickCompareCommand).RaiseCanExecuteChanged();
		}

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

		private void ZoomModeChanged(ZoomModeEnum zoomMode)
		{
			ZoomMode = zoomMode;
		}

		private void ZoomScaleChanged(double value)
		{
			_zoomDevelopMenuValuesViewModel.ZoomScaleChanged(value);
			Action<bool> scaleChanged = this.ScaleChanged;
			if (scaleChanged == null)
			{
				return;
			}
			scaleChanged(_imageSettingsModel.IsScaleBiggerThanFitToScreen());
		}

		private void FitToScreenScaleChanged(double value)
		{
			_zoomDevelopMenuValuesViewModel.SetFitToScreenValue(value);
			RaiseZoomCommandsCanExecute();
		}

		private void OnModuleChanged(NavigationToViewEnum navigationToViewEnum)
		{
			switch (navigationToViewEnum)
			{
			case NavigationToViewEnum.Advanced:
				if (!IsBlockedByLicense)
				{
					SetTrialState(state: true);
				}
				break;
			case NavigationToViewEnum.LuminarEditor:
				ZoomIsVisible = false;
				QuickPreviewIsVisible = false;
				break;
			case NavigationToViewEnum.ImportProject:
				ZoomIsVisible = false;
				QuickPreviewIsVisible = false;
				break;
			default:
				ZoomIsVisible = true;
				RaisePropertyChanged("IsZoomMenuEnabled");
				QuickPreviewIsVisible = true;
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
			RaisePropertyChanged("IsZoomMenuEnabled");
		}

		private void RaiseZoomCanExecute()
		{
			((DelegateCommandBase)ZoomCommand).RaiseCanExecuteChanged();
			IsZoomMenuEnabled = _settingsToolbarEnableModel.GetIsZoomCanExecute();
		}

		private void RaiseZoomCommandsCanExecute()
		{
			RaiseZoomInCanExecute();
			RaiseZoomOutCanExecute();
		}

		private void RaiseZoomInCanExecute()
		{
			((DelegateCommandBase)ZoomInCommand).RaiseCanExecuteChanged();
		}

		private void RaiseZoomOutCanExecute()
		{
			((DelegateCommandBase)ZoomOutCommand).RaiseCanExecuteChanged();
		}
	}
}
