/*
 * Right panel choices; None is zero, so it is the default.
 */
namespace Common.Infrastructure.Enums
{
    public enum NavigationToViewRightPanelEnum
    {
        None,
        Advanced,
        Library,
        Edit,
        Presets
    }
}
