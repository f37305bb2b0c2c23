// Stand-in for the image engine's exporter (ImageExporter), which encodes the rendered image into the chosen format:
// it writes no pixels, only a short text file at the export path that names the program, the format and the size,
// so that the steps after the export (the callback, the plug-in import, the overwrite question) find the file.
using System.IO;
using System.Threading;
using Common.Core.Interfaces;
using Common.Core.Models.Export;
using Common.Files.Export;
using Common.ImageProcessing.Primitives;
using Common.Infrastructure.Interfaces;

namespace Common.Infrastructure.ImageProcessing
{
    public class ImageExporter
    {
        private readonly IApplicationInfo _applicationInfo;

        public ImageExporter(IApplicationInfo applicationInfo)
        {
            _applicationInfo = applicationInfo;
        }

        public void Export(ICommonImageInfo imageData, ExportParameters parameters, CancellationToken token,
            ICommonLayersManager layersManager, IExportManager exportManager, IDocument document)
        {
            token.ThrowIfCancellationRequested();
            File.WriteAllText(parameters.ExportFilePath,
                $"{_applicationInfo?.AppName} {parameters.FileFormat} {parameters.Width}x{parameters.Height}");
        }
    }
}
