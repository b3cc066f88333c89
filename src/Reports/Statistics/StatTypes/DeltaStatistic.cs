/*
 * Net change across the clipped range: last value minus first, ignoring every value in between.
 */
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class DeltaStatistic : Statistic
    {
        #region Properties

        protected override string NameResource
        {
            get { return "Delta"; }
        }

        protected override string DescriptionResource
        {
            get { return "Änderung der Temperatur."; }
        }

        #endregion

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            // An empty range gives N/A; a single value gives 0 because first and last are the same
            // point.
            return set.Values.Count == 0 ? "N/A" : FormatDouble(set.ViewState, set.Values.Last().Value - set.Values.First().Value, appendUnit);
        }
    }
}
