/*
 * Plugs time marker collections into the shared item manager: it supplies the dialog texts, one
 * TimeMarkerCollectionVM per collection, and the report's TimeMarkerCollections list. The manager
 * reads, adds to and removes from that list directly. "Name" is handed to the base as given.
 */
using System.Collections.Generic;
using LORRIRIA.Properties;
using MTControls.ViewModels;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// The time marker collections of a report, to add, remove and edit.
    /// </summary>
    public sealed class TimeMarkerCollectionManagementVM : ReportItemManagementVM<TimeMarkerCollection, MTReport>
    {
        public TimeMarkerCollectionManagementVM(MTReport report)
            : base(report, "Name")
        {
        }

        /// <summary>
        /// The dialog title and the selection dialog title are the same text.
        /// </summary>
        public override string DialogTitle
        {
            get { return Resources.TimeMarkers; }
        }

        public override string ItemListHeaderText
        {
            get { return Resources.TimeMarkerCollections; }
        }

        public override string PropertiesHeaderText
        {
            get { return Resources.TimeMarkerProperties; }
        }

        public override string SelectionDialogTitle
        {
            get { return Resources.TimeMarkers; }
        }

        public override string NoneAddedText
        {
            get { return Resources.NoTimeMarkersAdded; }
        }

        public override string NoneSelectedText
        {
            get { return Resources.NoTimeMarkersSelected; }
        }

        protected override ViewModelBase<TimeMarkerCollection> GetItemVM(TimeMarkerCollection item)
        {
            // Each collection's view model is given the report as well as the collection.
            return new TimeMarkerCollectionVM(item, Report);
        }

        protected override IEnumerable<TimeMarkerCollection> GetCurrentReportItems()
        {
            // The report's own list is returned, not a copy, so it reflects later adds and
            // removes.
            return Report.TimeMarkerCollections;
        }

        protected override void ProcessAddItem(TimeMarkerCollection item)
        {
            // Adding and removing change the report's list at once; there is no separate apply
            // step here.
            Report.TimeMarkerCollections.Add(item);
        }

        protected override void ProcessRemoveItem(TimeMarkerCollection item)
        {
            Report.TimeMarkerCollections.Remove(item);
        }
    }
}
