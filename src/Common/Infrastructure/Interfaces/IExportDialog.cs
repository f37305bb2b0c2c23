/*
 * Starts exports: it shows the dialog for several images with optional start and finish callbacks.
 * It can also export for plug-ins, either one image's data, optionally via a temp folder, or a
 * provider's image.
 */
using System.Collections.Generic;
using Common.Core.Interfaces;
using Common.ImageProcessing.Primitives;

namespace Common.Infrastructure.Interfaces
{
    public interface IExportDialog
    {
        void Show(IEnumerable<IExportInformationProvider> infoProviders, IExportCallback exportEvents = null);
        void StartExportForPlugin();
        string ExportImagePlugin(ICommonImageInfo imageData, IExportInformationProvider infoProvider, bool useTempFolder = false);
        void ExportToExtraPlugin(IExportInformationProvider infoProvider);
    }
}
