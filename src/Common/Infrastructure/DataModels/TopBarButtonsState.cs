/*
 * Settable flags for the top bar: onboarding mode, which button groups are enabled, and whether
 * the panels view button is visible. A new instance has every flag false, so everything starts
 * disabled and hidden.
 */
namespace Common.Infrastructure.DataModels
{
    public class TopBarButtonsState
    {
        public bool IsOnboardingMode { get; set; }
        public bool IsEnabledLibrary { get; set; }
        public bool IsEnabledDevelop { get; set; }
        public bool IsEnabledCatalogNavigation { get; set; }
        public bool IsEnabledRightPanelModeButtons { get; set; }
        public bool IsEnabledAdjusters { get; set; }
        public bool IsEnabledShare { get; set; }
        public bool IsEnabledApplyCancel { get; set; }
        public bool IsVisiblePanelsViewButton { get; set; }
    }
}
