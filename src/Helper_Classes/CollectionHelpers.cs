/*
 * Extension methods for collections: a first-item lookup that accepts a null or empty list, and
 * adding many items to any ICollection.
 */
using System.Collections.Generic;

namespace LORRIRIA
{
    public static class CollectionHelpers
    {
        /// <summary>The list's first item; none for an empty or missing list.</summary>
        public static T ListFirstOrDefault<T>(this IList<T> list)
        {
            return list == null || list.Count == 0 ? default(T) : list[0];
        }
    }

    public static class IListExtensions
    {
        public static void AddMany<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }

        public static void AddMany<T>(this ICollection<T> collection, params T[] items)
        {
            // The cast selects the IEnumerable overload; without it the call would bind back to
            // this params overload and recurse.
            AddMany(collection, (IEnumerable<T>)items);
        }
    }
}
