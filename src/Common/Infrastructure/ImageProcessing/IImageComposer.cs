using System;
using Common.ImageProcessing.Primitives;

namespace Common.Infrastructure.ImageProcessing
{
    public interface IImageComposer
    {
        Guid ImageGuid { get; }

        /// <summary>
        /// Renders the image at the given size; ExportRequested hands the result over.
        /// </summary>
        void GenerateDataForExport(IntSize size);

        event Action<ICommonImageInfo> ExportRequested;

        bool HasChangesExceptPreset();
    }
}
