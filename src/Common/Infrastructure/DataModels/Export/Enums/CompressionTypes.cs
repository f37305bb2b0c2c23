/*
 * Export compression types; a new ExportParameters starts with None, the zero value.
 */
namespace Common.Infrastructure.DataModels.Export.Enums
{
    public enum CompressionTypes
    {
        None,
        Lzw,
        Zip
    }
}
