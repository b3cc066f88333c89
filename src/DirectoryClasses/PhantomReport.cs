using System;
using System.Runtime.Serialization;
using LORRIRIA.Reports;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// The header of a report collection: a report without data that holds the collection's
    /// title.
    /// </summary>
    [Serializable]
    public class PhantomReport : MTReport
    {
        [NonSerialized]
        private MTReportCollection _collection;

        public PhantomReport()
        {
        }

        protected PhantomReport(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override ReportType Type
        {
            get { return ReportType.CollectionHeader; }
        }

        internal MTReportCollection Collection
        {
            set { _collection = value; }
        }

        /// <summary>Stores the header in its collection's file.</summary>
        public void Save()
        {
            _collection.SaveHeader(this);
        }
    }
}
