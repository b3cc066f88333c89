// Stand-in for VelleNix.Extensions (the VelleNix device SDK, not available): the SDK's epoch and
// small extension methods.
using System;
using System.Collections.Generic;
using System.Linq;
using VelleNix.Configuration;

namespace VelleNix
{
    public static class Extensions
    {
        /// <summary>
        /// The date a logger reports for a date it never had, e.g. a calibration never done.
        /// </summary>
        public static readonly DateTime MTEPOCH = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The local time of the clock that read the date at the given offset from UTC.
        /// </summary>
        public static DateTime ToActualLocalTime(this DateTime date, TimeSpan offset)
        {
            return MTCommon.Extensions.DateTimeExtensions.ToActualLocalTime(date, offset);
        }

        /// <summary>Whether the number is a place in a list of the given length.</summary>
        public static bool IsValidArrayIndex(this int index, int count)
        {
            return index >= 0 && index < count;
        }

        public static bool ListAny<T>(this IEnumerable<T> list)
        {
            return list != null && list.Any();
        }

        /// <summary>
        /// Whether the channel's thermocouple gives a temperature rather than a plain voltage.
        /// </summary>
        public static bool IsTemperature(this ThermocoupleTypes type)
        {
            return type != ThermocoupleTypes.None;
        }

        /// <summary>
        /// Whether the logger counts its readings as triggers, one reading for each trigger.
        /// </summary>
        public static bool DisplaysTriggerCount(this TriggerType type)
        {
            return type == TriggerType.ReadingPerTrigger;
        }
    }
}
