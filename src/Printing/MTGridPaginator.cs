/*
 * Prints an MTGrid through the generic grid paginator, supplying a print data context that records
 * whether the grid's alarms column is visible; that same flag decides whether rows may print bold.
 */
using System.Windows;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.PrintTemplates;

namespace LORRIRIA.Printing
{
    public class MTGridPaginator : GridPaginator<MTGridRow>
    {
        private readonly GridPrintInfo _dataContext;

        public MTGridPaginator(MTGrid grid, Size pageSize, Thickness padding)
            : base(grid, pageSize, padding, new GridPrintSource(grid))
        {
            _dataContext = new GridPrintInfo();
            _dataContext.IsAlarmsColumnVisible = grid.ColVisibleAlarms;
        }

        protected override object DataContext
        {
            get { return _dataContext; }
        }

        /// <summary>
        /// Uses the flag copied at construction, so later changes to the grid's ColVisibleAlarms
        /// are not reflected here.
        /// </summary>
        protected override bool CanBeBold
        {
            get { return _dataContext.IsAlarmsColumnVisible; }
        }
    }
}
