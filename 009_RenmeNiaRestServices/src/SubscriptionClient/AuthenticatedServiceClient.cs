/*
 * Obtains and holds OAuth2 bearer tokens for a subscription service and decodes issued JWTs into
 * user profile data. The constructor resolves the identity host, the CAM service URL and the token
 * endpoint from configuration, falling back to built-in defaults. GetDomainInfo then asks the CAM
 * service for the user's domain and replaces the token endpoint with the one the domain reports.
 * Login and Refresh post to that endpoint, and a successful token becomes the authenticator behind
 * RestClient. Separately, OAuth2Helper decodes an access token through MIDOAuth2Token and copies
 * its profile claims into an OAuth2TokenInfo.
 */
using System;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using RenmeNia.Nls;
using RenmeNia.RestServices.SubscriptionClient.Classes;
using RenmeNia.RestServices.SubscriptionClient.Enums;
using RenmeNia.RestServices.SubscriptionClient.Exceptions;
using RenmeNia.RestServices.SubscriptionClient.Interfaces;
using RestSharp;
using RestSharp.Authenticators.OAuth2;
using System.Threading.Tasks;
using System.Web;

namespace RenmeNia.RestServices.SubscriptionClient
{
    /// <summary>
    /// Base for service clients; derived types add endpoints and set CamAuthenticator themselves
    /// before calling the CAM service.
    /// </summary>
    public abstract class AuthenticatedServiceClient : IAuthenticate
    {
        private const string CLIENT_ID = "innovator";

        private string _oauth2ServiceUrl;
        private readonly string _camServiceUrl;
        /// <summary>
        /// Bearer authenticator read by RestClient; set by Login, Refresh or
        /// AuthenticateWithBearerToken, cleared by Logout.
        /// </summary>
        private OAuth2AuthorizationRequestHeaderAuthenticator _authenticator;
        /// <summary>
        /// Cached result of the domain lookup; while non-null, non-forced GetDomainInfo calls skip
        /// the network.
        /// </summary>
        internal DomainInfo DomainInfo;
        public OAuth2AuthorizationRequestHeaderAuthenticator CamAuthenticator;

        public string BaseUrl;
        public string LoginName { get; set; }

        /// <summary>
        /// A new client is built on every access, so it always picks up the current _authenticator;
        /// after Logout it sends no Authorization header.
        /// </summary>
        public RestClient RestClient => new RestClient(new RestClientOptions(BaseUrl) {Authenticator = _authenticator});
        public RestClient OAuthRestClient => new RestClient(_oauth2ServiceUrl);
        public RestClient CamRestClient => new RestClient(new RestClientOptions(_camServiceUrl) {Authenticator = CamAuthenticator});

        public bool UrlFromAppSettings { get; private set; }

        public string ChangePasswordUrl;

        protected AuthenticatedServiceClient(string baseUrl)
        {
            var config         = Core.Services.StaticServices.Configuration;
            var idServerHostUrl = config["idsrv.host.url"];
            _camServiceUrl = config["cam.service.url"];

            if (string.IsNullOrWhiteSpace(idServerHostUrl))
            {
                idServerHostUrl = "https://login.example";
            }
            else
            {
                // True when either the identity host or the CAM URL came from configuration, not
                // only when both did.
                UrlFromAppSettings = true;
            }

            if (string.IsNullOrWhiteSpace(_camServiceUrl))
            {
                _camServiceUrl = "https://subscriptions.example";
            }
            else
            {
                UrlFromAppSettings = true;
            }

            idServerHostUrl = idServerHostUrl.Trim().TrimEnd('/');
            _oauth2ServiceUrl = config["oauth2.service.url"];
            if (string.IsNullOrWhiteSpace(_oauth2ServiceUrl))
            {
                _oauth2ServiceUrl = idServerHostUrl + "/auth/realms/SOLNONEX_INNOVATOR/protocol/openid-connect/token";
            }

            // Only a relative baseUrl is prefixed with the identity host; an absolute one is used
            // unchanged.
            BaseUrl = !baseUrl.StartsWith("http") ? idServerHostUrl + baseUrl : baseUrl;
        }

        public void CheckDomainInfo(string userName)
        {
            if (DomainInfo != null || string.IsNullOrEmpty(userName))
            {
                return;
            }

            GetDomainInfo(userName);
        }

        public Task<TrackingServiceStatus> GetServiceStatusAsync()
        {
            // The task is created cold and started on the default scheduler, so the blocking
            // status call runs off the caller's thread.
            Task<TrackingServiceStatus> task = new Task<TrackingServiceStatus>(GetServiceStatus);
            task.Start();

            return task;
        }

        public TrackingServiceStatus GetServiceStatus()
        { 
            // Any exception, including a failed connection, is reported as Unavailable instead of
            // being thrown.
            try
            {
                var request  = new RestRequest("/subscription/status", Method.Get  );
                var response = CamRestClient.Execute(request);

                return response.IsSuccessful ? TrackingServiceStatus.Ready : TrackingServiceStatus.Unavailable;
            }
            catch
            {
                return TrackingServiceStatus.Unavailable;
            }
        }

        /// <summary>
        /// Caches DomainInfo unless force is set; a successful lookup also redirects token requests
        /// to the domain's endpoint and updates ChangePasswordUrl.
        /// </summary>
        protected void GetDomainInfo(string userLogin, bool force = false)
        {
            if (DomainInfo != null && !force)
            {
                return;
            }

            if (GetServiceStatus() != TrackingServiceStatus.Ready)
            {
                throw new Exception(NlsDlg.SubscriptionServiceNotAvailable);
            }

            // The login is URL-encoded, so characters such as '+' or '@' in an email reach the
            // query string intact.
            var request  = new RestRequest("/subapi/api/realms/domainInfo?email="+HttpUtility.UrlEncode(userLogin)+"&resetPasswordUrl=true", Method.Get  );
            var response = CamRestClient.Execute<DomainInfo>(request);
            CheckIdentityResponse(response);

            // A success with no body stores null, so the next call looks the domain up again and
            // the token endpoint is left as it was.
            DomainInfo = response.Data;
            if (DomainInfo==null)
            {
                return;
            }

            _oauth2ServiceUrl = DomainInfo.TokenEndpoint;
            ChangePasswordUrl = DomainInfo.ChangePasswordUrl;
        }

        /// <summary>
        /// Password grant sent as a form body; the request has no resource path, so it posts to the
        /// token endpoint URL itself.
        /// </summary>
        private RestResponse<OAuth2Token> GetToken(string userLogin, string password)
        {
            var request = new RestRequest { Method = Method.Post };

            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("grant_type", "password", ParameterType.GetOrPost);
            request.AddParameter("username", userLogin, ParameterType.GetOrPost);
            request.AddParameter("password", password, ParameterType.GetOrPost);
            request.AddParameter("client_id", CLIENT_ID, ParameterType.GetOrPost);

            return OAuthRestClient.Execute<OAuth2Token>(request);
        }

        private RestResponse<OAuth2Token> RefreshToken(string previousRefreshToken)
        {
            var request = new RestRequest { Method = Method.Post };

            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("grant_type", "refresh_token", ParameterType.GetOrPost);
            request.AddParameter("refresh_token", previousRefreshToken, ParameterType.GetOrPost);
            request.AddParameter("client_id", CLIENT_ID, ParameterType.GetOrPost);

            return OAuthRestClient.Execute<OAuth2Token>(request);
        }

        public virtual OAuth2Token Login(string userLogin, string password)
        {
            // Forcing the lookup ensures the token request goes to the endpoint of this user's
            // domain, not one cached for an earlier user.
            GetDomainInfo(userLogin, true);

            var response = GetToken(userLogin, password);
            CheckIdentityResponse(response);

            // When the body is empty the previous authenticator stays in place and null is
            // returned.
            if (response.Data != null)
            {
                _authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(response.Data.AccessToken, "Bearer");
            }

            return response.Data;
        }

        public OAuth2Token Refresh(string previousRefreshToken)
        {
            // Not forced: with DomainInfo already cached, the refresh goes to the endpoint from
            // the earlier lookup.
            GetDomainInfo(LoginName);

            var response = RefreshToken(previousRefreshToken);
            CheckIdentityResponse(response);

            if (response.Data != null)
            {
                _authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(response.Data.AccessToken, "Bearer");
            }

            return response.Data;
        }

        public void AuthenticateWithBearerToken(string bearerToken)
        {
            _authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(bearerToken, "Bearer");
        }

        public void Logout()
        {
            _authenticator = null;
        }

        private static void CheckIdentityResponse(RestResponse response)
        {
            if (response.IsSuccessful)
            {
                return;
            }

            // Failures carry the raw response body and HTTP status so callers can show the
            // identity server's message.
            throw new AuthenticationException(response.Content, response.StatusCode);
        }
    }

    /// <summary>
    /// Reads a JWT and exposes its claims by name; the constructor gathers profile claims into
    /// Profile with their namespace prefixes removed.
    /// </summary>
    internal class MIDOAuth2Token : System.IdentityModel.Tokens.Jwt.JwtSecurityToken
    {
        internal System.Collections.Generic.Dictionary<string, string> Profile { get; }

        /// <summary>
        /// Each of these claim lookups matches the type exactly and returns null when the claim is
        /// missing.
        /// </summary>
        internal string UserName => ClaimValue("preferred_username");
        internal string UniqueName => ClaimValue("unique_name");
        internal string EMail => ClaimValue("email");
        internal string HostId => ClaimValue("http://identityserver.thinktecture.com/claims/hostid");

        /// <summary>
        /// Unlike ClaimValue, role types are matched ignoring case, and every matching claim is
        /// returned.
        /// </summary>
        internal System.Collections.Generic.List<string> Roles =>
            Claims.Where(o => o.Type.Equals("role", StringComparison.InvariantCultureIgnoreCase)).Select(
                o => o.Value).ToList();

        internal string Client => ClaimValue("http://identityserver.thinktecture.com/claims/client");
        internal string Scope => ClaimValue("http://identityserver.thinktecture.com/claims/scope");
        /// <summary>
        /// Parsing throws when the auth_time claim is missing or is not a date string.
        /// </summary>
        internal System.DateTime AuthenticationTime => DateTime.Parse(ClaimValue("auth_time"));
        /// <summary>
        /// Gives Guid.Empty when externalId is missing or is not a GUID.
        /// </summary>
        internal Guid UserId => Guid.TryParse(ClaimValue("externalId"), out var id) ? id : Guid.Empty;
        internal string DisplayName => ClaimValue("name");

        internal MIDOAuth2Token(string jwtEncodedString) : base(jwtEncodedString)
        {
            Profile = new System.Collections.Generic.Dictionary<string, string>();

            // Prefix matching ignores case; the substring is cut by the prefix length, so the key
            // keeps the claim's own casing for the rest.
            foreach (var claim in ClaimsStartsWith("http://identityserver.thinktecture.com/claims/profileclaims/"))
            {
                Profile.Add(claim.Type.Substring("http://identityserver.thinktecture.com/claims/profileclaims/".Length), claim.Value);
            }

            foreach (var claim in ClaimsStartsWith("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/"))
            {
                Profile.Add(claim.Type.Substring("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/".Length), claim.Value);
            }


            // Stored under "givenname" so CopyProfileValues finds it under the same key as a
            // prefixed given-name claim.
            var given_name_claim = ClaimStartsdWith("given_name");
            if (given_name_claim != null)
            {
                Profile.Add("givenname", given_name_claim.Value);
            }

            var gender_claim = ClaimStartsdWith("gender");
            if (gender_claim != null)
            {
                // Dictionary.Add throws if the key already exists, so a token carrying both a
                // prefixed and a plain claim for the same key fails construction.
                Profile.Add("gender", gender_claim.Value);
            }
        }


        private string ClaimValue(string type)
        {
            return this.Claims.Where(claim => claim.Type.Equals(type)).Select(o => o.Value).FirstOrDefault();
        }

        private System.Security.Claims.Claim ClaimStartsdWith(string type)
        {
            return ClaimsStartsWith(type).FirstOrDefault();
        }

        private System.Collections.Generic.IEnumerable<System.Security.Claims.Claim> ClaimsStartsWith(string type)
        {
            return Claims.Where(claim => claim.Type.StartsWith(type, StringComparison.InvariantCultureIgnoreCase));
        }
    }

    public static class OAuth2Helper
    {
        /// <summary>
        /// Created lazily on first trace.
        /// </summary>
        private static Core.Logging.Tracer _tracer;
        private static Core.Logging.Tracer Tracer => _tracer ?? (_tracer = Core.Logging.Tracer.Get("SubscriptionService"));

        private static void Trace(string msg, bool withStack = false)
        {
            Tracer.Print(msg, withStack);
        }

        public static OAuth2TokenInfo GetOAuth2TokenInfo(string jwtEncodedAccessToken)
        {
            var token = new MIDOAuth2Token(jwtEncodedAccessToken);
            // A token with no usable externalId is only traced with a stack, and the returned info
            // then has UserId Guid.Empty.
            if (token.UserId==Guid.Empty)
            {
                Trace(NlsErr.SubscriptionErrorUserhasNoExternalId, true);
            }

            return new OAuth2TokenInfo
            {
                UserName = token.EMail,
                Profile = CopyProfileValues(token),
                UserId = token.UserId,
                DisplayName = token.DisplayName,
                EMail = token.EMail,
            };
        }

        /// <summary>
        /// Profile keys are looked up case-sensitively; e.g. a claim ending in
        /// "profileclaims/familyname" lands in name.familyName. Keys absent from the token leave
        /// their fields unset, but name is always non-null.
        /// </summary>
        private static SimpleUser CopyProfileValues(MIDOAuth2Token info)
        {
            string addr;
            var user = new SimpleUser {name = new Name()};

            if (info.Profile.TryGetValue("id", out addr))
            {
                user.id = addr;
            }

            if (info.Profile.TryGetValue("username", out addr))
            {
                user.userName = addr;
            }

            if (info.Profile.TryGetValue("preferredLanguage", out addr))
            {
                user.preferredLanguage = addr;
            }

            if (info.Profile.TryGetValue("displayname", out addr))
            {
                user.name.displayName = addr;
            }

            if (info.Profile.TryGetValue("familyname", out addr))
            {
                user.name.familyName = addr;
            }

            if (info.Profile.TryGetValue("formatted", out addr))
            {
                user.name.formatted = addr;
            }

            if (info.Profile.TryGetValue("givenname", out addr))
            {
                user.name.givenName = addr;
            }

            if (info.Profile.TryGetValue("honorificprefix", out addr))
            {
                user.name.honorificPrefix = addr;
            }

            if (info.Profile.TryGetValue("honorificsuffix", out addr))
            {
                user.name.honorificSuffix = addr;
            }

            if (info.Profile.TryGetValue("middlename", out addr))
            {
                user.name.middleName = addr;
            }

            if (info.Profile.TryGetValue("gender", out addr))
            {
                user.gender = addr;
            }

            if (info.Profile.TryGetValue("title", out addr))
            {
                user.title = addr;
            }

            return user;
        }
    }
}
