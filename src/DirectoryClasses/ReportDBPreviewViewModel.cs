/*
 * Presents a database report as a row of the report list: each property reads straight through to
 * the report, and the constructor relays the report's change notifications so that a bound row
 * updates.
 */
using System;
using MTCommon;
using MTCommon.Extensions;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// A report of the database as a row of the report list.
    /// </summary>
    public class ReportDBPreviewViewModel : NotifyPropertyChangedBase
    {
        public ReportDBPreviewViewModel(Report report, CommandsViewModel commands)
        {
            Report = report;
            CommandsVM = commands;
            // Each change is raised again under the report's own property name, so it refreshes a
            // row property only where the two names match.
            report.PropertyChanged += (sender, e) => OnPropertyChanged(e.PropertyName);
        }

        public Report Report { get; }

        /// <summary>The commands of the row's context menu.</summary>
        public CommandsViewModel CommandsVM { get; }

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
            get { return (ReportType)Report.Type; }
        }

        public DateTime Modified
        {
            // Converted with FromUTCBinary each time it is read.
            get { return Report.Modified.FromUTCBinary(); }
        }
    }
}
