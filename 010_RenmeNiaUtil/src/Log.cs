using System;
using System.Runtime.CompilerServices;
using RenmeNia.Core.Logging;

namespace RenmeNia.Util
{
    /// <summary>
    /// Reports errors of reading and writing configuration files (see <see cref="Public.Logger"/>).
    /// </summary>
    public static class Log
    {
        public static void ReadingIniFileErrorOut(string path, Exception ex)
        {
            Public.Logger.Warning($"Reading '{path}': {ex.Message}", false);
        }

        /// <summary> marks a case the code does not handle yet (tracer "ToDo") </summary>
        public static void ToDo([CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
        {
            Tracer.Get("ToDo").Print($"{System.IO.Path.GetFileName(file)}({line})");
        }

        public static void WritingIniFileErrorOut(string path, Exception ex)
        {
            Public.Logger.Warning($"Writing '{path}': {ex.Message}", false);
        }
    }
}
