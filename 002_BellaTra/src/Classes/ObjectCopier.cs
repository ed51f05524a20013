using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BellaTra.Classes
{
    /// <summary>
    /// Copies [Serializable] objects, together with everything they reference.
    /// </summary>
    public static class ObjectCopier
    {
        /// <summary>
        /// Returns a deep copy made by serializing the object and reading it back, so the copy
        /// shares no references with the source.
        /// </summary>
        public static T DeepClone<T>(T Source)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, Source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
