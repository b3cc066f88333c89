// Stand-in for the voltage units of VelleNix.Units (the VelleNix device SDK, not available): what
// a voltage input measures, a kind apart from the thermocouple voltages. The reference is the volt.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class VoltageUnit : Unit
    {
        internal VoltageUnit(UnitBase unitBase, string label, string description, double scale)
            : base(unitBase, UnitType.Voltage, Kind.Voltage, label, description, scale, 0.0)
        {
        }
    }

    [Serializable]
    public sealed class Volts : VoltageUnit
    {
        public static Volts Instance { get; } = new Volts();

        private Volts() : base(UnitBase.Volts, "V", "Volts", 1.0) { }
    }

    [Serializable]
    public sealed class Millivolts : VoltageUnit
    {
        public static Millivolts Instance { get; } = new Millivolts();

        private Millivolts() : base(UnitBase.Millivolts, "mV", "Millivolts", 1e-3) { }
    }

    [Serializable]
    public sealed class Microvolts : VoltageUnit
    {
        public static Microvolts Instance { get; } = new Microvolts();

        private Microvolts() : base(UnitBase.Microvolts, "µV", "Microvolts", 1e-6) { }
    }
}
