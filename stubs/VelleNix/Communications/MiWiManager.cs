// Stand-in for VelleNix.Communications.MiWiManager (the VelleNix device SDK, not available): the
// RFC1000 wireless base station through which MiWi loggers are reached. A simulated one stands in
// for the hardware; it reaches no loggers, and takes a firmware image through its bootloader.
using System.Collections.Generic;
using System.Linq;
using VelleNix.ModelInformation;

namespace VelleNix.Communications
{
    public sealed class MiWiManager : DeviceProviderBase
    {
        public override string HardwareName
        {
            get { return "RFC1000"; }
        }

        public override string Name
        {
            get { return "Simulated RFC1000 wireless base station"; }
        }

        public MacAddress MyAddress { get; } = new MacAddress(new byte[] { 0x00, 0x04, 0xA3, 0x00, 0x00, 0x00, 0x10, 0x01 });

        public ModelRevision MyRevision { get; } = new ModelRevision(1, 0);

        /// <summary>The connection to the base station.</summary>
        public RFC1000Stream Stream
        {
            get { return new RFC1000Stream(this); }
        }

        /// <summary>Whether the base station waits in its bootloader for a firmware image.</summary>
        internal bool InBootloader { get; private set; }

        /// <summary>Restarts the base station into its bootloader.</summary>
        public void ResetRFC101A()
        {
            InBootloader = true;
        }

        internal void WriteFlash(byte[] record, bool last)
        {
            if (last)
                InBootloader = false;
        }

        internal override IEnumerable<Device> Scan()
        {
            return Enumerable.Empty<Device>();
        }
    }

    /// <summary>The 8-byte MiWi address of a base station.</summary>
    public sealed class MacAddress
    {
        private readonly byte[] _bytes;

        internal MacAddress(byte[] bytes)
        {
            _bytes = bytes;
        }

        /// <summary>The address as hexadecimal bytes separated by colons, e.g. 00:04:A3:00:00:00:10:01.</summary>
        public string ToLongString()
        {
            return string.Join(":", _bytes.Select(b => b.ToString("X2")));
        }
    }
}
