using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.Util
{
    /// <summary>
    /// The licence checks of the program, made by the licence server of INOHOST: the program registers there,
    /// and a licence is valid only while the server grants it.
    /// </summary>
    public class LicenseManager
    {
        private static LicenseManager _instance;

        /// <summary> marshals the licence server's calls back (e.g. a withdrawn licence) to the program's thread </summary>
        private Action<Action> _dispatch;

        private LicenseManager()
        {
            LicenseServer = LicenseServer.GetLicenseServer();
        }

        public static LicenseManager Instance => _instance ?? (_instance = new LicenseManager());

        public LicenseServer LicenseServer { get; }

        /// <summary> the edition chosen at login </summary>
        public LicenseEdition Edition { get; set; }

        public bool HasUserEnvironRight => LicenseServer.HasUserEnvironRight();

        public static bool IsDemo(LicenseServer licenseServer)
        {
            return licenseServer.IsDemo;
        }

        /// <summary> the demo licence of the program's licence server </summary>
        public static bool IsDemo()
        {
            return IsDemo(Instance.LicenseServer);
        }

        /// <summary> a single-user licence: the program is registered and the licence server knows one user only </summary>
        public static bool IsSingleUser()
        {
            return Instance.LicenseServer.IsRegistered && Instance.LicenseServer.GetUserList().Count == 1;
        }

        /// <summary> the licence server's address (INOHOST) as the settings hold it </summary>
        public static string RegistryINOHOST => RenmeNia.Util.RegistryManager.RegistryManager.INOHOST;

        /// <summary> the licence is a subscription: a user of the subscription service is logged in </summary>
        public static bool IsSubscription => Instance.LicenseServer.SubscriptionUser != null;

        /// <summary> the read-only edition was chosen: nothing may be changed </summary>
        public bool IsLicenseReadOnly => Edition == LicenseEdition.NoneAndReadOnly;

        public bool IsInformationArchitectExtended => Edition == LicenseEdition.InformationArchitect;

        /// <summary> true when the program is registered and the server grants every licence </summary>
        public bool IsLicenseValid(List<LicenseServer.License> licenses)
        {
            return LicenseServer.IsRegistered && licenses.All(LicenseServer.IsLicenseAvailable);
        }

        /// <summary> registers the program with the licence server; a refusal throws the server's exception </summary>
        public void LicenseServerRegister(Action<Action> dispatch, InoProgram.ProgType progType, LicenseServer.License license)
        {
            _dispatch = dispatch;
            LicenseServer.Register(progType, license);
        }

        public void LicenseServerUnregister()
        {
            LicenseServer.Unregister();
            _dispatch = null;
        }

        public void LicenseLock(LicenseServer.License license)
        {
            LicenseServer.Lock(license);
        }

        /// <summary> gives back the licence the model's login holds </summary>
        public void LicenseUnlock(Model model)
        {
            LicenseServer.Unlock(model);
        }
    }
}
