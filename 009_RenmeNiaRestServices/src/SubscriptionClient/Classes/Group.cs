/*
 * Holds a group's value and display strings.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    public class Group
    {
        public string value { get; set; }
        public string display { get; set; }
    }
}
