/*
 * Runs the last selected external Photoshop-style plugin on the current image. The image is
 * exported to a file through a fresh ExportDialogModel, and the plugin manager applies the plugin
 * to that file. On success, the resulting image is loaded and added as a new layer after the
 * current one, and a refresh event is published. The exported file is then deleted.
 */
using System.IO;
using Common.Core.Containers;
using Common.Core.Interfaces;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Logics.Special;
using Common.Localizer.Helpers;
using Common.Web.Helpers;
using Luminar.UI.Dialogs;
using MiplWrapper;
using Prism.Events;
using System;
using Common.Infrastructure.Events;
using Unity;

namespace Luminar.UI.Models
{
    public class ExtraPluginModel
    {
        private readonly IExportInformationProvider _infoProvider;
        private ExportDialogModel _exportDialogModel;
        private readonly IPluginManager _pluginManager;
        private readonly IPluginHelper _pluginHelper;
        private readonly IPathValidator _pathValidator;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Resolved from the container on first use and shared by all instances. The texture loader
        /// below works the same way.
        /// </summary>
        private static readonly Lazy<IImageReaderWrapper> _imageReader = new Lazy<IImageReaderWrapper>(() => Common.Infrastructure.ApplicationEnvironment.IOContainer.Instance.Resolve<IImageReaderWrapper>());
        public Func<bool> RequestOverwrite;
        private static readonly Lazy<ITextureLoader> _textureLoader = new Lazy<ITextureLoader>(() => Common.Infrastructure.ApplicationEnvironment.IOContainer.Instance.Resolve<ITextureLoader>());
        private readonly IApplicationInfo _applicationInfo;

        public ExtraPluginModel(IExportInformationProvider infoProvider, IPluginManager pluginManager, IPluginHelper pluginHelper, IPathValidator pathValidator, IApplicationInfo applicationInfo)
        {
            // Throws when infoProvider is null, so the later null checks never stop a constructed
            // instance.
            _infoProvider = infoProvider.OrThrowIfNull(nameof(infoProvider));
            _pluginManager = pluginManager;
            _pluginHelper = pluginHelper;
            _eventAggregator = EventContainer.EventInstance.EventAggregator;
            _pathValidator = pathValidator;
            _applicationInfo = applicationInfo; 
            // This instance is replaced by a new one on each export.
            _exportDialogModel = new ExportDialogModel(_pluginManager, pluginHelper, pathValidator, _applicationInfo);
        }

        public void ExportToExtraPlugin()
        {
            string pluginTitle = _pluginManager.LastSelectedExtraPsPluginTitle;
            string pluginPath = _pluginManager.LastSelectedExtraPsPluginPath;
            if (_infoProvider == null)
                return;

            // Analytics name order: the plugin title if set, otherwise the plugin file name
            // without extension when that file exists, otherwise empty. For example, an empty
            // title and an existing "C:\p\Glow.8bf" give "Glow".
            string analyticsOperationName = !string.IsNullOrEmpty(pluginTitle) ? pluginTitle: (!string.IsNullOrEmpty(pluginPath) && File.Exists(pluginPath)) ? Path.GetFileNameWithoutExtension(pluginPath) : string.Empty;
            Analytics.Send(AnalyticsEventsEnum.AppEditPsPlugin, analyticsOperationName);

            // Stops when the plugin manager reports it handled a missing primary plugin.
            if (_pluginManager.HandleNotInstalledPrimaryPlugin(pluginTitle))
                return;

            // A fresh export model per run. The cancellation source passed to ShowProgress is not
            // kept here.
            _exportDialogModel = new ExportDialogModel(_pluginManager, _pluginHelper, _pathValidator, _applicationInfo);
            _exportDialogModel.ShowProgress(new System.Threading.CancellationTokenSource());
            // The returned path is the exported file that the plugin reads and that is later
            // loaded as the new layer.
            string path = _exportDialogModel.ExportImagePlugin(null, _infoProvider, true);

            if (ApplyPsPlugin(path, pluginTitle, pluginPath))
            {
                AddImageLayerAfterCurrent(path, pluginTitle);
                _eventAggregator.GetEvent<RefreshExtraPluginsEvent>().Publish();
            }

            // Deletion runs whether or not the plugin succeeded. Delete failures are swallowed, so
            // cleanup never ends the export with an error.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                    // Ignore
                }
            }
        }

        private bool ApplyPsPlugin(string path, string pluginTitle, string pluginPath)
        {
            return _pluginManager.ApplyPsPlugin(path, pluginTitle, pluginPath);
        }

        private void AddImageLayerAfterCurrent(string path, string pluginTitle)
        {
            if (_infoProvider == null)
                return;

            // An image that fails to load adds no layer.
            IMiplImage newMiplImage = _textureLoader.Value.LoadImage(_imageReader.Value, path);
            if (newMiplImage == null)
                return;

            // Trailing dots are trimmed from the title, so "Sharpen..." becomes "Sharpen layer"
            // with the untranslated template.
            string newLayerName = string.Format(TranslatorExtension.Translate("{0} layer"), pluginTitle.TrimEnd('.'));

            // The returned task is not awaited, so the layer is added asynchronously.
            _infoProvider.Document.LayersService.AddImageLayerAfterCurrentAsync(_infoProvider.Document, newMiplImage, newLayerName, path);
        }
    }
}
