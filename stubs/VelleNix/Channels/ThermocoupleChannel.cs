// Stand-in for VelleNix.Channels.ThermocoupleChannel (the VelleNix device SDK, not available): a
// channel that measures a thermocouple's voltage and shows it as a temperature.
using MTCommon;
using VelleNix.Configuration;
using VelleNix.Units;

namespace VelleNix.Channels
{
    public class ThermocoupleChannel : Channel
    {
        private readonly Device _device;

        internal ThermocoupleChannel(Device device, string name, string description)
            : base(name, description, TCMillivolts.Instance, TemperatureC.Instance, true)
        {
            _device = device;
        }

        public override bool HasThermocouple
        {
            get { return true; }
        }

        public override Unit DisplayUnit
        {
            get { return ThermocoupleType.IsTemperature() ? (Unit)TemperatureC.Instance : SensorUnit; }
        }

        public ThermocoupleTypes ThermocoupleType
        {
            get { return _device.ThermocoupleType; }
        }

        /// <summary>
        /// The temperatures the thermocouple type covers, in the display unit.
        /// </summary>
        public Range TemperatureRange
        {
            get
            {
                return new Range(TemperatureC.Instance.Convert(Thermocouple.Minimum(ThermocoupleType), DisplayUnit),
                                 TemperatureC.Instance.Convert(Thermocouple.Maximum(ThermocoupleType), DisplayUnit));
            }
        }

        internal override double Calibrate(double sensorValue, double coldJunctionCelsius)
        {
            if (!ThermocoupleType.IsTemperature())
                return base.Calibrate(sensorValue, coldJunctionCelsius);
            double measured = SensorUnit.Convert(sensorValue, CalibrationUnit, TemperatureConversionMethod.Thermocouple, ThermocoupleType, coldJunctionCelsius, TemperatureC.Instance);
            double corrected = (measured - Offset) / Gain;
            return CalibrationUnit.Convert(corrected, DisplayUnit, TemperatureConversionMethod.Thermocouple, ThermocoupleType, coldJunctionCelsius, TemperatureC.Instance);
        }
    }
}
