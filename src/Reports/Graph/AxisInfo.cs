using System.Collections.ObjectModel;
using System.Linq;
using LORRIRIA.Reports.DSViewStates;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using MTCommon;
using VelleNix.Units;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// One vertical axis of a graph: the plotter its series draw on, the axis, its title and
    /// navigation strip, the unit it shows and the series on it.
    /// </summary>
    public class AxisInfo : NotifyPropertyChangedBase
    {
        private Unit _displayUnit;

        // The chart parts are held untyped, so the class holds no WPF element itself.
        private readonly object _plotter, _axis, _title, _navigation;

        public AxisInfo(Unit baseUnit, Unit displayUnit, DependentPlotter plotter, NumericAxis axis, VerticalAxisTitle title, AxisNavigation navigation)
        {
            BaseUnit = baseUnit;
            _displayUnit = displayUnit;
            _plotter = plotter;
            _axis = axis;
            _title = title;
            _navigation = navigation;
            Providers = new ObservableCollection<DataGraphProvider>();
            Providers.CollectionChanged += (s, e) => OnPropertyChanged("BaseViewState");
        }

        /// <summary>The view the axis is titled after: its first series'.</summary>
        public ViewStateBase BaseViewState
        {
            get { return Providers.Select(p => p.View).FirstOrDefault(); }
        }

        public Unit BaseUnit { get; private set; }

        public Unit DisplayUnit
        {
            get { return _displayUnit; }
            set
            {
                if (_displayUnit == value)
                    return;
                _displayUnit = value;
                OnPropertyChanged("DisplayUnit");
            }
        }

        public DependentPlotter Plotter
        {
            get { return (DependentPlotter)_plotter; }
        }

        public NumericAxis Axis
        {
            get { return (NumericAxis)_axis; }
        }

        public VerticalAxisTitle Title
        {
            get { return (VerticalAxisTitle)_title; }
        }

        public AxisNavigation Navigation
        {
            get { return (AxisNavigation)_navigation; }
        }

        public ObservableCollection<DataGraphProvider> Providers { get; private set; }

        /// <summary>The axis's ticks, on its unit's normalised scale.</summary>
        public MTNumericTicksProvider TicksProvider
        {
            get { return Axis.AxisControl.TicksProvider as MTNumericTicksProvider; }
        }
    }
}
