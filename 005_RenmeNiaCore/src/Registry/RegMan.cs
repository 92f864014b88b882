using System;
using RenmeNia.Core.Services;

namespace RenmeNia.Core.Registry
{
    /// <summary>
    /// Zugriff auf die Registry-Werte einer Innovator-Version
    /// (HKCU, dann HKLM unter ...\&lt;Version&gt;\Environ).
    /// </summary>
    public class RegMan
    {
        /// <summary>
        /// Initialisiert einen RegMan für die Version <paramref name="versionKeyName"/>.
        /// </summary>
        public RegMan(string versionKeyName, string info)
        {
            VersionKeyName = versionKeyName;
            Info = info;
        }

        /// <summary>
        /// Name des Versionsschlüssels, z.B. "16.1"
        /// </summary>
        public string VersionKeyName { get; }

        /// <summary>
        /// vollständige Versionsangabe, z.B. "16.1.1"
        /// </summary>
        public string Info { get; }

        #region statische Zugriffe
        /// <summary>
        /// RegMan der laufenden Version
        /// </summary>
        public static RegMan CurrentVersion => StaticServices.Environment.CurrentVersion;

        /// <summary>
        /// Wert von INODEBUG
        /// </summary>
        public static int DebugLevel => StaticServices.Environment.DebugLevel;

        /// <summary>
        /// true, wenn INODEBUG gesetzt ist
        /// </summary>
        public static bool Debug => DebugLevel > 0;

        /// <summary>
        /// true, wenn die Umgebungsvariable INO_PATCHSECTION gesetzt ist
        /// </summary>
        public static bool UsePatchSection => StaticServices.Environment.UsePatchSection;
        #endregion

        /// <summary>
        /// liest einen Wert, erst unter CurrentUser, dann unter LocalMachine
        /// </summary>
        public string GetValue(RegistryEntry entry)
        {
            var env = StaticServices.Environment;
            return env.ReadEntryCurrentUserVersionEnviron(this, entry)
                ?? env.ReadEntryLocalMachineVersionEnviron(this, entry, VersionKeyName);
        }

        /// <summary>
        /// liest einen ganzzahligen Wert; fehlt er oder ist er keine Zahl, gilt <paramref name="defaultValue"/>
        /// </summary>
        public int GetIntValue(RegistryEntry entry, int defaultValue = 0)
        {
            return int.TryParse(GetValue(entry), out var value) ? value : defaultValue;
        }

        /// <summary>
        /// "https", wenn INO_TLS_USE eingeschaltet ist, sonst "http"
        /// </summary>
        public string HttpProtocol => GetIntValue(RegistryEntry.INO_TLS_USE) != 0 ? "https" : "http";

        /// <summary>
        /// true, wenn INOLANG eine deutsche Sprache angibt (z.B. "de_de")
        /// </summary>
        public bool IsLanguageGerman =>
            (GetValue(RegistryEntry.INOLANG) ?? StaticServices.Environment.DefaultInoLang)
                .StartsWith("de", StringComparison.OrdinalIgnoreCase);
    }
}
