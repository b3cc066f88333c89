// Stand-in for the object extensions of MTCommon.Extensions (the maker's shared library, not
// available).
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace MTCommon.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A copy of the serializable object and everything it holds, made by serializing it.
        /// </summary>
        public static T DeepCopy<T>(this T obj)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
