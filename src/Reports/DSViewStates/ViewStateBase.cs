using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LORRIRIA.Reports.Alarms;
using MTCommon.Extensions;
using VelleNix.Units;
using VelleNix;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// One channel of a report: its values over time, shown in a unit its base unit converts to.
    /// </summary>
    [Serializable]
    public abstract class ViewStateBase : ModificationAndNotifyPropertyBase
    {
        private const int DefaultPrecision = 2;

        /// <summary>
        /// The values, in Unit; made by PrepareValues when first read. Not stored: a view state
        /// read back makes them again.
        /// </summary>
        [NonSerialized]
        protected ObservableCollection<DBox> _values;

        private Unit _unit;
        private Unit _viewBaseUnit;
        private int _precision = DefaultPrecision;
        private double _resolution = Math.Pow(10, -DefaultPrecision);
        private string _valueStringFormat;
        private bool _visible = true;
        private bool _isSelected;
        private ViewStateHeaderMode _headerMode;
        private string _name = string.Empty;
        private string _description = string.Empty;
        private string _title;
        private int _selectedIndex = -1;
        private AnnotationDictionary _annotations;

        [field: NonSerialized]
        public event EventHandler<ViewPointsChangedEventArgs> ViewPointsChanged;

        #region Values

        public IList<DBox> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new ObservableCollection<DBox>();
                    PrepareValues();
                    GetAnnotations();
                }
                return _values;
            }
        }

        /// <summary>The time of each value.</summary>
        public abstract IList<DateTime> Time { get; }

        /// <summary>The notes on the readings, keyed by the reading's place.</summary>
        public AnnotationDictionary Annotations
        {
            get { return _annotations ?? (_annotations = new AnnotationDictionary()); }
        }

        /// <summary>The place of the reading selected on the graph; -1 for none.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                    return;
                _selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        /// <summary>The status of each value.</summary>
        public abstract IList<ReadingStatus> Status { get; }

        /// <summary>The alarm each value is in.</summary>
        public abstract IList<AlarmTypes> Alarms { get; }

        /// <summary>
        /// Fills the values, in Unit.
        /// </summary>
        protected virtual void PrepareValues()
        {
        }

        /// <summary>
        /// Takes the annotations of the values.
        /// </summary>
        protected virtual void GetAnnotations()
        {
        }

        /// <summary>
        /// Tells the listeners that values were added.
        /// </summary>
        protected void OnViewPointsChanged(IList<DBox> addedPoints)
        {
            ViewPointsChanged?.Invoke(this, new ViewPointsChangedEventArgs(addedPoints, true));
        }

        #endregion

        #region Units

        /// <summary>
        /// The unit the values are shown in; setting another converts them.
        /// </summary>
        public Unit Unit
        {
            get { return _unit; }
            set
            {
                if (value == null || Equals(value, _unit) || !ValidateUnit(value))
                    return;
                Unit previous = _unit;
                _unit = value;
                if (previous != null && _values != null)
                {
                    foreach (DBox box in _values)
                        box.Value = previous.Convert(box.Value, value);
                }
                UpdatePrecisionResolution();
                OnUnitChanged();
                Modified = true;
                OnPropertyChanged(nameof(Unit));
                OnPropertyChanged(nameof(Label));
            }
        }

        /// <summary>
        /// The unit the channel measures in, which the view's unit must convert from.
        /// </summary>
        public Unit ViewBaseUnit
        {
            get { return _viewBaseUnit; }
            protected set
            {
                _viewBaseUnit = value;
                OnPropertyChanged(nameof(ViewBaseUnit));
            }
        }

        /// <summary>What the view's values measure and their unit, e.g. "Temperature (°C)".</summary>
        public string Label
        {
            get { return string.Format("{0} ({1})", ValueType.GetDescription(), Unit == null ? string.Empty : Unit.Label); }
        }

        /// <summary>What the view's values measure: the type of its base unit.</summary>
        public UnitType ValueType
        {
            get { return ViewBaseUnit == null ? UnitType.None : ViewBaseUnit.Type; }
        }

        /// <summary>
        /// Whether the values may be shown in the unit: a unit the base unit converts to.
        /// </summary>
        protected virtual bool ValidateUnit(Unit unit)
        {
            return ViewBaseUnit == null || ViewBaseUnit.AllConversionsEU().Contains(unit);
        }

        protected virtual void OnUnitChanged()
        {
        }

        /// <summary>
        /// Sets the precision and resolution the unit calls for: its round digits.
        /// </summary>
        protected virtual void UpdatePrecisionResolution()
        {
            var digits = new PrecisionResolution(Unit == null ? DefaultPrecision : Unit.RoundDigits);
            Precision = digits.GetPrecision();
            Resolution = digits.GetResolution();
            ValueStringFormat = GetValueStringFormat(Precision);
        }

        /// <summary>
        /// The precision and resolution of a number of round digits: 2 gives 2 decimals and a
        /// resolution of 0.01.
        /// </summary>
        public class PrecisionResolution
        {
            private readonly int _roundDigits;

            public PrecisionResolution(int roundDigits)
            {
                _roundDigits = roundDigits;
            }

            /// <summary>The precision: the decimal places.</summary>
            public int GetPrecision()
            {
                return Math.Max(0, _roundDigits);
            }

            /// <summary>The resolution: the step of the last decimal place.</summary>
            public double GetResolution()
            {
                return Math.Pow(10, -GetPrecision());
            }
        }

        #endregion

        #region Display

        /// <summary>The decimal places values are shown with.</summary>
        public int Precision
        {
            get { return _precision; }
            set
            {
                if (_precision == value)
                    return;
                _precision = value;
                ValueStringFormat = GetValueStringFormat(value);
                OnPropertyChanged(nameof(Precision));
            }
        }

        /// <summary>The smallest step between values.</summary>
        public double Resolution
        {
            get { return _resolution; }
            set
            {
                if (_resolution == value)
                    return;
                _resolution = value;
                OnPropertyChanged(nameof(Resolution));
            }
        }

        /// <summary>
        /// The composite format a value is shown with, such as "{0:F2}".
        /// </summary>
        public string ValueStringFormat
        {
            get { return _valueStringFormat ?? GetValueStringFormat(Precision); }
            set
            {
                if (_valueStringFormat == value)
                    return;
                _valueStringFormat = value;
                OnPropertyChanged(nameof(ValueStringFormat));
            }
        }

        /// <summary>
        /// The composite format of a value with the decimal places, e.g. 2 gives "{0:F2}".
        /// </summary>
        public static string GetValueStringFormat(int precision)
        {
            return "{0:F" + Math.Max(0, precision).ToString(CultureInfo.InvariantCulture) + "}";
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                OnPropertyChanged(nameof(Visible));
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public ViewStateHeaderMode HeaderMode
        {
            get { return _headerMode; }
            set
            {
                if (_headerMode == value)
                    return;
                _headerMode = value;
                OnPropertyChanged(nameof(HeaderMode));
                OnPropertyChanged(nameof(ChannelHeaderText));
            }
        }

        /// <summary>The channel's name.</summary>
        public string Name
        {
            get { return _name; }
            protected set
            {
                _name = value ?? string.Empty;
                OnPropertyChanged(nameof(Name));
            }
        }

        public virtual string Description
        {
            get { return _description; }
            protected set
            {
                _description = value ?? string.Empty;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// The user's title of the channel; null keeps the channel's own header.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title == value)
                    return;
                _title = value;
                Modified = true;
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(ChannelHeaderText));
            }
        }

        /// <summary>
        /// The header of the channel: the user's title, else its name or description as the header
        /// mode asks.
        /// </summary>
        public virtual string ChannelHeaderText
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Title))
                    return Title;
                return HeaderMode == ViewStateHeaderMode.Description ? Description : Name;
            }
        }

        public override string ToString()
        {
            return ChannelHeaderText;
        }

        #endregion
    }
}
