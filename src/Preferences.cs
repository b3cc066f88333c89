using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using LORRIRIA.Reports;
using VelleNix.Units;

namespace LORRIRIA
{
    /// <summary>
    /// The user's preferences.
    /// </summary>
    public static class Preferences
    {
        /// <summary>
        /// The folder of the user's preference files.
        /// </summary>
        public static string PrefDir { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORRIRIA");

        /// <summary>
        /// The engineering units the user has defined.
        /// </summary>
        public static List<EngineeringUnit> EngineeringUnits { get; } = new List<EngineeringUnit>();

        /// <summary>
        /// The cooling flags new reports start with.
        /// </summary>
        public static CoolingFlagCollection CoolingFlags { get; set; } = new CoolingFlagCollection(TemperatureC.Instance);

        private static List<UnitPreference> units;

        /// <summary>The choices for each type of unit; made when first asked for.</summary>
        public static List<UnitPreference> Units
        {
            get { return units ?? (units = Enum.GetValues(typeof(UnitType)).Cast<UnitType>().Distinct().Where(t => t != UnitType.None).Select(t => new UnitPreference(t)).ToList()); }
        }
    }
}
