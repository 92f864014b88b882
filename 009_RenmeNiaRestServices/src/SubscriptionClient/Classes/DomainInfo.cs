/*
 * Holds a token endpoint, a subscription value, an end-session endpoint and a change-password URL.
 * Each property carries the same wire name for DataContract serializers and for System.Text.Json,
 * so both read keys such as token_endpoint.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    [DataContract]
    public class DomainInfo
    {
        [DataMember(Name = "token_endpoint")]
        [JsonPropertyName("token_endpoint")]
        public string TokenEndpoint { get; set; }

        [DataMember(Name = "subscription")]
        [JsonPropertyName("subscription")]
        public string Subscription { get; set; }

        [DataMember(Name = "end_session_endpoint")]
        [JsonPropertyName("end_session_endpoint")]
        public string EndSessionEndpoint { get; set; }

        [DataMember(Name = "changePasswordUrl")]
        [JsonPropertyName("changePasswordUrl")]
        public string ChangePasswordUrl { get; set; }
    }
}
