// Stand-in for VelleNix.Units.TemperatureConversionMethod (the VelleNix device SDK, not
// available).
namespace VelleNix.Units
{
    public enum TemperatureConversionMethod
    {
        /// <summary>Units convert only within their own kind.</summary>
        Direct,
        /// <summary>Thermocouple voltages and temperatures convert into each other.</summary>
        Thermocouple
    }
}
