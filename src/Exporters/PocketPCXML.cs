/*
 * Stores device model info, configuration and a data stream in an XML file, and reads such files
 * back into a Dataset. Each byte array is written as comma-separated decimal text with its length
 * and an 8-bit additive check, and the data stream always goes into a single packet. Reading
 * reverses this: the XML is deserialized and the text is parsed back into bytes. A virtual device
 * is then built from the model and configuration bytes, and the packets' bytes are translated into
 * readings.
 */
using VelleNix;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


namespace LORRIRIA.Exporters
{
    /// <summary>
    /// Fixes the root element name, with no namespace.
    /// </summary>
    [XmlRootAttribute("VelleNix_PocketPC", Namespace = "", IsNullable = false)]
    public class PocketPCXML
    {
        public int ModelLength;
        /// <summary>
        /// Each Check field holds the low eight bits of the plain sum of the bytes it covers.
        /// </summary>
        public int ModelCheck;
        public int ConfigLength;
        public int ConfigCheck;

        public int TotalDataLength;
        public int DataLengthPerPack;
        public int TotalPacks;

        [XmlElement]
        public Packet[] Packets;

        public int DataStreamCheck;

        /// <summary>
        /// Bytes are stored as decimal text, each followed by a comma, so a non-empty string ends
        /// with a trailing comma.
        /// </summary>
        public string ModelInfoBytes = string.Empty;
        public string ConfigurationBytes = string.Empty;

        private PocketPCXML() { }

        /// <summary>
        /// Serializes a byte array of model info, configuration, and data to an XML file.
        /// </summary>
        /// <param name="aryReceivedModelInfo"></param>
        /// <param name="aryReceivedConfiguration"></param>
        /// <param name="aryDataStream"></param>
        /// <param name="FileName"></param>
        public static void SerializeToXML(byte[] aryReceivedModelInfo, byte[] aryReceivedConfiguration, byte[] aryDataStream, string FileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PocketPCXML));

            PocketPCXML pocketPcXml = new PocketPCXML();
            string str = string.Empty;
            int bytesumation = 0;

            // Check example: bytes 200 and 100 give the text "200,100,", a sum of 300 and a check
            // of 300 & 0xff = 44.
            foreach (byte b in aryReceivedModelInfo)
            {
                str += b.ToString() + ",";
                bytesumation += b;
            }
            pocketPcXml.ModelInfoBytes = str;
            pocketPcXml.ModelCheck = bytesumation & 0xff;
            pocketPcXml.ModelLength = aryReceivedModelInfo.Length;

            str = string.Empty;
            bytesumation = 0;
            foreach (byte b in aryReceivedConfiguration)
            {
                str += b.ToString() + ",";
                bytesumation += b;
            }

            pocketPcXml.ConfigurationBytes = str;
            pocketPcXml.ConfigCheck = bytesumation & 0xff;
            pocketPcXml.ConfigLength = aryReceivedConfiguration.Length;

            bytesumation = 0;
            Packet packet = default(Packet);
            // Each byte needs at most three digits plus a comma, so four characters per byte is
            // enough capacity.
            StringBuilder sb = new StringBuilder(aryDataStream.Length * 4);
            foreach (byte b in aryDataStream)
            {
                sb.Append(b.ToString() + ",");
                bytesumation += b;
            }

            // The whole stream is one packet numbered 1, so per-pack length equals total length
            // and the stream check equals that packet's check.
            packet.PackNumber = 1;
            packet.PackData = sb.ToString();
            packet.PackDataCheck = bytesumation & 0xff;

            pocketPcXml.TotalDataLength = aryDataStream.Length;
            pocketPcXml.DataLengthPerPack = aryDataStream.Length;
            pocketPcXml.TotalPacks = 1;

            pocketPcXml.Packets = new Packet[] { packet };

            pocketPcXml.DataStreamCheck = packet.PackDataCheck;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to an empty namespace keeps the serializer from adding the
            // default xsi and xsd declarations to the root.
            ns.Add("", "");
            using (StreamWriter writer = new StreamWriter(FileName))
            {
                serializer.Serialize(writer, pocketPcXml, ns);
            }
        }

        /// <summary>
        /// Imports the xml file at path
        /// </summary>
        /// <param name="filename"></param>
        /// <returns>PocketPCXML</returns>
        public static PocketPCXML Deserialize(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PocketPCXML));

            using (StreamReader reader = new StreamReader(filename))
            {
                return serializer.Deserialize(reader) as PocketPCXML;
            }
        }
        
        /// <summary>
        /// Imports an XML for PocketPC (.MT3) and translates it to Dataset.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Dataset DeserializeToDataset(string filename)
        {
            PocketPCXML pocketPcXml = Deserialize(filename);

            //Create a new Virtual Memory Stream for translation
            Device vmsDevice = Device.CreateVirtualDevice(stringToBytes(pocketPcXml.ModelInfoBytes), stringToBytes(pocketPcXml.ConfigurationBytes));
            // Packets are joined in array order before translation, so a multi-packet file is
            // treated as one continuous stream.
            Dataset data = vmsDevice.TranslateDataToReading(pocketPcXml.Packets.SelectMany(a => stringToBytes(a.PackData)).ToArray(), false);

            // The result is rebuilt from the translated device, the reading rate and a
            // materialized copy of its readings.
            data = new Dataset(data.Device, data.ReadingRate, data.Readings.ToList(), false);

            return data;
        }

        /// <summary>
        /// The (byte) cast keeps the low eight bits of the sum, which is how the checks are
        /// written: a sum of 300 compares equal to 44.
        /// </summary>
        private static bool ValidateBytes(byte[] bytes, byte check, int length)
        {
            if (bytes.Length != length)
                return false;

            if ((byte)bytes.Sum(b => (int)b) != check)
                return false;

            return true;
        }

        private static byte[] stringToBytes(string inStr)
        {
            /* we know how long the output should be, so we can instantiate
             * the output container with a specific size */
            string[] entries = inStr.Split(',');
            var bytes = new System.Collections.Generic.List<byte>(entries.Length);

            foreach (string entry in entries)
            {
                // Empty entries, such as the one after the trailing comma, are skipped; byte.Parse
                // throws on text that is not a number from 0 to 255.
                if (!string.IsNullOrEmpty(entry))
                    bytes.Add(byte.Parse(entry));
            }

            return bytes.ToArray();
        }
    }
}
