/*
 * Resolution units; PixelsPerInch is the default, paired with ExportParameters' 300 resolution.
 */
namespace Common.Infrastructure.DataModels.Export.Enums
{
    public enum ResolutionUnits
    {
        PixelsPerInch,
        PixelsPerCentimeter
    }
}
