/*
 * Supplies the grid printing code with the audit trail's columns and rows. It defines three fixed
 * columns for timestamp, username and description, no recurring columns, and the entries bound to
 * a DataGrid. The grid is kept by reference, so rows are read only when DataObject is asked for,
 * not when the source is built.
 */
using MTCommon.Extensions;
using LORRIRIA.Properties;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Security.Audit;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Security
{
    public class AuditTrailPrintSource : IGridPrintSource<AuditTrailEntry>
    {
        public AuditTrailPrintSource(DataGrid sourceGrid)
        {
            _sourceGrid = sourceGrid;
            // Starts as an empty read-only list, and nothing in this class ever adds to it.
            _reProperties = new ReadOnlyCollection<PropertyDescription>(new List<PropertyDescription>());
            var gridProperties = new List<PropertyDescription>();
            
            // The stored timestamp is a UTC binary value, so it is turned back into a date before
            // LongDateConverter formats it.
            gridProperties.Add(new PropertyDescription("Timestamp", Resources.Timestamp, a => (a as AuditTrailEntry).Timestamp.FromUTCBinary(), ".Timestamp", LongDateConverter.Instance));
            gridProperties.Add(new PropertyDescription("Username", SecurityRes.Username, a => (a as AuditTrailEntry).Username));
            gridProperties.Add(new PropertyDescription("Description", Resources.Description, a => (a as AuditTrailEntry).Description));
            _properties = new ReadOnlyCollection<PropertyDescription>(gridProperties);
        }

        private DataGrid _sourceGrid;

        public ReadOnlyCollection<PropertyDescription> Properties
        {
            get { return _properties; }
        }
        private ReadOnlyCollection<PropertyDescription> _properties;

        public ReadOnlyCollection<PropertyDescription> ReoccurringProperties
        {
            get { return _reProperties; }
        }
        ReadOnlyCollection<PropertyDescription> _reProperties;

        public IList<AuditTrailEntry> DataObject
        {
            // Cast throws if any bound item is not an AuditTrailEntry, and ToList builds a new
            // list on every read.
            get { return _sourceGrid.ItemsSource.Cast<AuditTrailEntry>().ToList(); }
        }
    }
}
