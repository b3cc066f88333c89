/*
 * Builds the editable vertical-scale entries for a graph, one VerticalScaleInfoVM per
 * plotter-visible axis that has a provider. Each entry holds the axis's display unit, the
 * currently visible Y range converted from plot coordinates into that unit, and the units the user
 * may choose from. The constructor fills Items once and selects the first entry; afterwards only
 * SelectedItem changes. VerticalScaleInfo is a notifying holder of unit, min and max.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Research.DynamicDataDisplay;
using VelleNix;
using VelleNix.Units;
using MTCommon;
using System.Windows;

namespace LORRIRIA.Reports.Graph
{
    public sealed class VerticalGraphScaleManagementVM : NotifyPropertyChangedBase, ISelectedItem<VerticalScaleInfoVM>
    {
        private readonly MTGraph _graph;
        private readonly bool _isEnabled;
        private VerticalScaleInfoVM _selectedItem;
        private readonly ObservableCollection<VerticalScaleInfoVM> _items = new ObservableCollection<VerticalScaleInfoVM>();

        public VerticalGraphScaleManagementVM(MTGraph graph, bool enabled)
        {
            _graph = graph;
            _isEnabled = enabled;

            foreach (var axis in graph.Axes.Where(a => a.Plotter.Visibility == Visibility.Visible))
            {
                // Skip general purpose axes.
                // These do not, and will not ever have, controls that can allow sliding and resizing.
                if (axis.Providers.ListFirstOrDefault() == null)
                {
                    continue;
                }
                
                var baseUnit = axis.BaseUnit;
                var displayUnit = axis.DisplayUnit;
                // The full temperature unit list is offered only when the base unit is a
                // temperature and no DatasetViewState provider's device reports a temperature
                // thermocouple type. Because All returns true on an empty sequence, an axis with
                // no DatasetViewState providers also gets the full list. Every other axis gets
                // AllConversionsEU of its base unit.
                var displayUnits = baseUnit.Type == VelleNix.Units.UnitType.Temperature && axis.Providers.Select(a => a.View).OfType<DatasetViewState>().All(a=>!a.Dataset.Device.ThermocoupleType.IsTemperature())
                    //temp unit but not thermocouple type
                    ? VelleNix.Units.Unit.GetUnitsByType(baseUnit.Type)
                    : baseUnit.AllConversionsEU();

                // The plotter's visible YMin and YMax are in normalised plot space, so they go
                // back through the normaliser for the display unit's base to become values in the
                // display unit.
                double min = _graph.Normaliser[displayUnit.Base].Denormalise(axis.Plotter.Visible.YMin);
                double max = _graph.Normaliser[displayUnit.Base].Denormalise(axis.Plotter.Visible.YMax);

                VerticalScaleInfo info = new VerticalScaleInfo(displayUnit, min, max);

                _items.Add(new VerticalScaleInfoVM(info, axis, displayUnits));
            }

            // When no axis qualified, FirstOrDefault yields null, which equals the initial field
            // value, so no notification is raised.
            SelectedItem = Items.FirstOrDefault();
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        public VerticalScaleInfoVM SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Reassigning the current entry is a no-op and raises no SelectedItem
                // notification.
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public ObservableCollection<VerticalScaleInfoVM> Items
        {
            get { return _items; }
        }
    }

    public sealed class VerticalScaleInfo : NotifyPropertyChangedBase
    {
        private VelleNix.Units.Unit _unit;
        private double _min;
        private double _max;

        public VerticalScaleInfo(VelleNix.Units.Unit unit, double min, double max)
        {
            // Unit must be set first.
            this._unit = unit;
            // Fields are written directly, so constructing an instance raises no property
            // notifications.
            this._min = min;
            this._max = max;
        }

        public VelleNix.Units.Unit Unit
        {
            get { return _unit; }
            set
            {
                // Compares with the == operator, not Matches as ValueLine.Unit does.
                if (_unit == value)
                {
                    return;
                }
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        public double Min
        {
            get { return _min; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so setting NaN twice raises only one
                // notification, where == would raise it every time.
                if (_min.Equals(value))
                {
                    return;
                }

                _min = value;
                OnPropertyChanged("Min");
            }
        }

        public double Max
        {
            get { return _max; }
            set
            {
                // Does not enforce a max less than min, because Developer will continue to adjust
                // until proper values are entered
                if (_max.Equals(value))
                {
                    return;
                }

                _max = value;
                OnPropertyChanged("Max");
            }
        }
    }
}
