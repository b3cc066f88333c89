// Stand-in for VelleNix.Units.UnitExtensions (the VelleNix device SDK, not available): the units
// a unit converts to, engineering units and rates included.
using System.Collections.Generic;
using System.Linq;

namespace VelleNix.Units
{
    public static class UnitExtensions
    {
        /// <summary>Whether the two are the same unit; no unit matches no unit.</summary>
        public static bool Matches(this Unit unit, Unit other)
        {
            return Equals(unit, other);
        }

        /// <summary>
        /// The units the unit converts to and the engineering units in use that scale one of them.
        /// </summary>
        public static IList<Unit> AllConversionsEU(this Unit unit)
        {
            IList<Unit> conversions = unit.AllConversions;
            return conversions.Concat(EngineeringUnit.Known.Where(eu => !conversions.Contains(eu) && conversions.Contains(eu.ReferenceUnit))).ToList();
        }

        /// <summary>
        /// The unit's label, or an empty text for no unit.
        /// </summary>
        public static string GetLabelOrDefault(this Unit unit)
        {
            return unit == null ? string.Empty : unit.Label;
        }

        /// <summary>
        /// The units the unit converts to, with the rates of each of them.
        /// </summary>
        public static IList<Unit> AllConversionsWithRateUnits(this Unit unit)
        {
            IList<Unit> conversions = unit.AllConversionsEU();
            return conversions.Concat(conversions.Where(u => !(u is RateUnit)).SelectMany(u => RateUnit.GetRateUnits(u))).ToList();
        }
    }
}
