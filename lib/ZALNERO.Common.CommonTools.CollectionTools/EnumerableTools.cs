using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALNERO.Common.CommonTools.CollectionTools
{
    /// <summary>
    /// Helpers for sequences and collections.
    /// </summary>
    public static class EnumerableTools
    {
        /// <summary>
        /// A sequence of count items, each made by the creator when the sequence is read.
        /// </summary>
        public static IEnumerable<T> CreateEnumerable<T>(int count, Func<T> creator)
        {
            for (int i = 0; i < count; i++)
            {
                yield return creator();
            }
        }

        /// <summary>
        /// Runs the action on every item.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// True when the sequence is null or has no items.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        /// <summary>
        /// The index of the first item that matches, or -1.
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
        /// The items of three sequences combined in step, as long as the shortest.
        /// </summary>
        public static IEnumerable<TResult> ZipThree<T1, T2, T3, TResult>(this IEnumerable<T1> first, IEnumerable<T2> second, IEnumerable<T3> third, Func<T1, T2, T3, TResult> combine)
        {
            using (IEnumerator<T1> e1 = first.GetEnumerator())
            using (IEnumerator<T2> e2 = second.GetEnumerator())
            using (IEnumerator<T3> e3 = third.GetEnumerator())
            {
                while (e1.MoveNext() && e2.MoveNext() && e3.MoveNext())
                {
                    yield return combine(e1.Current, e2.Current, e3.Current);
                }
            }
        }

        /// <summary>
        /// The items' texts joined with the separator.
        /// </summary>
        public static string StringJoin<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>
        /// Adds the items to the end of the list.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                list.Add(item);
            }
        }
    }
}
