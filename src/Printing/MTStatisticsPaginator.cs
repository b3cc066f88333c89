/*
 * The constructor builds one summary per dataset and the statistics table's source, then Paginate
 * turns the page's content size into rows and columns per page and into page counts. Those counts
 * are the state PageCount and GetPage share: GetPage maps a page number to a page of dataset rows,
 * to one cell of the statistics table's grid of pages, or past both to the time marker page. A
 * change of page size or padding runs Paginate again, so the counts follow the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.PrintTemplates;
using LORRIRIA.Reports.Statistics;
using Res = LORRIRIA.Properties.Resources;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// Prints a statistics report: the summary and its datasets first, then the statistics table
    /// (rows down, statistics across, the channel name starting each page), the signature at its
    /// end, and the time markers' summary page last. Each page has its number in its footer.
    /// </summary>
    public class MTStatisticsPaginator : ReportPaginator
    {
        /// <summary>The rows a page keeps for the summary, the headings and the footers.</summary>
        private const int ReservedRows = 8;

        private List<DatasetSummaryVM> _datasets;
        private StatsGridPrintSource _statistics;
        /// <summary>
        /// Both the dataset pages and the statistics table use these per-page counts.
        /// </summary>
        private int _rowsPerPage = 1;
        private int _columnsPerPage = 1;
        /// <summary>
        /// The statistics table's pages across and down; with FirstPageWithStatistics they fix
        /// where the time marker page falls.
        /// </summary>
        private int _statisticsAcross = 1;
        private int _statisticsDown = 1;

        public MTStatisticsPaginator(MTStatisticsView report, Size pageSize, Thickness padding)
            : base(report, pageSize, padding)
        {
            _datasets = report.Children.Datasets.Select(d => new DatasetSummaryVM(d)).ToList();
            _statistics = new StatsGridPrintSource(report);
            // The base constructor's call returned at the null check, so the counts are first made
            // here.
            Paginate();
        }

        /// <summary>The index of the first page of the statistics table.</summary>
        public int FirstPageWithStatistics { get; private set; }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get { return FirstPageWithStatistics + _statisticsAcross * _statisticsDown + (HasTimeMarkerPage ? 1 : 0); }
        }

        protected override void OnPageSizeChanged()
        {
            Paginate();
        }

        protected override void OnPaddingChanged()
        {
            Paginate();
        }

        /// <summary>The base constructor calls this before the rows are known.</summary>
        private void Paginate()
        {
            if (_statistics == null)
                return;
            Size content = ContentSize;
            // For example, a content height of 700 fits 700 / 20 = 35 rows; less 8 reserved, that
            // leaves 27 per page, and never fewer than 1.
            _rowsPerPage = Math.Max(1, (int)(content.Height / GridDataSource<DatasetSummaryVM>.RowHeight) - ReservedRows);
            // One column fewer than fits is left for the reoccurring column each page starts with;
            // a width of 720 fits 6, so 5 statistics go on a page.
            _columnsPerPage = Math.Max(1, (int)(content.Width / GridDataSource<DatasetSummaryVM>.ColumnWidth) - 1);
            // Rounded up: 30 datasets at 27 rows take (30 + 26) / 27 = 2 pages. There is at least
            // one page, so page 0 holds the summary even with no datasets.
            FirstPageWithStatistics = Math.Max(1, (_datasets.Count + _rowsPerPage - 1) / _rowsPerPage);
            _statisticsAcross = Math.Max(1, (_statistics.Properties.Count + _columnsPerPage - 1) / _columnsPerPage);
            // At least one page down, so the table prints even with no rows.
            _statisticsDown = Math.Max(1, (_statistics.DataObject.Count + _rowsPerPage - 1) / _rowsPerPage);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // Any page past the last statistics page is the time marker page.
            if (pageNumber >= FirstPageWithStatistics + _statisticsAcross * _statisticsDown)
                return CreateTimeMarkerPage();
            var report = (MTStatisticsView)Report;
            // The footer numbers pages from 1 and shows the total from PageCount, time marker page
            // included.
            var model = new MTStatisticsPrintViewModel(report)
            {
                PageFooter = string.Format(CultureInfo.CurrentCulture, Res.PageFooterFormat, pageNumber + 1, PageCount),
                IsMultipleHorizontal = _statisticsAcross > 1
            };
            if (pageNumber < FirstPageWithStatistics)
            {
                // Only the first page shows the summary; later dataset pages go on with the
                // dataset rows.
                model.SummaryVisibility = pageNumber == 0 ? Visibility.Visible : Visibility.Collapsed;
                model.DatasetsHeaderVisibility = model.DatasetsVisibility = Visibility.Visible;
                model.DatasetGridSources = new GridDataSource<DatasetSummaryVM>(_datasets.Skip(pageNumber * _rowsPerPage).Take(_rowsPerPage).ToList(), new[]
                {
                    new PropertyDescription("Name", Res.HEADER_LABEL_Device_Name, a => ((DatasetSummaryVM)a).Name),
                    new PropertyDescription("SerialNumber", Res.HEADER_LABEL_Device_Serial, a => ((DatasetSummaryVM)a).SerialNumber),
                    new PropertyDescription("StartTime", Res.HEADER_LABEL_Start_Time, a => ((DatasetSummaryVM)a).StartTime),
                    new PropertyDescription("Readings", Res.HEADER_LABEL_Readings, a => ((DatasetSummaryVM)a).Readings)
                });
            }
            else
            {
                int index = pageNumber - FirstPageWithStatistics;
                // Pages go across first: with 3 pages across, table page 4 is column page 1 of row
                // page 1.
                model.HorizontalPageNum = index % _statisticsAcross;
                model.VerticalPageNum = index / _statisticsAcross;
                model.StatisticsHeaderVisibility = model.StatisticsVisibility = Visibility.Visible;
                model.StatisticsGridSources = new GridDataSource<StatisticsGridRow>(
                    _statistics.DataObject.Skip(model.VerticalPageNum * _rowsPerPage).Take(_rowsPerPage).ToList(),
                    _statistics.ReoccurringProperties.Concat(_statistics.Properties.Skip(model.HorizontalPageNum * _columnsPerPage).Take(_columnsPerPage)).ToList());
                // The signature goes on the last statistics page only, after the whole table.
                if (pageNumber == FirstPageWithStatistics + _statisticsAcross * _statisticsDown - 1 && report.SignedUser != null)
                {
                    model.SecureSignatureVisibility = Visibility.Visible;
                    model.SecureSignature = report.SignedUser.ToString();
                    model.SecureReason = report.SignedUser.Comment;
                    // The reason line is hidden when the signer left no comment.
                    model.SecureReasonVisibility = string.IsNullOrEmpty(model.SecureReason) ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            var template = new StatisticsPrintTemplate { DataContext = model };
            template.DatasetGridPanel.Children.Add(model.DatasetGridSources.CreateTable(0));
            // The first column, which begins each row of the statistics table, prints bold; the
            // dataset table has no bold columns.
            template.StatisticsGridPanel.Children.Add(model.StatisticsGridSources.CreateTable(1));
            return CreatePage(template);
        }
    }
}
