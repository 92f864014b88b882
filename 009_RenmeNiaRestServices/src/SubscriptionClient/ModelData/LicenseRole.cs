/*
 * License roles numbered 0 to 6 in listed order, with unknown as the default 0; the names are
 * lower-case.
 */
namespace RenmeNia.RestServices.SubscriptionClient.ModelData {
    public enum LicenseRole {
        unknown,
        bp_user,
        bp_designer,
        bp_bpmmanager,
        sf_user,
        bp_consumer,
        inno_user,
    }
}
