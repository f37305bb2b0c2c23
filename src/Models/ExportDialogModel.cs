/*
 * Performs image exports and reports their outcome through the event aggregator. ShowProgress must
 * run first: it stores the cancellation token source that both export entry points read, and it
 * creates the progress reporter that ExportImages advances. The single-image path validates the
 * target path, exports, records analytics, saves the parameters outside plugin mode, then hides
 * progress and publishes Finished. The batch path reports one unit of progress per call and throws
 * on cancellation so the caller's loop stops. Both paths end in the private ExportImage, which
 * disposes the info provider.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows;
using Common.Core.Interfaces;
using Common.Infrastructure.DataModels;
using Common.Infrastructure.DataModels.Export.Models;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Core.Models.Export;
using Common.Files.Export;
using Common.Infrastructure.Events.UIEvents;
using Common.Infrastructure.Events.ExportEvents;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Logics.Special;
using Common.ImageProcessing.Primitives;
using Common.Localizer.Helpers;
using Common.Settings;
using Common.Web.Helpers;
using Prism.Events;
using Size = System.Drawing.Size;

namespace Luminar.UI.Models
{
  public class ExportDialogModel
  {
    private readonly IExportCallback _exportCallback;
    private readonly IEventAggregator _eventAggregator;
    private readonly IPluginManager _pluginManager;
    private readonly IPluginHelper _pluginHelper;
    private readonly IPathValidator _pathValidator;
    private readonly ImageExporter _imageExporter;
    private CancellationTokenSource _cancellationTokenSource;

    public Func<bool> RequestOverwrite;

    public ExportDialogModel(IPluginManager pluginManager,
      IPluginHelper pluginHelper,
      IPathValidator pathValidator,
      IApplicationInfo applicationInfo,
      IExportCallback exportCallback = null)
    {
      _pluginManager = pluginManager;
      _pluginHelper = pluginHelper;
      _exportCallback = exportCallback;
      _eventAggregator = EventContainer.EventInstance.EventAggregator;
      _pathValidator = pathValidator;
      _imageExporter = new ImageExporter(applicationInfo);
      Init();
    }

    /// <summary>
    /// In plugin mode the original image path is returned unchanged. Otherwise the directory of the
    /// last saved export path is used if it still exists, else the fallback directory, and the name
    /// gets a .jpg extension; for example, ExportFileName "shot.raw" with a saved path in D:\out
    /// yields D:\out\shot.jpg.
    /// </summary>
    public string GetFilePath(IExportInformationProvider infoProvider)
    {
      if (infoProvider == null)
        throw new ArgumentNullException(nameof(infoProvider));

      string filePath;
      if (_pluginManager.IsPluginMode)
      {
        filePath = infoProvider.OriginalImagePath;
      }
      else
      {
        string currentDirectory = CommonSettings.Instance.ExportParameters.ExportFilePath;
        string directory = string.IsNullOrEmpty(currentDirectory) || !Directory.Exists(Path.GetDirectoryName(currentDirectory)) ?
          ExportParameters.GetFallbackDirectory() :
          Path.GetDirectoryName(currentDirectory);
        string fileName = Path.GetFileNameWithoutExtension(infoProvider.ExportFileName) + ".jpg";
        filePath = Path.Combine(directory, fileName);
      }

      return filePath;
    }

    public static Size GetImageSize(IExportInformationProvider infoProvider)
    {
      if (infoProvider == null)
        throw new ArgumentNullException(nameof(infoProvider));

      return new Size(infoProvider.OriginalImageWidth, infoProvider.OriginalImageHeight);
    }

    /// <summary>
    /// Publishes Cancel without hiding the progress display.
    /// </summary>
    public void CloseDialog() => RaiseExportFinished(ExportResultEnum.Cancel);

    public void ExportImage(ICommonImageInfo imageData,
      IExportInformationProvider infoProvider,
      ExportParameters parameters,
      bool isPluginMode)
    {
      infoProvider = infoProvider.OrThrowIfNull(nameof(infoProvider));
      parameters = parameters.OrThrowIfNull(nameof(parameters));

      string file = parameters.ExportFilePath;
      _pathValidator.ResetToDefault();
      // Throws NullReferenceException if ShowProgress was not called, because the token source is
      // only set there. When a cancel was already requested or the path fails validation, nothing
      // is exported, but the finished events below still fire.
      if (!_cancellationTokenSource.IsCancellationRequested && _pathValidator.ValidatePath(file, out file))
      {
        try
        {
          parameters.ExportFilePath = file;
          parameters.FlipRotateInfo = infoProvider.FlipRotateInfo;
          ExportImage(imageData, infoProvider, parameters, _cancellationTokenSource.Token, isPluginMode, true);
          Analytics.Send(AnalyticsEventsEnum.Export, 1);
          SaveExportParameters(parameters, isPluginMode);
        }
        catch (OperationCanceledException)
        {
          Analytics.Send(AnalyticsEventsEnum.ExportCancel, 1);
        }
      }

      RaiseExportFinishedEvents();
    }

    public void ExportImages(ICommonImageInfo imageData,
      IExportInformationProvider infoProvider, ExportParameters parameters)
    {
      infoProvider = infoProvider.OrThrowIfNull(nameof(infoProvider));
      parameters = parameters.OrThrowIfNull(nameof(parameters));

      string file = parameters.ExportFilePath;
      var token = _cancellationTokenSource.Token;
      if (!_cancellationTokenSource.IsCancellationRequested && _pathValidator.ValidatePath(file, out file))
      {
        try
        {
          parameters.ExportFilePath = file;
          parameters.FlipRotateInfo = infoProvider.FlipRotateInfo;
          ExportImage(imageData, infoProvider, parameters, _cancellationTokenSource.Token, false);
        }
        catch (OperationCanceledException)
        {
          Analytics.Send(AnalyticsEventsEnum.ExportCancel);
        }
      }

      _reporter.ReportProgress(1);
      // Progress advances once for every item, including a skipped or cancelled one; a requested
      // cancel then surfaces as OperationCanceledException, so the batch caller stops after this
      // item.
      token.ThrowIfCancellationRequested();
    }

    private void ExportImage(ICommonImageInfo imageData,
      IExportInformationProvider infoProvider,
      ExportParameters parameters,
      CancellationToken token,
      bool isPluginMode,
      bool setSaveCheckPoint = false
    )
    {
      string resultFile = null;
      ICommonLayersManager commonLayersManager = null;
      IExportManager exportManager = infoProvider.GetExportManager();
      _exportCallback?.OnExportStarted(parameters.ExportFilePath);
      // The provider is disposed when this block ends, so callers must not use it after the
      // export.
      using (infoProvider)
      {
        // When the provider is not constructed, nothing is written and OnExportFinished receives
        // null, but the plugin import and the checkpoint below still run.
        if (infoProvider.IsConstructed)
        {
          _imageExporter.Export(imageData, parameters, token, commonLayersManager, exportManager, infoProvider.Document);             
          resultFile = parameters.ExportFilePath;
        }

        if (isPluginMode)
        {
          // In plugin mode the export path goes to ImportImage whether or not a file was written
          // above.
          _pluginManager.ImportImage(parameters.ExportFilePath);
        }

        if (setSaveCheckPoint)
          infoProvider.SetSaveCheckPoint();
      }

      _exportCallback?.OnExportFinished(resultFile);
    }

    public string ExportImagePlugin(ICommonImageInfo imageData, IExportInformationProvider infoProvider, bool useTempFolder = false)
    {
      if (infoProvider == null)
        throw new ArgumentNullException(nameof(infoProvider));

      ExportParameters parameters = ExportParameters.GetPluginParameters(GetImageSize(infoProvider));
      parameters.FilePathOriginalMiddle = infoProvider.OriginalImagePath;
      string filePath = _pluginManager.ResultPath;
      // A result path set on the plugin manager takes precedence; only when it is empty is a path
      // derived through GetFilePath.
      if (string.IsNullOrEmpty(_pluginManager.ResultPath))
      {
        filePath = GetFilePath(infoProvider);
        if (!_pluginHelper.IsExternalEditor)
        {
          // Outside an external editor the output is forced to TIFF and an existing file is kept:
          // D:\in\shot.jpg becomes D:\in\shot.tif, and if that exists, D:\in\shot_0.tif or the
          // next free number. With the temp folder this check is skipped, because the temp copy is
          // deleted below instead.
          filePath = Path.ChangeExtension(filePath, ".tif");
          string extension = Path.GetExtension(filePath);
          if (File.Exists(filePath) && !useTempFolder)
            filePath = GetNewFilePath(Path.ChangeExtension(filePath, null), extension);
        }
      }

      if (useTempFolder)
      {
        // Only the file name is kept. An existing temp file is deleted first; a failed delete is
        // only logged, and the export still goes ahead to that path.
        filePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(filePath));
        if (File.Exists(filePath))
        {
          try
          {
            File.Delete(filePath);
          }
          catch (Exception e)
          {
            Log.Warning(e);
          }
        }
      }

      parameters.ExportFilePath = filePath;
      parameters.FileFormat = ExportParameters.GetPluginFileFormat(filePath);
      parameters.FlipRotateInfo = infoProvider.FlipRotateInfo;
      // Runs the public ExportImage with plugin mode on, so the path is validated, the image is
      // passed to ImportImage, and progress is hidden and Finished published; the method returns
      // filePath as computed here, not the path after validation.
      ExportImage(imageData, infoProvider, parameters, true);
      return filePath;
    }

    ExportProgressReporter _reporter;
    public ExportProgressReporter ShowProgress(CancellationTokenSource token, int itemsCount=1)
    {
      // The export methods check this stored source and pass on its token, so it must be set
      // before any export.
      _cancellationTokenSource = token;
      var progressInfo = new BlockingProgressInfo(TranslatorExtension.Translate("Exporting"), false, token);
      progressInfo.SetTotalItems(itemsCount);
      _reporter = new ExportProgressReporter(progressInfo);
      _reporter.SetTotalCount(itemsCount);
      _eventAggregator.GetEvent<ShowProgress>().Publish(progressInfo);
      Application.Current?.Dispatcher.Invoke(() =>
      {
      });

      return _reporter;
    }

    public void RaiseHideProgress() => _eventAggregator.GetEvent<HideProgress>().Publish();

    private static void Init()
    {
    }

    private static string GetNewFilePath(string path, string extension)
    {
      // Numbering starts at 0, and the first name not found on disk is returned; with shot_0 and
      // shot_1 present, the loop ends at shot_2.
      int i = 0;
      string filePath = path + "_" + i + extension;
      while (File.Exists(filePath))
      {
        filePath = path + "_" + i + extension;
        i++;
      }
      return filePath;
    }
    
    private void RaiseExportFinishedEvents()
    {
      RaiseHideProgress();
      RaiseExportFinished(ExportResultEnum.Finished);
    }

    private void RaiseExportFinished(ExportResultEnum exportResult) => _eventAggregator.GetEvent<ExportFinished>().Publish(exportResult);

    private void SaveExportParameters(ExportParameters parameters, bool isPlugin)
    {
      // Plugin exports are not saved, so they leave unchanged the directory that GetFilePath
      // reuses for normal exports.
      if (!isPlugin)
      {
        CommonSettings.Instance.SaveExportParameters(parameters);
      }
    }
  }
}
