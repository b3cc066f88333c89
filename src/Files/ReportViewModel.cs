using LORRIRIA.Reports;
using LORRIRIA.Reports.Grid;
using MTCommon;

namespace LORRIRIA.Files
{
    /// <summary>
    /// A report open in the main window.
    /// </summary>
    public class ReportViewModel : NotifyPropertyChangedBase
    {
        private ReportWindow _window;

        public ReportViewModel(MTReport report)
        {
            Report = report;
        }

        public MTReport Report { get; }

        /// <summary>
        /// The window that shows the report, made once.
        /// </summary>
        public ReportWindow Window
        {
            get { return _window ?? (_window = new ReportWindow(Report) { DataContext = Report }); }
        }
    }
}
