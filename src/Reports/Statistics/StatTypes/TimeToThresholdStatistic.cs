/*
 * Returns the elapsed time from the first reading of the clipped range to the first reading that
 * the subclass's IsThresholdReached accepts, with the threshold converted to the view's unit. A
 * missing or incompatible unit, an empty set or no accepted reading gives "--".
 */
using LORRIRIA.Helper_Classes;
using VelleNix.Units;
using System;
using System.Linq;
using System.Text;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public abstract class TimeToThresholdStatistic : SingleUnitDoubleStatistic
    {
        protected abstract bool IsThresholdReached(double value, double threshold);

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (this.Unit == null || (
                !this.Unit.ConversionTypes.Contains(set.ViewState.Unit.Type) &&
                !this.Unit.AllConversionsEU().Contains(set.ViewState.Unit)))
                return "--";

            if (set.Values.Count == 0)
                return "--";

            TimeSpan totalTime = TimeSpan.Zero;
            DateTime previous = set.ViewState.Time[set.StartIndex].ToUniversalTime();
            DateTime current;

            double localThreshold = this.Unit.Convert(this.Threshold, set.ViewState.Unit);

            for (int i = set.StartIndex; i < set.EndIndex; i++)
            {
                current = set.ViewState.Time[i].ToUniversalTime();
                // Summing each step's difference equals current minus start time. For readings at
                // 0, 5 and 12 minutes with a match at the third, the result is 5 + 7 = 12 minutes,
                // and a match at StartIndex gives zero.
                totalTime += current - previous;

                if (this.IsThresholdReached(set.ViewState.Values[i].Value, localThreshold))
                    return totalTime;

                previous = current;
            }

            return "--";
        }
    }
}
