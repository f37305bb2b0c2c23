/*
 * Contract reporting plug-in and external-editor modes, with a settable flag for whether export
 * completed.
 */
namespace Common.Infrastructure.Interfaces.Plugin
{
    public interface IPluginHelper
    {
        bool IsExternalEditor { get; }
        bool IsPluginMode { get; }
        bool IsExportCompleted { get; set; }

        bool IsPhotoshopPlugin();
    }
}
