/*
 * Supplies string keys for data items, and each value spells its own constant name. Because const
 * values are compiled into callers, changing one means rebuilding those callers.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes {
    public static class DataNames {
        public const string Action = "Action";
        public const string ActionDetails = "ActionDetails";
        public const string ProductVersion = "ProductVersion";
        public const string ProductEdition = "ProductEdition";
        public const string LogonUser = "LogonUser";
        public const string CompanyName = "CompanyName";
        public const string OperatingSystem = "OperatingSystem";
        public const string ServicePackLevel = "ServicePackLevel";
        public const string InternalIPAddress = "InternalIPAddress";
    }
}
