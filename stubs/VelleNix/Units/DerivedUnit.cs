// Stand-in for VelleNix.Units.DerivedUnit (the VelleNix device SDK, not available): a unit
// computed from other quantities rather than measured; stored, like any unit, by its base.
using System;

namespace VelleNix.Units
{
    [Serializable]
    public abstract class DerivedUnit : Unit
    {
        internal DerivedUnit(UnitBase unitBase, UnitType type, Kind kind, string label, string description, double scale, double offset)
            : base(unitBase, type, kind, label, description, scale, offset)
        {
        }
    }
}
