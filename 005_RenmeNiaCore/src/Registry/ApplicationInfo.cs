using RenmeNia.Core.Services;

namespace RenmeNia.Core.Registry
{
    /// <summary>
    /// Angaben zur laufenden Anwendung (MSIX-Container und was darin erlaubt ist)
    /// </summary>
    public static class ApplicationInfo
    {
        /// <summary>
        /// true, wenn die Anwendung im MSIX-Container läuft
        /// </summary>
        public static bool IsApp => StaticServices.Environment.IsApp;

        /// <summary>
        /// true, wenn auf HKEY_CURRENT_USER zugegriffen werden darf
        /// </summary>
        public static bool ReadHKCU => StaticServices.Environment.ReadHKCU;

        /// <summary>
        /// true, wenn das Administrationsprogramm gestartet werden darf
        /// </summary>
        public static bool CanStartInoAdministration => StaticServices.Environment.CanStartInoAdministration;

        /// <summary>
        /// true, wenn der Konfigurationseditor gestartet werden darf
        /// </summary>
        public static bool CanStartInoConf => StaticServices.Environment.CanStartInoConf;
    }
}
