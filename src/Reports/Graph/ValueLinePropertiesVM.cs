using System.Collections.Generic;
using LORRIRIA.Properties;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Handles the manipulation of a <see cref="MTGraph"/>'s value line management.
    /// </summary>
    public sealed partial class ValueLinePropertiesVM : ReportItemManagementVM<ValueLine, MTGraph>
    {
        /// <summary>
        /// Gets the dialog title.
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                string reportTitle = Report != null ? Report.Title : string.Empty;
                return string.Format(LineManagementRes.ManageLinesTitleFormat, reportTitle);
            }
        }

        /// <summary>
        /// Gets the header used to describe the item list.
        /// </summary>
        public override string ItemListHeaderText
        {
            get { return Resources.ValueLines; }
        }

        /// <summary>
        /// Gets the header used to describe the properties of an item.
        /// </summary>
        public override string PropertiesHeaderText
        {
            get { return LineManagementRes.LineProperties; }
        }

        /// <summary>
        /// Gets the supposed title of the parialler dialog used to select multiple new items to add.
        /// </summary>
        public override string SelectionDialogTitle
        {
            get { return Resources.AddValueLine; }
        }

        /// <summary>
        /// Gets the text to display in the item list if nothing has been added.
        /// </summary>
        public override string NoneAddedText
        {
            get { return LineManagementRes.NoLinesAdded; }
        }

        /// <summary>
        /// Gets the text to display in the instance property area if nothing has been selected.
        /// </summary>
        public override string NoneSelectedText
        {
            get { return LineManagementRes.NoLineSelected; }
        }

        /// <summary>
        /// Returns the current collection of report items.
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<ValueLine> GetCurrentReportItems()
        {
            // Returns null rather than an empty list when no report is attached.
            return Report == null ? null : Report.ValueLines;
        }

        /// <summary>
        /// Returns a new value line management view model for the supplied item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override MTControls.ViewModels.ViewModelBase<ValueLine> GetItemVM(ValueLine item)
        {
            if (item is FixedValueLine)
            {
                return new FixedValueLineVM(item as FixedValueLine);
            }
            
            if (item is MeanKineticTemperatureValueLine)
            {
                // Channel-selecting view models get the report's providers so the user can pick
                // source channels.
                return new MKTChannelSelectValueLineVM(item as MeanKineticTemperatureValueLine, Report.Providers);
            }

            // Any line that is not fixed, mean kinetic temperature or multi-channel is treated as
            // single-channel. A line of another type would be passed on as null.
            return item is MultiChannelCalculatedValueLine ?
                new MultiChannelSelectValueLineVM(item as MultiChannelCalculatedValueLine, Report.Providers) :
                new SingleChannelSelectValueLineVM(item as SingleChannelCalculatedValueLine, Report.Providers) as MTControls.ViewModels.ViewModelBase<ValueLine>;
        }

        /// <summary>
        /// Handles the processing of adding an item to the Report.
        /// </summary>
        protected override void ProcessAddItem(ValueLine item)
        {
            if (item != null)
            {
                // The line is added to the report before the audit entry is written, so the log
                // records only changes that were applied. Null items are ignored.
                this.Report.ValueLines.Add(item);
                LORRIRIA.Security.Secure.WriteToAuditTrail(string.Format(AuditTrailRes.AddedValueLineToReportFormat, item.Name, this.Report.Title));
            }
        }

        /// <summary>
        /// Handles the processing of removing an item from the Report.
        /// </summary>
        protected override void ProcessRemoveItem(ValueLine item)
        {
            if (item != null)
            {
                // The line is removed before the audit entry is written. Null items are ignored.
                this.Report.ValueLines.Remove(item);
                LORRIRIA.Security.Secure.WriteToAuditTrail(string.Format(AuditTrailRes.RemovedValueLineFromReportFormat, item.Name, this.Report.Title));
            }
        }
    }
}
