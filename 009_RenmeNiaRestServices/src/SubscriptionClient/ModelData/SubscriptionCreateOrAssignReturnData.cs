/*
 * Collects the results of license and subscription changes. LicenseRoleChangedReturnData groups
 * role changes by LicenseDomain through Add and gives them back per domain as parallel lists.
 * SubscriptionCreateOrAssignReturnData and RemoveLlicenseRolesReturnData each start with empty
 * lists and their own LicenseRoleChangedReturnData for the given account id. Callers fill them
 * through Add and the list properties, then read the results back per domain.
 */
namespace RenmeNia.RestServices.SubscriptionClient.ModelData
{
    using System;
    using System.Collections.Generic;

    public class LicenseRoleChangedReturnData
    {
        /// <summary>
        /// Keyed by domain. A key exists only after Add has stored an entry for it, so no list here
        /// is ever empty.
        /// </summary>
        public Dictionary<LicenseDomain, List<LicenseRoleChangedData>> data { get; private set; }
        public string accountId { get; private set; }

        private LicenseRoleChangedReturnData() 
        {
            data = new Dictionary<LicenseDomain, List<LicenseRoleChangedData>>();
        }

        public LicenseRoleChangedReturnData(string accountId)
        {
            data = new Dictionary<LicenseDomain, List<LicenseRoleChangedData>>();
            this.accountId = accountId;
        }

        /// <summary>
        /// Changes in the Unknown domain and changes from unknown to unknown are dropped silently, so
        /// such calls leave the data unchanged.
        /// </summary>
        public void Add(LicenseDomain domain, string entityId, string entityType, LicenseRole oldRole, LicenseRole newRole)
        {
            if (domain == LicenseDomain.unknown)
                return;
            if (oldRole == LicenseRole.unknown && newRole == LicenseRole.unknown)
                return;
            // The first change in a domain creates its list, and later ones are appended, which
            // keeps the call order.
            if (!data.ContainsKey(domain))
            {
                data.Add(domain, new List<LicenseRoleChangedData> { new LicenseRoleChangedData(entityId, entityType, oldRole, newRole) });
            }
            else
            {
                data[domain].Add(new LicenseRoleChangedData(entityId, entityType, oldRole, newRole));
            }
        }

        /// <summary>
        /// Returns the dictionary's live key view in unspecified order. Adding a domain while this
        /// is being enumerated throws InvalidOperationException.
        /// </summary>
        public IEnumerable<LicenseDomain> GetDomains()
        {
            return data.Keys;
        }

        /// <summary>
        /// This getter and the next three each build a new list from one domain's entries in
        /// insertion order, so the same index matches across them. After Add(d, "u1", "user", A, B)
        /// and Add(d, "g1", "group", B, C), GetEntityIds(d) is ["u1", "g1"] and GetOldRoles(d) is
        /// [A, B]. A domain with no entries gives an empty list.
        /// </summary>
        public List<string> GetEntityTypes(LicenseDomain domain)
        {
            if (data.ContainsKey(domain))
                return data[domain].ConvertAll<string>(d => d.entityType);

            return new List<string>();
        }

        public List<string> GetEntityIds(LicenseDomain domain)
        {
            if (data.ContainsKey(domain))
                return data[domain].ConvertAll<string>(d => d.entityId);

            return new List<string>();
        }

        public List<LicenseRole> GetOldRoles(LicenseDomain domain)
        {
            if (data.ContainsKey(domain))
                return data[domain].ConvertAll<LicenseRole>(d => d.oldRole);

            return new List<LicenseRole>();
        }

        public List<LicenseRole> GetNewRoles(LicenseDomain domain)
        {
            if (data.ContainsKey(domain))
                return data[domain].ConvertAll<LicenseRole>(d => d.newRole);

            return new List<LicenseRole>();
        }

        public List<string> entityId { get; private set; }
        public List<LicenseRole> oldRole { get; private set; }
        public List<LicenseRole> newRole { get; private set; }

        /// <summary>
        /// Appends " Domain: X" for each domain, followed by each entry's own debug string. With no
        /// data the result is an empty string.
        /// </summary>
        public string GetDebugString()
        {
            string debugData = string.Empty;
            foreach (KeyValuePair<LicenseDomain, List<LicenseRoleChangedData>> entry in data)
            {
                debugData += string.Format(" Domain: {0}", entry.Key.ToString());
                foreach(var d in entry.Value)
                    debugData += d.GetDebugString();
            }
            return debugData;
        }

        /// <summary>
        /// Because Add never stores an empty list, having no keys means no changes were recorded.
        /// </summary>
        public bool isEmpty()
        {
            return this.data == null || this.data.Keys.Count == 0;
        }
    }

    public class SubscriptionCreateOrAssignReturnData
    {
        public List<string> subscriptions { get; set; }
        public LicenseRoleChangedReturnData licenseRolesChanged { get; set; }


        private SubscriptionCreateOrAssignReturnData() { }

        /// <summary>
        /// Both public constructors start with no subscriptions and an empty role-change collector
        /// for the account.
        /// </summary>
        public SubscriptionCreateOrAssignReturnData(string accountId)
        {
            subscriptions = new List<string>();
            licenseRolesChanged = new LicenseRoleChangedReturnData(accountId);
        }

        public SubscriptionCreateOrAssignReturnData(Guid accountId)
        {
            subscriptions = new List<string>();
            // The Guid is converted with ToString(), which gives the 36-character hyphenated
            // lowercase form.
            licenseRolesChanged = new LicenseRoleChangedReturnData(accountId.ToString());
        }
    }

    public class RemoveLlicenseRolesReturnData
    {
        public string licenseNameId { get; set; }
        public List<string> licenseRoles { get; set; }
        public List<string> roleRemovedUserIds { get; set; }
        public List<string> subscriptionRemovedUserIds { get; set; }
        public List<string> roleRemovedGroupIds { get; set; }
        public List<string> subscriptionRemovedGroupIds { get; set; }
        public LicenseRoleChangedReturnData licenseRolesChanged { get; set; }

        private RemoveLlicenseRolesReturnData() { }

        /// <summary>
        /// Every id list starts empty, and licenseNameId stays null until assigned.
        /// </summary>
        public RemoveLlicenseRolesReturnData(string accountId)
        {
            licenseRoles = new List<string>();
            roleRemovedGroupIds = new List<string>();
            roleRemovedUserIds = new List<string>();
            subscriptionRemovedGroupIds = new List<string>();
            subscriptionRemovedUserIds = new List<string>();
            licenseRolesChanged = new LicenseRoleChangedReturnData(accountId);
        }

    }
}
