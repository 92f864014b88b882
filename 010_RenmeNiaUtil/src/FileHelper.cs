using System;
using System.IO;

namespace RenmeNia.Util
{
    /// <summary>
    /// Sub folders of the temporary folder INOTMP
    /// </summary>
    public enum InoTmpSubDir
    {
        None,
        Innovator,
        DiagramDownload,
        EngineeringAction,
        EngActDebug,
        Evaluator,
        XpsToSvg
    }

    /// <summary>
    /// Files in the temporary folder INOTMP
    /// </summary>
    public static class FileHelper
    {
        /// <summary> the name with every character a file name can't hold replaced by '_' </summary>
        public static string CleanFileName(string name)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        /// <summary> the whole text of a file </summary>
        public static string Read(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary> INOTMP (created when missing) </summary>
        public static string GetInoTmpPath()
        {
            var path = RegistryManager.RegistryManager.INOTMP;
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary> a new file name in the sub folder (created when missing): name, else a unique name, with the extension </summary>
        public static string GetInoTmpFileName(InoTmpSubDir subDir = InoTmpSubDir.None, string name = null, string extension = "tmp")
        {
            var dir = subDir == InoTmpSubDir.None ? GetInoTmpPath() : Path.Combine(GetInoTmpPath(), subDir.ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, (name ?? Guid.NewGuid().ToString("N")) + (string.IsNullOrEmpty(extension) ? "" : "." + extension));
        }

        /// <summary> File.Exists that gives up (false) after timeoutMs, e.g. for an unreachable network share </summary>
        public static bool Exists(string path, int timeoutMs = -1)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            if (timeoutMs < 0)
                return File.Exists(path);
            var task = System.Threading.Tasks.Task.Run(() => File.Exists(path));
            return task.Wait(timeoutMs) && task.Result;
        }

        /// <summary> opens Explorer on the folder, or on the folder of the file with the file selected </summary>
        public static void ShowInExplorer(string path, bool isDir)
        {
            System.Diagnostics.Process.Start("explorer.exe", isDir ? "\"" + path + "\"" : "/select,\"" + path + "\"");
        }
    }
}
