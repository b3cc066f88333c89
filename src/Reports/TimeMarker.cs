/*
 * Holds one marker's display settings as properties that raise a change notification only when a
 * value really changes, through the shared Set helper. The colour is stored as a packed 32-bit
 * RGBA integer and turned into a frozen brush on each read. On a write, only the brush's colour is
 * kept.
 */
using System;
using System.Windows.Media;
using LORRIRIA.Reports.Graph;
using Microsoft.Research.DynamicDataDisplay;
using MTCommon;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// A labelled mark at a time of a report.
    /// </summary>
    [Serializable]
    public class TimeMarker : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The default label is read from the resources when the marker is created, in the culture
        /// current at that time.
        /// </summary>
        private string _label = Properties.Resources.TimeMarker;
        private DateTime _time;
        private bool _displayLabel = true;
        private bool _displayTime;
        private bool _isVisible = true;
        private int _color = 0x000000FF;
        private double _thickness = 1.0;
        private bool _allowDragging = true;
        private GraphLineLabelPosition _labelPosition;

        public string Label
        {
            get { return _label; }
            set { Set(ref _label, value, nameof(Label)); }
        }

        public DateTime Time
        {
            get { return _time; }
            set { Set(ref _time, value, nameof(Time)); }
        }

        public bool DisplayLabel
        {
            get { return _displayLabel; }
            set { Set(ref _displayLabel, value, nameof(DisplayLabel)); }
        }

        public bool DisplayTime
        {
            get { return _displayTime; }
            set { Set(ref _displayTime, value, nameof(DisplayTime)); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(ref _isVisible, value, nameof(IsVisible)); }
        }

        /// <summary>
        /// The line's brush, of the marker's colour.
        /// </summary>
        public SolidColorBrush Brush
        {
            get
            {
                // A new brush is built on each read from the packed colour, so changing a returned
                // brush never touches the marker.
                var brush = new SolidColorBrush(ColorHelper.FromRgba32(_color));
                // Freezing makes the brush read-only and usable from threads other than the one
                // that made it.
                brush.Freeze();
                return brush;
            }
            // Only the colour survives; a brush of the same colour raises no notification because
            // the packed integers are equal, and a null brush throws.
            set { Set(ref _color, ColorHelper.ToRgba32(value.Color), nameof(Brush)); }
        }

        public double Thickness
        {
            get { return _thickness; }
            set { Set(ref _thickness, value, nameof(Thickness)); }
        }

        public bool AllowDragging
        {
            get { return _allowDragging; }
            set { Set(ref _allowDragging, value, nameof(AllowDragging)); }
        }

        public GraphLineLabelPosition LabelPosition
        {
            get { return _labelPosition; }
            set { Set(ref _labelPosition, value, nameof(LabelPosition)); }
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // object.Equals compares strings and boxed values by value, so assigning an equal
            // value raises no notification.
            if (Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
