/*
 * View model around a FixedValueLine that offers unit choices taken from the report's children and
 * forwards the item's "Value" changes to its own listeners. It subscribes to the item in the
 * constructor, so Dispose must be called to unhook that handler.
 */
using System;
using System.Linq;
using VelleNix.Units;
using System.Collections.ObjectModel;
using System.ComponentModel;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Graph
{
    public sealed class FixedValueLineVM : ValueLineVM, IDisposable
    {
        ObservableCollection<Unit> _availableUnits = new ObservableCollection<Unit>();

        public FixedValueLineVM(FixedValueLine item)
            : base(item)
        {
            foreach (var unit in item.Report.Children.Select(a => a.Unit).Distinct())
                _availableUnits.Add(unit);

            // The line's own unit is added when no child uses it, so the current selection appears
            // in the list when the view model is built.
            if (!_availableUnits.Contains(item.Unit))
                _availableUnits.Add(item.Unit);

            item.PropertyChanged += item_PropertyChanged;
        }

        public ObservableCollection<Unit> AvailableUnits
        {
            get { return _availableUnits; }
        }

        public double Value
        {
            get { return (Item as FixedValueLine).Value; }
            set
            {
                (Item as FixedValueLine).Value = value;
                (Item as FixedValueLine).UpdateBaseValue();
                base.OnPropertyChanged("Value");
            }
        }

        public Unit Unit
        {
            get { return (Item as FixedValueLine).Unit; }
            set 
            { 
                FixedValueLine line = (Item as FixedValueLine); 
                // If the line has a base unit and the new unit is not among its conversions, the
                // base unit is replaced by the new unit before Unit is set.
                if (line.BaseUnit != null)
                    if (!line.BaseUnit.AllConversionsEU().Contains(value))
                        line.BaseUnit = value;
                line.Unit = value;
            }
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Value"))
                base.OnPropertyChanged("Value");
        }

        public void Dispose()
        {
            Item.PropertyChanged -= item_PropertyChanged;
        }
    }
}
