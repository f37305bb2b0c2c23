/*
 * Settable flags for the settings buttons; a new instance has every flag false, so zoom and quick
 * compare start disabled.
 */
namespace Common.Infrastructure.DataModels
{
    public class SettingsButtonsState
    {
        public bool IsOnboardingMode { get; set; }
        public bool IsEnabledQuickCompare { get; set; }
        public bool IsEnabledZoom { get; set; }
        public bool IsEnableZoomIn { get; set; }
        public bool IsEnableZoomOut { get; set; }
    }
}
