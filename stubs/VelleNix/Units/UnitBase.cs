// Stand-in for VelleNix.Units.UnitBase (the VelleNix device SDK, not available): names each unit,
// so that a unit can be stored and found again by it.
namespace VelleNix.Units
{
    public enum UnitBase
    {
        None,
        TemperatureC,
        TemperatureF,
        TemperatureK,
        TCVolts,
        TCMillivolts,
        TCMicrovolts,
        HumidityRH,
        PascalsA,
        PascalsG,
        AtmospheresA,
        AtmospheresG,
        Lethality
    }
}
