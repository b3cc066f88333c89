/*
 * Rate of change of the clipped values per chosen time unit, taken either from the first and last
 * point or from the slope of a least-squares line. Changing the fit method or time unit marks the
 * calculation as changed, which switches Name from the base name to a formatted per-unit name and
 * notifies bindings.
 */
using MTCommon.Extensions;
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class ChangeOverTimeStatistic : Statistic
    {
        #region Properties

        public override string Name
        {
            // calcChanged starts false, so a new instance shows the base name until
            // OnCalculationChanged first runs.
            get { return calcChanged ? string.Format(Properties.StatisticsRes.ChangePerNameFormat, TimeDuration.GetDescription()) : base.Name; }
        }

        public LineFitMethod LineFitMethod
        {
            get
            {
                return _LineFitMethod;
            }
            set
            {
                if (value == _LineFitMethod) { return; }
                _LineFitMethod = value;
                OnPropertyChanged("LineFitMethod");
                OnCalculationChanged();
            }
        }

        public Duration TimeDuration
        {
            get
            {
                return _TimeDuration;
            }
            set
            {
                if (value == _TimeDuration) { return; }
                _TimeDuration = value;
                OnPropertyChanged("TimeDuration");
                OnCalculationChanged();
            }
        }

        protected override string NameResource
        {
            get { return "Delta/Time"; }
        }

        protected override string DescriptionResource
        {
            get { return "Richtung und Geschwindigkeit der Temperaturänderung."; }
        }

        private bool calcChanged;

        private LineFitMethod _LineFitMethod;

        private Duration _TimeDuration = Duration.Second;

        #endregion

        public ChangeOverTimeStatistic() { }

        protected override void OnCalculationChanged()
        {
            calcChanged = true;
            OnPropertyChanged("Name");
            base.OnCalculationChanged();
        }

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            // Both methods need at least two points; one point gives neither a span nor a slope.
            if (set.Values.Count < 2)
            {
                return "N/A";
            }

            if (LineFitMethod == LineFitMethod.Absolute)
            {
                // EndIndex is treated as exclusive, so the last point of the range is EndIndex -
                // 1.
                var valueDiff = set.ViewState.Values[set.EndIndex - 1].Value - set.ViewState.Values[set.StartIndex].Value;
                var timeDuration = DurationStatistic.GetDuration(set);
                double timeDiff = timeDuration.TotalSeconds;
                // Seconds are divided by TimeDuration's integer value, giving a count of those
                // units; e.g. 600 s with a value of 60 gives 10, so a rise of 10 yields 1 per
                // unit.
                timeDiff /= (int)TimeDuration;
                return FormatHighPrecisionDouble(set.ViewState, valueDiff / timeDiff, appendUnit);
            }
            else
            {
                double m, b;
                LeastSquaresFitLinear(set.ViewState.Time, set.Values, set.StartIndex, out m, out b);
                // The slope is per second because x is in seconds, so scaling by the unit's
                // integer value gives change per unit.
                return FormatHighPrecisionDouble(set.ViewState, m * (int)TimeDuration, appendUnit);
            }
        }

        public override object Clone()
        {
            var clone = new ChangeOverTimeStatistic();
            clone.LineFitMethod = LineFitMethod;
            clone.TimeDuration = TimeDuration;
            // Setters skip values equal to the current ones, so copying defaults would not set
            // calcChanged; this call makes the clone show the formatted name.
            clone.OnCalculationChanged();
            return clone;
        }

        /// <summary>
        /// y[i] pairs with x[i + xOffset], so x needs at least xOffset + y.Count entries; time is
        /// measured in UTC seconds from x[0], so intercept c refers to that instant.
        /// </summary>
        public static void LeastSquaresFitLinear(IList<DateTime> x, IList<DBox> y, int xOffset, out double m, out double c)
        {
            double X = 0, Y = 0, XY = 0, XX = 0;
            double n, det;
            for (int i = 0; i < y.Count; i++)
            {
                DateTime start;
                start = x[0].ToUniversalTime();
                double x1 = (x[i + xOffset].ToUniversalTime() - start).TotalSeconds;
                double y1 = y[i].Value;
                X += x1;
                Y += y1;
                XY += x1 * y1;
                XX += x1 * x1;
            }

            n = y.Count;
            det = n * XX - Math.Pow(X, 2);

            // det is zero when all x are equal or y is empty; both outputs are then 0 rather than
            // dividing by zero.
            if (det == 0)
            {
                c = 0;
                m = 0;
                return;
            }

            c = (XX * Y - X * XY) / det;
            m = (n * XY - X * Y) / det;
        }
    }
}
