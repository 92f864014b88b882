/*
 * Calls user and account endpoints of the CAM service on top of AuthenticatedServiceClient. Each
 * public method first installs a bearer token in CamAuthenticator, then builds a request with URL
 * segments and executes it through CamRestClient. A failed response is traced with its status and
 * turned into a SubscriptionException. Because CamAuthenticator is instance state, each call
 * replaces the token used by later calls on the same instance.
 */
using System;
using RenmeNia.RestServices.SubscriptionClient.Classes;
using RenmeNia.RestServices.SubscriptionClient.Exceptions;
using RenmeNia.RestServices.SubscriptionClient.ModelData;
using RestSharp;
using RestSharp.Authenticators.OAuth2;
using System.Net;
using System.Collections.Generic;


namespace RenmeNia.RestServices.SubscriptionClient
{
    public class SubscriptionServiceClient : AuthenticatedServiceClient
    {
        private const string DEFAULT_SERVICE_URL = "/usrexp/subscription";
        /// <summary>
        /// Read once when the type is initialized; later configuration changes do not affect it. A
        /// relative value is prefixed with the identity host by the base constructor.
        /// </summary>
        private static readonly string SERVICE_URL = !string.IsNullOrWhiteSpace(ConfigServiceUrl) ? ConfigServiceUrl : DEFAULT_SERVICE_URL;
        private static string ConfigServiceUrl => Core.Services.StaticServices.Configuration["subscription.service.url"];

        public SubscriptionServiceClient() : base(SERVICE_URL)
        {
        }

        public void ClearHostId(string userLogin, string password, Guid userId, Guid accountId)
        {
            // Logs in with a forced domain lookup and reuses the resulting access token for the
            // CAM call.
            var token = Login(userLogin, password);
            CamAuthenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(token.AccessToken, "Bearer");

            // DELETE on the login resource clears the user's stored host for that account.
            var request = new JsonRestRequest("/subapi/api/accounts/{accountId}/users/{userId}/login", Method.Delete);
            request.AddUrlSegment("accountId", accountId.ToString());
            request.AddUrlSegment("userId", userId.ToString());

            var response = CamRestClient.Execute(request);

            if (response.IsSuccessful == false)
            {
                Trace("/subapi/api/accounts/" + accountId + "/users/" + userId + " DELETE: StatusCode: " + response.StatusCode.ToString() + ", " + response.ErrorMessage);
                throw HandleErrorResponse(response);
            }
        }


        public void UpdateHostId(string token, Guid userId, Guid accountId, string hostId)
        {
            CamAuthenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(token, "Bearer");
            var request = new JsonRestRequest("/subapi/api/accounts/{accountId}/users/{userId}/login", Method.Put);

            request.AddUrlSegment("accountId", accountId.ToString());
            request.AddUrlSegment("userId", userId.ToString());
            // The host id goes in a JSON body wrapped in HostId.
            request.AddJsonBody(new HostId<string>(hostId));
            var response = CamRestClient.Execute(request);

            if (response.IsSuccessful == false)
            {
                Trace("/subapi/api/accounts/" + accountId + "/users/" + userId + " host=" + hostId + " PUT: StatusCode: " + response.StatusCode.ToString() + ", " + response.ErrorMessage);
                throw HandleErrorResponse(response);
            }
        }

        public string GetHostName(string token, Guid userId, Guid accountId)
        {
            CamAuthenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(token, "Bearer");
            var request = new JsonRestRequest("/subapi/api/accounts/{accountId}/users/{userId}/login", Method.Get);

            request.AddUrlSegment("accountId", accountId.ToString());
            request.AddUrlSegment("userId", userId.ToString());
            var response = CamRestClient.Execute<AccountHost>(request);

            if (response.IsSuccessful == false)
            {
                Trace("/subapi/api/accounts/" + accountId + "/users/" + userId + " GET: StatusCode: " + response.StatusCode.ToString() + ", " + response.ErrorMessage);
                throw HandleErrorResponse(response);
            }

            // Only a 200 yields the host; another success status, such as 204, returns null.
            return response.StatusCode == HttpStatusCode.OK ? response.Data?.host : null;
        }

        public IEnumerable<UserSubscriptionInfo> GetUserSubscriptions(string authentication, Guid userId)
        {
            // The same token authorizes both the main RestClient and CAM calls.
            AuthenticateWithBearerToken(authentication);
            // The token is decoded only to obtain the email, which selects the domain for
            // GetDomainInfo.
            var token = OAuth2Helper.GetOAuth2TokenInfo(authentication);
            CamAuthenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(authentication, "Bearer");
            GetDomainInfo(token.UserName);

            var getUserSubscriptionUrl = "/subapi/api/users/" + userId.ToString() + "/subscriptions/infos";
            // The path is prefixed with the domain's Subscription value, so the request follows
            // the URL that the domain lookup returned.
            var request = new RestRequest(this.DomainInfo.Subscription + getUserSubscriptionUrl, Method.Get);
            var response = CamRestClient.Execute<List<UserSubscriptionInfo>>(request);

            if (response.IsSuccessful == false)
            {
                Trace(getUserSubscriptionUrl + " GET: StatusCode: " + response.StatusCode.ToString() + ", " + response.ErrorMessage);
                throw HandleErrorResponse(response);
            }

            return response.Data;
        }

        public IEnumerable<Account> GetAllAccounts(string authentication, Guid userId)
        {
            AuthenticateWithBearerToken(authentication);

            CamAuthenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(authentication, "Bearer");

            var request = new JsonRestRequest("/subapi/api/users/{userId}/accounts", Method.Get);
            request.AddUrlSegment("userId", userId.ToString());

            var response = CamRestClient.Execute<List<Account>>(request);

            if (response.IsSuccessful == false)
            {
                Trace("/subapi/api/users/{userId}/accounts GET: StatusCode: " + response.StatusCode.ToString() + ", " + response.ErrorMessage);

                throw HandleErrorResponse(response);
            }

            return response.Data;
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so callers write "throw
        /// HandleErrorResponse(...)".
        /// </summary>
        private static Exception HandleErrorResponse(RestResponse response)
        {
            return new SubscriptionException(response.StatusCode, response.Content);
        }

        public string UpdateDomainInfo(string userName)
        {
            // Forced, so the change-password URL is re-read even when a domain is cached; null
            // when the lookup returned no data.
            GetDomainInfo(userName, true);
            return DomainInfo?.ChangePasswordUrl;
        }

        /// <summary>
        /// A separate lazy tracer from OAuth2Helper's, writing to the same "SubscriptionService"
        /// category.
        /// </summary>
        private static Core.Logging.Tracer _tracer;
        private static Core.Logging.Tracer Tracer => _tracer ?? (_tracer = Core.Logging.Tracer.Get("SubscriptionService"));

        private static void Trace(string msg, bool withStack = false)
        {
            Tracer.Print(msg, withStack);
        }
    }
}
