/*
 * Builds the grid report's rows by merging every channel's readings on their UTC time and adding a
 * row for each time marker, all sorted by time. Rows are built lazily on the first read of List
 * and rebuilt whenever views, units, value formats or markers change. Changes to the start, the
 * end or the range switch only recompute each row's visibility. The rows and the view are not
 * serialized, so a restored report builds them again on demand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// The grid report: a row for each time at which its channels have readings, one column a
    /// channel, with a row for each time marker; rows outside the date range are hidden while the
    /// range is on.
    /// </summary>
    [Serializable]
    public class MTGrid : MTReport
    {
        [NonSerialized]
        private ObservableCollection<MTGridRow> _rows;

        [NonSerialized]
        private object _view;

        public MTGrid()
        {
            ((INotifyPropertyChanged)Children).PropertyChanged += Children_PropertyChanged;
        }

        protected MTGrid(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ((INotifyPropertyChanged)Children).PropertyChanged += Children_PropertyChanged;
        }

        public override object Content
        {
            // The view is created on first use and kept for later reads.
            get { return _view ?? (_view = new MTGridView(this)); }
        }

        /// <summary>Whether the grid shows an alarms column; its view has none.</summary>
        public bool ColVisibleAlarms { get; set; }

        /// <summary>The rows, by time, as the view and the exporters read them.</summary>
        public ObservableCollection<MTGridRow> List
        {
            get
            {
                // Until List is first read RefreshRows returns at once, so changes made before
                // then cost no rebuild.
                if (_rows == null)
                {
                    _rows = new ObservableCollection<MTGridRow>();
                    RefreshRows();
                }
                return _rows;
            }
        }

        /// <summary>
        /// Builds the rows again from the channels and the markers.
        /// </summary>
        public void RefreshRows()
        {
            if (_rows == null)
                return;
            // Old rows that hold resources are disposed before the list is cleared.
            foreach (IDisposable row in _rows.OfType<IDisposable>())
                row.Dispose();
            _rows.Clear();

            List<ViewStateBase> views = Children.ToList();
            // Keyed by UTC time so channels reporting the same instant share one row; two channels
            // with readings at 10:00 give one row holding both values, and a third channel with no
            // reading then has an empty string in its column.
            var readings = new SortedDictionary<DateTime, string[]>();
            for (int column = 0; column < views.Count; column++)
            {
                ViewStateBase view = views[column];
                // Stops at the shorter of the value and time lists, so a reading that lacks its
                // partner is skipped.
                for (int i = 0; i < view.Values.Count && i < view.Time.Count; i++)
                {
                    DateTime time = view.Time[i].ToUniversalTime();
                    if (!readings.TryGetValue(time, out string[] values))
                        readings.Add(time, values = Enumerable.Repeat(string.Empty, views.Count).ToArray());
                    values[column] = string.Format(CultureInfo.CurrentCulture, view.ValueStringFormat, view.Values[i].Value);
                }
            }

            // Each marker becomes a row of its own, even at a time that already has readings;
            // OrderBy keeps the input order for equal times, so reading rows come before marker
            // rows at the same instant.
            var rows = readings.Select(r => (MTGridRow)new MTGridReadingRow(r.Key.ToLocalTime(), r.Value))
                .Concat(TimeMarkerCollections.SelectMany(c => c.Markers).Select(m => new MTGridMarkerRow(m)))
                .OrderBy(r => r.Time.ToUniversalTime());
            foreach (MTGridRow row in rows)
                _rows.Add(row);
            UpdateRowVisibility();
        }

        private void UpdateRowVisibility()
        {
            DateTime start = Children.StartTime.ToUniversalTime(), end = Children.EndTime.ToUniversalTime();
            foreach (MTGridRow row in _rows)
            {
                DateTime time = row.Time.ToUniversalTime();
                // With the range switch off every row shows; with it on, only rows whose time lies
                // between start and end inclusive.
                row.Visibility = !Children.TimeVisibility || (time >= start && time <= end) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        protected override void ViewStateAdded(IList<ViewStateBase> addedViews)
        {
            base.ViewStateAdded(addedViews);
            RefreshRows();
        }

        protected override void ViewStateRemoved(IList<ViewStateBase> removedViews)
        {
            base.ViewStateRemoved(removedViews);
            RefreshRows();
        }

        protected override void OnViewPropertyChanged(ViewStateBase view, PropertyChangedEventArgs args)
        {
            base.OnViewPropertyChanged(view, args);
            // Only these two properties change the text of the cells, so other changes to a view
            // cause no rebuild.
            if (args.PropertyName == nameof(ViewStateBase.Unit) || args.PropertyName == nameof(ViewStateBase.ValueStringFormat))
                RefreshRows();
        }

        protected override void ProcessAddTimeMarker(TimeMarker marker)
        {
            base.ProcessAddTimeMarker(marker);
            RefreshRows();
        }

        protected override void ProcessRemoveTimeMarker(TimeMarker marker)
        {
            base.ProcessRemoveTimeMarker(marker);
            RefreshRows();
        }

        private void Children_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Before List is first read there are no rows to update.
            if (_rows != null && (e.PropertyName == "StartTime" || e.PropertyName == "EndTime" || e.PropertyName == "TimeVisibility"))
                UpdateRowVisibility();
        }
    }
}
