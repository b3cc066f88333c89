using System.Globalization;
using LORRIRIA.Properties;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// Converts page lengths between device-independent units (1/96 inch) and the unit shown to the
    /// user: centimetres where the region is metric, inches elsewhere.
    /// </summary>
    public static class DisplayUnitConverter
    {
        private static bool IsMetric
        {
            get { return RegionInfo.CurrentRegion.IsMetric; }
        }

        /// <summary>The name of the unit shown, e.g. "cm".</summary>
        public static string UnitText
        {
            get { return IsMetric ? Resources.CentimetreAbbreviation : Resources.InchAbbreviation; }
        }

        /// <summary>From device-independent units to the unit shown: 96 gives 2.54 cm or 1 inch.</summary>
        public static double Convert(double deviceIndependentUnits)
        {
            return deviceIndependentUnits / 96 * (IsMetric ? 2.54 : 1);
        }

        /// <summary>From the unit shown back to device-independent units.</summary>
        public static double ConvertBack(double displayUnits)
        {
            return displayUnits / (IsMetric ? 2.54 : 1) * 96;
        }
    }
}
