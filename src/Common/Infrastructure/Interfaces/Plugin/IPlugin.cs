/*
 * Contract for one installable plug-in: its display name, install checks, install and uninstall,
 * and a setter for the application path.
 */
namespace Common.Infrastructure.Interfaces.Plugin
{
    public interface IPlugin
    {
        string DisplayName { get; }

        bool CanInstall();
        bool IsInstalled();
        void Install();
        void Uninstall();
        void SetApplicationPath(string applicationPath);
    }
}
