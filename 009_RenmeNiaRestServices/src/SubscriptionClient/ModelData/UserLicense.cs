/*
 * Data shapes for user subscriptions, for subscription assignment requests, and for a license role
 * change on a user or group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RenmeNia.RestServices.SubscriptionClient.ModelData
{
    /// <summary>
    /// Ties a user to a subscribed product; CurrentHostId records which host the user is signed in
    /// from.
    /// </summary>
    public class UserSubscriptionWithLicense
    {
        [Required]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? LastUpdate { get; set; }
        [Required]
        public Guid UserId { get; set; }
        [Required]
        public ProductData Product { get; set; }
        public string CurrentHostId { get; set; }
    }

    /// <summary>
    /// Flat view of one subscription with its product and license fields; userIds and licenseRoles
    /// have no initializer and may be null.
    /// </summary>
    public class UserSubscriptionInfo
    {
        [Required]
        public Guid id { get; set; }
        [Required]
        public string entityType { get; set; }
        public string entityId { get; set; }

        public string accountName { get; set; }

        [Required]
        public Guid productId { get; set; }
        [Required]
        public string productCode { get; set; }
        [Required]
        public string licenseNameId { get; set; }
        [Required]
        public string licenseDisplayString { get; set; }
        public bool isActive { get; set; }
        public DateTime validUntil { get; set; }
        public List<string> userIds { get; set; }
        public List<string> licenseRoles { get; set; }

        
    }

    public class SubscriptionCreateOrAssignData
    {
        public List<string> userIds {get; set;}
        public List<string> groupIds {get; set;}

        /// <summary>
        /// Lists start empty, so a new request serializes empty arrays rather than nulls.
        /// </summary>
        public SubscriptionCreateOrAssignData()
        {
            userIds = new List<string>();
            groupIds = new List<string>();
        }
    }


    /// <summary>
    /// Values are set only through the constructor; note that its first two parameters are
    /// entityId, then entityType.
    /// </summary>
    public class LicenseRoleChangedData
    {
        public string entityType { get; private set; }
        public string entityId { get; private set; }
        public LicenseRole oldRole { get; private set; }
        public LicenseRole newRole { get; private set; }

        public LicenseRoleChangedData(string entityId, string entityType, LicenseRole oldRole, LicenseRole newRole)
        {
            this.entityId = entityId;
            this.entityType = entityType;
            this.oldRole = oldRole;
            this.newRole = newRole;
        }

        public string GetDebugString()
        {
            // Output ends with a newline so several entries can be concatenated into one log
            // block.
            return String.Format("Id {0}, Type: {1}, Old ROle {2} New Role {3}\n", entityId, entityType, oldRole, newRole);
        }
    }
}
