// Stand-in for the dew point units of VelleNix.Units (the VelleNix device SDK, not available): a
// kind of its own, converting among its units like the temperatures. The reference is the kelvin.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class DewPointUnit : Unit
    {
        internal DewPointUnit(UnitBase unitBase, string label, string description, double scale, double offset)
            : base(unitBase, UnitType.DewPoint, Kind.DewPoint, label, description, scale, offset)
        {
        }
    }

    [Serializable]
    public sealed class DewPointDegreesC : DewPointUnit
    {
        public static DewPointDegreesC Instance { get; } = new DewPointDegreesC();

        private DewPointDegreesC() : base(UnitBase.DewPointDegreesC, "°C", "Dew point, Celsius", 1.0, 273.15) { }
    }

    [Serializable]
    public sealed class DewPointDegreesF : DewPointUnit
    {
        public static DewPointDegreesF Instance { get; } = new DewPointDegreesF();

        private DewPointDegreesF() : base(UnitBase.DewPointDegreesF, "°F", "Dew point, Fahrenheit", 5.0 / 9.0, 459.67 * 5.0 / 9.0) { }
    }

    [Serializable]
    public sealed class DewPointDegreesK : DewPointUnit
    {
        public static DewPointDegreesK Instance { get; } = new DewPointDegreesK();

        private DewPointDegreesK() : base(UnitBase.DewPointDegreesK, "K", "Dew point, kelvin", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class DewPointDegreesR : DewPointUnit
    {
        public static DewPointDegreesR Instance { get; } = new DewPointDegreesR();

        private DewPointDegreesR() : base(UnitBase.DewPointDegreesR, "°R", "Dew point, Rankine", 5.0 / 9.0, 0.0) { }
    }
}
