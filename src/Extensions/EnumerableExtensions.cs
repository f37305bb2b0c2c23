/*
 * False for a null sequence or one that yields nothing; Any stops after the first item.
 */
using System.Collections.Generic;
using System.Linq;

namespace Luminar.UI.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool HasItems<T>(this IEnumerable<T> items) => items != null && items.Any();
    }
}
