/*
 * Describes a token and its user: ids, names, e-mail, host id, profile, client, scope, audiences,
 * issuer, validity window, subject, roles and authentication time. Every setter is internal, so
 * only code in the same assembly can fill an instance, and code outside it can only read.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    public class OAuth2TokenInfo
    {
        public Guid UserId { get; internal set; }
        public string UserName { get; internal set; }
        public string UniqueName { get; internal set; }
        public string EMail { get; internal set; }
        public string HostId { get; internal set; }
        public SimpleUser Profile { get; internal set; }
        public string Client { get; internal set; }
        public string Scope { get; internal set; }
        public DateTime AuthenticationTime { get; internal set; }
        public IEnumerable<string> Audiences { get; internal set; }
        public string Issuer { get; internal set; }
        public DateTime ValidFrom { get; internal set; }
        public DateTime ValidTo { get; internal set; }
        public string Subject { get; internal set; }
        public List<string> Roles { get; internal set; }
        public string DisplayName { get; internal set; }
    }
}
