/*
 * Export formats; ExportParameters maps .jpg/.jpeg, .png, .tif/.tiff and .dng onto them.
 */
namespace Common.Infrastructure.DataModels.Export.Enums
{
    public enum FileFormats
    {
        Jpeg,
        Png,
        Tiff,
        Dng
    }
}
