/*
 * Wraps a statistic by handing it unchanged to the base constructor.
 */
using LORRIRIA.Reports.Statistics.StatTypes;

namespace LORRIRIA.Reports.Statistics
{
    public partial class StatisticVM
    {
        public StatisticVM(Statistic item)
            : base(item)
        {
        }
    }
}
