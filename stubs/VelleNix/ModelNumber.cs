// Stand-in for VelleNix.ModelNumber (the VelleNix device SDK, not available): the model numbers
// LORRIRIA names. The stand-in finds no logger of these models.
namespace VelleNix
{
    public static class ModelNumber
    {
        /// <summary>The LCS desiccant logger, whose first two channels are dry and wet bulb.</summary>
        public const Device.DeviceModel LCS4_Desiccant = (Device.DeviceModel)0x0104;
    }
}
