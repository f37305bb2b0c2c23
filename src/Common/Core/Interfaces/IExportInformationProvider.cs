/*
 * Describes one image for export: original size, path, flip and rotation, export file name and
 * document. It also hands out an export manager, sets a save check point and must be disposed.
 */
using System;
using Common.Core.Models.Export;
using Common.ImageProcessing.Primitives;

namespace Common.Core.Interfaces
{
    public interface IExportInformationProvider : IDisposable
    {
        int OriginalImageWidth { get; }
        int OriginalImageHeight { get; }
        string OriginalImagePath { get; }
        string ExportFileName { get; }
        FlipRotateInfo FlipRotateInfo { get; }
        bool IsConstructed { get; }
        IDocument Document { get; }

        IExportManager GetExportManager();
        void SetSaveCheckPoint();
    }
}
