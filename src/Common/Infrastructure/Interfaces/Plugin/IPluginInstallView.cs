/*
 * Contract for the plug-in install view, which is shown as a dialog.
 */
namespace Common.Infrastructure.Interfaces.Plugin
{
    public interface IPluginInstallView
    {
        void ShowDialog();
    }
}
