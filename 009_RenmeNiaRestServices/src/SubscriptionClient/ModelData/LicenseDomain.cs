/*
 * License domains, with unknown first as value 0, the default; the names are lower-case.
 */
namespace RenmeNia.RestServices.SubscriptionClient.ModelData {
    public enum LicenseDomain {
        unknown,
        bpanda,
        smartfacts,
        innovator,
    }
}
