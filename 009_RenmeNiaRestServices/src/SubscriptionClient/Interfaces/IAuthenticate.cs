/*
 * Internal contract for a tracking-service session. It queries service status synchronously or as
 * a Task, logs in with credentials or a bearer token, renews with a previous refresh token and
 * logs out.
 */
using RenmeNia.RestServices.SubscriptionClient.Classes;
using RenmeNia.RestServices.SubscriptionClient.Enums;
using System;
using System.Threading.Tasks;

namespace RenmeNia.RestServices.SubscriptionClient.Interfaces {
    internal interface IAuthenticate {
        Task<TrackingServiceStatus> GetServiceStatusAsync();
        TrackingServiceStatus GetServiceStatus();
        OAuth2Token Login(String userLogin, String password);
        void Logout();
        OAuth2Token Refresh(String previousRefreshToken);
        void AuthenticateWithBearerToken(String bearerToken);
    }
}
