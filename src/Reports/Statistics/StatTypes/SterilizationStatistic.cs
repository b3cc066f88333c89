/*
 * Sums a lethality value over a temperature trace. Each pair of adjacent readings in the clipped
 * range adds the rate 10^((T − Tref) / Z) for the lower of the two temperatures in °C, or zero
 * below Tmin. That rate is weighted by the interval length counted in units of trefSeconds.
 * Changing Tmin, Z, Tref or trefSeconds raises a calculation change so results are recomputed,
 * while DisplayData only raises a property change.
 */
using VelleNix.Units;
using System;
using System.Linq;
using System.Text;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public abstract class SterilizationStatistic : Statistic
    {
        #region Variables
        private bool _displayData;
        private double _Tmin;
        private double _Z;
        private double _Tref;
        private int _trefSeconds;
        #endregion

        #region Properties
        public bool DisplayData
        {
            get { return _displayData; }
            set
            {
                if (_displayData.Equals(value))
                {
                    return;
                }

                _displayData = value;
                this.OnPropertyChanged("DisplayData");
            }
        }
        public double Tmin
        {
            get { return this._Tmin; }
            set
            {
                if (value == this._Tmin)
                {
                    return;
                }

                this._Tmin = value;

                this.OnPropertyChanged("Tmin");
                OnCalculationChanged();
            }
        }
        public double Z
        {
            get { return this._Z; }
            set
            {
                if (value == this._Z)
                {
                    return;
                }

                this._Z = value;

                this.OnPropertyChanged("Z");
                OnCalculationChanged();
            }
        }
        public double Tref
        {
            get { return this._Tref; }
            set
            {
                if (value == this._Tref)
                {
                    return;
                }

                this._Tref = value;

                this.OnPropertyChanged("Tref");
                OnCalculationChanged();
            }
        }
        public int trefSeconds
        {
            get { return this._trefSeconds; }
            set
            {
                if (value == this._trefSeconds)
                {
                    return;
                }
                this._trefSeconds = value;

                this.OnPropertyChanged("trefSeconds");
                OnCalculationChanged();
            }
        }
        #endregion

        #region Methods
        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            // The result is only computed for temperature views; any other unit type gives "--".
            if (set.ViewState.Unit.Type != UnitType.Temperature)
                return "--";

            if (set.Values.Count == 0)
                return "--";

            // Calculations can be off because the data points are in the middle of the steps, not beginning or endings.
            TimeSpan span;
            // The interval weight divides by this span, so trefSeconds must be positive for the
            // result to be finite.
            var trefSpan = new TimeSpan(0, 0, this.trefSeconds);

            var lethalityMinutes = 0.0;

            // The loop pairs each index with its predecessor and stops before EndIndex; with
            // StartIndex 0 and EndIndex 3 it handles the pairs (0,1) and (1,2).
            for (int i = set.StartIndex + 1; i < set.EndIndex; i++)
            {
                // Both readings are converted to °C, the scale that Tmin and Tref are compared
                // against, and each interval is credited at its lower temperature.
                var temp = Math.Min(
                    set.ViewState.Unit.Convert(set.ViewState.Values[i].Value, TemperatureC.Instance),
                    set.ViewState.Unit.Convert(set.ViewState.Values[i - 1].Value, TemperatureC.Instance));
                span = set.ViewState.Time[i] - set.ViewState.Time[i - 1];
                // Example: Tref 121.1, Z 10 and a temperature of 111.1 give a rate of 10^-1 = 0.1;
                // a one-minute interval with trefSeconds 60 then adds 0.1.
                lethalityMinutes += Lethality(temp) * (span.TotalMinutes / trefSpan.TotalMinutes);
            }

            // Math.Round with two digits rounds midpoints to even before the value is turned into
            // text.
            var strResult = Math.Round(lethalityMinutes, 2).ToString();
            if (appendUnit)
                strResult += " " + this.UnitLabel;
            return strResult;
        }

        public double Lethality(double temperature)
        {
            if (temperature >= Tmin)
            {
                return Math.Pow(10, (temperature - Tref) / Z);
            }
            else
            {
                return 0.0;
            }
        }

        #endregion

        /// <summary>
        /// Defaults to the minute abbreviation; subclasses can override the label appended to the
        /// result.
        /// </summary>
        protected virtual string UnitLabel
        {
            get { return LORRIRIA.Properties.Resources.MinuteAbbreviation; }
        }

        public virtual bool CanDisplayAdditionalData
        {
            get
            {
                return true;
            }
        }
    }
}
