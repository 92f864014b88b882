/*
 * Carries the results of license changes: expiry flags with the affected users and groups,
 * per-user license details, and the users holding a given license.
 */
using System;
using System.Collections.Generic;

namespace RenmeNia.RestServices.SubscriptionClient.ModelData
{
    public class LicenseUpdatedReturnData
    {
        public bool wasExpired;
        public bool isExpired;
        public string LicenseNameId;
        public string[] userIds;
        public string[] groupIds;
        public LicenseRoleChangedReturnData licenseRoleChangedData { get; set; }

        public Guid productID = Guid.Empty;
        
        /// <summary>
        /// Leaves licenseRoleChangedData null; both public constructors create it for the given
        /// account.
        /// </summary>
        LicenseUpdatedReturnData() { }

        public LicenseUpdatedReturnData(string accountId)
        {
            licenseRoleChangedData = new LicenseRoleChangedReturnData(accountId);
        }

        public LicenseUpdatedReturnData(Guid accountId)
        {
            // The Guid is passed in its default hyphenated string form.
            licenseRoleChangedData = new LicenseRoleChangedReturnData(accountId.ToString());
        }
    }

    public class UserLicenseData
    {
        public Guid userId;
        public string creationDate;


        public string emailAddress;

        public string givenName;
        public string lastName;
        public string lastLoginTime;

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them right away.
        /// </summary>
        public List<string> licenses = new List<string>();
        public List<string> groupNames = new List<string>();
    }

    public class UsersLicensedWithLic
    {
        public string licenseNameId { get; set; }
        public List<Guid> userIds { get; set; }
        public UsersLicensedWithLic()
        {
            // Starts empty, so serializing a new instance yields an empty array, not null.
            userIds = new List<Guid>();
        }
    }
}
