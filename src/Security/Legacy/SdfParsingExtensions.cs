/*
 * Decodes raw byte arrays read from a stored security blob into .NET values: UTF-16 text, OLE
 * Automation dates, RGB colors, booleans and measurement units. Every method is a stateless
 * extension on byte[], so they can be called in any order. All but ToUnicodeString read a fixed
 * number of leading bytes from offset 0 and ignore any bytes after them. An array that is too
 * short makes BitConverter or the indexer throw. ToUnit reads a 32-bit code, casts it to the
 * private LegacyUnitCode enum and switches it onto a shared unit instance, returning null for
 * codes it does not list.
 */
namespace LORRIRIA.Security.Legacy
{
    using VelleNix.Units;
    using System.Windows.Media;
    using System;

    /// <summary>
    /// Contains extensions methods for security file parsing from blob.
    /// </summary>
    public static class SdfParsingExtensions
    {
        /// <summary>
        /// Converts the specified byte array to unicode strings.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Returns a string that represents the specified array.</returns>
        public static string ToUnicodeString(this byte[] bytes)
        {
            // Encoding.Unicode decodes UTF-16 little-endian, two bytes per character. Trim then
            // strips only leading and trailing '\0' characters, so zero padding in a fixed-width
            // field is removed. For example, 41 00 42 00 00 00 decodes to "AB\0" and returns "AB".
            // Nulls between other characters are kept, and an all-zero array returns an empty
            // string.
            return System.Text.Encoding.Unicode.GetString(bytes).Trim(new char[]{ '\0' });
        }

        /// <summary>
        /// Converts the specified bytes to date time.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Returns the date time representing the specified bytes.</returns>
        public static DateTime OADateToDateTime(this byte[] bytes)
        {
            return DateTime.FromOADate(BitConverter.ToDouble(bytes, 0));
        }

        /// <summary>
        /// Converts the specified bytes to color.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Returns the color representing the specified bytes.</returns>
        public static System.Windows.Media.Color ToColor(this byte[] bytes)
        {
            // Bytes 0, 1 and 2 become red, green and blue in that order. FromRgb always sets alpha
            // to 255, so the result is fully opaque. Bytes after index 2 are ignored, and an array
            // with fewer than three bytes throws IndexOutOfRangeException.
            return System.Windows.Media.Color.FromRgb((bytes)[0], (bytes)[1], (bytes)[2]);
        }

        /// <summary>
        /// Converts the specified bytes to bool.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Returns the boolean representing the specified bytes.</returns>
        public static bool ToBoolean(this byte[] bytes)
        {
            // Only the first two bytes are read, as a signed 16-bit value, and any non-zero value
            // counts as true. So both 01 00 and FF FF (-1) return true, while 00 00 returns false.
            // A one-byte array throws rather than being read as a single flag byte.
            return BitConverter.ToInt16(bytes, 0) != 0;
        }

        /// <summary>
        /// Converts the specified unit enum to unit.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Returns the unit representing the specified bytes, or null if the code is unknown.</returns>
        public static VelleNix.Units.Unit ToUnit(this byte[] bytes)
        {
            // Four bytes are read as an Int32 and cast to the enum. The cast does not check that
            // the value is a declared member, so any integer gets through to the switch. Example:
            // bytes 10 01 00 00 give 272, which is Kelvin, so the method returns
            // TemperatureK.Instance.
            LegacyUnitCode code = (LegacyUnitCode)BitConverter.ToInt32(bytes, 0);
            // Stays null unless a case below assigns it, so an unlisted code returns null instead
            // of throwing.
            VelleNix.Units.Unit type = null;

            // Each case hands back the unit type's shared Instance, so callers can compare results
            // by reference. Adding an enum member without adding a case here makes that code
            // return null.
            switch (code)
            {
                case LegacyUnitCode.Pulses:
                    type = Pulse.Instance;
                    break;
                case LegacyUnitCode.State:
                    type = State.Instance;
                    break;
                case LegacyUnitCode.Kelvin:
                    type = TemperatureK.Instance;
                    break;
                case LegacyUnitCode.DegreesCelsius:
                    type = TemperatureC.Instance;
                    break;
                case LegacyUnitCode.DegreesRankine:
                    type = TemperatureR.Instance;
                    break;
                case LegacyUnitCode.DegreesFahrenheit:
                    type = TemperatureF.Instance;
                    break;
                case LegacyUnitCode.PercentRH:
                    type = HumidityRH.Instance;
                    break;
                case LegacyUnitCode.WaterVaporConcenration:
                    type = HumidityA.Instance;
                    break;
                case LegacyUnitCode.DewPointKelvin:
                    type = DewPointDegreesK.Instance;
                    break;
                case LegacyUnitCode.DewPointDegreesCelsius:
                    type = DewPointDegreesC.Instance;
                    break;
                case LegacyUnitCode.DewPointDegreesRankine:
                    type = DewPointDegreesR.Instance;
                    break;
                case LegacyUnitCode.DewPointDegreesFahrenheit:
                    type = DewPointDegreesF.Instance;
                    break;
                case LegacyUnitCode.TCVolts:
                    type = TCVolts.Instance;
                    break;
                case LegacyUnitCode.TCMillivolts:
                    type = TCMillivolts.Instance;
                    break;
                case LegacyUnitCode.TCMicrovolts:
                    type = TCMicrovolts.Instance;
                    break;
                case LegacyUnitCode.Volts:
                    type = Volts.Instance;
                    break;
                case LegacyUnitCode.Millivolts:
                    type = Millivolts.Instance;
                    break;
                case LegacyUnitCode.Microvolts:
                    type = Microvolts.Instance;
                    break;
                case LegacyUnitCode.Amps:
                    type = Amperes.Instance;
                    break;
                case LegacyUnitCode.Milliamps:
                    type = Milliamperes.Instance;
                    break;
                case LegacyUnitCode.Microamps:
                    type = Microamperes.Instance;
                    break;
                case LegacyUnitCode.PSIA:
                    type = PSIA.Instance;
                    break;
                case LegacyUnitCode.BarA:
                    type = BarA.Instance;
                    break;
                case LegacyUnitCode.MillibarA:
                    type = MillibarA.Instance;
                    break;
                case LegacyUnitCode.AtmospheresA:
                    type = AtmospheresA.Instance;
                    break;
                case LegacyUnitCode.TorrA:
                    type = TorrsA.Instance;
                    break;
                case LegacyUnitCode.PascalsA:
                    type = PascalsA.Instance;
                    break;
                case LegacyUnitCode.KiloPascalsA:
                    type = KilopascalsA.Instance;
                    break;
                case LegacyUnitCode.MegaPascalsA:
                    type = MegapascalsA.Instance;
                    break;
                case LegacyUnitCode.MillimetersMercuryA:
                    type = MillimetersMercuryA.Instance;
                    break;
                case LegacyUnitCode.InchesMercuryA:
                    type = InchesMercuryA.Instance;
                    break;
                case LegacyUnitCode.InchesWaterA:
                    type = InchesWaterA.Instance;
                    break;
                case LegacyUnitCode.MetersWaterA:
                    type = MetersWaterA.Instance;
                    break;
                case LegacyUnitCode.AltitudeFeetA:
                    // The absolute altitude codes map to AltitudeFeet and AltitudeMeters, which
                    // carry no A or G suffix, unlike the pressure units around them.
                    type = AltitudeFeet.Instance;
                    break;
                case LegacyUnitCode.AltitudeMetersA:
                    type = AltitudeMeters.Instance;
                    break;
                case LegacyUnitCode.PSIG:
                    type = PSIG.Instance;
                    break;
                case LegacyUnitCode.BarG:
                    type = BarG.Instance;
                    break;
                case LegacyUnitCode.MillibarG:
                    type = MillibarG.Instance;
                    break;
                case LegacyUnitCode.AtmospheresG:
                    type = AtmospheresG.Instance;
                    break;
                case LegacyUnitCode.TorrG:
                    type = TorrsG.Instance;
                    break;
                case LegacyUnitCode.PascalsG:
                    type = PascalsG.Instance;
                    break;
                case LegacyUnitCode.KiloPascalsG:
                    type = KilopascalsG.Instance;
                    break;
                case LegacyUnitCode.MegaPascalsG:
                    type = MegapascalsG.Instance;
                    break;
                case LegacyUnitCode.MillimetersMercuryG:
                    type = MillimetersMercuryG.Instance;
                    break;
                case LegacyUnitCode.InchesMercuryG:
                    type = InchesMercuryG.Instance;
                    break;
                case LegacyUnitCode.InchesWaterG:
                    type = InchesWaterG.Instance;
                    break;
                case LegacyUnitCode.MetersWaterG:
                    type = MetersWaterG.Instance;
                    break;
                case LegacyUnitCode.WaterPSI:
                    type = WaterPSI.Instance;
                    break;
                case LegacyUnitCode.WaterMils:
                    type = WaterMils.Instance;
                    break;
                case LegacyUnitCode.WaterInches:
                    type = WaterInches.Instance;
                    break;
                case LegacyUnitCode.WaterFeet:
                    type = WaterFeet.Instance;
                    break;
                case LegacyUnitCode.WaterMillimeters:
                    type = WaterMillimeters.Instance;
                    break;
                case LegacyUnitCode.WaterCentimeters:
                    type = WaterCentimeters.Instance;
                    break;
                case LegacyUnitCode.WaterMeters:
                    type = WaterMeters.Instance;
                    break;
                case LegacyUnitCode.ShockGravities:
                    type = Gravities.Instance;
                    break;
                case LegacyUnitCode.ShockMicrogravities:
                    type = Microgravities.Instance;
                    break;
                case LegacyUnitCode.TemperatureOhms:
                    type = TempOhms.Instance;
                    break;
                case LegacyUnitCode.pHVolts:
                    type = pHVolts.Instance;
                    break;
                case LegacyUnitCode.pHMilliVolts:
                    type = pHMillivolts.Instance;
                    break;
                case LegacyUnitCode.pH:
                    type = pH.Instance;
                    break;
                // This branch catches any value with no case above, including integers that are
                // not declared in the enum, and leaves type null.
                default:
                    break;
            }

            // Callers must handle null here; it signals an unrecognized code, not a parse failure.
            return type;
        }

        /// <summary>
        /// Each member's value is the integer stored in the blob, so editing a value changes how
        /// existing data decodes. Declaration order has no effect on the values or on matching. The
        /// gaps between values mean integers such as 398 or 415 have no member and resolve to null
        /// in ToUnit.
        /// </summary>
        private enum LegacyUnitCode
        {
            /// <summary>
            /// Pulses and State share one band of codes. The temperature, dew point, voltage,
            /// current and pressure groups each start their own band further on.
            /// </summary>
            Pulses = 258,
            State = 259,
            Kelvin = 272,
            DegreesCelsius = 273,
            DegreesRankine = 274,
            DegreesFahrenheit = 275,
            PercentRH = 288,
            WaterVaporConcenration = 304,
            DewPointKelvin = 320,
            DewPointDegreesCelsius = 321,
            DewPointDegreesRankine = 322,
            DewPointDegreesFahrenheit = 323,
            TCVolts = 336,
            TCMillivolts = 337,
            TCMicrovolts = 338,
            Volts = 352,
            Millivolts = 353,
            Microvolts = 354,
            Amps = 368,
            Milliamps = 369,
            Microamps = 370,
            PSIA = 384,
            BarA = 385,
            MillibarA = 386,
            AtmospheresA = 387,
            TorrA = 388,
            PascalsA = 389,
            KiloPascalsA = 390,
            MegaPascalsA = 391,
            MillimetersMercuryA = 392,
            InchesMercuryA = 393,
            InchesWaterA = 394,
            MetersWaterA = 395,
            AltitudeFeetA = 396,
            AltitudeMetersA = 397,
            /// <summary>
            /// The gauge pressure codes follow the absolute pressure codes in the same order, so
            /// PSIA 384 pairs with PSIG 400, and BarA 385 pairs with BarG 401.
            /// </summary>
            PSIG = 400,
            BarG = 401,
            MillibarG = 402,
            AtmospheresG = 403,
            TorrG = 404,
            PascalsG = 405,
            KiloPascalsG = 406,
            MegaPascalsG = 407,
            MillimetersMercuryG = 408,
            InchesMercuryG = 409,
            InchesWaterG = 410,
            MetersWaterG = 411,
            WaterPSI = 416,
            WaterMils = 417,
            WaterInches = 418,
            WaterFeet = 419,
            WaterMillimeters = 420,
            WaterCentimeters = 421,
            WaterMeters = 422,
            ShockGravities = 432,
            ShockMicrogravities = 433,
            TemperatureOhms = 496,
            /// <summary>
            /// The three pH codes are the smallest values in the enum, even though they are
            /// declared last; each still matches its own case in ToUnit.
            /// </summary>
            pHVolts = 240,
            pHMilliVolts = 241,
            pH = 224
        }
    }
}
