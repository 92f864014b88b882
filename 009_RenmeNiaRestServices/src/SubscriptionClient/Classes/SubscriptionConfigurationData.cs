/*
 * Stores a refresh time and the last host id, which default to 0 and null.
 */
using System.Runtime.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    [DataContract]
    public class SubscriptionConfigurationData
    {
        public SubscriptionConfigurationData()
        {
        }
        public int RefreshTime { get; set; }

        public string LastHostId {get;set;}
    }
}
