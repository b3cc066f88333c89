/*
 * Measures how long the clipped data stays at or below a threshold. DurationCalculator sums the
 * time for readings that pass the inclusive check after the threshold is converted into the view's
 * unit. "--" is returned when no unit is set or when it cannot convert to the view unit.
 */
using VelleNix.Units;
using System;
using System.Linq;
using System.Text;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class TimeBelowThreshold : SingleUnitDoubleStatistic
    {
        protected override string NameResource
        {
            get
            {
                return "StatTime_BelowThreshold";
            }
        }

        protected override string DescriptionResource
        {
            get
            {
                return "StatDescr_BelowThreshold";
            }
        }

        protected override string FormattedNameResource
        {
            get
            {
                return "Statistic_TimeBelowThreshold";
            }
        }


        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            // The units are compatible when the view unit's type is among this unit's conversion
            // types or when the view unit is one of its listed conversions.
            if (this.Unit == null || (
                !this.Unit.ConversionTypes.Contains(set.ViewState.Unit.Type) &&
                !this.Unit.AllConversionsEU().Contains(set.ViewState.Unit)))
                return "--";

            DurationCalculator calc = new DurationCalculator(set);

            double localThreshold = this.Unit.Convert(this.Threshold, set.ViewState.Unit);

            return calc.GetDuration(value => value <= localThreshold);
        }

        public override object Clone()
        {
            var returnValue = new TimeBelowThreshold();
            returnValue.Threshold = this.Threshold;
            returnValue.Unit = this.Unit;
            return returnValue;
        }
    }
}
