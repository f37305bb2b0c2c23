/*
 * Drives the export dialog by building an ExportDialogModel and a ParametersViewModel from the
 * info providers, then closing the window on export and passing rendered image data to the model.
 * With one provider, the current image composer is created if needed and asked for data at the
 * requested size, and OnExportRequested exports once when the composer raises ExportRequested.
 * With several, a background task walks the multiselected gallery images one at a time, and
 * OnMultiExportRequested signals an AutoResetEvent after each export so the loop can move on. The
 * fields _requestedExportParameters and _firstImageInLine carry the current job from the
 * requesting code to these handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Common.Core.Interfaces;
using Common.Files;
using Common.Files.Export;
using Common.ImageProcessing.Primitives;
using Common.Infrastructure.Common.Collections;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.ExportEvents;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Loggers;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Logics.Special;
using Common.Infrastructure.Models;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.Web.Helpers;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Models;
using Luminar.DAM.Core.Storages;
using Luminar.UI.DataModels;
using Luminar.UI.Extensions;
using Luminar.UI.Models;
using Luminar.UI.ViewModels.Dialogs;
using Prism.Commands;
using Prism.Events;

namespace Luminar.UI.ViewModels
{
	/// <summary>
	/// Класс описывает ВМ диалога экспорта
	/// </summary>
	public class ExportDialogViewModel
		: ObservableItem
	{
		/// <summary>
		/// Phase label given to the performance logger when timing ExportImages.
		/// </summary>
		private const string ExportPhaseString = "Export";

		private ExportDialogModel _exportDialogModel;
		private ParametersViewModel _parameters;

		private readonly IPerformanceLogger _logger;
		private readonly DAMStorage _damStorage;
		private readonly IPluginManager _pluginManager;
		private readonly IPluginHelper _pluginHelper;
		private readonly IPathValidator _pathValidator;

		private readonly IEnumerable<IExportInformationProvider> _infoProviders;
		private readonly IImageComposerStorage _composerStorage;
		private readonly IImageComposerCreator _composerCreator;

		/// <summary>
		/// Starts unsignaled; the export worker blocks on it after each request and
		/// OnMultiExportRequested sets it, and being auto-reset it releases exactly one wait per
		/// Set.
		/// </summary>
		private readonly AutoResetEvent _stopWaitHandle = new AutoResetEvent(false);

		private DelegateCommand _selectFolderCommand;
		private DelegateCommand<Window> _cancelCommand;
		private DelegateCommand<Window> _exportCommand;
		private DelegateCommand<System.Windows.Input.TextCompositionEventArgs> _previewTextInputCommand;
		private IApplicationInfo _applicationInfo;
		/// <summary>
		/// Parameters of the image being exported now, written before the composer is asked for
		/// data and read later by the ExportRequested handlers.
		/// </summary>
		private ExportParameters _requestedExportParameters;
		/// <summary>
		/// Images still waiting in a multi-export; the worker removes each one after its export,
		/// and the cancel path clears it to end the loop.
		/// </summary>
		private ConcurrentHashSet<IDAMImageModel> _imagesToExport;
		/// <summary>
		/// One parameter set per provider, matched to gallery images by original image path.
		/// </summary>
		private List<FileExportParameters> _parametersToExport;
		/// <summary>
		/// Image the worker is exporting now, shared with OnMultiExportRequested so it can find the
		/// matching info provider.
		/// </summary>
		private IDAMImageModel _firstImageInLine;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="pluginManager">менеджер плагинов</param>
		/// <param name="pluginHelper">хелпер плагинов</param>
		/// <param name="infoProviders">список данных для экспорта</param>
		/// <param name="pathValidator">валидатор путей</param>
		/// <param name="exportEvents">экспорт коллбека</param>
		public ExportDialogViewModel(IPluginManager pluginManager, IPluginHelper pluginHelper,
			IEnumerable<IExportInformationProvider> infoProviders, IPathValidator pathValidator,
			IApplicationInfo applicationInfo, IImageComposerStorage imageComposerStorage,
			IImageComposerCreator composerCreator, DAMStorage damStorage, IExportCallback exportEvents = null)
		{
			// An empty provider list is rejected as well, so the later First() calls on
			// _infoProviders always find an item.
			if (infoProviders == null || !(infoProviders.Any()))
				throw new ArgumentNullException(nameof(infoProviders));

			_pluginManager = pluginManager;
			_pluginHelper = pluginHelper;
			_infoProviders = infoProviders;
			_pathValidator = pathValidator;
			_applicationInfo = applicationInfo;
			_composerStorage = imageComposerStorage;
			_composerCreator = composerCreator;
			_logger = LoggersFactory.CreatePerformanceLogger();
			_damStorage = damStorage;

			// Init runs last because it reads the providers and services assigned above.
			Init(exportEvents);
		}

		#region ExportParams_Property

		/// <summary>
		/// Свойство для отображения области для экспорта нескольких изображений
		/// </summary>
		public bool IsSingleImageExport => _infoProviders?.Count() == 1;

		/// <summary>
		/// Свойство параметров экспорта
		/// </summary>
		public ParametersViewModel Parameters
		{
			get => _parameters;
			set
			{
				_parameters = value;
				RaisePropertyChanged(nameof(Parameters));
			}
		}

		#endregion
		#region DelegateCommand_ExportParams_Property

		/// <summary>
		/// Команда выбора имени папки
		/// </summary>
		public DelegateCommand SelectFolderCommand => _selectFolderCommand ?? (_selectFolderCommand = new DelegateCommand(SelectFolderCommandExecute));

		/// <summary>
		/// Команда отмены
		/// </summary>
		public DelegateCommand<Window> CancelCommand => _cancelCommand ?? (_cancelCommand = new DelegateCommand<Window>(CancelCommandExecute));

		/// <summary>
		/// Команда экспорта
		/// </summary>
		public DelegateCommand<Window> ExportCommand => _exportCommand ?? (_exportCommand = new DelegateCommand<Window>(ExportCommandExecute, ExportCommandCanExecute));

		/// <summary>
		/// Команда предпросмотра вводимых значений
		/// </summary>
		public DelegateCommand<System.Windows.Input.TextCompositionEventArgs> PreviewTextInputCommand => _previewTextInputCommand 
		                                                                                         ?? (_previewTextInputCommand 
			                                                                                         = new DelegateCommand<System.Windows.Input.TextCompositionEventArgs>(PreviewTextInputCommandExecute));
		#endregion

		/// <summary>
		/// Инициализация
		/// </summary>
		private void Init(IExportCallback exportCallback = null)
		{
			// RequestOverwrite lets the model ask the user, through a Yes/No message box, before
			// it replaces an existing file.
			_exportDialogModel = new ExportDialogModel(_pluginManager, _pluginHelper, _pathValidator, _applicationInfo, exportCallback)
			{
				RequestOverwrite = RequestOverwriteSingle
			};

			InitParametersViewModel();
		}

		private void InitParametersViewModel()
		{
			var singleInfo = _infoProviders.FirstOrDefault();
			// A single image seeds the parameters with its original width and height; a
			// multi-export starts from the defaults.
			if (IsSingleImageExport)
				_parameters = new ParametersViewModel(singleInfo.OriginalImageWidth, singleInfo.OriginalImageHeight);
			else
				_parameters = new ParametersViewModel();

			// The first provider's path supplies the initial file name and target folder; an empty
			// path leaves both unset.
			var filePath = _exportDialogModel.GetFilePath(singleInfo);
			if (!String.IsNullOrEmpty(filePath))
			{
				_parameters.SetOriginalFileName(filePath);
				_parameters.FileLocationPath = Path.GetDirectoryName(filePath);
			}

			// Re-queries ExportCommandCanExecute whenever the resize values change, so the Export
			// button tracks ResizeParameters.CanExport.
			Parameters.ResizeParameters.SizeChanged =  () =>
			{
				ExportCommand.RaiseCanExecuteChanged();
			};
		}

		private void SelectFolderCommandExecute()
		{
			SelectDirectoryName();
		}

		/// <summary>
		/// Вывод диалога выбора имени папки
		/// </summary>
		private void SelectDirectoryName()
		{
			var folderDlg = new FolderBrowserDialog();

			var currentFilePath = _parameters.FilePath;
			// The picker opens at the folder of the current file path, but only if that folder
			// still exists.
			if (!String.IsNullOrEmpty(currentFilePath))
			{
				var directoryPath = Path.GetDirectoryName(currentFilePath);
				if (Directory.Exists(directoryPath))
					folderDlg.SelectedPath = directoryPath;
			}

			var resultDialog = folderDlg.ShowDialog();

			// Any result other than OK leaves the location unchanged.
			if (resultDialog == DialogResult.OK)
				_parameters.FileLocationPath = folderDlg.SelectedPath;
		}

		/// <summary>
		/// Обработчик команды закрытия ВМ
		/// </summary>
		private void CancelCommandExecute(Window window)
		{
			Analytics.Send(AnalyticsEventsEnum.ExportWindowClose);

			window.Close();
			window = null;
			_exportDialogModel.CloseDialog();
		}

		/// <summary>
		/// Обработчик команды экспорта
		/// </summary>
		private async void ExportCommandExecute(Window window)
		{
			Analytics.Send(AnalyticsEventsEnum.ExportWindowExport);

			// The window closes before export starts, and progress is shown through the model;
			// ExportImages runs inside the logger's timing under the Export phase.
			window.Close();
			window = null;
			await _logger.LogExecutionTimeAsync(ExportImages(), ExportPhaseString);
		}

		/// <summary>
		/// Обработчик проверки выполнения команды экспорта
		/// </summary>
		private bool ExportCommandCanExecute(Window window)
		{
			// Evaluated again each time ResizeParameters.SizeChanged fires.
			return Parameters.ResizeParameters.CanExport();
		}

		/// <summary>
		/// Экспортирование изображения
		/// </summary>
		private async Task ExportImages()
		{
			// Listeners receive ExportStarted before any progress display or composer work begins.
			EventContainer.EventInstance.EventAggregator.GetEvent<ExportStarted>().Publish();
			var filePath = _parameters.FileLocationPath;

			// The progress total equals the provider count, so three selected images give a total
			// of three.
			_exportDialogModel.ShowProgress(new CancellationTokenSource(), _infoProviders.Count());

			if (IsSingleImageExport)
			{
				var parameters = _parameters.AsExportParameters();
				var info = _infoProviders.First();
				parameters.FilePathOriginalMiddle = info.OriginalImagePath;
				_requestedExportParameters = parameters;
				var exportRequestParameters = new IntSize(parameters.Width, parameters.Height);
				// A composer is created for the selected gallery image when none exists or when
				// the current one belongs to another image; a null composer also makes the
				// comparison unequal.
				if (_composerStorage.CurrentImageComposer?.ImageGuid != _damStorage.SelectedModel.Guid)
				{
					_composerCreator.CreateComposerForGalleryImage(_damStorage.SelectedModel);
				}

				_composerStorage.CurrentImageComposer.GenerateDataForExport(exportRequestParameters);
				// OnExportRequested detaches itself after its first call, so this request delivers
				// one exported image.
				_composerStorage.CurrentImageComposer.ExportRequested += OnExportRequested;
				await Task.CompletedTask;
			}
			else if (_infoProviders.Any())
			{
				// The multi path builds one parameter set per provider and takes its images from
				// the gallery multiselection.
				var exportParameters = _parameters.AsExportParameters(_infoProviders);
				_imagesToExport = _damStorage.MultiselectedModels;
				_parametersToExport = exportParameters;
				HandleMultiExport();
			}
		}

		private void HandleMultiExport()
		{
			// The path validator starts the batch from its default state.
			_pathValidator.ResetToDefault();
			// The loop runs off the UI thread because it blocks on _stopWaitHandle between images.
			Task.Run(() =>
			{
				while (_imagesToExport.HasItems())
				{
					// Each pass exports the image at the head of the set: it gets a new composer,
					// its parameters are looked up by original image path, and the composer is
					// asked for data at that width and height.
					_firstImageInLine = _imagesToExport.First();
					_composerCreator.CreateComposerForGalleryImage(_firstImageInLine);
					_requestedExportParameters = _parametersToExport
						.FirstOrDefault(x => x.InfoProvider.OriginalImagePath == _firstImageInLine.GetImagePath()).Parameters;
					var exportRequestParameters = new IntSize(_requestedExportParameters.Width, _requestedExportParameters.Height);
					_composerStorage.CurrentImageComposer.GenerateDataForExport(exportRequestParameters);

					// After subscribing, the worker waits until OnMultiExportRequested has
					// exported and signaled; only then is the image removed and the next one
					// started.
					_composerStorage.CurrentImageComposer.ExportRequested += OnMultiExportRequested;
					_stopWaitHandle.WaitOne();
					_imagesToExport.TryRemove(_firstImageInLine);
				}

				// Reached once the set is empty, either after the last export or after
				// cancellation cleared it.
				_exportDialogModel.RaiseHideProgress();
			});
		}

		private void OnMultiExportRequested(ICommonImageInfo imageData)
		{
			try
			{
				// The provider is matched to the current image by original image path, the same
				// key that chose its parameters.
				var info = _infoProviders.FirstOrDefault(x => x.OriginalImagePath == _firstImageInLine.GetImagePath());
				_exportDialogModel.ExportImages(imageData, info, _requestedExportParameters);
				// Detaching before the signal keeps this handler from running again for the same
				// composer.
				_composerStorage.CurrentImageComposer.ExportRequested -= OnMultiExportRequested;
				_stopWaitHandle.Set();
			}
			catch (OperationCanceledException)
			{
				// On cancellation the remaining set is cleared, so the worker loop ends after this
				// wake-up; progress is hidden and the waiting worker is released.
				Analytics.Send(AnalyticsEventsEnum.MultipleExportAbort, _infoProviders.Count());
				_imagesToExport.Clear();
				_exportDialogModel.RaiseHideProgress();
				_stopWaitHandle.Set();
			}
		}

		private void OnExportRequested(ICommonImageInfo imageData)
		{
			// A single export always uses the one provider, and the plugin-mode flag is passed
			// through to the model's ExportImage.
			var info = _infoProviders.First();
			_exportDialogModel.ExportImage(imageData, info, _requestedExportParameters, _pluginManager.IsPluginMode);
			// Once detached, a later ExportRequested from the same composer does nothing here.
			_composerStorage.CurrentImageComposer.ExportRequested -= OnExportRequested;
		}

		/// <summary>
		/// Отображение диалогового окна с запросом на перезапись файла
		/// </summary>
		private bool RequestOverwriteSingle()
		{
			var result = System.Windows.MessageBox.Show(
				TranslatorExtension.Translate("The file with the same name already exists. Do you want to overwrite it?"),
				TranslatorExtension.Translate("Overwrite existing file?"),
				MessageBoxButton.YesNo);
			// Only a Yes answer allows the overwrite.
			return result == MessageBoxResult.Yes;
		}

		/// <summary>
		/// Метод, проверяющий, является ли введённое значение допустимым числом
		/// </summary>
		private static bool IsTextNumeric(string str)
		{
			// The pattern matches any character other than ASCII 0-9, so "42" passes, "4.2" and
			// "-1" fail, and an empty string passes.
			Regex regex = new Regex("[^0-9]"); //regex that matches disallowed text
			return !regex.IsMatch(str);
		}

		/// <summary>
		/// Метод обработки предпросмотра вводимых значений
		/// </summary>
		private void PreviewTextInputCommandExecute(System.Windows.Input.TextCompositionEventArgs args)
		{
			// Setting Handled to true discards the typed text, so only digit input reaches the
			// control.
			args.Handled = !IsTextNumeric(args.Text);
		}

	}
}
