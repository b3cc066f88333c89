/*
 * Returns the standard deviation of the clipped values, or "--" when there are none.
 */
using MTCommon;
using MTCommon.Extensions;
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class StdDevStatistic : Statistic
    {
        protected override string NameResource
        {
            get
            {
                return "StatTime_StandardDeviation";
            }
        }

        protected override string DescriptionResource
        {
            get
            {
                return "StatDescr_StandardDeviation";
            }
        }

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.Values.Count == 0)
                return "--";

            var standardDeviation = set.Values.Select(a => a.Value).StandardDeviation();

            // Formatting rounds to two more decimals than the view's precision, so a precision of
            // 1 shows three decimals, and appends the view unit label when asked.
            return FormatHighPrecisionDouble(set.ViewState, standardDeviation, appendUnit);
        }
    }
}
