/*
 * Describes a purchased product: ProductDataValues holds the purchase terms, and ProductData adds
 * its identity, owning account and license.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RenmeNia.RestServices.SubscriptionClient.ModelData
{
    public class ProductDataValues
    {
        public string ProductCode { get; set; }
        public int Count { get; set; }
        public DateTime ValidUntil { get; set; }
        /// <summary>
        /// PurchaseDate and Licensee are nullable, so they can be absent, while ValidUntil and
        /// Count always hold a value.
        /// </summary>
        public DateTime? PurchaseDate { get; set; }
        public Guid? Licensee { get; set; }
        public string ProductVersion { get; set; }
        public string ProductNumber { get; set; }
        public string NodeLockId { get; set; }

        public bool AutoExtend { get; set; }
    }

    public class ProductData : ProductDataValues
    {
        /// <summary>
        /// These attributes are enforced only when a model validator runs.
        /// </summary>
        [Required]
        public Guid Id { get; set; }
        [Required]
        public System.Guid AccountId { get; set; }
        [Required]
        public string AccountName { get; set; }
        [Required]
        public LicenseData License { get; set; }
    }
}
