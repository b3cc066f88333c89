/*
 * A named group of time markers whose visibility switch is pushed down to every marker it holds.
 * The label and time switches are only stored here. Each setter returns early on an unchanged
 * value, so notifications fire only on real changes. Collections sort by name in the current
 * culture.
 */
using System;
using System.Collections.ObjectModel;
using MTCommon;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// A named set of time markers of a report, shown or hidden together.
    /// </summary>
    [Serializable]
    public class TimeMarkerCollection : NotifyPropertyChangedBase, IComparable
    {
        private string _name = Properties.Resources.TimeMarkers;
        private bool _isVisible = true;
        private bool _displayLabel = true;
        private bool _displayTime;

        public TimeMarkerCollection()
        {
            // Made once and never replaced, so anything bound to this list keeps seeing the same
            // instance.
            Markers = new ObservableCollection<TimeMarker>();
        }

        public ObservableCollection<TimeMarker> Markers { get; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value)
                    return;
                _isVisible = value;
                // Copies the value to each marker present now; markers added later keep their own
                // setting. A marker hidden on its own stays hidden when the group is set to
                // visible again while the group was already visible, because the early return
                // skips this loop.
                foreach (TimeMarker marker in Markers)
                    marker.IsVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>Whether new markers show their label.</summary>
        public bool DisplayLabel
        {
            get { return _displayLabel; }
            set
            {
                if (_displayLabel == value)
                    return;
                _displayLabel = value;
                OnPropertyChanged(nameof(DisplayLabel));
            }
        }

        /// <summary>Whether new markers show their time.</summary>
        public bool DisplayTime
        {
            get { return _displayTime; }
            set
            {
                if (_displayTime == value)
                    return;
                _displayTime = value;
                OnPropertyChanged(nameof(DisplayTime));
            }
        }

        public int CompareTo(object obj)
        {
            // Anything that isn't a TimeMarkerCollection compares as a null name, which
            // string.Compare puts before any non-null name, so this collection sorts after it.
            return string.Compare(Name, (obj as TimeMarkerCollection)?.Name, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            // The name is the text shown wherever the collection is displayed as a string.
            return Name;
        }
    }
}
