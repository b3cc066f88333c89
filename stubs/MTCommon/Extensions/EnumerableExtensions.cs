// Stand-in for the collection and statistics extensions of MTCommon.Extensions (the maker's
// shared library, not available).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MTCommon.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The population standard deviation of the values: the square root of the mean squared
        /// distance from their mean.
        /// </summary>
        public static double StandardDeviation(this IEnumerable<double> values)
        {
            List<double> list = values.ToList();
            double mean = list.Average();
            return Math.Sqrt(list.Sum(v => (v - mean) * (v - mean)) / list.Count);
        }

        /// <summary>
        /// The text of the value's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }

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
