using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using VelleNix;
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
        /// The object in binary, to store in a database. The view states of a report's children
        /// are stored apart, each once, and the report's data holds their IDs.
        /// </summary>
        public static byte[] SerializeToDB(object obj)
        {
            return SerializeToDB(obj, DatabaseDestination.Instance);
        }

        internal static byte[] SerializeToDB(object obj, ISerializerDestination destination)
        {
            return Serialize(obj, CreateFormatter(true, new DataViewChildrenSurrogate(), destination));
        }

        /// <summary>
        /// The object that binary from a database holds.
        /// </summary>
        public static object DeserializeFromDB(byte[] data)
        {
            return DeserializeFromDB(data, DatabaseDestination.Instance);
        }

        internal static object DeserializeFromDB(byte[] data, ISerializerDestination destination)
        {
            return Deserialize(data, CreateFormatter(true, new DataViewChildrenSurrogate(), destination));
        }

        /// <summary>
        /// A children collection's time range alone, in binary: its view states are kept apart.
        /// </summary>
        internal static byte[] SerializeTimeRangeToDB(DataViewChildrenCollection children)
        {
            return Serialize(children, CreateFormatter(true, new DataViewChildrenTimeSurrogate(), null));
        }

        internal static DataViewChildrenCollection DeserializeTimeRangeFromDB(byte[] data)
        {
            return (DataViewChildrenCollection)Deserialize(data, CreateFormatter(true, new DataViewChildrenTimeSurrogate(), null));
        }

        /// <summary>
        /// The object and all it holds in binary, to store in a file of its own.
        /// </summary>
        public static byte[] SerializeToFile(object obj)
        {
            return Serialize(obj, CreateFormatter(true));
        }

        /// <summary>
        /// The object that binary from a file holds.
        /// </summary>
        public static object DeserializeFromFile(this byte[] data)
        {
            return Deserialize(data, CreateFormatter(true));
        }

        private static byte[] Serialize(object obj, IFormatter formatter)
        {
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        private static object Deserialize(byte[] data, IFormatter formatter)
        {
            using (var stream = new MemoryStream(data))
                return formatter.Deserialize(stream);
        }

        /// <summary>
        /// Units go by their base unit and devices by their model and configuration bytes; a
        /// children collection, where a surrogate is given for it, through the destination. Types
        /// stored by older versions bind to the versions loaded now.
        /// </summary>
        private static IFormatter CreateFormatter(bool binary, ISerializationSurrogate childrenSurrogate = null, ISerializerDestination destination = null)
        {
            var context = new StreamingContext(StreamingContextStates.File, destination);
            var selector = new UnitSurrogateSelector();
            selector.AddSurrogate(typeof(Unit), context, new UnitSurrogate());
            foreach (Type deviceType in typeof(Device).Assembly.GetTypes().Where(t => typeof(Device).IsAssignableFrom(t)))
                selector.AddSurrogate(deviceType, context, new DeviceSurrogate());
            if (childrenSurrogate != null)
                selector.AddSurrogate(typeof(DataViewChildrenCollection), context, childrenSurrogate);
            IFormatter formatter = binary ? (IFormatter)new BinaryFormatter() : new SoapFormatter();
            formatter.Context = context;
            formatter.SurrogateSelector = selector;
            formatter.Binder = new TypeNameBinder();
            return formatter;
        }

        /// <summary>
        /// The database's view states, for the report data that refers to them.
        /// </summary>
        private sealed class DatabaseDestination : ISerializerDestination
        {
            internal static readonly DatabaseDestination Instance = new DatabaseDestination();

            public long StoreObject(ViewStateBase viewState)
            {
                return DataStores.DataView.Store(viewState);
            }

            public ViewStateBase FetchDSVS(long id)
            {
                return DataStores.DataView.Fetch(id);
            }
        }
    }
}
