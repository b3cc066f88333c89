/*
 * Number of values in the clipped range.
 */
using LORRIRIA.Reports.DSViewStates;
using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class CountStatistic : Statistic
    {
        #region Properties

        protected override string NameResource
        {
            get { return "Anzahl"; }
        }

        protected override string DescriptionResource
        {
            get { return "Anzahl der Messwerte"; }
        }

        #endregion

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            // Returned as a raw integer: an empty range gives 0 rather than N/A, and appendUnit is
            // ignored.
            return set.Values.Count;
        }
    }
}
