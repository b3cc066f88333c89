// Stand-in for the shock units of VelleNix.Units (the VelleNix device SDK, not available): an
// acceleration in multiples of standard gravity. The reference is the g.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public sealed class Gravities : Unit
    {
        public static Gravities Instance { get; } = new Gravities();

        private Gravities() : base(UnitBase.Gravities, UnitType.Acceleration, Kind.Acceleration, "g", "Gravities", 1.0, 0.0) { }
    }

    [Serializable]
    public sealed class Microgravities : Unit
    {
        public static Microgravities Instance { get; } = new Microgravities();

        private Microgravities() : base(UnitBase.Microgravities, UnitType.Acceleration, Kind.Acceleration, "µg", "Microgravities", 1e-6, 0.0) { }
    }
}
