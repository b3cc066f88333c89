// Stand-in for VelleNix.MiWiDevice (the VelleNix device SDK, not available): a logger reached
// wirelessly, which may be claimed by another host. The stand-in's base station reaches none.
using VelleNix.ModelInformation;

namespace VelleNix
{
    public class MiWiDevice : Device
    {
        internal MiWiDevice(DeviceModelInformation modelInformation)
            : base(modelInformation)
        {
        }

        /// <summary>Whether this host has claimed the logger.</summary>
        public new bool IsMine { get; }
    }
}
