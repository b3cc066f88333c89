/*
 * Mean of the clipped dataset's values, formatted with the view state's settings and optionally
 * with its unit.
 */
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class AvgStatistic : Statistic
    {
        #region Properties

        protected override string NameResource
        {
            get { return "Mittelwert"; }
        }

        protected override string DescriptionResource
        {
            get { return "Mittelwert der Messreihe."; }
        }

        #endregion

        /// <summary>
        /// An empty range has no mean, so the text N/A is returned instead of a number; this is why
        /// the result type is object.
        /// </summary>
        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.Values.Count == 0)
            {
                return "N/A";
            }

            return FormatDouble(set.ViewState, set.Values.Average(a => a.Value), appendUnit);
        }
    }
}
