using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VelleNix;
using MTCommon;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// Describes the <see cref="VisualDataView"/> range. This class is serializable.
    /// </summary>
    [Serializable]
    public class DateRangeViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// The children and observer are excluded from the serialized state.
        /// </summary>
        [NonSerialized]
        private DataViewChildrenCollection _children;

        [NonSerialized]
        private PropertyObserver<DataViewChildrenCollection> _observer;

        #region Data Members
        [NonSerialized]
        private ICommand _ZoomSliceToExtents;
        private TimeSpan? _dateOffset = null;
        private TimeSpan? _endDateOffset = null;
        private bool _Visible;
        private DateTime _StartDate;
        private DateTime _EndDate;
        private double _EndTicks;
        private double _StartTicks;
        #endregion Data Member

        /// <summary>
        /// Initializes a new instance of the <see cref="DateRangeViewModel"/> class.
        /// </summary>
        /// <param name="children">The <see cref="DataViewChildrenCollection"/> that is associated with this range.</param>
        public DateRangeViewModel(DataViewChildrenCollection children)
        {
            Tie(children);
            // The range starts out matching the children's current times.
            UpdateTimes();
        }

        /// <summary>
        /// Ties the range to its children, when it is made and when it is read back with them.
        /// </summary>
        internal void Tie(DataViewChildrenCollection children)
        {
            _children = children;
            // Any change to the children's start, end or visibility re-syncs this range.
            _observer = new PropertyObserver<DataViewChildrenCollection>(children)
                .RegisterHandler(o => o.StartTime,nullObj => UpdateTimes())
                .RegisterHandler(o => o.EndTime, nullObj => UpdateTimes())
                .RegisterHandler(o => o.TimeVisibility, nullObj => UpdateTimes());
            // The command can execute only while the range is visible.
            ZoomSliceToExtents = new RelayCommand(ZoomToExtents, x => Visible);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateRangeViewModel"/> class.
        /// </summary>
        /// <param name="children">The <see cref="DataViewChildrenCollection"/> that is associated with this range.</param>
        /// <param name="start">The start date for the range.</param>
        /// <param name="end">The end date for the range.</param>
        /// <param name="isVisible">if set to <c>true</c> this range will be visible.</param>
        public DateRangeViewModel(DataViewChildrenCollection children, DateTime start, DateTime end, bool isVisible)
        {
            Tie(children);
            _StartDate = start;
            _EndDate = end;
            _Visible = isVisible;
        }

        /// <summary>
        /// Called after the class is deserialized.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Adjust the date time.
            if (_dateOffset.HasValue)
            {
                // The saved offset turns the stored value back into local time, and the ticks are
                // rebuilt from it, since they are only ever derived from the date.
                _StartDate = _StartDate.ToActualLocalTime(_dateOffset.Value);
                _StartTicks = _StartDate.ToUniversalTime().Ticks;
            }

            // Each end keeps its own offset, because start and end can fall on different sides of
            // a daylight-saving change.
            if (_endDateOffset.HasValue)
            {
                _EndDate = _EndDate.ToActualLocalTime(_endDateOffset.Value);
                _EndTicks = _EndDate.ToUniversalTime().Ticks;
            }
        }

        /// <summary>
        /// Called before this class is serialized.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
            // Make sure we actually have a range, if we don't, zoom to fit.
            if (_StartDate == default(DateTime) || _EndDate == default(DateTime))
                ZoomSliceToExtents.Execute(null);

            // Save the date offset.
            if (_children.Any())
            {
                // Offsets are captured only when the collection has children; otherwise the
                // previously held offsets are written unchanged.
                _dateOffset = new TimeSpan?(new DateTimeOffset(_StartDate).Offset);
                _endDateOffset = new TimeSpan?(new DateTimeOffset(_EndDate).Offset);
            }
        }

        /// <summary>
        /// Zoom to extents.
        /// </summary>
        private void ZoomToExtents(object nullObj)
        {
            // Valid children.
            var children = _children?.Where(a => a.Time.Count > 0 && a.Visible);

            // Zoom?
            if (children != null && children.Any())
            {
                // Get start.
                var startTimeUtc = children.Min(a => a.Time.First().ToUniversalTime());

                // Get end.
                var endTimeUtc = children.Max(a => a.Time.Last().ToUniversalTime());

                // Zoom.
                Zoom(startTimeUtc, endTimeUtc, children);
            }
        }

        public void Zoom(DateTime startTimeUtc, DateTime endTimeUtc, IEnumerable<ViewStateBase> children)
        {
            // Find Min Reading Rates in same
            List<Dataset> datasetsInView = new List<Dataset>();

            // Plain dataset views contribute their one dataset each.
            datasetsInView.AddRange(children.OfType<DatasetViewState>().Select(a => a.Dataset));
            // Math channels can share datasets, so repeats are removed here and again before the
            // minimum is taken.
            datasetsInView.AddRange(children.OfType<LORRIRIA.Reports.DSViewStates.ViewStateMathChannel>().SelectMany(a => a.Datasets).Distinct());

            // With no datasets in view there is no reading rate, and the range is left unpadded.
            if (datasetsInView.ListAny())
            {
                // ReadingRate seconds times 10,000,000 ticks per second gives the smallest
                // interval across the datasets in view; e.g. rates of 5 s and 60 s give 50,000,000
                // ticks.
                long minReadingRateInTicks = (long)(datasetsInView.Distinct().Min(a => (double)a.Device.ReadingRate.Seconds) * TimeSpan.TicksPerSecond);

                // The start is pushed back one fastest interval only when rounding would move it
                // later, so the first reading stays inside the range.
                if (_children.RoundDate(startTimeUtc) > startTimeUtc)
                {
                    startTimeUtc = startTimeUtc.AddTicks(-minReadingRateInTicks);
                }

                // Likewise the end is pushed forward one interval only when rounding would move it
                // earlier.
                if (_children.RoundDate(endTimeUtc) < endTimeUtc)
                {
                    endTimeUtc = endTimeUtc.AddTicks(minReadingRateInTicks);
                }
            }

            // Convert.
            var startTime = startTimeUtc.ToLocalTime();
            var endTime = endTimeUtc.ToLocalTime();

            // Set.
            StartDate = startTime;
            EndDate = endTime;

            StartDate = startTime;
            EndDate = endTime;
        }

        /// <summary>
        /// Updates the times.
        /// </summary>
        public void UpdateTimes()
        {
            // Each assignment writes back to the children only when the value differs.
            StartDate = _children.StartTime;
            EndDate = _children.EndTime;
            Visible = _children.TimeVisibility;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the zoom slice to extents command.
        /// </summary>    
        public ICommand ZoomSliceToExtents
        {
            get { return _ZoomSliceToExtents; }
            private set { _ZoomSliceToExtents = value; }
        }

        /// <summary>
        /// Gets or sets if this range is visible.
        /// </summary>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                if (value == _Visible)
                    return;
                _Visible = value;
                // Visibility is pushed to the children so their TimeVisibility stays the single
                // shared value.
                _children.TimeVisibility = _Visible;
                OnPropertyChanged("Visible");
            }
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                if (value == _StartDate)
                    return;
                _StartDate = value;
                // StartTicks always holds UTC ticks, whatever the Kind of the date.
                _StartTicks = _StartDate.ToUniversalTime().Ticks;
                // Writing to the children raises the changes the observer listens to, which call
                // UpdateTimes; the equality check above ends that round trip.
                _children.StartTime = _StartDate;
                OnPropertyChanged("StartDate");
                OnPropertyChanged("StartTicks");
            }
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (value == _EndDate)
                    return;
                _EndDate = value;
                // EndTicks always holds UTC ticks, matching StartTicks.
                _EndTicks = _EndDate.ToUniversalTime().Ticks;
                _children.EndTime = _EndDate;
                OnPropertyChanged("EndDate");
                OnPropertyChanged("EndTicks");
            }
        }

        /// <summary>
        /// Gets or sets the end ticks.
        /// </summary>
        public double EndTicks
        {
            get { return _EndTicks; }
            set
            {
                if (value == _EndTicks)
                    return;
                _EndTicks = value;
                // The ticks are read as UTC, since a DateTime built from ticks has Unspecified
                // kind, which ToLocalTime treats as UTC; this mirrors how the setter of EndDate
                // derives them.
                EndDate = new DateTime((long)_EndTicks).ToLocalTime();
                OnPropertyChanged("EndTicks");
            }
        }

        /// <summary>
        /// Gets or sets the start ticks.
        /// </summary>
        public double StartTicks
        {
            get { return _StartTicks; }
            set
            {
                if (value == _StartTicks)
                    return;
                _StartTicks = value;
                // Same UTC-to-local reading as for EndTicks.
                StartDate = new DateTime((long)_StartTicks).ToLocalTime();
                OnPropertyChanged("StartTicks");
            }
        }
        #endregion Public Properties

        #region IDisposable

        public void Dispose()
        {
            if(_observer != null)
            {
                // Handlers are removed so the collection stops calling into this instance;
                // clearing the field makes a second Dispose do nothing.
                _observer.UnregisterHandler(o => o.StartTime);
                _observer.UnregisterHandler(o => o.EndTime);
                _observer.UnregisterHandler(o => o.TimeVisibility);
                _observer = null;
            }            
        }

        #endregion  
     
    }
}
