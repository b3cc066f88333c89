using System;
using MTCommon;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Exposes Start/End of the horizontal time scale
    /// </summary>
    public sealed class HorizontalScaleInfo : NotifyPropertyChangedBase
    {
        private DateTime _start;
        /// <summary>
        /// Start time of horizontal scale
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            set
            {
                // Equal values return early so bound views are not notified, and do not loop, when
                // a value is written back unchanged.
                if (_start.Equals(value))
                {
                    return;
                }
                _start = value;
                OnPropertyChanged("Start");
            }
        }

        private DateTime _end;
        /// <summary>
        ///     End time of the horizontal scale
        /// </summary>
        public DateTime End
        {
            get { return _end; }
            set
            {
                if (_end.Equals(value))
                {
                    return;
                }
                _end = value;
                OnPropertyChanged("End");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LORRIRIA.Reports.Graph.HorizontalScaleInfo"/> class.
        /// </summary>
        public HorizontalScaleInfo(DateTime start, DateTime end)
        {
            // Written to the fields directly, so construction raises no change notification. Start
            // is not checked against End, so an inverted window is accepted.
            _start = start;
            _end = end;
        }
    }
}
