using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Util;
using RenmeNia.Util.Bus;
using static RenmeNia.Util.Bus.Classes;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.InterProcessCommunication;

public static class DebugService
{
    #region services

    /// <summary>
    /// On the main licence server the message fans out to the bus of every project whose version is
    /// 16.1 or higher. Otherwise it goes only to the local licence server.
    /// </summary>
    public static void PublishMessage(string subject, string message)
    {
        var licSrv = LicenseManager.Instance.LicenseServer;
        if (licSrv.IsMainLicSrv)
        {
            // debug messages are published to all inobus daemons
            // of the currently supported release versions
            // all instances of innovator could potentially receive these messages and pass them to their local logger
            var projects = licSrv.ProjectGetDataList(true);
            foreach (var proj in projects)
            {
                const string notSupportedVersionThreshold = "16.1";
                if (proj.Version.IsGreaterOrEqual(notSupportedVersionThreshold, true))
                    PublishMessage(proj.LicSrv, subject, message);
            }
        }
        else
        {
            PublishMessage(licSrv, subject, message);
        }
    }

    /// <summary>
    /// Nothing is sent unless debug mode is enabled in the registry. This also applies to each
    /// project in the fan-out.
    /// </summary>
    public static void PublishMessage(LicenseServer licSrv, string subject, string msg)
    {
        if (!RenmeNia.Core.Registry.RegMan.Debug)
            return;

        var data = new DebugData
        {
            message = msg
        };
        var cnt = BusConnection.Get(licSrv.InoHost, true);
        cnt.Publish(subject, data);
    }

    #endregion
}
