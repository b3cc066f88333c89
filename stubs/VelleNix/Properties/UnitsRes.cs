// Stand-in for VelleNix.Properties.UnitsRes (the VelleNix device SDK's unit texts, not
// available): the texts LORRIRIA reads.
namespace VelleNix.Properties
{
    public static class UnitsRes
    {
        public static string RelativeHumidityDesc
        {
            get { return "Relative humidity"; }
        }
    }
}
