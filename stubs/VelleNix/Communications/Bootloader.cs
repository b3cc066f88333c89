// Stand-in for VelleNix.Communications.Bootloader and BootloaderRFC1000 (the VelleNix device SDK,
// not available): reads a firmware image from an Intel HEX file and sends it to a base station's
// bootloader record by record, reporting progress.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using VelleNix.ModelInformation;

namespace VelleNix.Communications
{
    public enum DeviceProtocols
    {
        NotDefined
    }

    public abstract class Bootloader
    {
        public delegate void BootloaderProgressChangedEventHandler(int min, int max, int progress);

        protected readonly List<byte[]> Records = new List<byte[]>();

        public event BootloaderProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// The model and revision the image is built for, when the image names them; the
        /// stand-in reads no image that does.
        /// </summary>
        public DeviceModelInformation SupportedModel { get; }

        /// <summary>
        /// Reads the image: each line a record ":LLAAAATT…CC" whose bytes sum to zero, up to the
        /// end-of-file record.
        /// </summary>
        public void LoadHEX(string fileName)
        {
            Records.Clear();
            foreach (string line in File.ReadLines(fileName).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
                    throw new InvalidDataException("Not an Intel HEX record: " + line);
                byte[] record = Enumerable.Range(0, (line.Length - 1) / 2)
                    .Select(i => byte.Parse(line.Substring(1 + 2 * i, 2), NumberStyles.HexNumber)).ToArray();
                if (record.Length != record[0] + 5 || record.Aggregate(0, (sum, b) => sum + b) % 256 != 0)
                    throw new InvalidDataException("Bad length or checksum in HEX record: " + line);
                Records.Add(record);
                if (record[3] == 1)
                    return;
            }
            throw new InvalidDataException("The HEX file has no end-of-file record.");
        }

        /// <summary>Throws unless an image is loaded that the given model can take.</summary>
        public abstract void CheckImageCompatibility(Device.DeviceModel model, DeviceProtocols protocol, ModelRevision revision, bool force);

        /// <summary>Sends the loaded image.</summary>
        public void SendHEX()
        {
            for (int i = 0; i < Records.Count; i++)
            {
                SendRecord(Records[i], i == Records.Count - 1);
                ProgressChanged?.Invoke(0, Records.Count, i + 1);
            }
        }

        protected abstract void SendRecord(byte[] record, bool last);
    }

    public sealed class BootloaderRFC1000 : Bootloader
    {
        private readonly RFC1000Stream _stream;

        public BootloaderRFC1000(RFC1000Stream stream)
        {
            _stream = stream;
        }

        public override void CheckImageCompatibility(Device.DeviceModel model, DeviceProtocols protocol, ModelRevision revision, bool force)
        {
            if (Records.Count == 0)
                throw new InvalidOperationException("No firmware image is loaded.");
            if (!force && model != Device.DeviceModel.RFC1000_24)
                throw new InvalidOperationException("The image is for an RFC1000 base station.");
        }

        protected override void SendRecord(byte[] record, bool last)
        {
            _stream.WriteBootloaderRecord(record, last);
        }
    }
}
