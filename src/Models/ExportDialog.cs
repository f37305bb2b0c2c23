/*
 * Opens the export window and drives plugin exports. Show builds a new modal window on each call,
 * owned by the main window and bound to a new view model that receives the injected services, the
 * given info providers and the optional callback. Plugin export takes two steps:
 * StartExportForPlugin creates and keeps an ExportDialogModel and opens its progress display, and
 * ExportImagePlugin then forwards to that kept model. ExportToExtraPlugin does not use the kept
 * model and builds its own on each call.
 */
using System.Collections.Generic;
using System.Windows;
using Common.Core.Interfaces;
using Common.ImageProcessing.Primitives;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.ImageProcessing;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Storages;
using Luminar.UI.ViewModels;
using Luminar.UI.Views.Dialogs;

namespace Luminar.UI.Models
{
  public class ExportDialog : IExportDialog
  {
    private readonly IPluginManager _pluginManager;
    private readonly IPluginHelper _pluginHelper;
    private readonly IPathValidator _pathValidator;
    private IApplicationInfo _applicationInfo;
    private readonly IImageComposerStorage _composerStorage;
    private readonly IImageComposerCreator _composerCreator;
    private readonly DAMStorage _damStorage;
    private ExportDialogModel _exportDialogModel;

    public ExportDialog(IPluginManager pluginManager,
      IPluginHelper pluginHelper,
      IPathValidator pathValidator,
      IApplicationInfo applicationInfo,
      IImageComposerStorage imageComposerStorage,
      IImageComposerCreator composerCreator,
      DAMStorage damStorage)
    {
      _pluginManager = pluginManager;
      _pluginHelper = pluginHelper;
      _pathValidator = pathValidator;
      _applicationInfo = applicationInfo;
      _composerStorage = imageComposerStorage;
      _composerCreator = composerCreator;
      _damStorage = damStorage;
    }

    public void Show(IEnumerable<IExportInformationProvider> infoProviders, IExportCallback exportEvents = null)
    {
      var exportView = new ExportDialogView();
      var viewModel = new ExportDialogViewModel(_pluginManager,
        _pluginHelper,
        infoProviders,
        _pathValidator,
        _applicationInfo,
        _composerStorage,
        _composerCreator,
        _damStorage,
        exportEvents);

      exportView.DataContext = viewModel;
      exportView.Owner = Application.Current.MainWindow;
      // ShowDialog blocks until the window closes, so Show returns only after the user has
      // finished with the export window.
      exportView.ShowDialog();
    }

    public void StartExportForPlugin()
    {
      // Replaces any previously kept model, so ExportImagePlugin always works with the model from
      // the latest call.
      _exportDialogModel = new ExportDialogModel(_pluginManager, _pluginHelper, _pathValidator, _applicationInfo);
      // A fresh token source on each start means a cancel from an earlier run cannot affect this
      // one; the model stores it and checks it during export.
      _exportDialogModel.ShowProgress(new System.Threading.CancellationTokenSource());
    }

    /// <summary>
    /// Returns null without exporting when StartExportForPlugin has not been called yet, because
    /// the kept model is then still null.
    /// </summary>
    public string ExportImagePlugin(ICommonImageInfo imageData, IExportInformationProvider infoProvider, bool useTempFolder = false) => _exportDialogModel?.ExportImagePlugin(imageData, infoProvider, useTempFolder);

    public void ExportToExtraPlugin(IExportInformationProvider infoProvider)
    {
      var extraPluginModel = new ExtraPluginModel(infoProvider, _pluginManager, _pluginHelper, _pathValidator, _applicationInfo);
      extraPluginModel.ExportToExtraPlugin();
    }
  }
}
