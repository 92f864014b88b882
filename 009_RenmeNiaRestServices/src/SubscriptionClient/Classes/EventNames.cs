/*
 * String constants naming events, each equal to its identifier.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes {
    public static class EventNames {
        public const string Installer = "Installer";
        public const string XShell = "XShell";
    }
}
