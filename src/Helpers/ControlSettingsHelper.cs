/*
 * Factory methods for the two ControlSettings setups: a single-image view that allows compare and
 * quick compare, and a picker that uses the picker cursor with both compare options off.
 */
using Common.Core.DataModels;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Interfaces.Cursors;
using Prism.Commands;

namespace Luminar.UI.Helpers
{
    public static class ControlSettingsHelper
    {
        /// <summary>
        /// Double-click runs the given command. Zoom on click stays off unless canZoomOnClick is
        /// true.
        /// </summary>
        public static ControlSettings CreateSingleImageViewSettings(DelegateCommand doubleClickAction, bool canZoomOnClick = false)
        {
            return new ControlSettings
                   {
                       ControlType = NavigationToViewEnum.SingleImageView,
                       IsCanCompare = true,
                       IsCanQuickCompare = true,
                       DoubleClickAction = doubleClickAction,
                       IsCanZoomOnClick = canZoomOnClick,
                   };
        }

        public static ControlSettings CreatePickerSettings()
        {
            return new ControlSettings(new PickerCursor())
                   {
                       ControlType = NavigationToViewEnum.Picker,
                       IsCanCompare = false,
                       IsCanQuickCompare = false
                   };
        }
    }
}
