using MTControls.ViewModels;
using LORRIRIA.Reports.Statistics.StatTypes;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// This View Model represents one of the statistics the user has chosen in the StatisticsPreview window.
    /// </summary>
    public partial class StatisticVM : ViewModelBase<Statistic>
    {
        #region Public Methods

        /// <summary>
        /// Returns info about the statistic.
        /// </summary>
        public override string ToString()
        {
            return Item.Name;
        }

        #endregion
    }
}
