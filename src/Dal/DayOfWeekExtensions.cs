using System;
using System.Globalization;

namespace LORRIRIA.Dal
{
    /// <summary>
    /// Descriptions of the days of the week.
    /// </summary>
    public static class DayOfWeekExtensions
    {
        /// <summary>
        /// The day's name in the user's interface language, e.g. "Monday".
        /// </summary>
        public static string GetDayOfWeekDescription(this DayOfWeek day)
        {
            return CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(day);
        }
    }
}
