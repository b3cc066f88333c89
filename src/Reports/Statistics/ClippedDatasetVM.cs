using MTCommon;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// Used to limit what parts of a ViewState's Value list are calculated.
    /// </summary>
    public class ClippedDatasetVM : NotifyPropertyChangedBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Time and Value lists to clip.
        /// </summary>
        private ViewStateBase _ViewState;

        /// <summary>
        /// Used to limit the starting and ending points.
        /// </summary>
        private DateRangeViewModel _DateRange;

        /// <summary>
        /// Fires after the Values have been updated.
        /// </summary>
        public event EventHandler ValuesUpdateEvent;

        /// <summary>
        /// Used to watch for changes within the DateRange
        /// </summary>
        private PropertyObserver<DateRangeViewModel> _DateRangeObserver;

        /// <summary>
        /// The list of clipped Values that are being processed.
        /// </summary>
        private FakeList<DBox> _Values;

        /// <summary>
        /// The position the data stream should end.
        /// </summary>
        private int _EndIndex;

        /// <summary>
        /// The position the data stream should start.
        /// </summary>
        private int _StartIndex;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClippedDatasetVM"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="rangeModel">The range model.</param>
        public ClippedDatasetVM(ViewStateBase view, DateRangeViewModel rangeModel)
        {
            // DateRange must be set before the observer and BuildValues below, since both read it
            // through this property.
            this.DateRange = rangeModel;

            this.ViewState = view;
            // Values wraps the view's own list, so later StartIndex and EndIndex changes only move
            // its window over that list.
            this.Values = new FakeList<DBox>(view.Values);

            // Any change to StartDate, EndDate or Visible rebuilds the window; Dispose unregisters
            // these same three properties.
            this._DateRangeObserver = new PropertyObserver<DateRangeViewModel>(rangeModel)
                .RegisterHandler(n => n.StartDate, n => BuildValues())
                .RegisterHandler(n => n.EndDate, n => BuildValues())
                .RegisterHandler(n => n.Visible, n => BuildValues());

            // Points added to or removed from the view also rebuild the window, so the indexes
            // stay within the current list.
            this.ViewState.ViewPointsChanged += new EventHandler<ViewPointsChangedEventArgs>(ViewState_ViewPointsChanged);

            // Computes the first window here because the handlers only react to later changes.
            this.BuildValues();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Contains the times and values available for statistics.
        /// </summary>
        public ViewStateBase ViewState
        {
            get
            {
                return _ViewState;
            }
            private set
            {
                _ViewState = value;
            }
        }

        /// <summary>
        /// Stips off the beginning and end of a dataset
        /// </summary>
        public DateRangeViewModel DateRange
        {
            get
            {
                return _DateRange;
            }
            private set
            {
                _DateRange = value;
            }
        }

        /// <summary>
        /// Gets the values after the filter.
        /// </summary>
        public FakeList<DBox> Values
        {
            get { return _Values; }
            set
            {
                if (value == _Values)
                    return;
                _Values = value;
                OnPropertyChanged(() => Values);
            }
        }

        /// <summary>
        /// Gets the index in data stream that the end point will be placed.
        /// </summary>
        public int EndIndex
        {
            get { return _EndIndex; }
            set
            {
                //This will handle time date filters.
                Values.End = value;
                // Values.End is written before this equality check, so the FakeList is updated
                // even when the stored index did not change.
                if (value == _EndIndex)
                    return;
                _EndIndex = value;
                OnPropertyChanged(() => this.EndIndex);
            }
        }

        /// <summary>
        /// Gets the index in data stream that the start point will be placed.
        /// </summary>
        public int StartIndex
        {
            get { return _StartIndex; }
            set
            {
                //This will handle time date filters.
                Values.Start = value;
                // Values.Start is likewise written before the equality check, keeping the FakeList
                // in step with every assignment.
                if (value == _StartIndex)
                    return;
                _StartIndex = value;
                OnPropertyChanged(() => this.StartIndex);
            }
        }

        #endregion Properties

        /// <summary>
        /// Handles the ViewPointsChanged event of the ViewState control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ViewPointsChangedEventArgs"/> instance containing the event data.</param>
        private void ViewState_ViewPointsChanged(Object sender, ViewPointsChangedEventArgs e)
        {
            BuildValues();
        }

        /// <summary>
        /// Raises the <see cref="E:ValuesUpdateEvent"/> event.
        /// </summary>
        private void OnValuesUpdated()
        {
            if (ValuesUpdateEvent != null)
                ValuesUpdateEvent(this, new EventArgs());
        }

        /// <summary>
        /// Finds the position of the first time index that is greater than or equal to the specified date.
        /// Assumes there are overlaps.
        /// </summary>
        /// <param name="gtDate">The date that the returned position should be greater than or equal to.</param>
        /// <param name="times">The list of times to search.</param>
        /// <returns>The position of the first value that is greater than or equal to the specified date.</returns>
        public int SearchForTimeIndexGreaterThan(DateTime gtDate, IList<DateTime> times)
        {
            // The caller must ensure gtDate is not after the last time; otherwise i runs past the
            // end and times[i] throws.
            int i = 0;
            DateTime universialGTDate = gtDate.ToUniversalTime();
            // A linear scan; for times {1,2,3} and gtDate 2 it stops at index 1.
            while (universialGTDate > times[i].ToUniversalTime())
                i++;

            return i;
        }

        /// <summary>
        /// Finds the position of the last time index that is less than or equal to the specified date.
        /// Assumes there are overlaps.
        /// </summary>
        /// <param name="ltDate">The date that the position should be less than or equal to.</param>
        /// <param name="times">The list of times to search.</param>
        /// <returns>The position of the first value that is less than or equal to the specified date.</returns>
        public int SearchForTimeIndexLessThan(DateTime ltDate, IList<DateTime> times)
        {
            // The caller must ensure ltDate is not before the first time; otherwise i drops below
            // zero and times[i] throws.
            int i = times.Count - 1;
            DateTime universialLTDate = ltDate.ToUniversalTime();
            // For times {1,2,3} and ltDate 2 the scan stops at index 1, the last time not after
            // ltDate.
            while (universialLTDate < times[i].ToUniversalTime())
                i--;

            return i;
        }

        /// <summary>
        /// Builds the values.
        /// </summary>
        public void BuildValues()
        {
            // When the range is hidden, the else branch selects the whole dataset.
            if (this.DateRange.Visible)
            {
                //Convert the time to UTC for our sanity!!
                DateTime startTime = this.DateRange.StartDate.ToUniversalTime();
                DateTime endTime = this.DateRange.EndDate.ToUniversalTime();

                //Check to see if the range falls outside what will be filtered.
                if (this.ViewState.Values.Count == 0
                || (startTime > this.ViewState.Time.Last().ToUniversalTime()
                || endTime <= this.ViewState.Time.First().ToUniversalTime()))
                {
                    // StartIndex is assigned before EndIndex in every branch.
                    this.StartIndex = 0;
                    this.EndIndex = 0;
                }
                else
                {
                    //Use the time to find where the filter should start
                    this.StartIndex = this.SearchForTimeIndexGreaterThan(startTime, this.ViewState.Time);

                    //move the end index back up to the point where the times are less than the end time
                    //EndIndex is now one past the item we are "searching" for
                    this.EndIndex = Math.Max(this.StartIndex, this.SearchForTimeIndexLessThan(endTime, this.ViewState.Time) + 1);
                }

                // Listeners are notified after every rebuild, even when the indexes did not
                // change.
                this.OnValuesUpdated();
            }
            else
            {
                this.StartIndex = 0;
                this.EndIndex = this.ViewState.Values.Count;
                this.OnValuesUpdated();
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The handler is removed before ViewState is cleared, because after that it can no
            // longer be reached for unsubscribing.
            if (this.ViewState != null)
                this.ViewState.ViewPointsChanged -= new EventHandler<ViewPointsChangedEventArgs>(this.ViewState_ViewPointsChanged);
            this.ViewState = null;

            if (this._DateRangeObserver != null)
            {
                this._DateRangeObserver
                .UnregisterHandler(n => n.StartDate)
                .UnregisterHandler(n => n.EndDate)
                .UnregisterHandler(n => n.Visible);
            }
            this._DateRangeObserver = null;

            // Values is set through the property, so listeners receive a change notification with
            // a null list.
            this.Values = null;
            this.DateRange = null;
        }
    }
}
