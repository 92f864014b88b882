/*
 * A product entry as kept in an Account's license pool, with count, validity, purchase and
 * licensee data, version, number, node-lock id and its License.
 */
using System;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    public class Product
    {
        public Product()
        {
        }
        public Guid Id { get; set; }
        public Guid AccountId { get; set; }
        public string ProductCode { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// Not nullable, so an unset value stays DateTime.MinValue, unlike PurchaseDate and
        /// Licensee, which can be null.
        /// </summary>
        public DateTime ValidUntil { get; set; }
        public Nullable<DateTime> PurchaseDate { get; set; }
        public Nullable<Guid> Licensee { get; set; }
        public string ProductVersion { get; set; }
        public string ProductNumber { get; set; }
        public string NodeLockId { get; set; }
        public License License { get; set; }
    }
}
