using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace RenmeNia.Util.Zip
{
    /// <summary>
    /// Reads the files of a ZIP package (e.g. an XPS document).
    /// </summary>
    public class ZipStorer
    {
        private readonly ZipArchive _archive;

        private ZipStorer(ZipArchive archive)
        {
            _archive = archive;
        }

        public static ZipStorer Open(string path, FileAccess access)
        {
            return new ZipStorer(ZipFile.Open(path, access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update));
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
