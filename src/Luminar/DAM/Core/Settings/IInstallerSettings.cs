/*
 * Exposes one read-only flag telling whether analytics are turned off.
 */
namespace Luminar.DAM.Core.Settings
{
    public interface IInstallerSettings
    {
        bool IsAnalyticsDisabled { get; }
    }
}
