/*
 * Export sharpening levels; a new ExportParameters starts with None, the zero value.
 */
namespace Common.Infrastructure.DataModels.Export.Enums
{
    public enum SharpenTypes
    {
        None,
        Low,
        Medium,
        High
    }
}
