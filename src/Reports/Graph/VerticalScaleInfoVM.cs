using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VelleNix.Units;
using MTCommon;
using MTCommon.Extensions;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// VM for a single vertical axis scale in a VerticalScaleInfo
    /// </summary>
    public sealed class VerticalScaleInfoVM : NotifyPropertyChangedBase, MTControls.ISelectedItem<Unit>
    {
        private AxisInfo _axis;

        // Units / min / max of the From unit.
        private Unit _fromUnit;
        private double _fromMin;
        private double _fromMax;

        private Unit _baseUnit;

        private readonly ObservableCollection<Unit> _availableUnits;
        private readonly VerticalScaleInfo _scale;

        /// <summary>
        /// Set only while UpdateUnitValues writes the converted limits. It keeps TryConvertValue
        /// and UpdateDefaultUnit from treating those writes as user edits.
        /// </summary>
        private bool _isManuallyUpdating;

        /// <summary>
        /// Constructor
        /// </summary>
        public VerticalScaleInfoVM(VerticalScaleInfo scale, AxisInfo axis, IEnumerable<Unit> availableUnits)
        {
            _axis = axis;
            _baseUnit = _axis.BaseUnit;
            _fromUnit = scale.Unit;
            _scale = scale;
            _fromMin = scale.Min;
            _fromMax = scale.Max;

            _availableUnits = new ObservableCollection<Unit>(availableUnits);
        }

        /// <summary>
        /// Title string for this VerticalScaleVM instance. This string constructed from the measurement type (i.e. temperature)
        /// along with the label of the selected unit.
        /// </summary>
        public string Title
        {            
            get 
            {
                var unitLabel = string.Empty;
                if (SelectedItem != null)
                {
                    unitLabel = SelectedItem.Label;
                }
                return string.Format("{0} ({1})", UnitType.GetDescription(), unitLabel);
            }
        }

        internal AxisInfo Axis
        {
            get { return _axis; }
        }

        public UnitType UnitType
        {
            get { return _baseUnit != null ? _baseUnit.Type : default(UnitType); }
        }

        /// <summary>
        /// Minimum value for this VerticalScaleVM
        /// </summary>
        public double Min
        {
            get { return _scale.Min; }
            set
            {
                // If the new value cannot be expressed in the From unit, the From values are reset
                // to the current unit. This happens before the scale is changed, so Max is stored
                // together with the old Min.
                if (!TryConvertValue(value, ref _fromMin))
                    UpdateDefaultUnit();
                _scale.Min = value;
                // Min always rebases the From values to the current unit after a change, unless a
                // unit conversion is running.
                UpdateDefaultUnit();
                OnPropertyChanged("Min");
            }
        }

        /// <summary>
        /// Max value for this VerticalScaleVM
        /// </summary>
        public double Max
        {
            get { return _scale.Max; }
            set
            {
                // Max rebases only when conversion fails, after the new value is set, so the From
                // values keep it. Otherwise only _fromMax follows the new value.
                bool converted = TryConvertValue(value, ref _fromMax);
                _scale.Max = value;
                if (!converted)
                    UpdateDefaultUnit();
                OnPropertyChanged("Max");
            }
        }

        #region Unit Conversion

        /// <summary>
        /// Try convert a value in the selected unit into the From unit.
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="storedValue">The stored version of the value</param>
        /// <returns>True for success, false for failure.</returns>
        private bool TryConvertValue(double value, ref double storedValue)
        {
            // During a unit change the incoming value has just been converted from the From
            // values. Writing it back would replace them with already converted numbers.
            if (_isManuallyUpdating)
                return true;
            var newUnit = SelectedItem;
            // The value is converted back only when the From unit can be reached from the selected
            // unit. When it can, the stored From limit follows the user's edit.
            if (UnitExtensions.AllConversionsEU(newUnit).Contains(_fromUnit))
            {
                storedValue = newUnit.Convert(value, _fromUnit);
                return true;
            }
            return false;
        }

        /// <summary>
        /// As long as it's not in the process of updating via unit conversion, this
        /// will set the _from* scaling values to the new values.
        /// </summary>
        private void UpdateDefaultUnit()
        {
            if (!_isManuallyUpdating)
            {
                _fromMin = Min;
                _fromMax = Max;
                _fromUnit = SelectedItem;
            }
        }

        /// <summary>
        /// This updates the Min / Max values based on a simple
        /// unit conversion of the current values into the new unit system.
        /// </summary>
        private void UpdateUnitValues()
        {
            var newUnit = SelectedItem;
            // Both limits are computed from the saved From values and not from the current
            // Min/Max. Switching through several units and then back therefore gives the starting
            // range again.
            if (UnitExtensions.AllConversionsEU(_fromUnit).Contains(newUnit))
            {
                // The flag must be cleared afterwards. Otherwise later user edits of Min/Max would
                // no longer update the From values.
                _isManuallyUpdating = true;
                Min = _fromUnit.Convert(_fromMin, newUnit);
                Max = _fromUnit.Convert(_fromMax, newUnit);
                _isManuallyUpdating = false;
            }
            else
            {
                // There is no conversion path, so the limits stay as numbers and the new unit
                // becomes the base for later conversions.
                _fromUnit = newUnit;
            }
        }

        #endregion
        #region ISelectedItem<Unit>

        public Unit SelectedItem
        {
            get { return _scale.Unit; }
            set
            {
                // Reassigning the same unit returns early, so no conversion or property
                // notification runs.
                if (_scale.Unit == value)
                    return;
                // The unit is stored before UpdateUnitValues runs, because the conversion reads
                // the target unit through SelectedItem.
                _scale.Unit = value;
                UpdateUnitValues();
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged("Title");
            }
        }

        public ObservableCollection<Unit> Items
        {
            get { return _availableUnits; }
        }

        #endregion
    }
}
