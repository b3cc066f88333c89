/*
 * Wraps a ReportFileDB as a list row, passing its title, comment, type and modified time through
 * read-only and re-raising each of its change notifications under the same property name.
 */
using System;
using MTCommon;
using LORRIRIA.Reports;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// A report of a collection file as a row of the report list.
    /// </summary>
    public class ReportFilePreviewViewModel : NotifyPropertyChangedBase
    {
        public ReportFilePreviewViewModel(ReportFileDB report)
        {
            Report = report;
            // The forwarded names line up with this class because each wrapper property has the
            // same name as the report property it reads.
            report.PropertyChanged += (sender, e) => OnPropertyChanged(e.PropertyName);
        }

        public ReportFileDB Report { get; }

        public string Title
        {
            get { return Report.Title; }
        }

        public string Comment
        {
            get { return Report.Comment; }
        }

        public ReportType Type
        {
            get { return Report.Type; }
        }

        public DateTime Modified
        {
            get { return Report.Modified; }
        }
    }
}
