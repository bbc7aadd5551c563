/*
 * Appends items to any IList<T>, passing the work to List<T>.AddRange when the list is a List<T>
 * and adding one item at a time otherwise. A null list or null items throws before anything is
 * added.
 */
using System;
using System.Collections.Generic;

namespace BrireTo.SDK.TelvoTec
{
    public static class ListExtensions
    {
        /// <summary>
        /// Appends the items to the list in order.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            if (list is List<T> concrete)
            {
                concrete.AddRange(items);
                return;
            }

            foreach (var item in items)
            {
                list.Add(item);
            }
        }
    }
}
