// Stand-in for MTCommon.Extensions.DateTimeExtensions (the maker's shared library, not
// available).
using System;
using System.Globalization;

namespace MTCommon.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The smallest date, marked as UTC: stands for "no date".
        /// </summary>
        public static DateTime MinValueUTC { get; } = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

        /// <summary>
        /// The date as a number to store: the binary form of its UTC time.
        /// </summary>
        public static long ToUTCBinary(this DateTime date)
        {
            return date.ToUniversalTime().ToBinary();
        }

        /// <summary>
        /// The date a stored number stands for, in local time.
        /// </summary>
        public static DateTime FromUTCBinary(this long value)
        {
            DateTime date = DateTime.FromBinary(value);
            return date == DateTime.MinValue ? date : DateTime.SpecifyKind(date, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Whether the date falls in the current week (weeks start on the culture's first day).
        /// </summary>
        public static bool IsDuringThisWeek(this DateTime date)
        {
            return StartOfWeek(date) == StartOfWeek(DateTime.Now);
        }

        /// <summary>
        /// Whether the date falls in the week before the current one.
        /// </summary>
        public static bool IsDuringLastWeek(this DateTime date)
        {
            return StartOfWeek(date) == StartOfWeek(DateTime.Now).AddDays(-7);
        }

        private static DateTime StartOfWeek(DateTime date)
        {
            int daysIntoWeek = (7 + (int)date.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7;
            return date.Date.AddDays(-daysIntoWeek);
        }

        /// <summary>
        /// The local time of the clock that read the date at the given offset from UTC.
        /// </summary>
        public static DateTime ToActualLocalTime(this DateTime date, TimeSpan offset)
        {
            return new DateTimeOffset(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), offset).LocalDateTime;
        }
    }
}
