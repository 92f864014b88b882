using System.IO;

namespace RenmeNia.Util.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// The whole content of the stream, read from its start where it can seek; null for no
        /// stream.
        /// </summary>
        public static byte[] ToByteArray(this Stream stream)
        {
            if (stream == null)
                return null;
            if (stream.CanSeek)
                stream.Position = 0;
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary> writes the whole content of the stream, from its start where it can seek, to the file </summary>
        public static void ToFile(this Stream stream, string path)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            using (var file = File.Create(path))
                stream.CopyTo(file);
        }
    }
}
