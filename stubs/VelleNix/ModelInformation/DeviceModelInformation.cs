// Stand-in for a VelleNix device's model information (the VelleNix device SDK, not available):
// model, hardware revision and serial number, as the logger stores them in its bytes
// (model: 2 bytes little-endian, revision: major and minor byte, serial: 8 ASCII bytes).
using System;
using System.Text;

namespace VelleNix.ModelInformation
{
    public sealed class ModelRevision
    {
        internal ModelRevision(int major, int minor)
        {
            Major = major;
            Minor = minor;
        }

        public int Major { get; }

        public int Minor { get; }

        public override string ToString()
        {
            return Major + "." + Minor;
        }
    }

    public sealed class DeviceModelInformation
    {
        private const int Length = 12;

        internal DeviceModelInformation(Device.DeviceModel model, ModelRevision revision, string serialNumber)
        {
            Model = model;
            Revision = revision;
            SerialNumber = serialNumber;
        }

        internal static DeviceModelInformation FromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length < Length)
                throw new ArgumentException("The model information is incomplete.", nameof(bytes));
            var model = (Device.DeviceModel)BitConverter.ToUInt16(bytes, 0);
            if (!Enum.IsDefined(typeof(Device.DeviceModel), model))
                throw new ArgumentException("The model information names no known model.", nameof(bytes));
            return new DeviceModelInformation(model, new ModelRevision(bytes[2], bytes[3]), Encoding.ASCII.GetString(bytes, 4, 8).TrimEnd('\0'));
        }

        public Device.DeviceModel Model { get; }

        public ModelRevision Revision { get; }

        internal string SerialNumber { get; set; }

        public byte[] Bytes
        {
            get
            {
                var bytes = new byte[Length];
                BitConverter.GetBytes((ushort)Model).CopyTo(bytes, 0);
                bytes[2] = (byte)Revision.Major;
                bytes[3] = (byte)Revision.Minor;
                Encoding.ASCII.GetBytes(SerialNumber ?? string.Empty, 0, Math.Min(8, (SerialNumber ?? string.Empty).Length), bytes, 4);
                return bytes;
            }
        }
    }
}
