// Stand-in for the temperature units of VelleNix.Units (the VelleNix device SDK, not available).
// The reference is the kelvin.
using System;
using VelleNix.Configuration;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class Temperature : Unit
    {
        internal Temperature(UnitBase unitBase, string label, string description, double scale, double offset)
            : base(unitBase, UnitType.Temperature, Kind.Temperature, label, description, scale, offset)
        {
        }

        /// <summary>
        /// The voltage a thermocouple of the given type gives at this temperature, its cold
        /// junction being at the ambient temperature.
        /// </summary>
        public double ConvertReadingToVoltage(double reading, ThermocoupleTypes thermocoupleType, double ambient, Temperature ambientUnit, VoltageTC to)
        {
            return Convert(reading, to, TemperatureConversionMethod.Thermocouple, thermocoupleType, ambient, ambientUnit);
        }
    }

    [Serializable]
    public sealed class TemperatureC : Temperature
    {
        public static TemperatureC Instance { get; } = new TemperatureC();

        private TemperatureC() : base(UnitBase.TemperatureC, "°C", "Celsius", 1.0, 273.15) { }
    }

    [Serializable]
    public sealed class TemperatureF : Temperature
    {
        public static TemperatureF Instance { get; } = new TemperatureF();

        private TemperatureF() : base(UnitBase.TemperatureF, "°F", "Fahrenheit", 5.0 / 9.0, 459.67 * 5.0 / 9.0) { }
    }

    [Serializable]
    public sealed class TemperatureK : Temperature
    {
        public static TemperatureK Instance { get; } = new TemperatureK();

        private TemperatureK() : base(UnitBase.TemperatureK, "K", "Kelvin", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class TemperatureR : Temperature
    {
        public static TemperatureR Instance { get; } = new TemperatureR();

        private TemperatureR() : base(UnitBase.TemperatureR, "°R", "Rankine", 5.0 / 9.0, 0.0) { }
    }
}
