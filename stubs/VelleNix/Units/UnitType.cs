// Stand-in for VelleNix.Units.UnitType (the VelleNix device SDK, not available): what a unit
// measures.
namespace VelleNix.Units
{
    public enum UnitType
    {
        None,
        Temperature,
        Humidity,
        /// <summary>Gauge pressure, relative to the atmosphere.</summary>
        Pressure,
        /// <summary>Absolute pressure.</summary>
        Absolute,
        Atmosphere = Absolute,
        Voltage,
        Lethality
    }
}
