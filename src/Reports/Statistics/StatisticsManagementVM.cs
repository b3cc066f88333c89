/*
 * View model for the dialog that edits a report's statistics, keeping the dialog's item list and
 * the grid's column order consistent. The grid's first two columns are not statistics; the
 * remaining columns match Report.Statistics by index, and reordering changes only their display
 * order, never the list itself. Adding and removing items also writes an audit trail entry, and
 * new items are clones of the chosen template, given a default unit when they accept one.
 */
using VelleNix.Units;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Statistics.StatTypes;
using LORRIRIA.Security;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// View Model for managing StatisticsWindow
    /// </summary>
    public partial class StatisticsManagementVM : ReportItemManagementVM<Statistic, MTStatisticsView>
    {
        #region Properties

        public override string DialogTitle
        {
            get { return string.Format(Properties.StatisticsRes.StatsWindowTitleFormat, Report.Title); }
        }

        public override string ItemListHeaderText
        {
            get { return Properties.StatisticsRes.CurrentStatistics; }
        }

        public override string PropertiesHeaderText
        {
            get { return Properties.Resources.Options; }
        }

        public override string SelectionDialogTitle
        {
            get { return Properties.Resources.AddStatistic; }
        }

        public override string NoneAddedText
        {
            get { return Properties.StatisticsRes.NoStatisticsAdded; }
        }

        public override string NoneSelectedText
        {
            get { return Properties.StatisticsRes.NoStatisticSelected; }
        }

        public ObservableCollection<VelleNix.Units.Unit> Units { get; private set; }

        #endregion Properties

        #region Protected Methods

        protected override void PopulateItemsOverride()
        {
            // Requires the grid to hold two leading columns plus one column per statistic, in
            // Report.Statistics order.
            var columns = (Report.Content as StatisticsWindow).StatGrid.Columns.ToList();

            var oldDisplayIndices = new List<Tuple<int, int>>();
            var preservedIndices = new[] { columns[0].DisplayIndex, columns[1].DisplayIndex };
            columns = columns.Skip(2).ToList();
            for (int i = 0; i < Report.Statistics.Count; i++)
            {
                // Display indices are shifted down by the leading columns shown before each
                // statistic column; e.g. leading columns at 0 and 3 and a statistic column at 5
                // give position 3.
                oldDisplayIndices.Add(new Tuple<int, int>(i, columns[i].DisplayIndex - preservedIndices.Count(a => a < columns[i].DisplayIndex)));
            }

            var allSorted = true;
            // Items are moved until a whole pass changes nothing; Single requires each item to
            // appear in Report.Statistics exactly once.
            do
            {
                allSorted = true;
                for (var i = 0; i < Items.Count; i++)
                {
                    var index = Report.Statistics.IndexOf(Items[i].Item);
                    var newOldSortIndex = oldDisplayIndices.Single(a => a.Item1 == index);
                    if (i != newOldSortIndex.Item2)
                    {
                        Items.Move(i, newOldSortIndex.Item2);
                        allSorted = false;
                    }
                }
            } while (!allSorted);

            // Units are refilled here, and CreateNewItem reads them, so this has to run before a
            // new item is created.
            PopulatePotentialUnits();
        }

        protected virtual void PopulatePotentialUnits()
        {
            // Only visible datasets contribute, and each unit appears once.
            var unitGroup = Report.Children.OfType<DatasetViewState>().Where(a => a.Visible).Select(a => a.Unit).Distinct();
            Units = new ObservableCollection<Unit>(unitGroup);
        }

        protected override IEnumerable<Statistic> GetCurrentReportItems()
        {
            return Report.Statistics;
        }

        protected override void ProcessAddItem(Statistic item)
        {
            Report.Statistics.Add(item);
            Secure.WriteToAuditTrail(string.Format(Properties.AuditTrailRes.AddedStatisticToReportFormat, item.Name, Report.Title));
        }

        protected override void ProcessRemoveItem(Statistic item)
        {
            Report.Statistics.Remove(item);
            Secure.WriteToAuditTrail(string.Format(Properties.AuditTrailRes.RemovedStatisticFromReportFormat, item.Name, Report.Title));
        }

        protected override void ProcessMove(int oldIndex, int newIndex)
        {
            var columns = (Report.Content as StatisticsWindow).StatGrid.Columns.ToList();
            var preservedIndices = new[] { columns[0].DisplayIndex, columns[1].DisplayIndex };
            columns = columns.Skip(2).ToList();

            // List positions are mapped to report indices, then to the grid columns at those
            // indices.
            int reportIndex = Report.Statistics.IndexOf(Items[oldIndex].Item);
            int newReportIndex = Report.Statistics.IndexOf(Items[newIndex].Item);

            int oldDisplayIndex = columns[reportIndex].DisplayIndex;
            int newDisplayIndex = columns[newReportIndex].DisplayIndex;

            // Only the grid display order changes; Report.Statistics keeps its order.
            var colToSetIndex = columns.FirstOrDefault(a => a.DisplayIndex == oldDisplayIndex);
            if (colToSetIndex != null)
            {
                colToSetIndex.DisplayIndex = newDisplayIndex;
            }
        }

        protected override Statistic CreateNewItem(Statistic selectedItem)
        {
            // A clone is returned so the template in the selection dialog stays unchanged.
            var clone = selectedItem.Clone() as Statistic;
            var unitDefaultStatistic = clone as ISetUnitDefault;
            if (unitDefaultStatistic != null)
            {
                // Falls back to the unit of the first child, visible or not, and passes null when
                // the report has no children.
                Unit unit = Units.FirstOrDefault();
                if (unit == null)
                {
                    if (Report.Children.Any()) { unit = Report.Children.First().Unit; }
                }
                unitDefaultStatistic.SetUnitDefault(unit);
            }
            return clone;
        }

        protected override MTControls.ViewModels.ViewModelBase<Statistic> GetItemVM(Statistic item)
        {
            // StatisticVM shows the statistic's Name as its text.
            return new StatisticVM(item);
        }

        #endregion Protected Methods
    }
}
