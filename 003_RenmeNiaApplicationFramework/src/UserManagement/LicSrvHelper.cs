/*
 * Registers subscription users with the license server and picks which LicenseServer instance to
 * talk to. With no host given, the server held by LicenseManager.Instance is used.
 * GetMainLicenseServer follows that server's MainInohost to another server when it is set.
 */
namespace RenmeNia.ApplicationFramework.UserManagement
{
    using RenmeNia.API.client;
    using RenmeNia.API.util;
    using RenmeNia.Core.Logging;
    using RenmeNia.Util;
    using RenmeNia.Util.RegistryManager;
    using System.Collections.Generic;
    using RenmeNia.API.srv;
    public static class LicSrvHelper
    {
        static Tracer _licenseServerTracer = null;
        static Tracer LicenseServerTracer
        {
            get { return _licenseServerTracer ?? (_licenseServerTracer = Tracer.Get("LicenseServer")); }
        }
        
        /// <summary>
        /// Registers the logged-on Windows user, with domain, display name and the program
        /// language, under the given email.
        /// </summary>
        public static void SetSubscriptionUser(string email)
        {
            string domain = SystemUtils.Domain;
            string user = SystemUtils.SystemUser;
            string displayName = SystemUtils.SystemUserDisplayName;
            string lang = RegistryManager.INOLANG;
            string header = "SetUser(" + domain + ", " + user + ", " + displayName + ", " + email + ", " + lang + ")";
            LicenseServerTracer.Print(header, false);
            LicenseServer ls = GetLicenseServer(null);
            InoSubscriptionUser subscrUser = new InoSubscriptionUser(user, domain, displayName, email, lang);
            ls.SetSubscriptionUser(subscrUser);
        }

        public static void SetSubscriptionUser(string userName, string domain, string displayName, string email, List<string> assignedGroups)
        {
            // assignedGroups must not be null, since its Count is read for this trace line.
            string header = $"SetUser({userName}, {domain}, {displayName}, {email}, #Grps={assignedGroups.Count})";
            LicenseServerTracer.Print(header, false);
            LicenseServer ls = GetLicenseServer(null);
            InoSubscriptionUser subscrUser = new InoSubscriptionUser(userName, domain, displayName, email, assignedGroups);
            ls.SetSubscriptionUser(subscrUser);
        }

        // holt den LicenseServer, auf den die MainInohost-Property verweist.
        public static LicenseServer GetMainLicenseServer()
        {
            LicenseServer defaultServer = GetLicenseServer(null);
            string mainInohost = defaultServer.MainInohost;
            if (!string.IsNullOrEmpty(mainInohost))
            {
                return LicenseServer.GetLicenseServer(mainInohost);
            }
            return defaultServer;
        }

        /// <summary>
        /// A non-empty inoHost selects that host's server; null or empty gives the default server
        /// from LicenseManager.
        /// </summary>
        public static LicenseServer GetLicenseServer(string inoHost = null)
        {
            if (!string.IsNullOrEmpty(inoHost))
            {
                return LicenseServer.GetLicenseServer(inoHost);
            }
            return LicenseManager.Instance.LicenseServer;
        }
    }
}
