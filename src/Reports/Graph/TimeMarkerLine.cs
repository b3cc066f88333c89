/*
 * Draws a vertical, draggable line at a TimeMarker's time and keeps the two in step both ways.
 * Marker property changes are copied onto the line, while new times coming from the line are
 * rounded and written back to the marker. Times are rounded to a grid whose step depends on the
 * fastest reading rate among the report's datasets. The label can append the time in the report's
 * date format.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VelleNix;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;

namespace LORRIRIA.Reports.Graph
{
    public class TimeMarkerLine : GraphLine
    {
        private readonly TimeMarker _marker;
        /// <summary>
        /// _secondsPrecision starts at 0, so times snap to whole seconds until RecalculatePrecision
        /// runs.
        /// </summary>
        private DateTime _time = DateTime.Now;
        private bool _displayTime;
        private bool _allowDragging = true;
        private string _format = Helpers.GetDateTimeFormat();
        private double _secondsPrecision;

        public TimeMarkerLine(TimeMarker marker)
        {
            _marker = marker;
        }

        protected override Boolean CanDrag
        {
            get
            {
                return true;
            }
        }

        protected override string DefaultDisplayLabel
        {
            get { return string.Empty; }
        }

        protected override Orientation Orientation
        {
            get { return System.Windows.Controls.Orientation.Vertical; }
        }

        public TimeMarker Marker
        {
            get { return _marker; }
        }

        #region LineBase
        public override string Name
        {
            get
            {
                return LineManagementRes.TimeMarkerName;
            }
        }

        public override string Description
        {
            get
            {
                return LineManagementRes.TimeMarkerDesc;
            }
        }
        #endregion


        public DateTime Time
        {
            get
            {
                return _time;
            }
            set
            {
                var newValue = RoundToSecondsPrecision(value, RoundingMethod.Down); // Don't want to round up because when restarting the marker this rounds up past the end of the data
                // The comparison is made in UTC, so the same instant held with a different
                // DateTimeKind is not treated as a change.
                if (_time.ToUniversalTime().Equals(newValue.ToUniversalTime()))
                    return;

                _time = newValue;
                // If the marker reports this Time change back, marker_PropertyChanged passes the
                // same value in and the equality check above ends the loop.
                _marker.Time = _time;
                OnPropertyChanged("Time");
                UpdateLabelText();
                UpdateLinePlacement();
                UpdateLabelPlacement();
            }
        }

        public Boolean DisplayTime
        {
            get
            {
                return _displayTime;
            }
            set
            {
                if (_displayTime == value)
                    return;

                _displayTime = value;
                OnPropertyChanged("DisplayTime");
                UpdateLabelText();
                UpdateLabelPlacement();
            }
        }

        public Boolean AllowDragging
        {
            get
            {
                return _allowDragging;
            }
            set
            {
                if (_allowDragging == value)
                    return;

                _allowDragging = value;

                // Line can be null before it is created. The value is stored either way, and
                // CanDrag itself always returns true.
                if (Line != null)
                    Line.CanDrag = _allowDragging;

                OnPropertyChanged("AllowDragging");
            }
        }

        public String Format
        {
            get
            {
                return _format;
            }
            set
            {
                if (_format.Equals(value))
                    return;

                _format = value;
                OnPropertyChanged("Format");
                UpdateLabelText();
                UpdateLabelPlacement();
            }
        }

        protected override string GetFullLabel()
        {
            if (this.DisplayTime)
                return string.Format("{0} {1}", DisplayLabel, this.Time.ToString(this.Format)).Trim();
            return DisplayLabel;
        }

        protected override double GetNormalizedValue()
        {
            // Positions are UTC ticks. ProcessLineValue reverses this conversion.
            return this._time.ToUniversalTime().Ticks;
        }

        private void RecalculatePrecision()
        {
            if (Report != null && Report.Children.Datasets.Any())
            {
                // If there are no datasets or no report, the previous precision is kept.
                var minSeconds = Report.Children.Datasets.Min(a => a.ReadingRate.Seconds);
                _secondsPrecision = MTReport.GetNumberofSigDigits(minSeconds);
            }
        }

        protected override void ProcessLineValue(double value)
        {
            // A DateTime built from raw ticks has Unspecified kind, which ToLocalTime treats as
            // UTC. This matches the UTC ticks from GetNormalizedValue.
            var time = new DateTime(Convert.ToInt64(value)).ToLocalTime();
            // Rounding to the nearest step first means the floor applied in the Time setter then
            // leaves the value unchanged, as long as the precision stays the same.
            time = RoundToSecondsPrecision(time, RoundingMethod.Midpoint);

            Time = time;
        }

        /// <summary>
        /// Rounds the time to the precision of the seconds
        /// </summary>
        private DateTime RoundToSecondsPrecision(DateTime time, RoundingMethod roundingMethod)
        {
            // Reverse log10 to get the multiplication factor
            var mult = (decimal)Math.Pow(10, -_secondsPrecision) * TimeSpan.TicksPerSecond;
            // Example: with precision 1, mult is 0.1 × 10,000,000 = 1,000,000 ticks (a tenth of a
            // second). A time 3,750,000 ticks past a whole second gives total N.75. Floor drops it
            // to the 3,000,000 mark, while Midpoint gives 4,000,000.
            var total = time.ToUniversalTime().Ticks / mult;

            decimal value;
            switch (roundingMethod)
            {
                case RoundingMethod.Up:
                    value = Math.Ceiling(total);
                    break;
                case RoundingMethod.Down:
                    value = Math.Floor(total);
                    break;
                default:
                    // Midpoint takes this branch. Math.Round on decimal rounds exact halves to the
                    // even neighbour.
                    value = Math.Round(total);
                    break;
            }

            return new DateTime(Convert.ToInt64(value * mult), DateTimeKind.Utc).ToLocalTime();
        }

        public override void Refresh()
        {
            // The date format is reapplied before the base refresh. The Format setter only redraws
            // the label when the format actually changes.
            Format = Report.Children.DateFormat;
            base.Refresh();
        }
        
        /// <summary>
        /// The line takes its marker's settings and follows its changes, the report's datasets
        /// and the chart's focus.
        /// </summary>
        protected override void ProcessReportAttached()
        {
            // Precision is computed before the marker properties are replayed below, so the
            // replayed Time is already rounded to the datasets' grid.
            RecalculatePrecision();
            _marker.PropertyChanged += marker_PropertyChanged;
            Report.Children.CollectionChanged += Children_CollectionChanged;
            Report.Chart.GotFocus += Chart_GotFocus;
            foreach (string name in new[] { "Time", "IsVisible", "Brush", "Thickness", "DisplayTime", "DisplayLabel", "AllowDragging", "LabelPosition", "Label" })
                marker_PropertyChanged(_marker, new PropertyChangedEventArgs(name));
        }

        protected override void ProcessReportDetached()
        {
            _marker.PropertyChanged -= marker_PropertyChanged;
            Report.Children.CollectionChanged -= Children_CollectionChanged;
            Report.Chart.GotFocus -= Chart_GotFocus;
        }

        void Chart_GotFocus(object sender, RoutedEventArgs e)
        {
            UpdateLabelPlacement();
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The stored time is not re-rounded here. The new precision applies only to the next
            // time that is set.
            RecalculatePrecision();
            Format = Report.Children.DateFormat;
        }

        void marker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each case copies one marker property to its line counterpart. Property names not
            // listed here are ignored.
            switch (e.PropertyName)
            {
                case "Time":
                    Time = _marker.Time;
                    break;
                case "IsVisible":
                    IsUserVisible = _marker.IsVisible;
                    break;
                case "Brush":
                    LineBrush = _marker.Brush;
                    break;
                case "Thickness":
                    Thickness = _marker.Thickness;
                    break;
                case "DisplayTime":
                    DisplayTime = _marker.DisplayTime;
                    break;
                case "DisplayLabel":
                    IsLabelUserVisible = _marker.DisplayLabel;
                    break;
                case "AllowDragging":
                    AllowDragging = _marker.AllowDragging;
                    break;
                case "LabelPosition":
                    LabelPosition = _marker.LabelPosition;
                    break;
                case "Label":
                    DisplayLabel = _marker.Label;
                    break;
            }
        }

        private enum RoundingMethod
        {
            Up,
            Down,
            Midpoint
        }
    }
}
