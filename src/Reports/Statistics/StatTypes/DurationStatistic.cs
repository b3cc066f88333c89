using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// The time a clipped range spans.
    /// </summary>
    public static class DurationStatistic
    {
        /// <summary>
        /// The time from the range's first reading to its last; zero for an empty range.
        /// </summary>
        public static TimeSpan GetDuration(ClippedDatasetVM set)
        {
            return new DurationCalculator(set).GetDuration(value => true);
        }
    }
}
