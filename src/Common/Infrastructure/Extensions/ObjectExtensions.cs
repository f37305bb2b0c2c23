using System;

namespace Common.Infrastructure.Extensions
{
    public static class ObjectExtensions
    {
        public static T OrThrowIfNull<T>(this T value, string name) where T : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }

            return value;
        }
    }
}
