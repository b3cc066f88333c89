/*
 * Finds how long after the start of the clipped range the readings first reach a given percentage
 * of the way from their minimum to their maximum. It returns a TimeSpan, or "--" for an empty set.
 */
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class TimeToPercentStatistic : SingleDoubleStatistic
    {
        protected override string NameResource
        {
            get { return "StatTime_TimeToPercent"; }
        }

        protected override string DescriptionResource
        {
            get { return "StatDescr_TimeToPercent"; }
        }

        protected override string FormattedNameResource
        {
            get { return "Statistic_TimeToPercent"; }
        }

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.Values.Count == 0)
                return "--";

            var max = set.Values.Max(a => a.Value);
            var min = set.Values.Min(a => a.Value);
            var difference = max - min;
            // Example: min 10, max 50 and Threshold 25 give 40 × 0.25 + 10 = 20 as the target
            // value.
            var localThreshold = difference * (this.Threshold / 100) + min;

            // The scan starts at StartIndex, so a window that starts at the target gives zero.
            for (int i = set.StartIndex; i < set.EndIndex; i++)
            {
                if (set.ViewState.Values[i].Value >= localThreshold)
                {
                    // The elapsed time is measured from the first reading of the range.
                    return set.ViewState.Time[i].ToUniversalTime() - set.ViewState.Time[set.StartIndex].ToUniversalTime();
                }
            }

            // When no reading in the range reaches the target, the result is zero, the same value
            // as a target met on the first reading.
            return TimeSpan.Zero;
        }

        public override object Clone()
        {
            var returnValue = new TimeToPercentStatistic();
            returnValue.Threshold = this.Threshold;
            returnValue.OnCalculationChanged();
            return returnValue;
        }
    }
}
