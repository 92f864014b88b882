/*
 * A named group with its own Guid, an AccountId and a list of member Guids. Members stays null
 * until assigned.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class AccountGroup
    {
        public Guid AccountId { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<Guid> Members { get; set; }
        
        public AccountGroup()
        {
        }

    }
}
