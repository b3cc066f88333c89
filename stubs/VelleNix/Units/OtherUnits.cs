// Stand-in for the humidity, resistance, lethality, pulse, state and unitless units of
// VelleNix.Units (the VelleNix device SDK, not available). Absolute humidity is a kind apart from
// relative humidity: the two convert into each other only with a temperature.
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
    public sealed class HumidityA : Unit
    {
        public static HumidityA Instance { get; } = new HumidityA();

        private HumidityA() : base(UnitBase.HumidityA, UnitType.Humidity, Kind.AbsoluteHumidity, "g/m³", "Absolute humidity", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class TempOhms : Unit
    {
        public static TempOhms Instance { get; } = new TempOhms();

        private TempOhms() : base(UnitBase.TempOhms, UnitType.Resistance, Kind.Resistance, "Ω", "Ohms", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class Lethality : Unit
    {
        public static Lethality Instance { get; } = new Lethality();

        private Lethality() : base(UnitBase.Lethality, UnitType.Lethality, Kind.Lethality, "min", "Lethality", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class Pulse : Unit
    {
        public static Pulse Instance { get; } = new Pulse();

        private Pulse() : base(UnitBase.Pulse, UnitType.Pulse, Kind.Pulse, "pulses", "Pulses", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class State : Unit
    {
        public static State Instance { get; } = new State();

        private State() : base(UnitBase.State, UnitType.State, Kind.State, "state", "State (0 or 1)", 1.0, 0.0) { }
    }
}
