// Stand-in for the pH units of VelleNix.Units (the VelleNix device SDK, not available). The
// reference is the pH; an electrode's voltage converts into it at 25 °C: pH = 7 - E / 0.05916 V.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public sealed class pH : Unit
    {
        public static pH Instance { get; } = new pH();

        private pH() : base(UnitBase.pH, UnitType.pH, Kind.pH, "pH", "pH", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class pHVolts : Unit
    {
        public static pHVolts Instance { get; } = new pHVolts();

        private pHVolts() : base(UnitBase.pHVolts, UnitType.Voltage, Kind.pH, "V", "pH electrode volts", -1.0 / 0.05916, 7.0) { }
    }

    [Serializable]
    public sealed class pHMillivolts : Unit
    {
        public static pHMillivolts Instance { get; } = new pHMillivolts();

        private pHMillivolts() : base(UnitBase.pHMillivolts, UnitType.Voltage, Kind.pH, "mV", "pH electrode millivolts", -1.0 / 59.16, 7.0) { }
    }
}
