/*
 * Receives the file path when its export starts and when it finishes.
 */
namespace Common.Core.Interfaces
{
    public interface IExportCallback
    {
        void OnExportStarted(string filePath);
        void OnExportFinished(string filePath);
    }
}
