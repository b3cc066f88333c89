// Stand-in for the pressure and altitude units of VelleNix.Units (the VelleNix device SDK, not
// available). Pressure's reference is the absolute pascal: a gauge pressure is one standard
// atmosphere (101325 Pa) below the absolute one. An altitude stands for the absolute pressure of
// the standard atmosphere at that height.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class PressureUnit : Unit
    {
        internal const double StandardAtmosphere = 101325.0;

        // One pound-force (0.45359237 kg at 9.80665 m/s²) per square inch: 6894.757293168 Pa.
        internal const double PoundPerSquareInch = 0.45359237 * 9.80665 / (0.0254 * 0.0254);

        internal PressureUnit(UnitBase unitBase, bool absolute, string label, string description, double pascals)
            : base(unitBase, absolute ? UnitType.Absolute : UnitType.Pressure, Kind.Pressure, label, description, pascals, absolute ? 0.0 : StandardAtmosphere)
        {
        }

        /// <summary>A pressure unit that isn't linear, converting through its own ToReference and FromReference.</summary>
        internal PressureUnit(UnitBase unitBase, UnitType type, string label, string description)
            : base(unitBase, type, Kind.Pressure, label, description, 1.0, 0.0)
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

    [Serializable]
    public sealed class PSIA : PressureUnit
    {
        public static PSIA Instance { get; } = new PSIA();

        private PSIA() : base(UnitBase.PSIA, true, "psi(a)", "Pounds per square inch absolute", PoundPerSquareInch) { }
    }

    [Serializable]
    public sealed class PSIG : PressureUnit
    {
        public static PSIG Instance { get; } = new PSIG();

        private PSIG() : base(UnitBase.PSIG, false, "psi(g)", "Pounds per square inch gauge", PoundPerSquareInch) { }
    }

    [Serializable]
    public sealed class BarA : PressureUnit
    {
        public static BarA Instance { get; } = new BarA();

        private BarA() : base(UnitBase.BarA, true, "bar(a)", "Bar absolute", 100000.0) { }
    }

    [Serializable]
    public sealed class BarG : PressureUnit
    {
        public static BarG Instance { get; } = new BarG();

        private BarG() : base(UnitBase.BarG, false, "bar(g)", "Bar gauge", 100000.0) { }
    }

    [Serializable]
    public sealed class MillibarA : PressureUnit
    {
        public static MillibarA Instance { get; } = new MillibarA();

        private MillibarA() : base(UnitBase.MillibarA, true, "mbar(a)", "Millibar absolute", 100.0) { }
    }

    [Serializable]
    public sealed class MillibarG : PressureUnit
    {
        public static MillibarG Instance { get; } = new MillibarG();

        private MillibarG() : base(UnitBase.MillibarG, false, "mbar(g)", "Millibar gauge", 100.0) { }
    }

    [Serializable]
    public sealed class TorrsA : PressureUnit
    {
        public static TorrsA Instance { get; } = new TorrsA();

        private TorrsA() : base(UnitBase.TorrsA, true, "Torr(a)", "Torr absolute", StandardAtmosphere / 760.0) { }
    }

    [Serializable]
    public sealed class TorrsG : PressureUnit
    {
        public static TorrsG Instance { get; } = new TorrsG();

        private TorrsG() : base(UnitBase.TorrsG, false, "Torr(g)", "Torr gauge", StandardAtmosphere / 760.0) { }
    }

    [Serializable]
    public sealed class KilopascalsA : PressureUnit
    {
        public static KilopascalsA Instance { get; } = new KilopascalsA();

        private KilopascalsA() : base(UnitBase.KilopascalsA, true, "kPa(a)", "Kilopascals absolute", 1000.0) { }
    }

    [Serializable]
    public sealed class KilopascalsG : PressureUnit
    {
        public static KilopascalsG Instance { get; } = new KilopascalsG();

        private KilopascalsG() : base(UnitBase.KilopascalsG, false, "kPa(g)", "Kilopascals gauge", 1000.0) { }
    }

    [Serializable]
    public sealed class MegapascalsA : PressureUnit
    {
        public static MegapascalsA Instance { get; } = new MegapascalsA();

        private MegapascalsA() : base(UnitBase.MegapascalsA, true, "MPa(a)", "Megapascals absolute", 1000000.0) { }
    }

    [Serializable]
    public sealed class MegapascalsG : PressureUnit
    {
        public static MegapascalsG Instance { get; } = new MegapascalsG();

        private MegapascalsG() : base(UnitBase.MegapascalsG, false, "MPa(g)", "Megapascals gauge", 1000000.0) { }
    }

    [Serializable]
    public sealed class MillimetersMercuryA : PressureUnit
    {
        public static MillimetersMercuryA Instance { get; } = new MillimetersMercuryA();

        private MillimetersMercuryA() : base(UnitBase.MillimetersMercuryA, true, "mmHg(a)", "Millimetres of mercury absolute", 133.322387415) { }
    }

    [Serializable]
    public sealed class MillimetersMercuryG : PressureUnit
    {
        public static MillimetersMercuryG Instance { get; } = new MillimetersMercuryG();

        private MillimetersMercuryG() : base(UnitBase.MillimetersMercuryG, false, "mmHg(g)", "Millimetres of mercury gauge", 133.322387415) { }
    }

    [Serializable]
    public sealed class InchesMercuryA : PressureUnit
    {
        public static InchesMercuryA Instance { get; } = new InchesMercuryA();

        private InchesMercuryA() : base(UnitBase.InchesMercuryA, true, "inHg(a)", "Inches of mercury absolute", 3386.389) { }
    }

    [Serializable]
    public sealed class InchesMercuryG : PressureUnit
    {
        public static InchesMercuryG Instance { get; } = new InchesMercuryG();

        private InchesMercuryG() : base(UnitBase.InchesMercuryG, false, "inHg(g)", "Inches of mercury gauge", 3386.389) { }
    }

    [Serializable]
    public sealed class InchesWaterA : PressureUnit
    {
        public static InchesWaterA Instance { get; } = new InchesWaterA();

        private InchesWaterA() : base(UnitBase.InchesWaterA, true, "inH2O(a)", "Inches of water absolute", 249.08891) { }
    }

    [Serializable]
    public sealed class InchesWaterG : PressureUnit
    {
        public static InchesWaterG Instance { get; } = new InchesWaterG();

        private InchesWaterG() : base(UnitBase.InchesWaterG, false, "inH2O(g)", "Inches of water gauge", 249.08891) { }
    }

    [Serializable]
    public sealed class MetersWaterA : PressureUnit
    {
        public static MetersWaterA Instance { get; } = new MetersWaterA();

        private MetersWaterA() : base(UnitBase.MetersWaterA, true, "mH2O(a)", "Metres of water absolute", 9806.65) { }
    }

    [Serializable]
    public sealed class MetersWaterG : PressureUnit
    {
        public static MetersWaterG Instance { get; } = new MetersWaterG();

        private MetersWaterG() : base(UnitBase.MetersWaterG, false, "mH2O(g)", "Metres of water gauge", 9806.65) { }
    }

    /// <summary>
    /// An altitude in the standard atmosphere, standing for the absolute pressure there:
    /// p = 101325 Pa * (1 - 2.25577E-5 * h)^5.25588, h in metres.
    /// </summary>
    [Serializable]
    public abstract class AltitudeUnit : PressureUnit
    {
        private const double Lapse = 2.25577E-5;
        private const double Exponent = 5.25588;

        private readonly double _meters;

        internal AltitudeUnit(UnitBase unitBase, string label, string description, double meters)
            : base(unitBase, UnitType.Altitude, label, description)
        {
            _meters = meters;
        }

        internal override double ToReference(double value)
        {
            // Above the formula's top (about 44331 m) the pressure is nil.
            return StandardAtmosphere * Math.Pow(Math.Max(0.0, 1.0 - Lapse * value * _meters), Exponent);
        }

        internal override double FromReference(double reference)
        {
            // A negative absolute pressure has no altitude: Math.Pow gives NaN.
            return (1.0 - Math.Pow(reference / StandardAtmosphere, 1.0 / Exponent)) / Lapse / _meters;
        }
    }

    [Serializable]
    public sealed class AltitudeFeet : AltitudeUnit
    {
        public static AltitudeFeet Instance { get; } = new AltitudeFeet();

        private AltitudeFeet() : base(UnitBase.AltitudeFeet, "ft", "Altitude in feet", 0.3048) { }
    }

    [Serializable]
    public sealed class AltitudeMeters : AltitudeUnit
    {
        public static AltitudeMeters Instance { get; } = new AltitudeMeters();

        private AltitudeMeters() : base(UnitBase.AltitudeMeters, "m", "Altitude in metres", 1.0) { }
    }
}
