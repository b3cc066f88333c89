// Stand-in for VelleNix.Packet (the VelleNix device SDK, not available): one packet of the
// communication with a logger, numbered, with its data and checksum.
using System;
using System.Linq;

namespace VelleNix
{
    public class Packet
    {
        public int PackNumber { get; set; }

        public byte[] PackData { get; set; }

        public byte PackDataCheck { get; set; }

        /// <summary>
        /// The checksum of the data: the two's complement of the sum of its bytes.
        /// </summary>
        internal static byte Checksum(byte[] data)
        {
            return (byte)(-data.Sum(b => b));
        }

        public override string ToString()
        {
            return string.Format("#{0}: {1} [{2:X2}]", PackNumber, BitConverter.ToString(PackData ?? new byte[0]), PackDataCheck);
        }
    }
}
