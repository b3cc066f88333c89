using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using LORRIRIA.Database;
using LORRIRIA.DirectoryClasses;
using LORRIRIA.Helper_Classes;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// A file of reports: a header (a <see cref="PhantomReport"/> holding the collection's title)
    /// and copies of reports from the database, each with its preview. Every change is written to
    /// the file at once.
    /// </summary>
    [Serializable]
    public class MTReportCollection
    {
        [NonSerialized]
        private string _path;
        private readonly ObservableCollection<ReportFileDB> _previews = new ObservableCollection<ReportFileDB>();
        private readonly Dictionary<int, byte[]> _reports = new Dictionary<int, byte[]>();

        private MTReportCollection(string path)
        {
            _path = path;
        }

        /// <summary>The previews of the reports, the header's first.</summary>
        public ObservableCollection<ReportFileDB> Previews
        {
            get { return _previews; }
        }

        /// <summary>
        /// Makes a collection file titled <paramref name="title"/>.
        /// </summary>
        public static MTReportCollection Create(string path, string title)
        {
            var collection = new MTReportCollection(path);
            var header = new PhantomReport { Title = title };
            ReportFileDB preview = new ReportFileDB(collection) { ReportID = 0 };
            preview.Update(header);
            collection.Add(preview, header);
            return collection;
        }

        public static MTReportCollection Load(string path)
        {
            var collection = (MTReportCollection)File.ReadAllBytes(path).DeserializeFromFile();
            collection._path = path;
            return collection;
        }

        /// <summary>
        /// Copies a report of the database into the collection.
        /// </summary>
        public void AddReport(ReportDBPreviewViewModel row)
        {
            Add(ReportFileDB.Construct(row.Report, this, _reports.Keys.Max() + 1), MTDB.LoadReport(row.Report));
        }

        /// <summary>
        /// The report a preview stands for, read from the collection.
        /// </summary>
        public MTReport GetReport(ReportFileDB preview)
        {
            var report = (MTReport)_reports[preview.ReportID].DeserializeFromFile();
            var header = report as PhantomReport;
            if (header != null)
                header.Collection = this;
            return report;
        }

        /// <summary>
        /// Stores the changed header, e.g. a new title.
        /// </summary>
        internal void SaveHeader(PhantomReport header)
        {
            ReportFileDB preview = _previews.First(a => a.Type == ReportType.CollectionHeader);
            preview.Update(header);
            Store(preview, header);
        }

        private void Add(ReportFileDB preview, MTReport report)
        {
            _previews.Add(preview);
            Store(preview, report);
        }

        private void Store(ReportFileDB preview, MTReport report)
        {
            _reports[preview.ReportID] = SerializerHelper.SerializeToFile(report);
            File.WriteAllBytes(_path, SerializerHelper.SerializeToFile(this));
        }
    }
}
