/*
 * Member names are lower-case, with user = 0 and group = 1, so ToString yields "user" or "group".
 */
namespace RenmeNia.RestServices.SubscriptionClient.ModelData {
    public enum EntityType {
        user,
        group,
    }
}
