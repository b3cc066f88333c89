/*
 * Reports the first timestamp of the clipped dataset's view, or "--" when the view has no times.
 * When the date range is visible, it picks the first time inside the inclusive start and end
 * bounds, compares in UTC and returns the match as local time.
 */
using System;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class StartTimeStatistic : Statistic
    {
        protected override string NameResource
        {
            get
            {
                return "StatTime_StartTime";
            }
        }

        protected override string DescriptionResource
        {
            get
            {
                return "StatDescr_StartTime";
            }
        }

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.ViewState.Time.Count > 0)
            {
                if (set.DateRange.Visible)
                {
                    DateTime startDateUtc = default(DateTime);
                    DateTime endDateUtc = default(DateTime);

                    startDateUtc = set.DateRange.StartDate.ToUniversalTime();
                    endDateUtc = set.DateRange.EndDate.ToUniversalTime();

                    DateTime firstInRangeUtc = set.ViewState.Time
                        .Select(a => a.ToUniversalTime()).FirstOrDefault(a => a >= startDateUtc && a <= endDateUtc);
                    // FirstOrDefault yields default(DateTime) when nothing lies in the range, so
                    // that value is read as no match and gives "--".
                    if (firstInRangeUtc == default(DateTime))
                        return "--";
                    DateTime firstInRangeLocal = firstInRangeUtc.ToLocalTime();

                    return firstInRangeLocal;
                }
                else
                {
                    // Without a visible range, the first stored time is returned as it is, with no
                    // UTC or local conversion.
                    return set.ViewState.Time.First();
                }
            }
            return "--";
        }
    }
}
