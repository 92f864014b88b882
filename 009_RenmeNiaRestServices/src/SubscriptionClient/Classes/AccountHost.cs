/*
 * An internal record, since it has no access modifier, holding a host, port and last-login time,
 * identified by its own id and a userId.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    class AccountHost
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string host { get; set; }
        public int port { get; set; }
        public DateTime lastLogin { get; set; }

    }
}
