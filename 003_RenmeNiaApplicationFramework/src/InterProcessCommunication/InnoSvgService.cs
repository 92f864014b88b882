using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.Util;
using RenmeNia.Util.Bus;
using static RenmeNia.Util.Bus.Classes;

namespace RenmeNia.ApplicationFramework.InterProcessCommunication;

public static class InnoSvgService
{
    #region services

    /// <param name="diaUUID">If the diaUUID is null all Diagrams of the given model should be updated.</param>
    public static void PublishMessage(string subject, ExcellenceModel model, string diaUUID = null, K_LOCALE? kLocale = null)
    {
        var repository = model.Server;
        var licSrv = repository.LicenseServer;
        // A null kLocale is sent as 0.
        var data = new InnoSvgData
        {
            repositoryName = repository.Name,
            modelName = model.Name,
            uuidOfElement = diaUUID,
            locale = (int?)kLocale ?? 0
        };

        var cnt = BusConnection.Get(licSrv.InoHost, true);
        cnt.Publish(subject, data);
    }
    /// <param name="diaUUID">If the diaUUID is null all Diagrams of the given model should be updated.</param>
    public static void PublishMessage(string subject, string repName = null, string mdlName = null, string diaUUID = null, string message = null, K_LOCALE? locale = null)
    {
        var licSrv = LicenseManager.Instance.LicenseServer;
        PublishMessage(licSrv, subject, repName, mdlName, diaUUID, message, locale);
    }

    /// <param name="diaUUID">If the diaUUID is null all Diagrams of the given model or repository should be updated.</param>
    public static void PublishMessage(LicenseServer licSrv, string subject, string repName, string mdlName, string diaUUID = null, string message = null, K_LOCALE? kLocale = null)
    {
        var data = new InnoSvgData
        {
            repositoryName = repName,
            modelName = mdlName,
            uuidOfElement = diaUUID,
            message = message?.Trim(),
            locale = (int?)kLocale ?? 0
        };

        var cnt = BusConnection.Get(licSrv.InoHost, true);
        cnt.Publish(subject, data);
    }

    #endregion
}
