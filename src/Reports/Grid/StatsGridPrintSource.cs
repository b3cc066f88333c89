/*
 * Builds a printable description of the statistics grid from an MTStatisticsView. The constructor
 * takes a snapshot of the rows and defines the columns, and the three properties only hand those
 * results out. Rows are read once, at construction, so later changes to the grid are not
 * reflected. Each statistic becomes one column whose getter looks up the row's Stats entry by
 * unique name and yields null when that entry is null. The row name column is kept in its own
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using LORRIRIA.Reports.Statistics;

namespace LORRIRIA.Reports.Grid
{
    public class StatsGridPrintSource : IGridPrintSource<LORRIRIA.Reports.Statistics.StatisticsGridRow>
    {
        LORRIRIA.Reports.Statistics.MTStatisticsView _source;
        IList<LORRIRIA.Reports.Statistics.StatisticsGridRow> dataObject;

        ReadOnlyCollection<PropertyDescription> _properties;
        ReadOnlyCollection<PropertyDescription> _reProperties;

        public StatsGridPrintSource(LORRIRIA.Reports.Statistics.MTStatisticsView sourceGrid)
        {
            _source = sourceGrid;

            List<PropertyDescription> statProps = new List<PropertyDescription>();
            // Reading through the default collection view yields rows in the view's current order,
            // and the Visible check then drops hidden rows; the cast requires the view's Content
            // to be a StatisticsWindow.
            var visibleRows = System.Windows.Data.CollectionViewSource.GetDefaultView((_source.Content as StatisticsWindow).StatGrid.ItemsSource);
            dataObject = visibleRows.OfType<LORRIRIA.Reports.Statistics.StatisticsGridRow>().Where(a => a.Visible).ToList();


            for(int i=0; i < _source.Statistics.Count; i++)
            {
                // Copied into a loop-local so each lambda captures its own index; capturing i
                // directly would give every column the final value of i, one past the end of
                // Statistics.
                int index = i;
                statProps.Add(new PropertyDescription("Stats[" + _source.Statistics[index].UniqueName + "]", _source.Statistics[index].Name, a => (a as LORRIRIA.Reports.Statistics.StatisticsGridRow).Stats[_source.Statistics[index].UniqueName] != null ? (a as LORRIRIA.Reports.Statistics.StatisticsGridRow).Stats[_source.Statistics[index].UniqueName].Result : null));
            }

            List<PropertyDescription> repeats = new List<PropertyDescription>();
            repeats.Add(new PropertyDescription("Name", LORRIRIA.Properties.Resources.ChannelName, a => (a as LORRIRIA.Reports.Statistics.StatisticsGridRow).Name));

            _properties = new ReadOnlyCollection<PropertyDescription>(statProps);
            _reProperties = new ReadOnlyCollection<PropertyDescription>(repeats);
        }

        public ReadOnlyCollection<PropertyDescription> Properties
        {
            get { return _properties; }
        }

        public ReadOnlyCollection<PropertyDescription> ReoccurringProperties
        {
            get { return _reProperties; }
        }

        public IList<LORRIRIA.Reports.Statistics.StatisticsGridRow> DataObject { get { return dataObject; } }
    }
}
