// Stand-in for the water level units of VelleNix.Units (the VelleNix device SDK, not available):
// the depth of a column of water. The reference is the metre; one psi of water is 0.70307 m.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class WaterLevelUnit : Unit
    {
        internal WaterLevelUnit(UnitBase unitBase, string label, string description, double meters)
            : base(unitBase, UnitType.WaterLevel, Kind.WaterLevel, label, description, meters, 0.0)
        {
        }
    }

    [Serializable]
    public sealed class WaterPSI : WaterLevelUnit
    {
        public static WaterPSI Instance { get; } = new WaterPSI();

        private WaterPSI() : base(UnitBase.WaterPSI, "psi", "Water level in pounds per square inch", 0.70307) { }
    }

    [Serializable]
    public sealed class WaterMils : WaterLevelUnit
    {
        public static WaterMils Instance { get; } = new WaterMils();

        private WaterMils() : base(UnitBase.WaterMils, "mil", "Water level in mils", 25.4e-6) { }
    }

    [Serializable]
    public sealed class WaterInches : WaterLevelUnit
    {
        public static WaterInches Instance { get; } = new WaterInches();

        private WaterInches() : base(UnitBase.WaterInches, "in", "Water level in inches", 0.0254) { }
    }

    [Serializable]
    public sealed class WaterFeet : WaterLevelUnit
    {
        public static WaterFeet Instance { get; } = new WaterFeet();

        private WaterFeet() : base(UnitBase.WaterFeet, "ft", "Water level in feet", 0.3048) { }
    }

    [Serializable]
    public sealed class WaterMillimeters : WaterLevelUnit
    {
        public static WaterMillimeters Instance { get; } = new WaterMillimeters();

        private WaterMillimeters() : base(UnitBase.WaterMillimeters, "mm", "Water level in millimetres", 1e-3) { }
    }

    [Serializable]
    public sealed class WaterCentimeters : WaterLevelUnit
    {
        public static WaterCentimeters Instance { get; } = new WaterCentimeters();

        private WaterCentimeters() : base(UnitBase.WaterCentimeters, "cm", "Water level in centimetres", 1e-2) { }
    }

    [Serializable]
    public sealed class WaterMeters : WaterLevelUnit
    {
        public static WaterMeters Instance { get; } = new WaterMeters();

        private WaterMeters() : base(UnitBase.WaterMeters, "m", "Water level in metres", 1.0) { }
    }
}
