/*
 * Builds one report row per channel: the row clips the channel's readings to the date range and
 * keeps one result per statistic, keyed by the statistic's unique name. A result is worked out as
 * soon as it is made, again for every result whenever the clipped readings update, and again for
 * one result whenever its own statistic's settings change. The row owns the clipped view and the
 * results; the results only borrow the view. Dispose takes these apart in the reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Statistics.StatTypes;
using MTCommon;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// A channel's row of the statistics report: each statistic's result over the channel's
    /// readings in the date range.
    /// </summary>
    public class StatisticsGridRow : IDisposable
    {
        /// <summary>
        /// The view is made before the results because each StatisticResult computes straight away
        /// in its constructor against it.
        /// </summary>
        public StatisticsGridRow(ViewStateBase viewState, DateRangeViewModel range, IEnumerable<Statistic> statistics)
        {
            View = new ClippedDatasetVM(viewState, range);
            Stats = new StatisticResults();
            Stats.Add(statistics, View);
            // From here on, any update of the clipped readings recomputes every result; Dispose
            // removes this handler first.
            View.ValuesUpdateEvent += View_ValuesUpdateEvent;
        }

        /// <summary>The channel's readings in the date range.</summary>
        public ClippedDatasetVM View { get; }

        public string Name
        {
            get { return View.ViewState.ChannelHeaderText; }
        }

        public bool Visible
        {
            get { return View.ViewState.Visible; }
        }

        /// <summary>The results, by the statistics' unique names.</summary>
        public StatisticResults Stats { get; }

        private void View_ValuesUpdateEvent(object sender, EventArgs e)
        {
            Stats.Refresh();
        }

        public void Dispose()
        {
            View.ValuesUpdateEvent -= View_ValuesUpdateEvent;
            // Statistics is a list copied from the dictionary, so Remove can delete entries while
            // it walks that copy; each removed result also stops listening to its statistic.
            Stats.Remove(Stats.Statistics);
            // The view goes last, once neither the row nor any result listens to it.
            View.Dispose();
        }
    }

    /// <summary>
    /// A row's results, found by a statistic's unique name; null for a statistic the row lacks.
    /// </summary>
    public class StatisticResults
    {
        /// <summary>
        /// A second statistic with the same unique name overwrites the first one's entry, so a row
        /// holds at most one result per name.
        /// </summary>
        private readonly Dictionary<string, StatisticResult> _results = new Dictionary<string, StatisticResult>();

        public StatisticResult this[string uniqueName]
        {
            get
            {
                StatisticResult result;
                // An absent name gives null rather than throwing; a null name still throws, as
                // Dictionary does for null keys.
                return _results.TryGetValue(uniqueName, out result) ? result : null;
            }
        }

        internal IEnumerable<Statistic> Statistics
        {
            // A snapshot list, so callers may add or remove results while walking it.
            get { return _results.Values.Select(r => r.Statistic).ToList(); }
        }

        internal void Add(IEnumerable<Statistic> statistics, ClippedDatasetVM view)
        {
            foreach (Statistic statistic in statistics)
                _results[statistic.UniqueName] = new StatisticResult(statistic, view);
        }

        internal void Remove(IEnumerable<Statistic> statistics)
        {
            foreach (Statistic statistic in statistics)
            {
                StatisticResult result = this[statistic.UniqueName];
                // Statistics the row doesn't hold are skipped, so removing twice does nothing.
                if (result == null)
                    continue;
                // Disposed before it is dropped so the statistic's CalculationChanged no longer
                // reaches a result that is gone.
                result.Dispose();
                _results.Remove(statistic.UniqueName);
            }
        }

        internal void Refresh()
        {
            foreach (StatisticResult result in _results.Values)
                result.Refresh();
        }
    }

    /// <summary>
    /// A statistic's result over a channel's clipped readings, worked out again when the
    /// statistic's settings change.
    /// </summary>
    public class StatisticResult : NotifyPropertyChangedBase, IDisposable
    {
        private readonly ClippedDatasetVM _view;
        private object _result;

        /// <summary>
        /// Subscribing and then computing once means Result is filled from construction on, and
        /// changes after that are tracked.
        /// </summary>
        public StatisticResult(Statistic statistic, ClippedDatasetVM view)
        {
            Statistic = statistic;
            _view = view;
            statistic.CalculationChanged += Statistic_CalculationChanged;
            Refresh();
        }

        public Statistic Statistic { get; }

        public object Result
        {
            get { return _result; }
        }

        public void Refresh()
        {
            // Every refresh raises Result's change notification, even when the value is the same.
            _result = Statistic.GetResult(_view, true);
            OnPropertyChanged("Result");
        }

        private void Statistic_CalculationChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Only unhooks from the statistic; the view is shared by all results of the row and is
        /// disposed by the row.
        /// </summary>
        public void Dispose()
        {
            Statistic.CalculationChanged -= Statistic_CalculationChanged;
        }
    }
}
