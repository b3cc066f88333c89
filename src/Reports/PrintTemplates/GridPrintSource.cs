/*
 * Describes a grid's printout from its state at construction: a time column repeated on each page,
 * a time-marker label column, then one column for each child view in order. The printed data is a
 * list of the grid's rows that were visible when the source was built.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;

namespace LORRIRIA.Reports.PrintTemplates
{
    /// <summary>
    /// The grid report's printout, as its view shows it: the time repeats on every page, then the
    /// time marker and a column a channel; the rows shown.
    /// </summary>
    public class GridPrintSource : IGridPrintSource<MTGridRow>
    {
        public GridPrintSource(MTGrid grid)
        {
            // The grid's own date format wins, and the application-wide format is used only when
            // that is null.
            string format = grid.Children.DateFormat ?? Helpers.GetDateTimeFormat();
            ReoccurringProperties = new ReadOnlyCollection<PropertyDescription>(new[] { new PropertyDescription("Time", LORRIRIA.Properties.Resources.Timestamp, a => ((MTGridRow)a).Time.ToString(format, CultureInfo.CurrentCulture)) });
            // Rows that are not marker rows give null here and so print an empty marker cell.
            var columns = new List<PropertyDescription> { new PropertyDescription("FullLabel", LORRIRIA.Properties.Resources.TimeMarker, a => (a as MTGridMarkerRow)?.FullLabel) };
            int column = 0;
            foreach (ViewStateBase view in grid.Children)
            {
                // Each lambda captures its own copy of the position, so the third view reads
                // Values[2] rather than the counter's final value.
                int index = column++;
                columns.Add(new PropertyDescription("Values[" + index + "]", view.ChannelHeaderText, a => (a as MTGridReadingRow)?.Values[index]));
            }
            Properties = new ReadOnlyCollection<PropertyDescription>(columns);
            // ToList takes a snapshot, so rows hidden or shown later do not change this printout.
            DataObject = grid.List.Where(r => r.Visibility == Visibility.Visible).ToList();
        }

        public ReadOnlyCollection<PropertyDescription> Properties { get; }

        public ReadOnlyCollection<PropertyDescription> ReoccurringProperties { get; }

        public IList<MTGridRow> DataObject { get; }
    }
}
