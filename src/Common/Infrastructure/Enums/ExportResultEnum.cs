/*
 * Outcome of an export, carried by the ExportFinished event.
 */
namespace Common.Infrastructure.Enums
{
    public enum ExportResultEnum
    {
        Finished,
        Cancel
    }
}
