// Stand-in for VelleNix.Units.Unit (the VelleNix device SDK, not available). A unit belongs to a
// kind of quantity; units of one kind convert exactly through the kind's reference unit
// (reference = value * scale + offset, or a unit's own formula where it isn't linear, as for an
// altitude). Thermocouple voltages and temperatures convert into each other only with a
// thermocouple type and a cold-junction temperature.
using System;
using System.Collections.Generic;
using System.Linq;
using VelleNix.Configuration;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class Unit
    {
        /// <summary>The kinds of quantity; a unit converts to the units of its own kind.</summary>
        protected internal enum Kind
        {
            None,
            Temperature,
            ThermocoupleVoltage,
            Humidity,
            Pressure,
            Lethality,
            DewPoint,
            AbsoluteHumidity,
            Voltage,
            Current,
            WaterLevel,
            Acceleration,
            Resistance,
            pH,
            Pulse,
            State
        }

        private static Unit[] allUnits;

        private readonly UnitBase _base;
        private readonly UnitType _type;
        private readonly string _label;
        private readonly string _description;
        private readonly Kind _kind;
        private readonly double _scale;
        private readonly double _offset;

        protected internal Unit(UnitBase unitBase, UnitType type, Kind kind, string label, string description, double scale, double offset)
        {
            _base = unitBase;
            _type = type;
            _kind = kind;
            _label = label;
            _description = description;
            _scale = scale;
            _offset = offset;
        }

        public virtual UnitBase Base
        {
            get { return _base; }
        }

        public virtual UnitType Type
        {
            get { return _type; }
        }

        /// <summary>The type of the unit's base unit.</summary>
        public UnitType BaseUnitType
        {
            get { return GetUnitFromBase(Base).Type; }
        }

        /// <summary>The colour values of the unit's type are drawn in.</summary>
        public virtual System.Drawing.Color Color
        {
            get
            {
                switch (Type)
                {
                    case UnitType.Temperature: return System.Drawing.Color.Red;
                    case UnitType.Humidity: return System.Drawing.Color.Blue;
                    case UnitType.DewPoint: return System.Drawing.Color.Teal;
                    case UnitType.Pressure:
                    case UnitType.Absolute: return System.Drawing.Color.Green;
                    case UnitType.Voltage:
                    case UnitType.Current: return System.Drawing.Color.DarkOrange;
                    default: return System.Drawing.Color.Black;
                }
            }
        }

        public virtual string Label
        {
            get { return _label; }
        }

        public virtual string Description
        {
            get { return _description; }
        }

        /// <summary>The decimal places values of the unit are shown and rounded to.</summary>
        public virtual int RoundDigits
        {
            get { return 2; }
        }

        protected internal virtual Kind UnitKind
        {
            get { return _kind; }
        }

        /// <summary>
        /// Every unit of the SDK, engineering units aside.
        /// </summary>
        public static IList<Unit> AllUnits
        {
            get
            {
                return allUnits ?? (allUnits = new Unit[]
                {
                    None.Instance,
                    TemperatureC.Instance, TemperatureF.Instance, TemperatureK.Instance, TemperatureR.Instance,
                    DewPointDegreesC.Instance, DewPointDegreesF.Instance, DewPointDegreesK.Instance, DewPointDegreesR.Instance,
                    TCVolts.Instance, TCMillivolts.Instance, TCMicrovolts.Instance,
                    Volts.Instance, Millivolts.Instance, Microvolts.Instance,
                    Amperes.Instance, Milliamperes.Instance, Microamperes.Instance,
                    HumidityRH.Instance, HumidityA.Instance,
                    PascalsA.Instance, PascalsG.Instance, AtmospheresA.Instance, AtmospheresG.Instance,
                    PSIA.Instance, PSIG.Instance, BarA.Instance, BarG.Instance, MillibarA.Instance, MillibarG.Instance,
                    TorrsA.Instance, TorrsG.Instance, KilopascalsA.Instance, KilopascalsG.Instance,
                    MegapascalsA.Instance, MegapascalsG.Instance,
                    MillimetersMercuryA.Instance, MillimetersMercuryG.Instance, InchesMercuryA.Instance, InchesMercuryG.Instance,
                    InchesWaterA.Instance, InchesWaterG.Instance, MetersWaterA.Instance, MetersWaterG.Instance,
                    AltitudeFeet.Instance, AltitudeMeters.Instance,
                    WaterPSI.Instance, WaterMils.Instance, WaterInches.Instance, WaterFeet.Instance,
                    WaterMillimeters.Instance, WaterCentimeters.Instance, WaterMeters.Instance,
                    Gravities.Instance, Microgravities.Instance,
                    TempOhms.Instance,
                    pH.Instance, pHVolts.Instance, pHMillivolts.Instance,
                    Pulse.Instance, State.Instance,
                    Lethality.Instance
                });
            }
        }

        /// <summary>
        /// The units this unit converts to, itself first.
        /// </summary>
        public virtual IList<Unit> AllConversions
        {
            get { return new[] { this }.Concat(AllUnits.Where(u => u != this && CanConvertTo(u))).ToList(); }
        }

        /// <summary>
        /// The unit types this unit converts to.
        /// </summary>
        public IList<UnitType> ConversionTypes
        {
            get { return AllConversions.Select(u => u.Type).Distinct().ToList(); }
        }

        public static Unit GetUnitFromBase(UnitBase unitBase)
        {
            Unit unit = AllUnits.FirstOrDefault(u => u.Base == unitBase);
            if (unit == null)
                throw new ArgumentException("No unit has the base " + unitBase + ".", nameof(unitBase));
            return unit;
        }

        public static IList<Unit> GetUnitsByType(UnitType type)
        {
            return AllUnits.Where(u => u.Type == type).ToList();
        }

        /// <summary>
        /// Converts a value of this unit into the other unit, which must be of the same kind.
        /// </summary>
        public virtual double Convert(double value, Unit to)
        {
            if (to == null)
                throw new ArgumentNullException(nameof(to));
            if (ReferenceEquals(to, this))
                return value;
            if (to is EngineeringUnit)
                return to.FromReference(Convert(value, ((EngineeringUnit)to).ReferenceUnit));
            if (to.UnitKind != UnitKind)
                throw new InvalidOperationException(string.Format("{0} can't be converted to {1}.", Description, to.Description));
            return to.FromReference(ToReference(value));
        }

        /// <summary>
        /// Converts a value into the other unit; with the thermocouple method a thermocouple voltage
        /// and a temperature convert into each other, the voltage being measured against a cold
        /// junction at the ambient temperature.
        /// </summary>
        public double Convert(double value, Unit to, TemperatureConversionMethod method, ThermocoupleTypes thermocoupleType, double ambient, Unit ambientUnit)
        {
            if (method == TemperatureConversionMethod.Thermocouple)
            {
                double ambientC = ambientUnit == null ? ambient : ambientUnit.Convert(ambient, TemperatureC.Instance);
                if (this is Temperature && to is VoltageTC)
                {
                    double celsius = Convert(value, TemperatureC.Instance);
                    double millivolts = Thermocouple.Emf(thermocoupleType, celsius) - Thermocouple.Emf(thermocoupleType, ambientC);
                    return TCMillivolts.Instance.Convert(millivolts, to);
                }
                if (this is VoltageTC && to is Temperature)
                {
                    double millivolts = Convert(value, TCMillivolts.Instance);
                    double celsius = Thermocouple.Temperature(thermocoupleType, millivolts + Thermocouple.Emf(thermocoupleType, ambientC));
                    return TemperatureC.Instance.Convert(celsius, to);
                }
            }
            return Convert(value, to);
        }

        /// <summary>
        /// Converts a value into the other unit at a temperature: a relative humidity and an
        /// absolute humidity convert into each other through the saturation vapour pressure at
        /// that temperature (Magnus formula), water vapour taken as an ideal gas.
        /// </summary>
        public double Convert(double value, Unit to, double temperature, Unit temperatureUnit)
        {
            double celsius = temperatureUnit.Convert(temperature, TemperatureC.Instance);
            double saturatedGramsPerCubicMetre = 611.2 * Math.Exp(17.62 * celsius / (243.12 + celsius)) * 18.015 / (8.31446 * (celsius + 273.15));
            if (this is HumidityRH && to is HumidityA)
                return value / 100.0 * saturatedGramsPerCubicMetre;
            if (this is HumidityA && to is HumidityRH)
                return value / saturatedGramsPerCubicMetre * 100.0;
            return Convert(value, to);
        }

        protected virtual bool CanConvertTo(Unit other)
        {
            return other.UnitKind == UnitKind
                || (UnitKind == Kind.ThermocoupleVoltage && other.UnitKind == Kind.Temperature);
        }

        internal virtual double ToReference(double value)
        {
            return value * _scale + _offset;
        }

        internal virtual double FromReference(double reference)
        {
            return (reference - _offset) / _scale;
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
