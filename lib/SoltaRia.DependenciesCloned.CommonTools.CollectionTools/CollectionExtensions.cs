using System;
using System.Collections.Generic;
using System.Linq;

namespace SoltaRia.DependenciesCloned.CommonTools.CollectionTools
{
    /// <summary>
    /// Checks and searches on sequences used by the converters.
    /// </summary>
    internal static class CollectionExtensions
    {
        /// <summary>
        /// True when the sequence is null or has no items (a string counts as a sequence of characters).
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        /// <summary>
        /// The position of the first item the predicate accepts, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (T item in items)
            {
                if (predicate(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// The position of the first item equal to the value, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> items, T value)
        {
            return items.IndexOf(item => EqualityComparer<T>.Default.Equals(item, value));
        }
    }
}
