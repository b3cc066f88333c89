// Stand-in for the object extensions of MTCommon.Extensions (the maker's shared library, not
// available).
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace MTCommon.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A copy of the object and of all it holds, made by serializing it; the object must be
        /// serializable.
        /// </summary>
        public static T DeepCopy<T>(this T source)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
