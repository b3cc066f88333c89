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
        Lethality,
        DewPoint,
        Current,
        /// <summary>Altitude in the standard atmosphere, standing for an absolute pressure.</summary>
        Altitude,
        /// <summary>The depth of a column of water.</summary>
        WaterLevel,
        Acceleration,
        Resistance,
        pH,
        Pulse,
        State,
        /// <summary>A rate of flow, so much per period.</summary>
        Flow
    }
}
