/*
 * Keeps one unit choice in step with the views of a report collection. Each view's Unit and
 * IsSelected changes are observed, and after any change the model works out which units every
 * selected view can be converted to. That list is published with one command per unit, and running
 * a command sets Unit, which writes the unit into the report's selected views. The _isUpdating and
 * _isChangingUnit flags stop the loop in which a view's unit change starts a recalculation that
 * sets Unit again.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using VelleNix;
using VelleNix.Units;
using MTControls.Helpers;
using LORRIRIA.Reports.DSViewStates;
using Microsoft.Research.DynamicDataDisplay.Navigation;
using LORRIRIA.Helper_Classes;
using MTCommon;

#endregion Using Directives

namespace LORRIRIA.Reports.Grid.Models
{
    public class ReportUnitViewModel : NotifyPropertyChangedBase, IWeakEventListener
    {
        #region Fields

        /// <summary>
        /// The observed report: its views are watched, and its SelectedItems receive a unit chosen
        /// through Unit.
        /// </summary>
        DataViewChildrenCollection _report;

        private bool _unitValid;

        /// <summary>
        /// True only while the Unit setter runs, so a nested set of Unit during that time is
        /// dropped.
        /// </summary>
        private bool _isChangingUnit;
        /// <summary>
        /// True while RecalculateUnits runs. It makes a nested recalculation return at once, stops
        /// ViewUnitChanged from recalculating, and keeps the Unit setter from writing into the
        /// views.
        /// </summary>
        private bool _isUpdating;
        private VelleNix.Units.Unit _Unit;
        private Collection<VelleNix.Units.Unit> _rPotentialUnits;
        private ObjectCollection _PotentialUnitCommands;

        /// <summary>
        /// One observer per view, keyed by the view. Adding the same view twice makes
        /// Dictionary.Add throw, and removing a view that was never added makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ViewStateBase, PropertyObserver<ViewStateBase>> _observer =
            new Dictionary<ViewStateBase, PropertyObserver<ViewStateBase>>();

        private static readonly string UnitAssemblyName = typeof(VelleNix.Units.Unit).Assembly.GetName().Name;

        #endregion Fields

        /// <summary>
        /// Follows the units of the report's views as they come and go.
        /// </summary>
        public ReportUnitViewModel(DataViewChildrenCollection report)
        {
            _report = report;
            _rPotentialUnits = new Collection<VelleNix.Units.Unit>();
            _PotentialUnitCommands = new ObjectCollection();
            // The handler is attached before the existing views are observed, so later changes to
            // the collection are followed too.
            _report.CollectionChanged += _providers_CollectionChanged;
            AddProviders(_report);
        }

        #region Properties

        public bool UnitValid
        {
            get { return _unitValid; }
            set
            {
                if (_unitValid != value)
                {
                    _unitValid = value;
                    OnPropertyChanged("UnitValid");
                }
            }
        }

        public VelleNix.Units.Unit Unit
        {
            get { return _Unit; }
            set
            {
                // An equal value or a nested set while this setter is running is ignored.
                if ((value == _Unit) || _isChangingUnit)
                {
                    return;
                }

                _isChangingUnit = true;
                _Unit = value;
                if (Unit != null)
                {
                    // During a recalculation the value comes from the views themselves, so it
                    // isn't pushed back into them.
                    if (!_isUpdating)
                    {
                        foreach (ViewStateBase view in _report.SelectedItems)
                        {
                            view.Unit = value;
                        }
                    }
                }
                OnPropertyChanged("Unit");
                _isChangingUnit = false;

                // This call does nothing when the set came from RecalculateUnits, because
                // _isUpdating is still true then.
                RecalculateUnits();
            }
        }

        public ReadOnlyCollection<VelleNix.Units.Unit> PotentialUnits
        {
            get
            {
                // A new wrapper is made on each get, over whatever collection rPotentialUnits
                // holds at that moment.
                return new ReadOnlyCollection<VelleNix.Units.Unit>(_rPotentialUnits);
            }
        }

        public ObjectCollection PotentialUnitCommands
        {
            get
            {
                return _PotentialUnitCommands;
            }
            set
            {
                if (value == _PotentialUnitCommands)
                    return;
                _PotentialUnitCommands = value;
                OnPropertyChanged("PotentialUnitCommands");
            }
        }

        #endregion Properties

        #region PotentialUnits

        public Collection<VelleNix.Units.Unit> rPotentialUnits
        {
            get { return _rPotentialUnits; }
            set
            {
                if (value == _rPotentialUnits)
                    return;
                _rPotentialUnits = value;
                OnPropertyChanged("rPotentialUnits");
            }
        }

        private void AddProviders(IEnumerable<ViewStateBase> children)
        {
            foreach (var view in children)
            {
                // A selection change counts like a unit change, because it alters the set of views
                // whose common units are computed.
                _observer.Add(
                    view,
                    new PropertyObserver<ViewStateBase>(view)
                        .RegisterHandler(p => p.Unit, v => ViewUnitChanged(v))
                        .RegisterHandler(p => p.IsSelected, v =>  ViewUnitChanged( v)));
            }
            // The units are recalculated once for the whole batch, not once per view.
            RecalculateUnits();
        }

        void ViewUnitChanged(ViewStateBase view)
        {
            if (!_isUpdating)
            {
                RecalculateUnits();
            }
        }

        private void RemoveProviders(IEnumerable<ViewStateBase> children)
        {
            foreach (var view in children)
            {
                _observer[view].UnregisterHandler(p => p.Unit);
                _observer[view].UnregisterHandler(p => p.IsSelected);
                _observer.Remove(view);
            }
            RecalculateUnits();
        }

        private void _providers_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // OfType skips any added items that aren't ViewStateBase.
                        AddProviders(e.NewItems.OfType<ViewStateBase>());

                        break;
                    }

                case NotifyCollectionChangedAction.Remove:
                    {
                        RemoveProviders(e.OldItems.OfType<ViewStateBase>());

                        break;
                    }

                // The collection was cleared or refilled at once: its views are observed afresh.
                case NotifyCollectionChangedAction.Reset:
                    {
                        // The keys are copied first because RemoveProviders removes entries from
                        // _observer while looping.
                        RemoveProviders(_observer.Keys.ToList());
                        AddProviders(_report);

                        break;
                    }

                // Replace and Move are not handled. Observers stay as they were.
                default:
                    // This stops in the debugger only when one is attached. Otherwise the event is
                    // ignored.
                    if (Debugger.IsAttached) Debugger.Break();
                    break;
            }
        }
        #endregion PotentialUnits

        private IEnumerable<ViewStateBase> SelectedItems
        {
            // This is evaluated lazily, so each enumeration reads IsSelected again.
            get { return _report.Where(a => a.IsSelected); }
        }

        private bool RecalculateUnits()
        {
            // A re-entrant call returns at once. The return value is always true.
            if (_isUpdating)
                return true;

            try
            {
                _isUpdating = true;

                List<VelleNix.Units.Unit> list = new List<VelleNix.Units.Unit>();
                IEnumerable<ViewStateBase> series = SelectedItems;
                var euUnits = new List<EngineeringUnit>();

                // This takes every dataset view in the report, selected or not, whose channel has
                // engineering units enabled.
                var datasets = _report.OfType<DatasetViewState>().Where(a => a.Dataset.Device.IsEngineeringUnitEnabled(a.ChannelIndex));

                if (datasets.Any())
                {
                    var datasetUnits = series.Select(a => a.ViewBaseUnit.Type);

                    // Engineering units are offered only when all selected views share one base
                    // unit type. With no selection the group count is 0, so none are offered.
                    if (datasetUnits.GroupBy(a => a).Count() == 1)
                    {
                        // Only channel engineering units that match no preference entry with the
                        // same ReferenceUnit are kept, and duplicates are dropped by Equals.
                        var engineeringUnits = datasets.Select(a => a.Channel.EngineeringUnit).
                            Where(a => !Preferences.EngineeringUnits.Any(b => ReferenceEquals(b.ReferenceUnit, a.ReferenceUnit) && b.IsSimilar(a, false)));
                        foreach (var unit in engineeringUnits)
                        {
                            if (!euUnits.Any(a => a.Equals(unit)))
                                euUnits.Add(unit);
                        }
                    }
                }

                bool allUnitless = false;
                if (series.Count() > 0)
                {
                    // Unitless case: the candidates are the first selected view's conversions with
                    // rate units, then each engineering unit, followed by its rate units unless it
                    // already refers to a rate unit.
                    if (series.All(a => a.ViewBaseUnit.Base == UnitBase.None))
                    {
                        allUnitless = true;
                        var first = series.First();
                        list.AddRange(first.ViewBaseUnit.AllConversionsWithRateUnits());
                        foreach (var eu in euUnits)
                        {
                            list.Add(eu);
                            if (!(eu.ReferenceUnit is RateUnit))
                            {
                                list.AddRange(RateUnit.GetRateUnits(eu));
                            }
                        }
                    }
                }

                if (!allUnitless)
                {
                    // The units are gathered as a union and then cut down to the units common to
                    // all selected views. For example, if A converts to {m, cm, mm} and B to {m,
                    // mm, in}, the union {m, cm, mm, in} becomes {m, cm, mm} after A and {m, mm}
                    // after B.
                    foreach (var unit in series.SelectMany(a => a.ViewBaseUnit.AllConversionsEU()))
                    {
                        if (!list.Contains(unit))
                            list.Add(unit);
                    }
                    foreach (var units in series.Select(a => a.ViewBaseUnit.AllConversionsEU()))
                    {
                        list = list.Intersect(units).ToList();
                    }
                    
                    // Add similar unit for all datasets
                    list.AddRange(euUnits);
                }

                // No common unit: the list and its commands are cleared and marked invalid, and
                // Unit becomes null without touching any view.
                if (list.Count == 0)
                {
                    rPotentialUnits = new Collection<VelleNix.Units.Unit>(list);
                    PotentialUnitCommands.Clear();
                    UnitValid = false;
                    // Because _isUpdating is true, this only clears the model's own Unit and
                    // raises its change event.
                    Unit = null;
                    Console.WriteLine("Cannot find matching units");
                    return true;
                }

                // If any selected dataset view has a temperature unit while its device's
                // thermocouple type is not a temperature, Flow units are removed.
                if (SelectedItems.OfType<DatasetViewState>().Any(a =>
                    a.ViewBaseUnit.Type == UnitType.Temperature &&
                    !a.Dataset.Device.ThermocoupleType.IsTemperature()))
                {
                    list = list.Where(a => a.Type != UnitType.Flow).ToList();
                }

                rPotentialUnits = new Collection<VelleNix.Units.Unit>(list);
                PotentialUnitCommands.Clear();
                foreach (VelleNix.Units.Unit unit in rPotentialUnits)
                {
                    // Each command captures its own unit. Running it later sets Unit outside a
                    // recalculation, so the unit is written into the selected views.
                    var command = new CommandViewModel(new RelayCommand(_ => Unit = unit), unit.Description);
                    PotentialUnitCommands.Add(command);
                }
                UnitValid = true;

                // Unit is taken from a TypeComparer recalculated over the selected views' current
                // units. Since _isUpdating is still set, the views are not changed.
                var comparer = new TypeComparer<VelleNix.Units.Unit>();
                comparer.Recalculate(SelectedItems.Select(a => a.Unit));
                Unit = comparer.Value;

                Console.WriteLine("Updating Units to: " + Unit);
                return true;
            }
            finally
            {
                // The flag is cleared even if the recalculation throws, so later changes are not
                // ignored for good.
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Rebuilds the list and its commands, with unit descriptions read again, then raises
        /// rPotentialUnits once more for bindings.
        /// </summary>
        public void RefreshLocalization()
        {
            RecalculateUnits();
            OnPropertyChanged("rPotentialUnits");
        }

        /// <summary>
        /// Any weak event received causes a full recalculation, and true is always returned.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            RecalculateUnits();
            return true;
        }
    }
}
