using System;
using System.Globalization;
using System.IO;
using RenmeNia.Core.Registry;
using RenmeNia.Core.Services;

namespace RenmeNia.Util.RegistryManager
{
    /// <summary>
    /// Static access to the environment values (registry "Environ" key of the current version),
    /// read and written through the EnvironmentService.
    /// </summary>
    public static class RegistryManager
    {
        public static string GetValue(RegistryEntry entry)
        {
            return RegMan.CurrentVersion.GetValue(entry);
        }

        public static int GetIntValue(RegistryEntry entry, int defaultValue = 0)
        {
            return RegMan.CurrentVersion.GetIntValue(entry, defaultValue);
        }

        public static bool HasValue(RegistryEntry entry)
        {
            return !string.IsNullOrEmpty(GetValue(entry));
        }

        /// <summary> the value under HKEY_LOCAL_MACHINE only (Environ of the current version) </summary>
        public static string ReadEntryLocalMachineVersionEnviron(RegistryEntry entry)
        {
            return StaticServices.Environment.ReadEntryLocalMachineVersionEnviron(RegMan.CurrentVersion, entry, RegMan.CurrentVersion.VersionKeyName);
        }

        /// <summary>
        /// "1", "true", "yes" or "on" (any case) count as true; anything else, or no value, as false.
        /// </summary>
        public static bool GetBoolValue(RegistryEntry entry)
        {
            var value = GetValue(entry)?.Trim().ToLowerInvariant();
            return value == "1" || value == "true" || value == "yes" || value == "on";
        }

        /// <summary>
        /// Server address as "host.port"
        /// </summary>
        public static string INOHOST => GetValue(RegistryEntry.INOHOST);

        public static string INOHOSTNAME
        {
            get
            {
                var host = INOHOST;
                var dot = host?.LastIndexOf('.') ?? -1;
                return dot < 0 ? host : host.Substring(0, dot);
            }
        }

        public static int INOHOSTPORT
        {
            get
            {
                var host = INOHOST;
                var dot = host?.LastIndexOf('.') ?? -1;
                return dot >= 0 && int.TryParse(host.Substring(dot + 1), out var port) ? port : 0;
            }
        }

        public static void SetINOHOST(string value)
        {
            StaticServices.Environment.WriteInoHost(RegMan.CurrentVersion, value, null);
            StaticServices.Environment.ClearCache();
        }

        public static string INODIR => ExpandVariables(GetValue(RegistryEntry.INODIR)) ?? AppDomain.CurrentDomain.BaseDirectory;

        public static string INOHOME => ExpandVariables(GetValue(RegistryEntry.INOHOME)) ?? INODIR;

        public static string INOTMP => ExpandVariables(GetValue(RegistryEntry.INOTMP)) ?? Path.GetTempPath();

        public static string INOLANG => GetValue(RegistryEntry.INOLANG) ?? StaticServices.Environment.DefaultInoLang;

        public static bool IsLanguageGerman => RegMan.CurrentVersion.IsLanguageGerman;

        public static CultureInfo CultureInfo => IsLanguageGerman ? new CultureInfo("de-DE") : new CultureInfo("en-US");

        /// <summary>
        /// Folder for the user's documents of the application
        /// </summary>
        public static string UserApplicationDocuments => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RenmeNia");

        public static string ExpandVariables(string value)
        {
            return string.IsNullOrEmpty(value) ? null : Environment.ExpandEnvironmentVariables(value);
        }
    }
}
