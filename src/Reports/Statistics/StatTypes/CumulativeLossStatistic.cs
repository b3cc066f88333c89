/*
 * Total of all downward steps between consecutive values, kept as a negative sum.
 */
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class CumulativeLossStatistic : Statistic
    {
        #region Properties

        protected override string NameResource
        {
            get { return "Wertverlust"; }
        }

        protected override string DescriptionResource
        {
            get { return "Abfall der Messwerte"; }
        }

        #endregion

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.Values.Count == 0)
            {
                return "N/A";
            }

            // The first value is compared with itself, and falls are added as negative
            // differences, so the result is 0 or below; e.g. 10, 12, 11, 15 gives -1, and 15, 11
            // gives -4.
            var prev = set.Values[0].Value;
            var sum = 0.0;
            foreach (var d in set.Values.Select(a => a.Value))
            {
                if (d - prev < 0)
                {
                    sum += d - prev;
                }
                prev = d;
            }
            return FormatDouble(set.ViewState, sum, appendUnit);
        }
    }
}
