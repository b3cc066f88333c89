using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LORRIRIA.Reports.Graph;
using LORRIRIA.Reports.PrintTemplates;

namespace LORRIRIA.Printing
{
    public class MTGraphPaginator : ReportPaginator
    {
        /// <summary>
        /// This template is get assigned an instance of <see cref="_graphPrintTemplate"/>
        /// </summary>
        private readonly Border _template;

        /// <summary>
        /// The print-ready <see cref="MTGraph"/>.
        /// </summary>
        private readonly GraphPrintTemplate _graphPrintTemplate;

        public MTGraphPaginator(MTGraph graph, Size pageSize, Thickness padding, bool showLegend)
            : base(graph, pageSize, padding)
        {
            _graphPrintTemplate = new GraphPrintTemplate { DataContext = graph };
            // The border carries the page size and padding so the template is laid out to exactly
            // one page; the padding handlers below keep it in step.
            _template = new Border { Child = _graphPrintTemplate, Height = pageSize.Height, Width = pageSize.Width, Padding = Padding };

            UpdateLegendVisibility(showLegend);
        }

        protected override void OnPaddingChanged()
        {
            // The base constructor may raise this before the fields are assigned, so the template
            // can still be null here.
            if (_template == null)
                return;

            _template.Padding = Padding;
        }

        protected override void OnPageSizeChanged()
        {
            if (_template == null)
                return;

            _template.Height = PageSize.Height;
            _template.Width = PageSize.Width;
        }

        /// <summary>
        /// Updates the legend's visibility
        /// based on the specified option
        /// </summary>
        /// <param name="showLegend">pass true to show, false to hide the legend</param>
        public void UpdateLegendVisibility(bool showLegend)
        {
            _graphPrintTemplate.Legend.Visibility = showLegend
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // Measure, arrange and update must run in this order before handing the visual out, or
            // the page prints with stale or zero size.
            _template.Measure(PageSize);
            _template.Arrange(new Rect(PageSize));
            _template.UpdateLayout();

            // The bleed box is empty and the content box is the whole page, so padding comes only
            // from the border.
            return new DocumentPage(_template, PageSize, new Rect(0, 0, 0, 0), new Rect(PageSize));
        }

        public override bool IsPageCountValid
        {
            // We know for a fact that a graph will always paginate
            // into just 1 page.
            get { return true; }
        }

        public override int PageCount
        {
            // We know for a fact that a graph will always paginate
            // into just 1 page.
            get { return 1; }
        }

        protected override void OnDispose()
        {
            // Clearing the data context lets the template drop its binding to the graph.
            _graphPrintTemplate.DataContext = null;
        }
    }
}
