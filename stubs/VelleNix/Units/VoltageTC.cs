// Stand-in for the thermocouple voltage units of VelleNix.Units (the VelleNix device SDK, not
// available): what a thermocouple channel measures. The reference is the volt.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class VoltageTC : Unit
    {
        internal VoltageTC(UnitBase unitBase, string label, string description, double scale)
            : base(unitBase, UnitType.Voltage, Kind.ThermocoupleVoltage, label, description, scale, 0.0)
        {
        }
    }

    [Serializable]
    public sealed class TCVolts : VoltageTC
    {
        public static TCVolts Instance { get; } = new TCVolts();

        private TCVolts() : base(UnitBase.TCVolts, "V", "Volts", 1.0) { }
    }

    [Serializable]
    public sealed class TCMillivolts : VoltageTC
    {
        public static TCMillivolts Instance { get; } = new TCMillivolts();

        private TCMillivolts() : base(UnitBase.TCMillivolts, "mV", "Millivolts", 1e-3) { }
    }

    [Serializable]
    public sealed class TCMicrovolts : VoltageTC
    {
        public static TCMicrovolts Instance { get; } = new TCMicrovolts();

        private TCMicrovolts() : base(UnitBase.TCMicrovolts, "µV", "Microvolts", 1e-6) { }
    }
}
