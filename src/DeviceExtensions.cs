using VelleNix;

namespace LORRIRIA
{
    public static class DeviceExtensions
    {
        /// <summary>The device as the user knows it: its name and serial number, and its ID when it has one.</summary>
        public static string ToDisplayString(this Device device)
        {
            return string.IsNullOrEmpty(device.ID) ? device.ToString() : device + " (" + device.ID + ")";
        }
    }
}
