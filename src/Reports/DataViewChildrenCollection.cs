/*
 * Holds the view states that make up a report and the settings they share. The header mode is
 * pushed into every item. A start/end time window is kept ordered and rounded to the precision of
 * the fastest reading rate among the report's datasets, and that same rate sets the X-axis date
 * format. Every collection change, single or bulk, recomputes that format and fits the window to
 * the data while either end is still unset. DGPAnnotation holds the serializable part of a graph
 * annotation, its label offset and stickiness, with the VSAnnotation kept out of serialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using VelleNix;
using MTCommon;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Grid.Models;
using LORRIRIA.Properties;

namespace LORRIRIA.Reports
{
    [Serializable]
    public class DataViewChildrenCollection : AddManyObservableCollection<ViewStateBase>, IHaveDatabaseKey
    {
        #region Private Fields

        /// <summary>
        /// Not serialized, so after deserialization UnitView builds a fresh one on first access;
        /// _dateRangeViewModel is stored instead and tied back in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private ReportUnitViewModel _UnitView;

        private DateRangeViewModel _dateRangeViewModel;

        private ViewStateHeaderMode _headerMode;
        private long _databaseKey;

        private DateTime _EndTime;
        private DateTime _StartTime;
        private bool _TimeVisibility;

        [NonSerialized]
        private string _dateFormat;

        /// <summary>
        /// Decimal places of a second kept by RoundDate; until UpdateDateTimeFormat has run on a
        /// non-empty collection this is zero, giving whole-second rounding.
        /// </summary>
        [NonSerialized]
        private int _millisecondRoundDigits;

        #endregion

        #region Properties

        public ReportUnitViewModel UnitView
        {
            get
            {
                if (_UnitView == null)
                {
                    _UnitView = new ReportUnitViewModel(this);
                }
                return _UnitView;
            }
        }

        public DateRangeViewModel DateRangeVM
        {
            get
            {
                if (_dateRangeViewModel == null)
                {
                    _dateRangeViewModel = new DateRangeViewModel(this);
                }
                return _dateRangeViewModel;
            }
        }

        public ViewStateHeaderMode HeaderMode
        {
            get
            {
                return _headerMode;
            }
            set
            {
                if (this._headerMode == value)
                {
                    return;
                }
                _headerMode = value;
                // Only items present now are updated by this setter.
                foreach (var viewState in this)
                {
                    viewState.HeaderMode = _headerMode;
                }
                OnPropertyChanged("HeaderMode");
            }
        }

        public ViewStateBase[] SelectedItems => this.Where(viewState => viewState.IsSelected).ToArray();

        public ViewStateBase SelectedItem => this.FirstOrDefault(viewState => viewState.IsSelected);

        #region IHaveDatabaseKey Members

        public long DatabaseKey { get => _databaseKey; set => _databaseKey = value; }

        #endregion

        public DateTime EndTime
        {
            get => this._EndTime;
            set
            {
                if (value == this._EndTime)
                    return;
                // The end is clamped to the start before rounding; the equality check above
                // compares the unclamped value.
                if (value < StartTime)
                    value = StartTime;
                this._EndTime = RoundDate(value);
                OnPropertyChanged("EndTime");
            }
        }

        public DateTime StartTime
        {
            get => this._StartTime;
            set
            {
                if (value == this._StartTime)
                    return;
                // While EndTime is still at its default, any later start is clamped down to it, so
                // the end has to be set before the start when both are unset.
                if (value > EndTime)
                    value = EndTime;
                this._StartTime = RoundDate(value);
                this.OnPropertyChanged("StartTime");
            }
        }

        public bool TimeVisibility
        {
            get => this._TimeVisibility;
            set
            {
                if (value == _TimeVisibility)
                    return;
                _TimeVisibility = value;

                if (_TimeVisibility)
                {
                    // Put the X-axis range back in range if it's out of range (i.e. The view was moved forward before turning in time visibility on)
                    var validViewStates = Items.Where(a => a.Time.Count > 0 && a.Visible);
                    if (validViewStates.Count() > 0)
                    {
                        var minDate = validViewStates.Min(a => a.Time.First().ToUniversalTime());
                        var maxDate = validViewStates.Max(a => a.Time.Last().ToUniversalTime());
                        var startTime = StartTime.ToUniversalTime();
                        var endTime = EndTime.ToUniversalTime();
                        // Example: visible data spans 10:00 to 11:00 and the window is 09:30 to
                        // 10:30; the bounds become 10:00 and 10:30, the start lies before 10:00,
                        // so the window is zoomed to 10:00–10:30. A window inside the data keeps
                        // both bounds and is left alone.
                        if (startTime >= minDate)
                            minDate = startTime;
                        if (endTime <= maxDate)
                            maxDate = endTime;
                        if (startTime < minDate || endTime > maxDate)
                            DateRangeVM.Zoom(minDate, maxDate, validViewStates);
                    }
                }
                OnPropertyChanged("TimeVisibility");
            }
        }

        // The date format of the Date Time Axis on the X-Axis
        public string DateFormat
        {
            get => this._dateFormat;
            private set
            {
                if (value.Equals(_dateFormat))
                {
                    return;
                }
                _dateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }

        // All datasets associated with this report
        public IEnumerable<Dataset> Datasets => this.OfType<DatasetViewState>().Select(a => a.Dataset).Distinct();

        #endregion

        #region Methods

        #region Add/Remove

        protected override void OnAddingItem(ViewStateBase item)
        {
            if (item == null)
                return;
            // CanAddItem returns true for every item; null items skip the notifications below.
            if (!CanAddItem(item))
            {
                throw new ArgumentException(ExceptionsRes.DatasetChannelCombinationExistsInReport);
            }

            OnPropertyChanged("SelectedItem");
            OnPropertyChanged("CanRefresh");
            OnPropertyChanged(StringLookup.A(1974708637));
        }

        public bool CanAddItem(ViewStateBase item)
        {
            return true;
        }

        #endregion

        private void SelectedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Mirrors a separate selection list onto the items: added entries get IsSelected set
            // and removed ones cleared, each only if its flag differs.
            if (e.NewItems != null)
            {
                foreach (ViewStateBase viewState in e.NewItems)
                {
                    if (viewState.IsSelected) continue;
                    viewState.IsSelected = true;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ViewStateBase viewState in e.OldItems)
                {
                    if (viewState.IsSelected)
                        viewState.IsSelected = false;
                }
            }

            OnPropertyChanged("SelectedItem");
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // Both the single-change path and OnCollectionChangedAM end here, so bulk additions
            // also refresh the format, the window and Datasets.
            OnDatasetCollectionChanged();
        }

        protected override void OnCollectionChangedAM(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChangedAM(e);
            OnDatasetCollectionChanged();
        }

        private void OnDatasetCollectionChanged()
        {
            // The format update runs first, so _millisecondRoundDigits already matches the current
            // datasets when any StartTime or EndTime set afterwards is rounded.
            UpdateDateTimeFormat();
            // A default DateTime on either end means the window was never set, so it is fitted to
            // the data's extents.
            if (StartTime == new DateTime() || EndTime == new DateTime())
            {
                DateRangeVM.ZoomSliceToExtents.Execute(null);
            }
            OnPropertyChanged("Datasets");
        }

        // Use this method to generate the proper DateTime format
        public void UpdateDateTimeFormat()
        {
            // With no datasets, the format and rounding digits stay as they were.
            if (Datasets.Count() > 0)
            {
                // The smallest reading rate among all datasets sets both the fractional-second
                // part of the format and the rounding digits, so the window is as fine as the
                // fastest device.
                var minReadingRate = Datasets.Min(a => a.Device.ReadingRate.Seconds);
                var timeBase = MTReport.GetTimeBaseString(minReadingRate);
                _millisecondRoundDigits = MTReport.GetNumberofSigDigits(minReadingRate);
                DateFormat = $"{Helpers.GetShortDateFormat()} HH:mm:ss.{timeBase}";
            }
        }

        internal DateTime RoundDate(DateTime time)
        {
            // Rounding is done in UTC, and a non-UTC input is converted back to local time
            // afterwards; ToUniversalTime treats an Unspecified input as local, so it comes back
            // as Local.
            bool wasUTC = time.Kind == DateTimeKind.Utc;
            DateTime utcTime = wasUTC ? time : time.ToUniversalTime();

            //Need to round to whatever time series is being displayed. Can use Truncate or Round.
            DateTime rounded = utcTime;
            double fraction = (rounded.Ticks % TimeSpan.TicksPerSecond) / (double)TimeSpan.TicksPerSecond;
            // Math.Round rounds midpoints to even. Example with 2 digits: 12:00:00.4567 gives a
            // fraction of 0.4567, rounded to 0.46; the sub-second ticks are dropped and 4,600,000
            // ticks added back, giving 12:00:00.46. A fraction of 0.996 rounds to 1.0 and carries
            // into the next second.
            var roundedFraction = Math.Round(fraction, _millisecondRoundDigits);
            rounded = rounded.AddTicks(-(rounded.Ticks % TimeSpan.TicksPerSecond));
            rounded = rounded.AddTicks((long)(roundedFraction * TimeSpan.TicksPerSecond));
            if (!wasUTC)
                rounded = rounded.ToLocalTime();
            return rounded;
        }

        /// <summary>
        /// A collection read back whole holds the date range it was stored with, which is tied to
        /// it again.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Null when the collection was stored before DateRangeVM was ever read; in that case
            // DateRangeVM creates one lazily.
            _dateRangeViewModel?.Tie(this);
        }

        #endregion
    }

    [Serializable]
    public class DGPAnnotation : NotifyPropertyChangedBase
    {
        #region Private Fields

        /// <summary>
        /// Not serialized, so a deserialized annotation has no VSAnnotation until one is assigned,
        /// and DGPAnnotationViewModel's constructor reads it.
        /// </summary>
        [NonSerialized]
        private VSAnnotation _VSAnnotation;
        private Point _annotationLocation;
        private bool _IsSticky;

        #endregion

        #region Constructor

        /// <summary>
        /// One generator for every annotation, so annotations made in quick succession get
        /// different offsets.
        /// </summary>
        private static readonly Random rnd = new Random();

        public DGPAnnotation(VSAnnotation annotation)
        {
            _VSAnnotation = annotation;
            // Each axis gets an offset in [-100, 100); a draw of 0.75 gives 0.75 * 200 - 100 = 50.
            AnnotationLocation = new Point((rnd.NextDouble() * 200) - 100, (rnd.NextDouble() * 200) - 100);
        }

        #endregion

        #region Properties

        public VSAnnotation VSAnnotation { get => _VSAnnotation; set => _VSAnnotation = value; }

        public Point AnnotationLocation
        {
            get => _annotationLocation;
            set
            {
                // Setting an equal value raises no PropertyChanged, and IsSticky follows the same
                // rule.
                if (value == _annotationLocation) return;
                _annotationLocation = value;
                OnPropertyChanged("AnnotationLocation");
            }
        }

        public bool IsSticky
        {
            get => _IsSticky;
            set
            {
                if (value == _IsSticky) return;
                _IsSticky = value;
                OnPropertyChanged("IsSticky");
            }
        }

        #endregion
    }
}
