/*
 * Computes the Mean Kinetic Temperature of one channel's readings. Each reading is converted to
 * kelvin, and the terms exp(-ActivationEnergy/(GasConstant*T)) are averaged. The log of that mean
 * is turned back into a temperature in the channel's unit. Changing either constant raises a
 * property change and OnCalculationChanged. Both constants are written by GetObjectData and read
 * back by the serialization constructor under the same keys.
 */
using System;
using System.Linq;
using System.Text;
using MTCommon;
using System.ComponentModel;
using VelleNix.Units;
using LORRIRIA.Properties;
using LORRIRIA.Reports.DSViewStates;
using System.Runtime.Serialization;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// A single channel value representing the Mean Kinetic Temperature of that channel in a given range.
    /// </summary>
    [Serializable]
    public sealed class MeanKineticTemperatureValueLine : SingleChannelCalculatedValueLine
    {
        public MeanKineticTemperatureValueLine()
        {
        }
        /// <summary>
        /// The key strings must match those in GetObjectData, because GetDouble throws when a key
        /// is absent.
        /// </summary>
        MeanKineticTemperatureValueLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ActivationEnergy = info.GetDouble("_ActivationEnergy");
            GasConstant = info.GetDouble("_GasConstant");
        }
        public override string Name
        {
            get { return StatisticsRes.MeanKineticTemperatureName; }
        }

        public override string Description
        {
            get { return StatisticsRes.MeanKineticTemperatureDesc; }
        }

        protected override string DefaultDisplayLabel
        {
            get
            {
                return LineManagementRes.MeanKineticTemperatureDefaultLabel;
            }
        }
        
        double _ActivationEnergy = 83144.72;
        /// <summary>
        /// Activation energy used in the calculation, in the same units as <see cref="GasConstant"/>.
        /// The default value is 83144.72.
        /// </summary>
        public double ActivationEnergy
        {
            get { return _ActivationEnergy; }
            set
            {
                // Equal values return early, so no notification or recalculation runs.
                if (value == _ActivationEnergy)
                {
                    return;
                }
                _ActivationEnergy = value;
                OnPropertyChanged("ActivationEnergy");
                OnCalculationChanged();
            }
        }

        double _GasConstant = 8.314472;
        /// <summary>
        /// Gas constant used in the calculation. The default value is 8.314472.
        /// </summary>
        public double GasConstant
        {
            get { return _GasConstant; }
            set
            {
                if (value == _GasConstant)
                {
                    return;
                }
                _GasConstant = value;
                OnPropertyChanged("GasConstant");
                OnCalculationChanged();
            }
        }

        protected override double GetCalculatedValue()
        {
            var view = Channel.View;

            //return NaN if not a temperature channel
            if (view.Unit.Type != UnitType.Temperature)
            {
                return double.NaN;
            }

            var kelvin = 0.0;
            var sum1 = 0.0;
            foreach (var temp in view.Values.Select(a => a.Value))
            {
                // The exponent needs an absolute temperature, so 25 °C is used as 298.15 K.
                kelvin = view.Unit.Convert(temp, TemperatureK.Instance);
                sum1 += Math.Exp(-ActivationEnergy / (GasConstant * kelvin));
            }

            // The sum is zero when the channel has no values or every term underflows to zero;
            // this branch then avoids dividing by a zero count and taking the log of zero, and the
            // result is 0 K.
            if (sum1 <= 0)
            {
                sum1 = 0;
            }
            else
            {
                // With the defaults, ActivationEnergy/GasConstant is 10000 K; for readings that
                // are all 298.15 K the log of the mean is -10000/298.15, so the result is 298.15 K
                // again.
                sum1 = -(ActivationEnergy / GasConstant) / Math.Log(sum1 / view.Values.Count, Math.E);
            }

            // Converts the kelvin result back to the channel's unit, so the 0 K of the empty case
            // shows as -273.15 on a Celsius channel.
            sum1 = TemperatureK.Instance.Convert(sum1, view.Unit);
            return sum1;
        }

        protected override void UpdateCanBeVisible()
        {
            base.UpdateCanBeVisible();

            if (Channel != null)
            {
                // Keeps the base decision and also hides the line for non-temperature channels;
                // with no channel, the base result stands.
                CanBeVisible = CanBeVisible && Channel.View.Unit.Type == UnitType.Temperature;
            }
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_ActivationEnergy", ActivationEnergy);
            info.AddValue("_GasConstant", GasConstant);
        }
    }
}
