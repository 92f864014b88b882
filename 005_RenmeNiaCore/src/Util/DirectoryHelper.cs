using System;
using System.IO;
using System.Threading.Tasks;
using RenmeNia.Core.Logging;

namespace RenmeNia.Util
{
    public static class DirectoryHelper
    {
        /// <summary>
        /// Copies all files of srcDir with their sub folders to dstDir; a file is copied only when it is missing
        /// there or older. Returns the number of files found, copiedCount the number copied.
        /// </summary>
        public static int CopyDir(string srcDir, string dstDir, out int copiedCount, TracerEntry tracerEntry = null)
        {
            copiedCount = 0;
            var fileCount = 0;
            Directory.CreateDirectory(dstDir);
            foreach (var file in Directory.GetFiles(srcDir))
            {
                fileCount++;
                var dstFile = Path.Combine(dstDir, Path.GetFileName(file));
                if (!File.Exists(dstFile) || File.GetLastWriteTimeUtc(dstFile) < File.GetLastWriteTimeUtc(file))
                {
                    File.Copy(file, dstFile, true);
                    copiedCount++;
                }
            }
            foreach (var dir in Directory.GetDirectories(srcDir))
            {
                fileCount += CopyDir(dir, Path.Combine(dstDir, Path.GetFileName(dir)), out var count, tracerEntry);
                copiedCount += count;
            }
            tracerEntry?.Print($"CopyDir({srcDir}): {copiedCount}/{fileCount}");
            return fileCount;
        }

        /// <summary>
        /// Directory.Exists that gives up (false) after timeoutMs, e.g. for an unreachable network share.
        /// </summary>
        public static bool Exists(string path, int timeoutMs = -1)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            if (timeoutMs < 0)
                return Directory.Exists(path);
            var task = Task.Run(() => Directory.Exists(path));
            return task.Wait(timeoutMs) && task.Result;
        }
    }
}
