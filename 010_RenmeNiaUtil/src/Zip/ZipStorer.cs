using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace RenmeNia.Util.Zip
{
    /// <summary>
    /// Reads the files of a ZIP package (e.g. an XPS document), and packs files into a new one with an archive comment.
    /// </summary>
    public class ZipStorer : IDisposable
    {
        /// <summary> the signature of the end-of-central-directory record, which holds the archive comment </summary>
        private const uint EndOfCentralDirSignature = 0x06054b50;
        private const int EndOfCentralDirSize = 22;

        private readonly ZipArchive _archive;
        private string _createdPath;

        public enum Compression { Store, Deflate }

        private ZipStorer(ZipArchive archive)
        {
            _archive = archive;
        }

        /// <summary> the comment of the archive: read by Open, written by Create when the archive is closed </summary>
        public string Comment { get; private set; }

        public static ZipStorer Open(string path, FileAccess access)
        {
            return new ZipStorer(ZipFile.Open(path, access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update)) { Comment = ReadComment(path) };
        }

        /// <summary> creates the archive (replacing a file of the path) with the comment </summary>
        public static ZipStorer Create(string path, string comment)
        {
            return new ZipStorer(new ZipArchive(new FileStream(path, FileMode.Create), ZipArchiveMode.Create)) { Comment = comment ?? string.Empty, _createdPath = path };
        }

        /// <summary> packs the file at path under the name filenameInZip (leading separators dropped, '/' between folders) </summary>
        public void AddFile(Compression method, string path, string filenameInZip)
        {
            string name = filenameInZip.Replace('\\', '/').TrimStart('/');
            _archive.CreateEntryFromFile(path, name, method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
        }

        public List<ZipFileEntry> ReadCentralDir()
        {
            return _archive.Entries.Select(e => new ZipFileEntry(e)).ToList();
        }

        /// <summary> writes the file of the entry to path (replacing it) </summary>
        public bool ExtractFile(ZipFileEntry entry, string path)
        {
            entry.Entry.ExtractToFile(path, true);
            return true;
        }

        public void Close()
        {
            _archive.Dispose();
            if (_createdPath != null)
            {
                WriteComment(_createdPath, Comment);
                _createdPath = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary> the archive comment: the end-of-central-directory record is searched from the end of the file </summary>
        private static string ReadComment(string path)
        {
            byte[] tail;
            using (var file = File.OpenRead(path))
            {
                int length = (int)Math.Min(file.Length, EndOfCentralDirSize + ushort.MaxValue);
                tail = new byte[length];
                file.Seek(-length, SeekOrigin.End);
                file.Read(tail, 0, length);
            }
            for (int i = tail.Length - EndOfCentralDirSize; i >= 0; i--)
            {
                if (BitConverter.ToUInt32(tail, i) != EndOfCentralDirSignature)
                    continue;
                int commentLength = BitConverter.ToUInt16(tail, i + 20);
                if (i + EndOfCentralDirSize + commentLength == tail.Length)
                    return Encoding.UTF8.GetString(tail, i + EndOfCentralDirSize, commentLength);
            }
            return string.Empty;
        }

        /// <summary> writes the comment into the end-of-central-directory record of an archive written without one </summary>
        private static void WriteComment(string path, string comment)
        {
            byte[] text = Encoding.UTF8.GetBytes(comment);
            using (var file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
            {
                file.Seek(-EndOfCentralDirSize + 20, SeekOrigin.End);
                file.Write(BitConverter.GetBytes((ushort)text.Length), 0, 2);
                file.Write(text, 0, text.Length);
            }
        }
    }

    public class ZipFileEntry
    {
        internal ZipFileEntry(ZipArchiveEntry entry)
        {
            Entry = entry;
        }

        internal ZipArchiveEntry Entry { get; }

        /// <summary> path of the file in the package, with '/' </summary>
        public string FilenameInZip => Entry.FullName;
    }
}
