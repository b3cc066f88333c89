using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports.PrintTemplates
{
    /// <summary>
    /// The printed page of a graph: the report's panels above the chart as it shows, with the
    /// legend of its channels beside it.
    /// </summary>
    public partial class GraphPrintTemplate : UserControl
    {
        public GraphPrintTemplate()
        {
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var report = DataContext as MTReport;
            ReportPanels.Content = report == null ? null : ReportPaginator.CreateReportPanels(report);
        }
    }
}
