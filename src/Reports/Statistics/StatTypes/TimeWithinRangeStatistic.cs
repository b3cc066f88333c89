/*
 * Measures how long the clipped data lies between a lower Threshold and an UpperThreshold, both
 * inclusive. Both bounds are converted from the statistic's unit to the view's unit, and
 * DurationCalculator sums the time. An unset or incompatible unit gives "--".
 */
using VelleNix.Units;
using System;
using System.Linq;
using System.Text;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public sealed class TimeWithinRangeStatistic : DoubleUnitDoubleStatistic
    {
        protected override string NameResource
        {
            get
            {
                return "StatTime_WithinRange";
            }
        }

        protected override string DescriptionResource
        {
            get { return "StatDescr_WithinRange"; }
        }

        protected override string FormattedNameResource
        {
            get
            {
                return "Statistic_TimeWithinRange";
            }
        }

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (this.Unit == null || (
                !this.Unit.ConversionTypes.Contains(set.ViewState.Unit.Type) &&
                !this.Unit.AllConversionsEU().Contains(set.ViewState.Unit)))
                return "--";

            DurationCalculator calc = new DurationCalculator(set);

            var localLowerThreshold = this.Unit.Convert(this.Threshold, set.ViewState.Unit);
            var localUpperThreshold = this.Unit.Convert(this.UpperThreshold, set.ViewState.Unit);

            // If the lower bound is greater than the upper one, no reading can pass this check.
            return calc.GetDuration(value => (value >= localLowerThreshold && value <= localUpperThreshold));
        }

        public override object Clone()
        {
            var returnValue = new TimeWithinRangeStatistic();
            // Both thresholds are set before Unit, so the unit change from null on the new
            // instance leaves them unconverted.
            returnValue.Threshold = this.Threshold;
            returnValue.UpperThreshold = this.UpperThreshold;
            returnValue.Unit = this.Unit;
            return returnValue;
        }
    }
}
