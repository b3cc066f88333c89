// Stand-in for VelleNix.Configuration.ThermocoupleTypes (the VelleNix device SDK, not
// available): the thermocouple a channel is set for; None when it measures a plain voltage.
namespace VelleNix.Configuration
{
    public enum ThermocoupleTypes
    {
        None,
        K
    }
}
