// Stand-in for VelleNix.Communications.DeviceProviderBase (the VelleNix device SDK, not
// available): a port through which loggers are found.
using System.Collections.Generic;

namespace VelleNix.Communications
{
    public abstract class DeviceProviderBase : ICOMStreamProvider
    {
        private readonly List<Device> _attached = new List<Device>();

        public abstract string HardwareName { get; }

        public abstract string Name { get; }

        public bool Enabled { get; set; } = true;

        /// <summary>How many loggers are attached.</summary>
        public int AttachedDevices
        {
            get { return _attached.Count; }
        }

        internal IList<Device> Attached
        {
            get { return _attached; }
        }

        /// <summary>The loggers that answer on the port now.</summary>
        internal abstract IEnumerable<Device> Scan();
    }
}
