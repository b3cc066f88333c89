/*
 * Holds a statistics report: a saved list of statistics, plus rows built on demand for each
 * visible child view. The rows are rebuilt whenever views are added or removed or a view's Visible
 * property changes. Edits to the statistics list are pushed into every existing row and mark the
 * report modified. Neither the rows nor the view are saved, so both are rebuilt after loading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Statistics.StatTypes;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// The statistics report: its statistics, each worked out for every visible channel over the
    /// report's date range.
    /// </summary>
    [Serializable]
    public class MTStatisticsView : MTReport
    {
        private ObservableCollection<Statistic> _statistics;

        /// <summary>
        /// Stays null until Rows is first read, and RefreshRows does nothing while it is null.
        /// </summary>
        [NonSerialized]
        private ObservableCollection<StatisticsGridRow> _rows;

        [NonSerialized]
        private object _view;

        /// <summary>A new report starts with the default statistics.</summary>
        public MTStatisticsView()
        {
            // A new report gets clones of the preferred defaults rather than the same objects.
            Statistics = new ObservableCollection<Statistic>(Preferences.DefaultStatistics.Select(s => (Statistic)s.Clone()));
        }

        protected MTStatisticsView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Assigning through the setter gives the loaded collection the change handler.
            Statistics = (ObservableCollection<Statistic>)info.GetValue("Statistics", typeof(ObservableCollection<Statistic>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Statistics", _statistics, typeof(ObservableCollection<Statistic>));
        }

        public override object Content
        {
            // Created on first read and cached; because it is not saved, a loaded report builds it
            // again.
            get { return _view ?? (_view = new StatisticsWindow(this)); }
        }

        public ObservableCollection<Statistic> Statistics
        {
            get { return _statistics; }
            private set
            {
                _statistics = value;
                _statistics.CollectionChanged += Statistics_CollectionChanged;
            }
        }

        /// <summary>A row for each visible channel.</summary>
        public ObservableCollection<StatisticsGridRow> Rows
        {
            get
            {
                if (_rows == null)
                {
                    _rows = new ObservableCollection<StatisticsGridRow>();
                    RefreshRows();
                }
                return _rows;
            }
        }

        public void RefreshRows()
        {
            // Until Rows has been read there are no rows to rebuild, and Rows builds them itself
            // on first read.
            if (_rows == null)
                return;
            // Old rows are disposed before the list is cleared.
            foreach (StatisticsGridRow row in _rows)
                row.Dispose();
            _rows.Clear();
            // Each row shares the report's date range and its one statistics list.
            foreach (ViewStateBase view in Children.Where(v => v.Visible))
                _rows.Add(new StatisticsGridRow(view, Children.DateRangeVM, _statistics));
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
            // Only a Visible change alters which rows exist; other property changes keep the rows.
            if (args.PropertyName == nameof(ViewStateBase.Visible))
                RefreshRows();
        }

        private void Statistics_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_rows != null)
            {
                foreach (StatisticsGridRow row in _rows)
                {
                    // A Replace change carries both old and new items, so a row can have
                    // statistics removed and then added in one event.
                    if (e.OldItems != null)
                        row.Stats.Remove(e.OldItems.Cast<Statistic>());
                    if (e.NewItems != null)
                        row.Stats.Add(e.NewItems.Cast<Statistic>(), row.View);
                }
            }
            // The report is marked modified even when no rows have been built yet.
            Modified = true;
        }

        /// <summary>
        /// Rows are disposed and cleared before the base report is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (_rows != null)
            {
                foreach (StatisticsGridRow row in _rows)
                    row.Dispose();
                _rows.Clear();
            }
            base.Dispose();
        }
    }
}
