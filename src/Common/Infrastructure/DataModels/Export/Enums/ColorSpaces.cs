/*
 * Export color spaces; a new ExportParameters starts with SRgb, the zero value.
 */
namespace Common.Infrastructure.DataModels.Export.Enums
{
    public enum ColorSpaces
    {
        SRgb,
        AdobeRgb,
        ProPhotoRgb
    }
}
