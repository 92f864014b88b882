/*
 * A token response using the standard OAuth 2.0 field names access_token, token_type, expires_in
 * and refresh_token. They are mapped to PascalCase properties for both DataContract serializers
 * and System.Text.Json.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    [DataContract]
    public class OAuth2Token
    {
        [DataMember(Name = "access_token")]
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [DataMember(Name = "token_type")]
        [JsonPropertyName("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// The lifetime in seconds under OAuth 2.0. A missing field leaves 0.
        /// </summary>
        [DataMember(Name = "expires_in")]
        [JsonPropertyName("expires_in")]
        public int ExpiresIn { get; set; }

        [DataMember(Name = "refresh_token")]
        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
