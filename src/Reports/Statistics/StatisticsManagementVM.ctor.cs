namespace LORRIRIA.Reports.Statistics
{
    public partial class StatisticsManagementVM
    {
        /// <summary>
        /// Items are listed under their Name property.
        /// </summary>
        public StatisticsManagementVM(MTStatisticsView report)
            : base(report, "Name", true)
        {
        }
    }
}
