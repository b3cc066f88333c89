/*
 * Immutable row for the time marker grid, holding a label, a time, its format string and the gap
 * since the previous marker.
 */
using System;

namespace LORRIRIA.Reports
{
    public sealed class TimeMarkerSummary
    {
        private string _label;
        private DateTime _time;
        private TimeSpan _elapsed;
        private string _timeFormat;

        public TimeMarkerSummary(string label, DateTime time, string timeFormat, TimeSpan elapsed)
        {
            _label = label;
            _time = time;
            _timeFormat = timeFormat;
            _elapsed = elapsed;
        }

        public string Label
        {
            get { return _label; }
        }

        public string Time
        {
            // Formats the stored time with the given format string each time the property is read.
            get { return _time.ToString(_timeFormat); }
        }

        public string TimeFormat
        {
            get { return _timeFormat; }
        }

        public TimeSpan Elapsed
        {
            get { return _elapsed; }
        }
    }
}
