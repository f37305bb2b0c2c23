/*
 * Two zoom modes: fit to screen, the default value, or a custom scale.
 */
namespace Common.GLImageView.Models
{
    public enum ZoomModeEnum
    {
        FitToScreen,
        Custom
    }
}
