/*
 * Time-to-threshold statistic for a rising crossing: it supplies the name, format and description
 * texts and a comparison that counts the threshold as reached once a value is at or above it.
 */
using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public sealed class AscendingTimeToThresholdStatistic : TimeToThresholdStatistic
    {
        protected override string NameResource
        {
            get { return "Irreversible ABOVE"; }
        }

        protected override string FormattedNameResource
        {
            get { return "Irreversible ABOVE {0} {1}"; }
        }

        protected override string DescriptionResource
        {
            get { return "Bestimmt den Moment des ersten Überschreitens des Grenzwertes."; }
        }

        /// <summary>
        /// Equality counts: with threshold 70, a value of exactly 70 is reached.
        /// </summary>
        protected override bool IsThresholdReached(double value, double threshold)
        {
            return value >= threshold;
        }

        public override object Clone()
        {
            var clone = new AscendingTimeToThresholdStatistic();
            clone.Threshold = Threshold;
            clone.Unit = Unit;
            return clone;
        }
    }
}
