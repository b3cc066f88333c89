// Stand-in for the electric current units of VelleNix.Units (the VelleNix device SDK, not
// available). The reference is the ampere.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class CurrentUnit : Unit
    {
        internal CurrentUnit(UnitBase unitBase, string label, string description, double scale)
            : base(unitBase, UnitType.Current, Kind.Current, label, description, scale, 0.0)
        {
        }
    }

    [Serializable]
    public sealed class Amperes : CurrentUnit
    {
        public static Amperes Instance { get; } = new Amperes();

        private Amperes() : base(UnitBase.Amperes, "A", "Amperes", 1.0) { }
    }

    [Serializable]
    public sealed class Milliamperes : CurrentUnit
    {
        public static Milliamperes Instance { get; } = new Milliamperes();

        private Milliamperes() : base(UnitBase.Milliamperes, "mA", "Milliamperes", 1e-3) { }
    }

    [Serializable]
    public sealed class Microamperes : CurrentUnit
    {
        public static Microamperes Instance { get; } = new Microamperes();

        private Microamperes() : base(UnitBase.Microamperes, "µA", "Microamperes", 1e-6) { }
    }
}
