/*
 * Links a user Guid to a license name id and the date until which it is valid.
 */
using System;
using System.Runtime.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    [DataContract]
    public class UserSubscription
    {
        public Guid UserId { get; set; }
        public string LicenseNameId { get; set; }
        public DateTime ValidUntil { get; set; }

        public UserSubscription()
        {
        }
    }
}
