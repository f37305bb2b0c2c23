/*
 * Picks a color from the remaining day count: one for more than 9 days, where the border gets a
 * partly transparent variant, one for 4 to 9, and another for 3 or fewer.
 */
using System.Windows.Media;


namespace Luminar.UI.Converters.Trial
{
    internal static class TrialDaysColorConverter
    {        
        public static Color? GetDaysTextColor(int days) => GetDaysColor(days);


        public static Color? GetDaysBorderColor(int days) => GetDaysColor(days, isBorder: true);


        private static Color? GetDaysColor(int days, bool isBorder = false) =>
            (Color?)ColorConverter.ConvertFromString(days > 9 ? isBorder ? "#88ffffff" : "#ffffff" : days > 3 ? "#fbdd7a" : "#ff4100");

    }
}
