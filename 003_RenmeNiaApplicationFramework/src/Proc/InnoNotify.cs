using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Util;
using System;
using System.Diagnostics;
using System.IO;

namespace RenmeNia.ApplicationFramework.Proc
{
    /// <summary>
    /// Starts and stops the notification tray tool, but only while the license server runs, since
    /// the server is what tracks it.
    /// </summary>
    public class InnoNotify
    {
        #region Propertys

        private static LicenseServer LicSrv
        {
            get
            {
                return LicenseManager.Instance.LicenseServer;
            }
        }

        #endregion Propertys

        #region Methods

        /// <summary>
        /// Start InnoNotify.exe
        /// </summary>
        /// <returns>true, when start was successful</returns>
        public static bool Start()
        {
            // LicenseServer is not started
            if (!LicSrv.IsRunning)
                return false;

            // InnoNotify is already running
            if (LicSrv.Notify != null)
                return false;

            // Start InnoNotify
            string cmd = Path.Combine("InnoNotify", "InnoNotify");
            string args = "RenmeNia.inohost=" + LicenseManager.RegistryINOHOST;

            // The process object is not kept; later stops find the program again through the pid
            // the license server records.
            InoProcess p = new InoProcess(cmd, args);
            p.Start();

            return true;
        }

        /// <summary>
        /// Stop InnoNotify.exe
        /// </summary>
        /// <returns>true, when stop was successful then is InnoNotify closed</returns>
        public static bool Stop()
        {
            if (!LicSrv.IsRunning)
                return false;

            // InnoNotify is not running
            InoProgramNotify notify = LicSrv.Notify;

            if (notify == null)
                return false;

            // check if notify process has exited
            Process p;
            try
            {
                p = Process.GetProcessById(notify.Pid);
            }
            catch (ArgumentException)
            {
                LicSrv.RemoveProcess(notify.HostName, notify.IpAdr, notify.Pid);
                return false;
            }

            if (p.HasExited)
            {
                LicSrv.RemoveProcess(notify.HostName, notify.IpAdr, notify.Pid);
                return false;
            }

            // stop inno notify
            p.Kill();

            // remove process form LicenseServer
            LicSrv.RemoveProcess(notify.HostName, notify.IpAdr, notify.Pid);

            return true;
        }

        #endregion Methods
    }
}
