/*
 * Holds the parts of a person's name: family, given, middle, display and formatted forms, plus
 * honorific prefix and suffix.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    public class Name
    {
        public string familyName { get; set; }
        public string givenName { get; set; }
        public string displayName { get; set; }
        public string formatted { get; set; }
        public string middleName { get; set; }
        public string honorificPrefix { get; set; }
        public string honorificSuffix { get; set; }
    }
}
