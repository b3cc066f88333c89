using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.PrintTemplates;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// Prints a grid's rows as tables under the report's panels: the rows run down the pages and
    /// the columns across them, each page starting with the reoccurring columns. Pages go across
    /// first, then down; the time markers' summary page comes last.
    /// </summary>
    public class GridPaginator<T> : ReportPaginator
    {
        private readonly IGridPrintSource<T> _source;
        private int _rowsPerPage = 1;
        private int _columnsPerPage = 1;

        public GridPaginator(MTReport report, Size pageSize, Thickness padding, IGridPrintSource<T> source)
            : base(report, pageSize, padding)
        {
            _source = source;
            Paginate();
        }

        /// <summary>What each page's bindings read.</summary>
        protected virtual object DataContext
        {
            get { return null; }
        }

        /// <summary>Whether the reoccurring columns print bold.</summary>
        protected virtual bool CanBeBold
        {
            get { return false; }
        }

        public int PageCountHorizontal { get; private set; }

        public int PageCountVertical { get; private set; }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get { return PageCountHorizontal * PageCountVertical + (HasTimeMarkerPage ? 1 : 0); }
        }

        protected override void OnPageSizeChanged()
        {
            Paginate();
        }

        protected override void OnPaddingChanged()
        {
            Paginate();
        }

        /// <summary>
        /// How many rows and columns fit a page around the table; the base constructor
        /// calls this before the source is known.
        /// </summary>
        private void Paginate()
        {
            if (_source == null)
                return;
            Size content = ContentSize;
            FrameworkElement frame = CreatePageContent(new Grid(), 0);
            frame.Measure(new Size(content.Width, double.PositiveInfinity));
            _rowsPerPage = Math.Max(1, (int)((content.Height - frame.DesiredSize.Height) / GridDataSource<T>.RowHeight) - 1);
            _columnsPerPage = Math.Max(1, (int)(content.Width / GridDataSource<T>.ColumnWidth) - _source.ReoccurringProperties.Count);
            PageCountHorizontal = Math.Max(1, (_source.Properties.Count + _columnsPerPage - 1) / _columnsPerPage);
            PageCountVertical = Math.Max(1, (_source.DataObject.Count + _rowsPerPage - 1) / _rowsPerPage);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            if (pageNumber >= PageCountHorizontal * PageCountVertical)
                return CreateTimeMarkerPage();
            int across = pageNumber % PageCountHorizontal, down = pageNumber / PageCountHorizontal;
            var rows = _source.DataObject.Skip(down * _rowsPerPage).Take(_rowsPerPage).ToList();
            var columns = _source.ReoccurringProperties.Concat(_source.Properties.Skip(across * _columnsPerPage).Take(_columnsPerPage)).ToList();
            Grid table = new GridDataSource<T>(rows, columns).CreateTable(CanBeBold ? _source.ReoccurringProperties.Count : 0);
            return CreatePage(CreatePageContent(table, pageNumber));
        }

        /// <summary>
        /// A page of the table: the report's panels above it. A paginator made without a report
        /// lays out its own page.
        /// </summary>
        protected virtual FrameworkElement CreatePageContent(Grid table, int pageNumber)
        {
            var page = new DockPanel { DataContext = DataContext, LastChildFill = false };
            FrameworkElement panels = CreateReportPanels(Report);
            DockPanel.SetDock(panels, Dock.Top);
            page.Children.Add(panels);
            DockPanel.SetDock(table, Dock.Top);
            page.Children.Add(table);
            return page;
        }
    }
}
