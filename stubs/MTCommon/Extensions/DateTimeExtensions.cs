// Stand-in for MTCommon.Extensions.DateTimeExtensions (the maker's shared library, not
// available).
using System;

namespace MTCommon.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The smallest date, marked as UTC: stands for "no date".
        /// </summary>
        public static DateTime MinValueUTC { get; } = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
    }
}
