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

        /// <summary> the server's answers per licence, kept while the cache time set by <see cref="SetCacheTime"/> runs </summary>
        private readonly Dictionary<LicenseServer.License, bool> _cache = new Dictionary<LicenseServer.License, bool>();

        private DateTime _cacheUntil;

        private LicenseManager()
        {
            LicenseServer = LicenseServer.GetLicenseServer();
        }

        public static LicenseManager Instance => _instance ?? (_instance = new LicenseManager());

        public LicenseServer LicenseServer { get; }

        /// <summary> the edition chosen at login </summary>
        public LicenseEdition Edition { get; set; }

        /// <summary> the name of the edition chosen at login </summary>
        public string EditionName => Edition.ToString();

        public bool HasUserEnvironRight => LicenseServer.HasUserEnvironRight();

        public bool HasUserUserRight => LicenseServer.HasUserUserRight();

        public bool IsRegistrated => LicenseServer.IsRegistered;

        /// <summary> the editions whose licences the licence server holds </summary>
        public List<LicenseEdition> InstalledEditions =>
            LicenseServer.GetInstalledEditions().Select(e => Enum.TryParse(e, out LicenseEdition edition) ? edition : LicenseEdition.None)
                .Where(e => e != LicenseEdition.None).ToList();

        /// <summary> the licence of an installed edition </summary>
        public LicenseInfo InstalledLicenseInfo(LicenseEdition edition)
        {
            return new LicenseInfo(edition, LicenseServer.GetExpiredDate(edition.ToString()));
        }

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
            return LicenseServer.IsRegistered && licenses.All(IsLicenseAvailable);
        }

        private bool IsLicenseAvailable(LicenseServer.License license)
        {
            if (DateTime.Now >= _cacheUntil)
                return LicenseServer.IsLicenseAvailable(license);
            if (!_cache.TryGetValue(license, out var available))
                _cache[license] = available = LicenseServer.IsLicenseAvailable(license);
            return available;
        }

        /// <summary>
        /// keeps the licence server's answers for <paramref name="seconds"/> (a refresh asks for the same licences many times);
        /// <paramref name="clear"/> drops the answers kept so far. The cache ends with the action handed to <paramref name="runLast"/>,
        /// which runs it when the program is done (e.g. when it is idle).
        /// </summary>
        public void SetCacheTime(Action<Action> runLast, int seconds, bool clear)
        {
            if (clear)
                _cache.Clear();
            _cacheUntil = DateTime.Now.AddSeconds(seconds);
            runLast(() =>
            {
                _cacheUntil = DateTime.MinValue;
                _cache.Clear();
            });
        }

        /// <summary> registers the program with the licence server; a refusal throws the server's exception </summary>
        public void LicenseServerRegister(Action<Action> dispatch, InoProgram.ProgType progType, LicenseServer.License license)
        {
            LicenseServer.Register(progType, license);
        }

        public void LicenseServerUnregister()
        {
            LicenseServer.Unregister();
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

    /// <summary> an installed licence: its edition and the day it ends </summary>
    public class LicenseInfo
    {
        public LicenseInfo(LicenseEdition edition, string expiredDate)
        {
            Edition = edition;
            ExpiredDate = expiredDate;
        }

        public LicenseEdition Edition { get; }

        public string ExpiredDate { get; }
    }
}
