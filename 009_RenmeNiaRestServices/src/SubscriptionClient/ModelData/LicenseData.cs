/*
 * Holds one license record; only LicenseId is marked required for model validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RenmeNia.RestServices.SubscriptionClient.ModelData
{
    public class LicenseData
    {
        [Required]
        public Guid LicenseId { get; set; }
        public string LicenseNameId { get; set; }
        public string DisplayString { get; set; }
        public bool IsActive { get; set; }
        public string SalesforceID { get; set; }
    }
}
