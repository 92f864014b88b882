/*
 * A license described by a name id, a display string and an active flag.
 */
using System.Runtime.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    [DataContract]
    public class License
    {
        public License()
        {
        }
        public string LicenseNameId { get; set; }
        public string DisplayString { get; set; }
        public bool IsActive { get; set; }
    }
}
