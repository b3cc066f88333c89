/*
 * Sums the time spent in the clipped range where a supplied value test holds, one interval between
 * consecutive samples at a time.
 */
using VelleNix.Units;
using LORRIRIA.Reports.DSViewStates;
using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    public class DurationCalculator
    {
        private ClippedDatasetVM _set;

        public DurationCalculator(ClippedDatasetVM set)
        {
            _set = set;
        }

        public TimeSpan GetDuration(Func<double, bool> thresholdTest)
        {
            var time = TimeSpan.Zero;
            for (var i = _set.StartIndex + 1; i < _set.EndIndex; i++)
            {
                var index = i;
                // For humidity the interval ending at i is judged by its starting value i - 1,
                // otherwise by its end value i; e.g. values 5, 7, 9 with test v > 6 count both
                // intervals, or only the second for humidity.
                if (_set.ViewState.ViewBaseUnit.Type == UnitType.Humidity)
                {
                    index--;
                }

                var value = _set.ViewState.Values[index].Value;
                if (thresholdTest(value))
                {
                    // Add the difference in time between to points to the sum
                    time += _set.ViewState.Time[i].ToUniversalTime() - _set.ViewState.Time[i - 1].ToUniversalTime();
                }
            }
            return time;
        }
    }
}
