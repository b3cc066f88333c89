using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LORRIRIA.Printing;
using LORRIRIA.Reports.Graph;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Statistics;

namespace LORRIRIA.Reports.PrintTemplates
{
    /// <summary>
    /// A report laid out on pages of a size, inside a padding. Setting the size or the padding
    /// tells the derived paginator, also while this constructor runs.
    /// </summary>
    public abstract class ReportPaginator : DocumentPaginator, IDisposable
    {
        private Size _pageSize;
        private Thickness _padding;

        protected ReportPaginator(MTReport report, Size pageSize, Thickness padding)
        {
            Report = report;
            PageSize = pageSize;
            Padding = padding;
        }

        /// <summary>
        /// The paginator of the report, by its kind, on the page of the options; the legend of a
        /// graph shows if asked.
        /// </summary>
        public static ReportPaginator Create(MTReport report, PrintOptions options, bool showLegend)
        {
            Size pageSize = PrintHelper.GetPrintSize(options.PrintTicket);
            if (report is MTGraph)
                return new MTGraphPaginator((MTGraph)report, pageSize, options.Margin, showLegend);
            if (report is MTStatisticsView)
                return new MTStatisticsPaginator((MTStatisticsView)report, pageSize, options.Margin);
            return new MTGridPaginator((MTGrid)report, pageSize, options.Margin);
        }

        public MTReport Report { get; }

        public override Size PageSize
        {
            get { return _pageSize; }
            set
            {
                _pageSize = value;
                OnPageSizeChanged();
            }
        }

        public Thickness Padding
        {
            get { return _padding; }
            set
            {
                _padding = value;
                OnPaddingChanged();
            }
        }

        /// <summary>The size inside the padding.</summary>
        protected Size ContentSize
        {
            get { return new Size(Math.Max(0, PageSize.Width - Padding.Left - Padding.Right), Math.Max(0, PageSize.Height - Padding.Top - Padding.Bottom)); }
        }

        /// <summary>Whether there is a report with time markers, which get a summary page.</summary>
        protected bool HasTimeMarkerPage
        {
            get { return Report != null && Report.TimeMarkerCollections.Any(c => c.Markers.Count > 0); }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }

        protected virtual void OnPageSizeChanged()
        {
        }

        protected virtual void OnPaddingChanged()
        {
        }

        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// The report's properties (title, who made and last changed it, its comment) above its
        /// signature panel.
        /// </summary>
        public static FrameworkElement CreateReportPanels(MTReport report)
        {
            var properties = new ReportPropertiesPrintTemplate();
            properties.MainPanel.Children.Insert(0, new TextBlock { Text = report.Title, FontSize = 16, FontWeight = FontWeights.Bold });
            properties.MainPanel.Children.Insert(1, new TextBlock { Text = string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", Properties.Resources.CreatedByColon, report.CreationUser, report.CreatedDate) });
            properties.MainPanel.Children.Insert(2, new TextBlock { Text = string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", Properties.Resources.LastModifiedByColon, report.LastModifiedUser, report.ModifiedDate) });
            properties.FooterText.Text = report.Comment;
            var panels = new StackPanel { Margin = new Thickness(0, 0, 0, 8) };
            panels.Children.Add(properties);
            panels.Children.Add(new SignaturePanel { DataContext = new SignaturePanelVM(report.SignedUser) });
            return panels;
        }

        /// <summary>The page of the report's time markers, each collection's summary.</summary>
        protected DocumentPage CreateTimeMarkerPage()
        {
            return CreatePage(new TimeMarkerCollectionPrintView { DataContext = Report });
        }

        /// <summary>The content laid out as a page, inside the padding.</summary>
        protected DocumentPage CreatePage(UIElement content)
        {
            var page = new Border { Child = content, Padding = Padding, Width = PageSize.Width, Height = PageSize.Height };
            page.Measure(PageSize);
            page.Arrange(new Rect(PageSize));
            page.UpdateLayout();
            return new DocumentPage(page, PageSize, new Rect(PageSize), new Rect(PageSize));
        }
    }
}
