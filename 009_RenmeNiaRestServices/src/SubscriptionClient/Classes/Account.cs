/*
 * An account with a Guid id, a name and a license pool of Product entries. The constructor sets
 * nothing, so LicensePool stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    [DataContract]
    public class Account
    {
        public Guid Id { get; set; }
        public string AccountName { get; set; }
        public List<Product> LicensePool { get; set; }
        public Account()
        {
        }
    }
}
