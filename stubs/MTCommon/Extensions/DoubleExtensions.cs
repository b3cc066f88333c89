// Stand-in for the double extensions of MTCommon.Extensions (the maker's shared library, not
// available).
using System;

namespace MTCommon.Extensions
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Rounds to the given number of decimal places, halves to even.
        /// </summary>
        public static double Round(this double value, int digits)
        {
            return Math.Round(value, digits);
        }
    }
}
