/*
 * Sets up an add-and-remove dialog model for the default statistics, starting from
 * Preferences.DefaultStatistics.DeepCopy() and wrapping each statistic in a StatisticVM. Every
 * item the base class creates or shows passes through CreateNewItem and GetItemVM. Adds and
 * removals also write an audit-trail entry naming the statistic.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VelleNix.Units;
using MTControls.ViewModels;
using LORRIRIA.Properties;
using LORRIRIA.Reports.Statistics.StatTypes;
using MTCommon.Extensions;
using LORRIRIA.Security;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// Allows for default data bound statistic addition and removal.
    /// </summary>
    public class DefaultStatisticsManagementVM : ItemManagementVM<Statistic>
    {
        private ObservableCollection<Unit> _Units;

        public DefaultStatisticsManagementVM()
            : base(Resources.Deviation, true)
        {
            var currStats = Preferences.DefaultStatistics.DeepCopy();
            // Flattens each preference entry's Subitems, keeps only Unit instances, and lets
            // Distinct drop repeats by Unit's own equality.
            Units = new ObservableCollection<Unit>(Preferences.Units.SelectMany(a => a.Subitems.OfType<Unit>()).Distinct());

            //set the current statistics
            foreach (Statistic stat in currStats)
            {
                var vm = GetItemVM(stat);

                Items.Add(vm);
            }

            // FirstOrDefault leaves SelectedItem null when no default statistics exist.
            this.SelectedItem = Items.FirstOrDefault();
        }

        public override string DialogTitle => OptionsRes.DefaultStatistics;

        public override string ItemListHeaderText => StatisticsRes.CurrentStatistics;

        public override string PropertiesHeaderText => Properties.Resources.Options;

        public override string SelectionDialogTitle => Properties.Resources.AddStatistic;

        public override string NoneAddedText => StatisticsRes.NoStatisticsAdded;

        public override string NoneSelectedText => StatisticsRes.NoStatisticSelected;

        public ObservableCollection<Unit> Units
        {
            get { return _Units; }
            private set
            {
                _Units = value;
            }
        }

        protected override Statistic CreateNewItem(Statistic selectedItem)
        {
            // The clone is cast with as, so a Clone result that is not a Statistic yields null
            // instead of throwing.
            return selectedItem.Clone() as Statistic;
        }

        protected override ViewModelBase<Statistic> GetItemVM(Statistic item)
        {
            return new StatisticVM(item);
        }

        protected override void ProcessAddItem(Statistic item)
        {
            base.ProcessAddItem(item);
            // The audit entry is written only after the base add has run, using the statistic's
            // Name.
            Secure.WriteToAuditTrail(String.Format(AuditTrailRes.DefaultStatisticAddedFormat, item.Name));
        }

        protected override void ProcessRemoveItem(Statistic item)
        {
            base.ProcessRemoveItem(item);
            // Mirrors the add path: the base removal runs first, then the removal is audited by
            // Name.
            Secure.WriteToAuditTrail(String.Format(AuditTrailRes.DefaultStatisticRemovedFormat, item.Name));
        }
    }
}
