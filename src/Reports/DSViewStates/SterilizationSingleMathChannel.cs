/*
 * Accumulates lethality from one temperature channel. DoCalculation converts each pair of
 * neighbouring readings to Celsius and takes the lower temperature. At or above Tmin that
 * temperature gives the rate 10^((T − Tref)/Z), which is integrated over the time step in units of
 * trefSeconds. The running sum restarts at 0 when the temperature rises past Tmin. Tmin, Z, Tref
 * and trefSeconds are serialized by name, and changing any of them recalculates the channel and
 * marks it modified. GetUnit fixes the unit, and precision and resolution are set once and never
 * updated afterwards.
 */
using VelleNix;
using VelleNix.Properties;
using VelleNix.Units;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace LORRIRIA.Reports.DSViewStates
{
    public abstract partial class SterilizationSingleMathChannel : SingleMathChannel
    {
        /// <summary>
        /// Only the names found in info are restored, so a setting missing from the stream keeps
        /// its default. Restoring goes through the setters, which recalculate and set Modified.
        /// </summary>
        protected SterilizationSingleMathChannel(SerializationInfo info, System.Runtime.Serialization.StreamingContext ctx)
            : base(info, ctx)
        {
            SetTitle();
            InitializePrecisionResolution();

            // Restore the sterilization settings from the serialization values
            foreach (var val in info)
            {
                switch (val.Name)
                {
                    case "Tmin":
                        Tmin = info.GetDouble(val.Name);
                        break;
                    case "Z":
                        Z = info.GetDouble(val.Name);
                        break;
                    case "Tref":
                        Tref = info.GetDouble(val.Name);
                        break;
                    case "trefSeconds":
                        trefSeconds = info.GetInt32(val.Name);
                        break;
                }
            }
            // Cleared last, because the setters above marked the channel modified while restoring
            // it.
            Modified = false;
        }

        #region Members

        public override string Description
        {
            get
            {
                return LORRIRIA.Properties.StatisticsRes.SterilizationDescShort;
            }
        }

        private double _Tmin;
        public double Tmin
        {
            get { return _Tmin; }
            // Each of the four settings ignores an unchanged value; otherwise it notifies,
            // recalculates with the new value and marks the channel modified.
            set
            {
                if (value == _Tmin)
                    return;

                _Tmin = value;
                OnPropertyChanged("Tmin");
                Recalculate();
                Modified = true;
            }
        }

        private double _Z;
        public double Z
        {
            get { return _Z; }
            set
            {
                if (value == _Z)
                    return;

                _Z = value;
                OnPropertyChanged("Z");
                Recalculate();
                Modified = true;

            }
        }

        private double _Tref;
        public double Tref
        {
            get { return _Tref; }
            set
            {
                if (value == _Tref)
                    return;

                _Tref = value;
                OnPropertyChanged("Tref");
                Recalculate();
                Modified = true;

            }
        }

        private int _trefSeconds;
        public int trefSeconds
        {
            get { return _trefSeconds; }
            set
            {
                if (value == _trefSeconds)
                    return;

                _trefSeconds = value;
                OnPropertyChanged("trefSeconds");
                Recalculate();
                Modified = true;
            }
        }

        public bool CanDisplayAdditionalData { get { return false; } }

        #endregion

        #region methods

        public override void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Tmin", Tmin);
            info.AddValue("Z", Z);
            info.AddValue("Tref", Tref);
            info.AddValue("trefSeconds", trefSeconds);
        }

        protected virtual void SetTitle()
        {
            Title = LORRIRIA.Properties.MathChannelRes.TitleSterilization;
        }

        protected virtual void InitializeSterilizationValues()
        {
            // With these values a reading at Tref gives rate 1 per 60-second interval, and one 10
            // degrees lower gives 10^-1 = 0.1.
            Tmin = 100;
            Tref = 121.11111111111;
            Z = 10;
            trefSeconds = 60;
        }

        protected virtual void InitializePrecisionResolution()
        {
            Precision = 2;
            Resolution = 0.01;
        }

        protected override bool UpdateUnit(Unit baseUnit, Unit viewUnit)
        {
            var myUnit = GetUnit();
            // True when either unit had to be reset; both arguments are ignored, and both units
            // always end up as GetUnit's result.
            var changed = ViewBaseUnit != myUnit || Unit != myUnit;

            if (changed)
            {
                ViewBaseUnit = myUnit;
                Unit = myUnit;
            }

            return changed;
        }

        /// <summary>
        /// Always F perios.  Override to change.
        /// </summary>
        /// <returns></returns>
        protected virtual Unit GetUnit()
        {
            return VelleNix.Units.Lethality.Instance;
        }

        protected override void UpdatePrecisionResolution()
        {
            // F Resolution and Precision cannot be changed
        }


        protected override void DoCalculation(int startIndex)
        {
            var d = Dataset;

            // At least startIndex + 2 readings are needed, because each step pairs reading ind
            // with ind − 1, starting at startIndex + 1.
            if (d == null || d.Readings.Count <= (startIndex + 1))
                return;

            TimeSpan deltaTime, trefSpan = new TimeSpan(0, 0, trefSeconds);
            double integratedPoint, lowerPoint;

            var resolution = Dataset.Device.Channels[ChannelIndex].Resolution;
            // Continues from the last stored value, so an incremental call extends the running sum
            // instead of restarting it.
            double currentTime = (_values.Count > 0) ? _values.Last().Value : 0;
            for (int ind = startIndex + 1; ind < d.Readings.Count; ind++)
            {
                var channelValue = d.Readings[ind].ChannelValues[ChannelIndex];
                double pointTMinus1, pointT;

                // Both readings are converted to Celsius with the channel's resolution and rounded
                // to 12 decimals before they are compared with Tmin.
                pointTMinus1 = System.Math.Round(DatasetConversionHelper.ConvertSingleReading(ind - 1, Dataset, ChannelIndex, TemperatureC.Instance, resolution), 12);
                pointT = System.Math.Round(DatasetConversionHelper.ConvertSingleReading(ind, Dataset, ChannelIndex, TemperatureC.Instance, resolution), 12);
                // Evaluating the lower of the two temperatures gives the smaller rate for the
                // interval.
                lowerPoint = System.Math.Min(pointTMinus1, pointT);
                deltaTime = d.Time[ind] - d.Time[ind - 1];

                // Rising from at or below Tmin to above it restarts the sum, so each pass over
                // Tmin is integrated separately.
                if (pointTMinus1 <= Tmin && pointT > Tmin)
                    currentTime = 0;

                // Example: with trefSeconds 60, a 30-second step at Tref adds 10^0 × 0.5 = 0.5 to
                // the sum.
                integratedPoint = currentTime + (GetLethality(lowerPoint) * (deltaTime.TotalMinutes / trefSpan.TotalMinutes));
                currentTime = integratedPoint;
                // Stored with reading ind's status and time, and with ind − 1 as the last
                // argument.
                AddPoint(integratedPoint, channelValue.Status, d.Time[ind], ind - 1);
            }

            // Only values from startIndex onward are reported as changed.
            OnViewPointsChanged(_values.Skip(startIndex).ToArray());
        }

        private double GetLethality(double temperature)
        {
            // Below Tmin the rate is 0, so cooler intervals hold the sum without adding to it.
            if (temperature >= Tmin)
                return System.Math.Pow(10, (temperature - Tref) / Z);

            return 0.0;
        }
        #endregion
    }
}
