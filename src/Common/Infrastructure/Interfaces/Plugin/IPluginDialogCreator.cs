/*
 * Contract for something that shows the plug-in install window.
 */
namespace Common.Infrastructure.Interfaces.Plugin
{
    public interface IPluginDialogCreator
    {
        void ShowInstallWindow();
    }
}
