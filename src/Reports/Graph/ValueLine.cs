using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Controls;
using System.Windows.Media;
using VelleNix.Units;
using LORRIRIA.Properties;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// A line on a <see cref="MTGraph"/> that corresponds to a user-entered value.
    /// </summary>
    public abstract class ValueLine : GraphLine
    {
        private string _fullLabel = string.Empty;
        private Unit _unit;
        private bool _useDefaultColor = true;
        private SolidColorBrush _defaultBrush = new SolidColorBrush(Colors.Black);
        private string _valueFormat = "0.##################";
        private double _displayValue;
        private bool _canBeVisible;
        private int _precision;
        private double _resolution;

        /// <summary>
        /// Creates a new <see cref="ValueLine" />.
        /// </summary>
        public ValueLine()
        {
        }

        /// <summary>
        /// Constructs a new <see cref="ValueLine" />.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected ValueLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Only the UseDefaultColor entry is read here; any other entries are left to the base
            // constructor, and a stream without this entry keeps the field default of true.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "UseDefaultColor":
                        UseDefaultColor = info.GetBoolean(entry.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the value that will be displayed on the line.
        /// </summary>
        protected double DisplayValue
        {
            get { return _displayValue; }
        }

        /// <summary>
        /// Gets or sets the brush that will be used if the <see cref="UseDefaultColor"/> property
        /// is set to `true`.
        /// </summary>
        protected SolidColorBrush DefaultBrush
        {
            get { return _defaultBrush; }
            set
            {
                if (_defaultBrush == value)
                {
                    return;
                }

                _defaultBrush = value;
                OnPropertyChanged("DefaultBrush");
                OnPropertyChanged("VisualParams");
            }
        }

        /// <summary>
        /// Gets or sets the display unit that this line will use.
        /// </summary>
        public Unit Unit
        {
            get { return _unit; }
            set
            {
                // Matches decides equality, so a unit that matches the current one changes nothing
                // and fires no notifications. Matches also takes no unit, so a fresh line's first
                // unit is set.
                if (_unit.Matches(value))
                {
                    return;
                }

                // The old unit is captured before the field is overwritten so OnUnitChanged
                // receives both units; OnUnitChanged reads the new unit from _unit, so the
                // assignment must come first.
                Unit old = _unit;
                _unit = value;
                OnUnitChanged(old, _unit);
                OnPropertyChanged("Unit");
                OnPropertyChanged("VisualParams");
            }
        }

        /// <summary>
        /// Gets or sets whether to use the unit's default color as the brush for this line.
        /// </summary>
        public bool UseDefaultColor
        {
            get { return _useDefaultColor; }
            set
            {
                if (_useDefaultColor == value)
                {
                    return;
                }

                _useDefaultColor = value;
                OnPropertyChanged("UseDefaultColor");
                OnPropertyChanged("VisualParams");
            }
        }

        /// <summary>
        /// Gets or sets a flag that determines whether this line can be visible.
        /// This will be set to `true` when all prerequisite conditions are met.
        /// </summary>
        protected bool CanBeVisible
        {
            get { return _canBeVisible; }
            set
            {
                if (_canBeVisible == value)
                {
                    return;
                }

                _canBeVisible = value;
                OnPropertyChanged("CanBeVisible");
                OnPropertyChanged("IsVisible");
                // Changing CanBeVisible can change IsVisible, so the label is placed again right
                // away instead of waiting for another change.
                UpdateLabelPlacement();
            }
        }

        /// <summary>
        /// Indicates whether this line is visible. It must both be able to be visible (<see cref="CanBeVisible"/>)
        /// and explicitly set visible (<see cref="ReportItem.IsUserVisible"/>).
        /// </summary>
        public sealed override bool IsVisible
        {
            get
            {
                // We only visible if both CanBeVisible and IsUserVisible are true.
                return CanBeVisible && IsUserVisible;
            }
        }

        /// <summary>
        /// Gets the <see cref="Orientation" /> of this line.
        /// </summary>
        protected override Orientation Orientation
        {
            get { return Orientation.Horizontal; }
        }

        /// <summary>
        /// Returns the brush that will be used to draw the actual line.
        /// </summary>
        /// <returns></returns>
        protected override SolidColorBrush GetBrush()
        {
            if (UseDefaultColor)
            {
                return _defaultBrush;
            }

            return base.GetBrush();
        }

        /// <summary>
        /// Method to override when <see cref="Unit"/> changes.
        /// </summary>
        /// <param name="oldUnit"></param>
        /// <param name="newUnit"></param>
        protected virtual void OnUnitChanged(Unit oldUnit, Unit newUnit)
        {
            // Set the proper brush color
            if (UseDefaultColor)
            {
                // The unit's System.Drawing colour is converted to a WPF colour at full opacity,
                // so any alpha in the unit colour is ignored.
                System.Drawing.Color color = _unit.Color;
                DefaultBrush = new SolidColorBrush(Color.FromArgb(255, color.R, color.G, color.B));
                // LineBrush is seeded only when it is still null, so a brush the user has already
                // chosen is not overwritten.
                if (LineBrush == null)
                {
                    LineBrush = _defaultBrush;
                }
            }

            // Precision, label and placement all depend on the report's normaliser, so they are
            // refreshed only after the line is attached to a report.
            if (Report != null)
            {
                // Precision and resolution must be recalculated before the label text is built,
                // because the text uses the format they produce.
                UpdatePrecisionResolution();
                UpdateLabelText();
                UpdateLinePlacement();
                UpdateLabelPlacement();
            }
        }

        /// <summary>
        /// Method to override when <see cref="DisplayValue"/> changes.
        /// </summary>
        /// <param name="value"></param>
        protected void OnDisplayValueChanged(double value)
        {
            // Before a report is attached the value is stored unrounded, because resolution and
            // precision are not known until then.
            _displayValue = value;
            if (Report != null)
            {
                _displayValue = Round(_displayValue);

                UpdateLabelText();
                UpdateLinePlacement();
                UpdateLabelPlacement();
            }
        }

        /// <summary>
        /// Method required of every line to process the specified value.
        /// </summary>
        /// <param name="value"></param>
        protected override void ProcessLineValue(double value)
        {
            // The value arrives in normalised space and is converted back into the line's unit
            // base before rounding. This assumes Report and Unit are set.
            _displayValue = Report.Normaliser[Unit.Base].Denormalise(value);
            _displayValue = Round(_displayValue);
        }

        /// <summary>
        /// Method required of every line to return the normalized value.
        /// </summary>
        protected override double GetNormalizedValue()
        {
            // Returns NaN when there is no unit or the normaliser does not know the unit, so the
            // caller can tell there is no position to plot.
            if (Unit != null && Report.Normaliser.ContainsUnit(Unit))
            {
                return Report.Normaliser[Unit.Base].Normalise(_displayValue);
            }

            return double.NaN;
        }

        /// <summary>
        /// Returns the text that will be displayed at the end of the line.
        /// </summary>
        /// <returns></returns>
        protected sealed override string GetFullLabel()
        {
            if (Unit == null)
            {
                return DisplayLabel;
            }

            // _valueFormat is applied as a composite format string, with the value and the unit
            // label separated by a space, for example "12.5 °C".
            string unitLabel = string.Format("{0} {1}", string.Format(_valueFormat, _displayValue), Unit.Label);
            return string.IsNullOrWhiteSpace(DisplayLabel) ?
                unitLabel :
                string.Format("{0}: {1}", DisplayLabel, unitLabel);
        }

        /// <summary>
        /// Rounds the supplied value to the necessity of the line.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected double Round(double value)
        {
            // The value is snapped to the nearest multiple of the resolution, then rounded again
            // to the precision to remove binary fraction noise. With precision 2 and resolution
            // 0.01, 3.14159 becomes 314 × 0.01, which gives 3.14.
            return Math.Round(Math.Round(value / _resolution) * _resolution, _precision);
        }

        /// <summary>
        /// Gets the precision to which this line will be displayed.
        /// </summary>
        /// <returns></returns>
        protected abstract int GetPrecision();

        /// <summary>
        /// Some lines will auto update based on changes in other lines.
        /// If one of those lines is a <see cref="DataGraphProvider"/>, the
        /// color of that one lines will change. This method handles that case.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void provider_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataGraphProvider provider = sender as DataGraphProvider;
            // The brush follows the provider only on State or VisualParams changes. A sender that
            // is not a DataGraphProvider is ignored.
            if (provider != null && (e.PropertyName == "State" || e.PropertyName == "VisualParams"))
            {
                DefaultBrush = provider.LineBrush;
            }
        }

        /// <summary>
        /// Certain supplied lines will auto update based on changes in other lines.
        /// This happens when a line's unit is changed. This method handles that case.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DefaultChannel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Cannot update display value since we don't have the actual value;
            // mere swapping units will do the trick instead.
            if (e.PropertyName.Equals("Unit"))
            {
                UpdateLinePlacement();
                UpdateLabelPlacement();
            }
        }

        /// <summary>
        /// Updates the precision and resolution strings for this line.
        /// </summary>
        protected void UpdatePrecisionResolution()
        {
            // The order matters: resolution is derived from precision, and the display format is
            // derived from the same precision.
            _precision = GetPrecision();
            _resolution = GetResolution(_precision);
            _valueFormat = DSViewStates.ViewStateBase.GetValueStringFormat(_precision);
        }

        /// <summary>
        /// Gets the resolution to which the supplied precision relates.
        /// </summary>
        /// <param name="precision"></param>
        /// <returns></returns>
        protected virtual double GetResolution(double precision)
        {
            // Resolution is 10 to the power of minus precision; for example, precision 2 gives
            // 0.01 and precision 0 gives 1.
            return Math.Pow(10, -precision);
        }


        /// <summary>
        /// Override called when the <see cref="ReportItem.Report" /> property has been set.
        /// </summary>
        protected override void ProcessReportAttached()
        {
            // Rounding and formatting depend on precision, so they are initialised as soon as a
            // report is attached.
            UpdatePrecisionResolution();
        }

        /// <summary>
        /// Returns the name of this instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }


        #region ISerializable Members

        /// <summary>Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.</summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("UseDefaultColor", UseDefaultColor);
        }

        #endregion


        #region IComparable<ValueLine> Members

        /// <summary>
        /// Compares this instance to another value line.
        /// </summary>
        /// <param name="other">The other value line to compare.</param>
        /// <returns>Less than zero if lesser than the supplied value line, zero if equal, greater than zero if greater than.</returns>
        public int CompareTo(ValueLine other)
        {
            if (other == null)
            {
                // A null other returns -1, so this line sorts before null.
                return -1;
            }

            // Lines are ordered by name only, so two lines with the same name compare as equal.
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// Compares this instance to another value line.
        /// </summary>
        /// <param name="obj">The other object to compare.</param>
        /// <returns>Less than zero if lesser than the supplied value line, zero if equal, greater than zero if greater than.</returns>
        public override int CompareTo(object obj)
        {
            return CompareTo(obj as ValueLine);
        }

        #endregion
    }
}
