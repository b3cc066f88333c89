using LORRIRIA.Reports;
using MTCommon;

namespace LORRIRIA.Files
{
    /// <summary>
    /// A report open in the main window.
    /// </summary>
    public class ReportViewModel : NotifyPropertyChangedBase
    {
        public ReportViewModel(MTReport report)
        {
            Report = report;
        }

        public MTReport Report { get; }
    }
}
