// Stand-in for MTCommon.Extensions' sequence extensions (the maker's shared library, not
// available).
using System;
using System.Collections.Generic;

namespace MTCommon.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>The first item of each key, in order.</summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            var seen = new HashSet<TKey>();
            foreach (T item in items)
            {
                if (seen.Add(key(item)))
                    yield return item;
            }
        }

        /// <summary>The value, held between the two bounds.</summary>
        public static double Clamp(this double value, double min, double max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}

namespace MTCommon.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>The value's description: its Description attribute, or else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
