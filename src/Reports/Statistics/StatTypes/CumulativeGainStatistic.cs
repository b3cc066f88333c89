/*
 * Total of all upward steps between consecutive values in the clipped range.
 */
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class CumulativeGainStatistic : Statistic
    {
        #region Properties

        protected override string NameResource
        {
            get { return "Wertzuwachs"; }
        }

        protected override string DescriptionResource
        {
            get { return "Anstieg der Messwerte"; }
        }

        #endregion

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.Values.Count == 0)
            {
                return "N/A";
            }

            // prev starts at the first value, so the first comparison is with itself and adds
            // nothing; e.g. 10, 12, 11, 15 sums 2 + 4 = 6, and a single value gives 0.
            var prev = set.Values[0].Value;
            var sum = 0.0;
            foreach (var d in set.Values.Select(a => a.Value))
            {
                if (d - prev > 0)
                {
                    sum += d - prev;
                }
                prev = d;
            }
            return FormatDouble(set.ViewState, sum, appendUnit);
        }
    }
}
