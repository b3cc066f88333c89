// Stand-in for the humidity, pressure, lethality and unitless units of VelleNix.Units (the
// VelleNix device SDK, not available). Pressure's reference is the absolute pascal: a gauge
// pressure is one standard atmosphere (101325 Pa) below the absolute one.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public sealed class None : Unit
    {
        public static None Instance { get; } = new None();

        private None() : base(UnitBase.None, UnitType.None, Kind.None, "", "None", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class HumidityRH : Unit
    {
        public static HumidityRH Instance { get; } = new HumidityRH();

        private HumidityRH() : base(UnitBase.HumidityRH, UnitType.Humidity, Kind.Humidity, "%RH", "Relative humidity", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class Lethality : Unit
    {
        public static Lethality Instance { get; } = new Lethality();

        private Lethality() : base(UnitBase.Lethality, UnitType.Lethality, Kind.Lethality, "min", "Lethality", 1.0, 0.0) { }
    }

    [Serializable]
    public abstract class PressureUnit : Unit
    {
        internal const double StandardAtmosphere = 101325.0;

        internal PressureUnit(UnitBase unitBase, bool absolute, string label, string description, double pascals)
            : base(unitBase, absolute ? UnitType.Absolute : UnitType.Pressure, Kind.Pressure, label, description, pascals, absolute ? 0.0 : StandardAtmosphere)
        {
        }
    }

    [Serializable]
    public sealed class PascalsA : PressureUnit
    {
        public static PascalsA Instance { get; } = new PascalsA();

        private PascalsA() : base(UnitBase.PascalsA, true, "Pa(a)", "Pascals absolute", 1.0) { }
    }

    [Serializable]
    public sealed class PascalsG : PressureUnit
    {
        public static PascalsG Instance { get; } = new PascalsG();

        private PascalsG() : base(UnitBase.PascalsG, false, "Pa(g)", "Pascals gauge", 1.0) { }
    }

    [Serializable]
    public sealed class AtmospheresA : PressureUnit
    {
        public static AtmospheresA Instance { get; } = new AtmospheresA();

        private AtmospheresA() : base(UnitBase.AtmospheresA, true, "atm(a)", "Atmospheres absolute", StandardAtmosphere) { }
    }

    [Serializable]
    public sealed class AtmospheresG : PressureUnit
    {
        public static AtmospheresG Instance { get; } = new AtmospheresG();

        private AtmospheresG() : base(UnitBase.AtmospheresG, false, "atm(g)", "Atmospheres gauge", StandardAtmosphere) { }
    }
}
