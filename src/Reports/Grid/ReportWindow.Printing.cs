using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using LORRIRIA.Printing;
using LORRIRIA.Reports.PrintTemplates;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// The report window's print commands: preview, print (all pages or a range) and the print
    /// options of the report's type, each by the options kept for that type.
    /// </summary>
    public partial class ReportWindow
    {
        public static readonly RoutedUICommand PrintOptionsCommand = new RoutedUICommand(Properties.Resources.PrintOptions, "PrintOptions", typeof(ReportWindow));

        private ReportPaginator CreatePaginator(PrintOptions options)
        {
            return ReportPaginator.Create(ReportItem, options, Preferences.ReportPrintOptions.ShowLegend);
        }

        private void PrintPreview_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            using (ReportPaginator paginator = CreatePaginator(Preferences.ReportPrintOptions.GetSettings(ReportItem.Type)))
                PrintHelper.PrintPreview(Window.GetWindow(this), paginator);
        }

        /// <summary>Prints on the paper chosen in the print dialog, the pages chosen there.</summary>
        private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PrintOptions options = Preferences.ReportPrintOptions.GetSettings(ReportItem.Type);
            var dialog = new PrintDialog { UserPageRangeEnabled = true, PrintTicket = options.PrintTicket.Clone() };
            if (dialog.ShowDialog() != true)
                return;
            using (ReportPaginator paginator = CreatePaginator(new PrintOptions { PrintTicket = dialog.PrintTicket, Margin = options.Margin }))
                dialog.PrintDocument(dialog.PageRangeSelection == PageRangeSelection.UserPages ? new PageRangeDocumentPaginator(paginator, dialog.PageRange) : (DocumentPaginator)paginator, ReportItem.Title);
        }

        private void PrintOptions_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            using (var model = new PrintPreviewViewModel(ReportItem))
                new PrintPreviewWindow(model) { Owner = Window.GetWindow(this) }.ShowDialog();
        }
    }
}
