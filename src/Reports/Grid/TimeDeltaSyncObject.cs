/*
 * Holds the shared time frame for relative-time display: an epoch, a start and end time and a
 * minimum time step. From these it builds a composite format string for TimeSpan values. Every
 * setter that actually changes its value rebuilds TimeFormatString, so the string stays null until
 * one of them changes a field. GetTimeSpanString then formats any instant as its offset from the
 * epoch.
 */
using System;
using System.Text;

namespace LORRIRIA.Reports.Grid
{
    public class TimeDeltaSyncObject
    {
        DateTime _epoch, _startTime, _endTime;
        double _timeDelta;
        string _tsFormatString;

        public DateTime Epoch
        {
            get { return _epoch; }
            set
            {
                if (_epoch != value)
                {
                    _epoch = value;
                    UpdateTimeFormatString();
                }
            }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    UpdateTimeFormatString();
                }
            }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    UpdateTimeFormatString();
                }
            }
        }

        public TimeSpan TimeRange
        {
            get { return EndTime - StartTime; }
        }

        public double MinTimeDeltaSeconds
        {
            get { return _timeDelta; }
            set
            {
                if (_timeDelta != value)
                {
                    _timeDelta = value;
                    UpdateTimeFormatString();
                }
            }
        }

        public TimeSpan MaxFromEpoch
        {
            get
            {
                // The larger distance from the epoch to either end decides which units the format
                // needs; for example, start 10:00, end 10:05 and epoch 10:01 give 1 and 4 minutes,
                // so 4 minutes is returned.
                TimeSpan left = (Epoch - StartTime);
                TimeSpan right = (EndTime - Epoch);
                return left > right ? left : right;
            }
        }

        public string TimeFormatString
        {
            get { return _tsFormatString; }
            private set { _tsFormatString = value; }
        }

        private void UpdateTimeFormatString()
        {
            // A field is added for each unit the span reaches, followed by one 'f' per digit
            // counted for the minimum step; with the 4-minute span and 3 digits the result is
            // {0:mm\:ss\.fff}.
            TimeSpan range = MaxFromEpoch;
            StringBuilder tsBuilder = new StringBuilder("{0:");
            if (Math.Abs(range.TotalDays) >= 1D)
                tsBuilder.Append("dd\\.");
            if (Math.Abs(range.TotalHours) >= 1d)
                tsBuilder.Append("hh\\:");
            if (Math.Abs(range.TotalMinutes) >= 1d)
                tsBuilder.Append("mm\\:");
            if (Math.Abs(range.TotalSeconds) >= 1d)
                tsBuilder.Append("ss\\.");
            int digits = MTReport.GetNumberofSigDigits(MinTimeDeltaSeconds);
            if (digits > 0)
                tsBuilder.Append("" + new string('f', digits));
            tsBuilder.Append("}");
            TimeFormatString = tsBuilder.ToString();
        }

        public string GetTimeSpanString(DateTime current)
        {
            // Both times are converted to UTC before subtracting, so local and UTC inputs line up.
            // Custom TimeSpan formats print no sign, so the sign comes from the prefix, and a zero
            // offset also gets '-#'.
            TimeSpan ts = current.ToUniversalTime() - Epoch.ToUniversalTime();
            if (ts.TotalMilliseconds > 0)
                return "#" + string.Format(TimeFormatString, ts);
            return "-#" + string.Format(TimeFormatString, ts);
        }

    }
}
