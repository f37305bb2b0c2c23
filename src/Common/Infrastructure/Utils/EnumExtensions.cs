using System;

namespace Common.Infrastructure.Utils
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The next value in order of value; the last value stays.
        /// </summary>
        public static T GetNext<T>(this T value) where T : struct, Enum
        {
            var values = Enum.GetValues<T>();
            var index = Array.IndexOf(values, value);
            return values[Math.Min(index + 1, values.Length - 1)];
        }

        /// <summary>
        /// The previous value in order of value; the first value stays.
        /// </summary>
        public static T GetPrevious<T>(this T value) where T : struct, Enum
        {
            var values = Enum.GetValues<T>();
            var index = Array.IndexOf(values, value);
            return values[Math.Max(index - 1, 0)];
        }
    }
}
