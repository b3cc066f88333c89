/*
 * Time-to-threshold statistic for a falling crossing: it supplies its texts and a comparison that
 * treats values at or below the threshold as reached.
 */
using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public sealed class DescendingTimeToThresholdStatistic : TimeToThresholdStatistic
    {
        protected override string NameResource
        {
            get { return "Irreversible BELOW"; }
        }

        protected override string FormattedNameResource
        {
            get { return "Irreversible BELOW {0} {1}"; }
        }

        protected override string DescriptionResource
        {
            get { return "Bestimmt den Moment, da der Grenzwert unterschritten wird und nicht wieder überschritten wird."; }
        }

        /// <summary>
        /// Equality counts, mirroring the rising variant: with threshold 5, a value of exactly 5 is
        /// reached.
        /// </summary>
        protected override bool IsThresholdReached(double value, double threshold)
        {
            return value <= threshold;
        }

        /// <summary>
        /// Only Threshold and Unit are copied onto the new instance.
        /// </summary>
        public override object Clone()
        {
            var clone = new DescendingTimeToThresholdStatistic();
            clone.Threshold = Threshold;
            clone.Unit = Unit;
            return clone;
        }
    }
}
