using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using VelleNix.Units;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Stores objects in files. Units are stored by their base, so that they come back as the
    /// program's own units.
    /// </summary>
    public static class SerializerHelper
    {
        /// <summary>
        /// Writes the object to the file, in binary or else as XML.
        /// </summary>
        public static void SerializePreferencesFile(string path, object obj, bool binary)
        {
            using (var stream = File.Create(path))
                CreateFormatter(binary).Serialize(stream, obj);
        }

        /// <summary>
        /// Reads the object the file holds, written in binary or else as XML.
        /// </summary>
        public static object DeserializePreferencesFile(string path, bool binary)
        {
            using (var stream = File.OpenRead(path))
                return CreateFormatter(binary).Deserialize(stream);
        }

        /// <summary>
        /// The object in binary, to store in a database.
        /// </summary>
        public static byte[] SerializeToDB(object obj)
        {
            using (var stream = new MemoryStream())
            {
                CreateFormatter(true).Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The object that binary from a database holds.
        /// </summary>
        public static object DeserializeFromDB(byte[] data)
        {
            using (var stream = new MemoryStream(data))
                return CreateFormatter(true).Deserialize(stream);
        }

        /// <summary>
        /// The object in binary, to write to a file.
        /// </summary>
        public static byte[] SerializeToFile(object obj) => SerializeToDB(obj);

        /// <summary>
        /// The object that binary read from a file holds.
        /// </summary>
        public static object DeserializeFromFile(this byte[] data) => DeserializeFromDB(data);

        private static IFormatter CreateFormatter(bool binary)
        {
            var context = new StreamingContext(StreamingContextStates.File);
            var selector = new UnitSurrogateSelector();
            selector.AddSurrogate(typeof(Unit), context, new UnitSurrogate());
            IFormatter formatter = binary ? (IFormatter)new BinaryFormatter() : new SoapFormatter();
            formatter.Context = context;
            formatter.SurrogateSelector = selector;
            return formatter;
        }
    }
}
