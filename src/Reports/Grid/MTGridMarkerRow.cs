/*
 * Wraps a TimeMarker as a grid row and keeps the row in step with the marker. The constructor
 * subscribes to the marker's PropertyChanged event, and Dispose unsubscribes. The constructor also
 * copies the marker's label, time, brush color and visibility through the row's setters. After
 * that, each marker change is copied into the matching row property, and the row raises its own
 * notifications. FullLabel is computed on every read, so it is re-announced whenever the label,
 * the time or DisplayTime changes.
 */
using LORRIRIA.Reports;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace LORRIRIA.Reports.Grid
{
    public class MTGridMarkerRow : MTGridRow, IDisposable
    {
        /// <summary>
        /// Set once in the constructor, which throws on null, so the members that read it can
        /// dereference it directly.
        /// </summary>
        private TimeMarker _marker;
        /// <summary>
        /// Starts empty rather than null so the Label setter's first Equals call has an instance to
        /// run on.
        /// </summary>
        private string _label = string.Empty;
        private Color _color = Colors.Black;

        public MTGridMarkerRow(TimeMarker marker)
        {
            if (marker == null)
            {
                throw new ArgumentNullException(nameof(marker));
            }

            _marker = marker;
            _marker.PropertyChanged += marker_PropertyChanged;

            Label = marker.Label;
            Time = marker.Time;
            Color = marker.Brush.Color;
            // The stored visibility follows IsVisible, and the base getter also checks
            // CanBeVisible, which reads IsVisible again.
            Visibility = marker.IsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public override bool CanBeVisible
        {
            get { return _marker.IsVisible; }
        }

        public string FullLabel
        {
            get
            {
                // For example, label "Start" with DisplayTime on gives "Start - " plus Time's
                // default string form. An empty label with DisplayTime on trims to "- " plus the
                // time.
                var fullLabel = _label;
                if (_marker != null)
                {
                    if (_marker.DisplayTime)
                    {
                        fullLabel += " - " + Time;
                    }
                }

                return fullLabel.Trim();
            }
        }

        public string Label
        {
            get { return _label; }
            set
            {
                // Returning early on an equal value stops a redundant Label notification.
                if (_label.Equals(value))
                {
                    return;
                }

                _label = value;
                OnPropertyChanged("Label");
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                if (_color.Equals(value))
                {
                    return;
                }

                _color = value;
                OnPropertyChanged("Color");
            }
        }

        internal TimeMarker Marker
        {
            get { return _marker; }
        }

        private void marker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events whose sender is not a TimeMarker are ignored.
            TimeMarker marker = sender as TimeMarker;
            if (marker != null)
            {
                switch (e.PropertyName)
                {
                    case "Label":
                        Label = marker.Label;
                        // FullLabel has no setter, so its change must be raised by hand after each
                        // input it depends on.
                        OnPropertyChanged("FullLabel");
                        break;
                    case "Time":
                        Time = marker.Time;
                        OnPropertyChanged("FullLabel");
                        break;
                    case "IsVisible":
                        Visibility = marker.IsVisible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    case "Brush":
                        Color = marker.Brush.Color;
                        break;
                    case "DisplayTime":
                        OnPropertyChanged("FullLabel");
                        break;
                }
            }
        }

        /// <summary>
        /// Detaching the handler stops the marker from holding a reference to this row and from
        /// updating it.
        /// </summary>
        public void Dispose()
        {
            _marker.PropertyChanged -= marker_PropertyChanged;
        }
    }
}
