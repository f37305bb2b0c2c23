/*
 * Converts a quality value in the 20–100 range to a slider position in 0–100, and back, with one
 * linear map used in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Luminar.UI.Converters
{
    public class SliderValueToQualityConverter : IValueConverter
    {
        #region [  M E T H O D S  ]


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: quality 60 gives (60 - 20) * (100 - 0) / (100 - 20) + 0 = 50; a value that
            // is not a boxed double throws InvalidCastException.
            return map((double) value, _minQualityValue, _maxQualityValue, _minInputValue, _maxInputValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return map((double) value, _minInputValue, _maxInputValue, _minQualityValue, _maxQualityValue);
        }

        private static double map(double value, double in_min, double in_max, double out_min, double out_max)
        {
            // Results are not clamped, so inputs outside the range extrapolate, e.g. quality 10
            // maps to -12.5.
            return (value - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
        }


        #endregion


        private double _minInputValue, _minQualityValue = 20, _maxQualityValue = 100, _maxInputValue = 100;
    }
}
