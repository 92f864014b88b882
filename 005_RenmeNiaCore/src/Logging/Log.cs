using System;
using System.Collections.Generic;
using System.IO;
using RenmeNia.Core.Registry;
using RenmeNia.Core.Services.Dependency;
using RenmeNia.Core.Services.EnvironmentServices;

namespace RenmeNia.Core.Logging
{
    /// <summary>
    /// Protokollverzeichnis und die Schreiber der Protokolldateien darin
    /// </summary>
    public class Log
    {
        private readonly Dictionary<string, TextWriter> _writers = new Dictionary<string, TextWriter>();

        /// <summary>
        /// Legt das Protokollverzeichnis fest: der Registry-Wert LogDir, sonst bei eingeschalteter
        /// Standardprotokollierung ein Ordner im Temp-Verzeichnis, sonst keiner (keine Protokollierung).
        /// </summary>
        public Log(IDependencyService dependencyService, bool isStandardEnabled)
        {
            var env = dependencyService.GetDependency<EnvironmentService>();
            var dir = env?.CurrentVersion.GetValue(RegistryEntry.LogDir);
            if (string.IsNullOrWhiteSpace(dir))
                dir = isStandardEnabled ? Path.Combine(Path.GetTempPath(), "InnovatorLog") : null;
            if (dir != null)
                Directory.CreateDirectory(dir);
            DirPath = dir;
        }

        /// <summary>
        /// Protokollverzeichnis oder null
        /// </summary>
        public string DirPath { get; }

        /// <summary>
        /// liefert den Schreiber der Protokolldatei <paramref name="id"/>.log (angehängt), oder null ohne Verzeichnis
        /// </summary>
        public TextWriter GetWriter(string id)
        {
            if (DirPath == null)
                return null;
            lock (_writers)
            {
                if (!_writers.TryGetValue(id, out var writer))
                {
                    var stream = new FileStream(Path.Combine(DirPath, id + ".log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    writer = TextWriter.Synchronized(new StreamWriter(stream));
                    _writers[id] = writer;
                }
                return writer;
            }
        }
    }
}
